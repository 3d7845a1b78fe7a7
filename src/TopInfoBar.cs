/*
 * Spawns four info-panel prefabs once and rewrites their child labels and bar textures whenever
 * callers pass new gold, level, AP or cash values. Each setter finds a named child with FindChild,
 * so every prefab must contain the child that its setter reads. Gold and level are also copied
 * into CharacterScene statics. Each bar width is a fill ratio times a base width, scaled by
 * DBManager's screen expand rate.
 */
using UnityEngine;

public class TopInfoBar : MonoBehaviour {
	public	GameObject	_goldInfoBGPrefab;
	private	GameObject	_goldInfoObject;

	public	GameObject	_expInfoBGPrefab;
	private	GameObject	_expInfoObject;

	public	GameObject	_cashInfoBGPrefab;
	private	GameObject	_cashInfoObject;

	public	GameObject	_apInfoBGPrefab;
	private	GameObject	_apInfoObject;

	/// <summary>
	/// Awake runs before any Start, so setters called from other scripts' Start already find the
	/// panels; every prefab field must be assigned.
	/// </summary>
	void Awake () {
		_goldInfoObject = (GameObject)Instantiate(_goldInfoBGPrefab);
		_expInfoObject = (GameObject)Instantiate(_expInfoBGPrefab);
		_cashInfoObject = (GameObject)Instantiate(_cashInfoBGPrefab);		
		_apInfoObject = (GameObject)Instantiate(_apInfoBGPrefab);		
	}
	
	void Start () {
	}
	
	void Update () {
	}

	public void SetGoldInfo(int gold) {
		_goldInfoObject.transform.FindChild("GT_Gold").GetComponent<GUIText>().text = gold.ToString();
		CharacterScene.currentCharacterGold = gold;
	}

	public void SetLevelInfo(int level) {
		CharacterScene.currentLevel = level;
		_expInfoObject.transform.FindChild("GT_Level").GetComponent<GUIText>().text = level.ToString();

		int currentExp = DBManager.instance.GetCurrentExpAfterLevelUp();
		int maxExp = DBManager.instance.GetNextExpToLevelUp();

		// Only negative rates are clamped. Example: 30 of 120 exp gives 0.25, a 25% label and, at
		// expand rate 2, a bar (int)(0.25*134) = 33 pixels wide.
		float rate = (float)currentExp / (float)maxExp;
		if (rate < 0) rate = 0;

		float screenExpandRate = DBManager.instance.GetScreenPixelExpandRate();

		int maxBarWidth = (int)(67f * screenExpandRate);
		int barHeight   = (int)(12f * screenExpandRate);
		int barWidth = (int)(rate * maxBarWidth); 

		_expInfoObject.transform.FindChild("GT_Exp").GetComponent<GUIText>().text = ((int)(rate * 100f)).ToString() + "%";
		_expInfoObject.transform.FindChild("ExpBar").GetComponent<GUITexture>().pixelInset = new Rect( -24f * screenExpandRate,  -6f * screenExpandRate, barWidth, barHeight ); 
	}

	public void SetAPInfo(int ap) {
		// The label text comes from ActivePoint._outputString, not from ap; ap is only compared
		// with the maximum below.
		_apInfoObject.transform.FindChild("GT_AP").GetComponent<GUIText>().text = ActivePoint._outputString;

		float currentRestTime  = ActivePoint.CurrentRestTime();
		float maxRestTime      = ActivePoint._RECHARGE_TIME_SEC;
		// Rate is the remaining recharge time as a fraction of one recharge period; at full AP it
		// is forced to 0 so the bar hides.
		float rate             = currentRestTime / maxRestTime;
		if(rate < 0) rate = 0;
		if(ap == ActivePoint._MAX_ACTIVE_POINT) rate = 0;
		float screenExpandRate = DBManager.instance.GetScreenPixelExpandRate();

		int maxBarWidth = (int)(62f * screenExpandRate);
		int barHeight   = (int)(12f * screenExpandRate);
		// Example: 30 of 60 seconds left at expand rate 1.5 gives maxBarWidth 93 and a bar
		// (int)(0.5*93) = 46 pixels wide.
		int barWidth    = (int)(rate * maxBarWidth); 

		// AP バーの非表示対応！
		if(rate <= 0)
		{
			(_apInfoObject.transform.FindChild("ApBar")).GetComponent<GUITexture>().enabled = false;//出ないようにした！
		}else{
			(_apInfoObject.transform.FindChild("ApBar")).GetComponent<GUITexture>().enabled = true;//出るバージョン。
			_apInfoObject.transform.FindChild("ApBar").GetComponent<GUITexture>().pixelInset = new Rect( -22f * screenExpandRate,  -6f * screenExpandRate, barWidth, barHeight ); 
		}
	}

	public void SetCashInfo(int cash) {
		_cashInfoObject.transform.FindChild("GT_Cash").GetComponent<GUIText>().text = cash.ToString();
	}

}
