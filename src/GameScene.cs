/*
 * Runs one combat stage: Awake builds the player, an optional fellow that follows the player, and
 * one monster per spawn point for the current mode. Update then counts down the mission clock,
 * checks for a win when the kill count reaches the goal or a loss when the player is in die mode,
 * and loads the Result scene 3 seconds after either. Rewards are computed into ResultScene's
 * static fields and then divided by the level gap in SetPenalty. A give-up popup opened with
 * Escape pauses the game through Time.timeScale until one of its buttons closes it.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class GameScene : MonoBehaviour {
	
	[HideInInspector]
	public GameObject playerObject;
	[HideInInspector]
	public GameObject fellowObject;
	public GameObject[] _monsterPrefab;
	public GameObject[] _monsterPrefabHardMode;
	
	/// <summary>
	/// Keyed by spawn index, the same value passed to SetSpawnIDX. Dictionary.Add throws on a
	/// repeated key, so monster creation runs once per scene.
	/// </summary>
	public Dictionary<int, GameObject> MonsterObjectDic = new Dictionary<int, GameObject>();
	
	public int rewardGoldForMissionComplete;
	public int rewardGoldForMissionFailed;
	public int rewardExpForMissionComplete;
	public int stageID;	
	public string[] spawn;
	public string[] spawnHardMode;
	
	/// <summary>
	/// Set to the number of spawn points by the mode's creation method; a win needs _killCount to
	/// reach it.
	/// </summary>
	private int _killCountOfGoal;
	private int _killCount;	
	/// <summary>
	/// Seconds counted up after the stage ends; at over 3 the Result scene loads.
	/// </summary>
	private float _timeToMoveScene;
	private bool _stageEnd;
	
	public GameObject _missionResult_Complete;
	public GameObject _missionResult_Failed;
	
	public GameObject _hurryUpPrefab;	
		
	// Hurry Up : Last 30 sec
	GameObject _hurryUpObject;
	
	// Play Time
	float _playTime;
	/// <summary>
	/// Stage time limit in seconds, 24 per monster: 5 spawn points give 120 seconds.
	/// </summary>
	float missionTime;	
	string _timeSeparator = ":";
	
	/// <summary>
	/// True while the give-up popup is open; OnSceneGUI ignores button names unless it is set.
	/// </summary>
	bool _popupWindow;
	
	// Audio Source
	public AudioClip _victoryAudio;
	public AudioClip _buttonClick;
	
	CostumeInfo _costumeInfoScript;
	
	/// <summary>
	/// Removes the entry for a spawn index; an index not in the dictionary is ignored.
	/// </summary>
	public void OnDestroyMonster(int idx)
	{
		MonsterObjectDic.Remove(idx);
	}
	
	/// <summary>
	/// The player is created before the fellow because the fellow's FellowWalk is handed
	/// playerObject to follow.
	/// </summary>
	void Awake(){		
		_costumeInfoScript = GameObject.Find("CostumeInfo").GetComponent("CostumeInfo") as CostumeInfo;
		
		
		DBManager.instance.LoadCharacter();
		CreateCharacter();	
		
		DBManager.instance.LoadFellowCharacter( CharacterScene.currentCharacterUID );
		
		// Create Fellow
		if(DBManager.instance.HasFellow()){
			CreateFellow();
		}
		
		if(WorldMapScene._mode == (int)WorldMapScene.eMode.NORMAL){
			CreateMonsterNormalMode(stageID);
		}
		else if(WorldMapScene._mode == (int)WorldMapScene.eMode.HARD){
			// Hard mode shifts stageID by 50 before any use, so monster level design, the reward
			// formulas, the max EXP lookup and the level-gap penalty all see the shifted value:
			// stage 3 becomes 53.
			stageID += 50;
			CreateMonsterHardMode(stageID);
		}
		
		// Hurry Up
		_hurryUpObject = (GameObject)Instantiate(_hurryUpPrefab, new Vector3(0.5f, 0.7f, 1.0f), Quaternion.identity);		
		// The hurry-up texture stays hidden until CheckMissionTime blinks it in the last 30
		// seconds.
		_hurryUpObject.guiTexture.enabled = false;
	}
		
	// Use this for initialization
	void Start () {
		// _killCountOfGoal is already set here because Awake runs before Start.
		transform.FindChild("GT_KillCount").guiText.text = _killCount.ToString()+" / "+_killCountOfGoal;	
		
		// Result Init
		ResultScene.obtainedGold = 0;
		ResultScene.obtainedExp = 0;
		ResultScene.usedPotionCount = 0;
		ResultScene.usedSecondPotionCount = 0;
		ResultScene.stageID = 0;		
		
		// Closing the popup also sets Time.timeScale back to 1, so the stage does not start paused
		// if a popup was left open before.
		NoticeWindowClose("NW_GiveUpStage");
		
		// BGM Play
		BGMInfo bgmInfo = GameObject.Find("BGMInfo").GetComponent("BGMInfo") as BGMInfo;
		// Random.Range with int arguments excludes the upper bound, so any clip index from 0 to
		// Length-1 can be picked.
		audio.clip = bgmInfo._bgmInfo[Random.Range(0, bgmInfo._bgmInfo.Length)];
		audio.Play();
	}

	/// <summary>
	/// Builds the player at the spawn_player object, or at the origin if none exists, preferring
	/// the costume body prefab and falling back to the class prefab chosen by gender. Both paths
	/// apply the stored enchant and level; a head costume is attached afterwards if one matches.
	/// </summary>
	void CreateCharacter()
	{
		int currentCharacterIndex = DBManager.instance.GetSelectedCharacterIndex();		
		int classID = DBManager.instance.GetClassID(currentCharacterIndex);
		int gender = DBManager.instance.GetGender(currentCharacterIndex);
		
		Vector3 spawnPosition = new Vector3(0,0,0);
		GameObject spawnPointObj = GameObject.Find ("spawn_player");
		if(spawnPointObj != null){
			spawnPosition = spawnPointObj.transform.position;
		}
		
		int costumeUID = DBManager.instance.GetCostumeBodyUID(currentCharacterIndex);
		GameObject costumePrefab = GetCostumePrefab(costumeUID, classID);
		if(costumePrefab != null){
			playerObject = (GameObject)Instantiate(costumePrefab, spawnPosition, Quaternion.identity);			
			
			CharacterBase characterBase = playerObject.GetComponent("CharacterBase") as CharacterBase;
			characterBase.SetCostume_Enchant(currentCharacterIndex);
			characterBase.SetLevelDesign( DBManager.instance.GetLevel(currentCharacterIndex) );
		}
		else {
			
			// If can't load Costume Prefab, Create by Class prefab
			GameObject classPrefab = GetClassPrefab(classID, gender);
			// With no class prefab either, playerObject stays unset and the head costume is
			// skipped.
			if(classPrefab == null) return;
				
			playerObject = (GameObject)Instantiate(classPrefab, spawnPosition, Quaternion.identity);
			
			CharacterBase characterBase = playerObject.GetComponent("CharacterBase") as CharacterBase;
			characterBase.SetEquipment_Enchant(currentCharacterIndex);
			characterBase.SetLevelDesign( DBManager.instance.GetLevel(currentCharacterIndex) );
		}
		
		// Setting of Costume Head
		int costumeHeadUID = DBManager.instance.GetCostumeHeadUID(currentCharacterIndex);
		GameObject costumeHeadPrefab = GetCostumePrefab(costumeHeadUID, classID);
		if(costumeHeadPrefab != null){
			CharacterBase characterBase = playerObject.GetComponent("CharacterBase") as CharacterBase;
			characterBase.SetCostumeHead(costumeHeadPrefab);
		}
	}
	
	/// <summary>
	/// Builds the fellow one unit to the right of spawn_player along x, with the same
	/// costume-or-class fallback as the player, then hides its HP bar and sets it to follow
	/// playerObject.
	/// </summary>
	void CreateFellow()
	{
		Vector3 spawnPosition = new Vector3(0,0,0);
		GameObject spawnPointObj = GameObject.Find ("spawn_player");
		if(spawnPointObj != null){
			Vector3 position = spawnPointObj.transform.position;
			spawnPosition = new Vector3(position.x+1, spawnPointObj.transform.position.y, spawnPointObj.transform.position.z);	
		}
		
		if( DBManager.instance.HasFellow() ){			

			int classID 	= DBManager.instance.GetFellowClassID();
			int costumeUID 	= DBManager.instance.GetFellowCostumeBodyUID();
			
			GameObject costumePrefab = GetCostumePrefab(costumeUID, classID);
			if(costumePrefab != null){
				fellowObject = (GameObject)Instantiate(costumePrefab, spawnPosition, Quaternion.identity);			
				
				FellowWalk fellowWalk = fellowObject.GetComponent("FellowWalk") as FellowWalk;
				fellowWalk.SetEnable(true, playerObject);
				
				CharacterBase characterBase = fellowObject.GetComponent("CharacterBase") as CharacterBase;
				characterBase.SetFellowCostume();
				characterBase.SetLevelDesign( DBManager.instance.GetFellowLevel() );		
				characterBase.HideHPBar();
			}
			else {
				
				// If can't load Costume Prefab, Create by Class prefab
				int gender 	= DBManager.instance.GetFellowGender();				
				GameObject classPrefab = GetClassPrefab(classID, gender);
				if(classPrefab == null) return;
					
				fellowObject = (GameObject)Instantiate(classPrefab, spawnPosition, Quaternion.identity);
				
				FellowWalk fellowWalk = fellowObject.GetComponent("FellowWalk") as FellowWalk;
				fellowWalk.SetEnable(true, playerObject);
				
				CharacterBase characterBase = fellowObject.GetComponent("CharacterBase") as CharacterBase;
				characterBase.SetFellowEquipment_Enchant();
				characterBase.SetLevelDesign( DBManager.instance.GetFellowLevel() );	
				characterBase.HideHPBar();
			}
			
			// Setting of Costume Head
			int costumeHeadUID = DBManager.instance.GetFellowCostumeHeadUID();
			GameObject costumeHeadPrefab = GetCostumePrefab(costumeHeadUID, classID);
			if(costumeHeadPrefab != null){
				CharacterBase characterBase = fellowObject.GetComponent("CharacterBase") as CharacterBase;
				characterBase.SetCostumeHead(costumeHeadPrefab);
			}			
		}
	}

	
	/// <summary>
	/// Spawns _monsterPrefab[i] at the object named spawn[i], so both arrays line up by index and
	/// _monsterPrefab needs at least spawn.Length entries; a missing spawn object makes
	/// GameObject.Find return null.
	/// </summary>
	void CreateMonsterNormalMode(int stageLevel)
	{
		_killCountOfGoal = spawn.Length;
		
		Vector3 pos = new Vector3(0,0,0);
		for(int i=0; i < _killCountOfGoal; i++){
			pos = GameObject.Find(spawn[i]).transform.position;	
			GameObject monsterObject = (GameObject)Instantiate(_monsterPrefab[i], pos, Quaternion.identity);
			
			MonsterWalk monsterWalk = monsterObject.GetComponent("MonsterWalk") as MonsterWalk;			
			// The second argument is 0 in normal mode and 1 in hard mode.
			monsterWalk.SetLevelDesign(stageLevel, 0);
			monsterWalk.SetSpawnIDX( i );
			
			MonsterObjectDic.Add(i, monsterObject);
		}
		
		// Time to Mission Choose
		missionTime = _killCountOfGoal*24;
	}
	
	void CreateMonsterHardMode(int stageLevel)
	{
		_killCountOfGoal = spawnHardMode.Length;
		
		Vector3 pos = new Vector3(0,0,0);
		for(int i=0; i < _killCountOfGoal; i++){
			pos = GameObject.Find(spawnHardMode[i]).transform.position;	
			// Uses the hard-mode prefab list at the hard-mode spawn index, so _monsterPrefabHardMode
			// needs at least spawnHardMode.Length entries.
			GameObject monsterObject = (GameObject)Instantiate(_monsterPrefabHardMode[i], pos, Quaternion.identity);
			
			MonsterWalk monsterWalk = monsterObject.GetComponent("MonsterWalk") as MonsterWalk;			
			monsterWalk.SetLevelDesign(stageLevel, 1);
			monsterWalk.SetSpawnIDX( i );
			
			MonsterObjectDic.Add(i, monsterObject);
		}
		
		// Time to Mission Choose
		missionTime = _killCountOfGoal*24;
	}
	
	/// <summary>
	/// Order matters: the timeout path sets die mode first, so the failure check at the end of the
	/// same frame can see it; the win check runs before the failure check, so a frame meeting both
	/// counts as a win because _stageEnd is then already set.
	/// </summary>
	void Update () {
		// 승리를 하지 못하고, 시간이 경과하여 패배 한 경우.
		if(!_stageEnd) CheckMissionTime();
		
		// Esc key Event
		if(Input.GetKeyUp(KeyCode.Escape)){
			NoticeWindowOpen ("NW_GiveUpStage", Localization.WIN_GIVEUP());
		}
		
		if(_stageEnd){
			
			// 미션 성공 또는 실패 시 순간속도로 식사 또는 애니메이션을 볼 수 없으므로 딜레이를 준다.
			_timeToMoveScene += Time.deltaTime;
			// Time.deltaTime is scaled by Time.timeScale, so this 3-second delay and the mission
			// clock both stop while the popup pauses the game.
			if( _timeToMoveScene > 3.0f ){
				Application.LoadLevel("Result");
				
				// Message 사용 금지
				_stageEnd = false;		
				_timeToMoveScene = 0;
				// Returning here keeps the checks below from running with _stageEnd cleared while
				// the kill goal is still met, which would start MissionComplete again.
				return;
			}
		}
		
		// Mission Complete Check
		if(_killCount >= _killCountOfGoal && !_stageEnd){
			MissionComplete();
		}

		// Mission Failed Check
		CharacterWalk script = playerObject.GetComponent("CharacterWalk") as CharacterWalk;
		if(script.IsMode_Die() && !_stageEnd){			
			MissionFailed();
		}
	}
	
	void AudioPlay(AudioClip audioClip)
	{		
		// PlayerPrefs.GetInt returns 0 for a missing key, so effect sounds play only once effSound
		// has been stored as 1.
		if( PlayerPrefs.GetInt("effSound") == 1){
			audio.PlayOneShot(audioClip);
		}
	}
	
	/// <summary>
	/// Button callbacks arrive by name; the yes button restores the time scale through
	/// NoticeWindowClose before leaving for the Character scene, since Time.timeScale is global and
	/// would otherwise stay 0 there.
	/// </summary>
	public void OnSceneGUI(string name){
		
		// 팝업 윈도우 존재 시, UnityEngine.GUI 적용
		if(IsPopupWindow()){			
			if(name == "msg_btn_giveup_yes"){
				AudioPlay(_buttonClick);
				NoticeWindowClose("NW_GiveUpStage");
				Application.LoadLevel("Character");
			}
			else if(name == "msg_btn_giveup_no"){
				AudioPlay(_buttonClick);
				NoticeWindowClose("NW_GiveUpStage");
			}
			
			return;
		}
	}
	
	/// <summary>
	/// Refreshes the kill counter in the same "kills / goal" format Start uses.
	/// </summary>
	public void AddKillCount(){
		_killCount++;			
		transform.FindChild("GT_KillCount").guiText.text = _killCount.ToString()+" / "+_killCountOfGoal;
	}
	
	/// <summary>
	/// Stage 3 with rewardExpForMissionComplete 40 gives 3*20+40 = 100; a character at or above
	/// MAX_LIMIT_LEVEL gets 0.
	/// </summary>
	int GetRewardExpForMissionComplete()
	{
		int rewardExp 		= stageID*20 + rewardExpForMissionComplete; // BalanceDesign
		int currentCharIdx 	= DBManager.instance.GetSelectedCharacterIndex();
		int currentLevel 	= DBManager.instance.GetLevel(currentCharIdx);	
		if(currentLevel >= DBManager.instance.MAX_LIMIT_LEVEL){
			rewardExp = 0;
		}		
		if(rewardExp < 0) rewardExp = 0; // 증치 컷
		
		return rewardExp;
	}
	
	int GetRewardExpForMissionFailed() // 실패 보상
	{
		float rewardExp = (float)GetRewardExpForMissionComplete();		
		// Five percent of the full reward is truncated to an int before multiplying by kills: 100
		// gives 5, and 4 kills give 20. A full reward below 20 truncates to 0.
		int rewardExpForFailed = (int)(rewardExp*0.05) * _killCount;
		
		// 획득 가능 최대 경험치의 획득 잠금 : 잘못된 정보전달에 의한 오버레벨을 차단 (위치 바뀌면 오류)
		int maxEXPForget = DBManager.instance.GetMaxEXP(stageID);
		if(rewardExpForFailed > maxEXPForget){
			rewardExpForFailed = maxEXPForget;
		}
		
		// 보상 획득 후 제한량이 넘어간다면, 보상 풀 삭제
		int currentExp = DBManager.instance.GetCurrentExp();
		// Any reward that would push the current EXP past MAX_LIMIT_EXP is dropped entirely, not
		// trimmed.
		if (currentExp + rewardExpForFailed > DBManager.instance.MAX_LIMIT_EXP){
			rewardExpForFailed = 0;
		}
		
		if(rewardExpForFailed < 0)	rewardExpForFailed = 0;	// 증치 컷
		return rewardExpForFailed;
	}
	
	/// <summary>
	/// Stage 3 with rewardGoldForMissionComplete 10 and 5 kills gives 3*10 + 5*3*2 = 60; a total
	/// that would take current gold past MAX_LIMIT_GOLD becomes 0.
	/// </summary>
	int GetRewardGoldForMissionComplete()
	{
		int rewardGold = (stageID*rewardGoldForMissionComplete);
		
		int tempRewardGold = _killCount*stageID*2 + rewardGold;	// Flag1 : for gold revision Check
		
		int currentCharIdx = DBManager.instance.GetSelectedCharacterIndex();
		int currentGold = DBManager.instance.GetCurrentGold(currentCharIdx);
		
		// gold limit check
		if( (currentGold + tempRewardGold) > DBManager.instance.MAX_LIMIT_GOLD ){
			tempRewardGold = 0;
		}
		
		if( tempRewardGold < 0 ) tempRewardGold = 0; // 증치 컷
		return tempRewardGold;
	}
	
	/// <summary>
	/// Same shape as the win formula but with one gold per kill per stage level instead of two:
	/// stage 3, base 10, 4 kills give 30 + 12 = 42.
	/// </summary>
	int GetRewardGoldForMissionFailed()
	{		
		int rewardGold = (stageID * rewardGoldForMissionFailed);
		
		int tempRewardGold = _killCount*stageID + rewardGold; // Flag1 : for gold revision Check
		
		// 하나를 처치하지 않고 미션을 실패했을 시 미션의 보상 골드는 0 (어뷰징 방지)
		if( _killCount <= 0 ) {
			tempRewardGold = 0;
		}
		
		int currentCharIdx = DBManager.instance.GetSelectedCharacterIndex();
		int currentGold = DBManager.instance.GetCurrentGold(currentCharIdx);
		
		// gold limit check
		if( (currentGold + tempRewardGold) > DBManager.instance.MAX_LIMIT_GOLD ){
			tempRewardGold = 0;
		}
		
		if( tempRewardGold < 0 ) tempRewardGold = 0; // 증치 컷
		return tempRewardGold;
	}
	/// <summary>
	/// Advances the play clock and shows the remaining time; at zero it forces die mode so the
	/// stage ends as a failure.
	/// </summary>
	void CheckMissionTime ()
	{
		_playTime += Time.deltaTime;		

		// Shown as minutes and zero-padded seconds: 125.5 remaining gives min 2, sec 5, shown as
		// "2:05".
		float timer = missionTime - _playTime;
		if(timer <= 0){
			timer = 0;
			
			CharacterWalk script = playerObject.GetComponent("CharacterWalk") as CharacterWalk;
			if(script.IsMode_Die() == false){
				script.SetMode_Die();
			}
		}
		
		// minute
		int min = (int)(timer / 60);

		// second
		int sec = (int)(timer % 60);
		
		// Zero padding of seconds
		_timeSeparator = ":";
		if(sec < 10){
			_timeSeparator = ":0";
		}
		
		transform.FindChild("GT_Time").guiText.text = min.ToString() + _timeSeparator +sec.ToString();
		
		// 49 second to 1part, 48 to 2pary, 47 to 1part, 46 to 2part, .........
		if(timer < 30){
			// The integer part of timer%2 alternates every second: 29.4 gives 1 and shows the
			// texture, 28.7 gives 0 and hides it.
			if((int)(timer%2) == 1){
				_hurryUpObject.guiTexture.enabled = true;				
			}
			else {
				_hurryUpObject.guiTexture.enabled = false;
			}
		}
	}
	
	
	/// <summary>
	/// Rewards go into ResultScene first, then SetPenalty may reduce them; setting _stageEnd stops
	/// the clock and starts the 3-second delay before the Result scene.
	/// </summary>
	void MissionComplete()
	{
		ResultScene.obtainedGold = GetRewardGoldForMissionComplete();
		ResultScene.obtainedExp = GetRewardExpForMissionComplete();
		ResultScene.stageID = stageID;
		// Reads the clear rank before _stageEnd is set, using _playTime as it stands at the moment
		// of the win.
		ResultScene.rank = GetStageClearRank();
		ResultScene.IsMissionComplete = true;
		
		SetPenalty ( ResultScene.obtainedGold, ResultScene.obtainedExp );
		
		_stageEnd = true;
		Instantiate(_missionResult_Complete, new Vector3(0.5f, 0.7f, 1.0f), Quaternion.identity);
		_hurryUpObject.guiTexture.enabled = false;
		
		AudioPlay(_victoryAudio);
	}
	
	/// <summary>
	/// A failure always records rank 0 and plays no victory sound.
	/// </summary>
	void MissionFailed()
	{
		ResultScene.obtainedGold = GetRewardGoldForMissionFailed();
		ResultScene.obtainedExp = GetRewardExpForMissionFailed();
		ResultScene.stageID = stageID;
		ResultScene.rank = 0;
		ResultScene.IsMissionComplete = false;
		
		SetPenalty ( ResultScene.obtainedGold, ResultScene.obtainedExp );
		
		_stageEnd = true;
		Instantiate(_missionResult_Failed, new Vector3(0.5f, 0.7f, 1.0f), Quaternion.identity);
		_hurryUpObject.guiTexture.enabled = false;
	}
	
	/// <summary>
	/// Divides both rewards by how far the character's level exceeds stageID, using integer
	/// division. Level 7 on stage 3 gives a gap of 4, so 60 gold becomes 15. At or below stageID
	/// the rewards are kept, and the gap is at least 1 inside the branch, so it never divides by
	/// zero.
	/// </summary>
	void SetPenalty(int obtainedGold, int obtainedExp)
	{
		int currentCharIdx = DBManager.instance.GetSelectedCharacterIndex();
		int currentLevel = DBManager.instance.GetLevel(currentCharIdx);
		
		if(currentLevel > stageID){
			int levelGap = (currentLevel - stageID) ;
			ResultScene.obtainedGold = obtainedGold / levelGap;
			
			if(ResultScene.obtainedGold < 0) ResultScene.obtainedGold = 0;
			
			ResultScene.obtainedExp = obtainedExp / levelGap;
			
			if(ResultScene.obtainedExp < 0) ResultScene.obtainedExp = 0;
		}
	}
	
	/// <summary>
	/// Rank 2 needs a clear under 120 seconds at full HP; otherwise rank 1 needs at least half HP,
	/// and anything lower is rank 0.
	/// </summary>
	int GetStageClearRank()
	{
		// Get Player Current HP Percent
		PlayerHPBar playerHPBar = playerObject.GetComponent("PlayerHPBar") as PlayerHPBar;
		float currentHealth = playerHPBar.GetCurrentHP();			
		float maxHealth = playerHPBar.maxHealth;
		float percentOfCurrentHP = currentHealth / maxHealth;
		
		if(_playTime < 120.0f && percentOfCurrentHP >= 1.0f) return 2; // Gold
		if(percentOfCurrentHP >= 0.5f) return 1; // Silver
		
		return 0; // Bronze
	}
	
	/// <summary>
	/// Returns the first costume entry whose classID and uID both match, or null so callers fall
	/// back to the class prefab.
	/// </summary>
	private GameObject GetCostumePrefab(int uID, int classID)
	{
		for(int i=0; i < _costumeInfoScript._costumeInfo.Length; i++)
		{
			if(_costumeInfoScript._costumeInfo[i].classID != classID) continue;
			if(_costumeInfoScript._costumeInfo[i].uID == uID){
				return _costumeInfoScript._costumeInfo[i].prefab;
			}
		}
		
		return null;
	}
	
	private GameObject GetClassPrefab(int classID, int gender)
	{	
		ClassInfo classInfo = GameObject.Find("ClassInfo").GetComponent("ClassInfo") as ClassInfo;
		
		return classInfo.GetClassPrefab(classID, gender);
	}
	
	/// <summary>
	/// Shows the named window with both buttons enabled and the message text, then pauses the game
	/// through SetOnlyMsgToPopupWindow.
	/// </summary>
	void NoticeWindowOpen(string windowName, string msg)
	{
		GameObject _noticeWindow = GameObject.Find(windowName);
		_noticeWindow.guiTexture.enabled = true;
		_noticeWindow.transform.FindChild("btn_no").guiTexture.enabled = true;
		MyGUIBtn noBtnScript = _noticeWindow.transform.FindChild("btn_no").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		noBtnScript.SetBtnEnable(true);
		
		_noticeWindow.transform.FindChild("btn_yes").guiTexture.enabled = true;
		MyGUIBtn yesBtnScript = _noticeWindow.transform.FindChild("btn_yes").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		yesBtnScript.SetBtnEnable(true);
		
		_noticeWindow.transform.FindChild("GT_Notice").guiText.text = msg;
		
		// Popup Window를 Interface를 부르기 위함.
		SetOnlyMsgToPopupWindow(true);
	}
	
	/// <summary>
	/// Undoes every step of NoticeWindowOpen and clears the message, which also resumes normal
	/// time.
	/// </summary>
	void NoticeWindowClose(string windowName)
	{
		GameObject _noticeWindow = GameObject.Find(windowName);
		_noticeWindow.guiTexture.enabled = false;
		_noticeWindow.transform.FindChild("btn_no").guiTexture.enabled = false;
		MyGUIBtn noBtnScript = _noticeWindow.transform.FindChild("btn_no").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		noBtnScript.SetBtnEnable(false);
		
		_noticeWindow.transform.FindChild("btn_yes").guiTexture.enabled = false;
		MyGUIBtn yesBtnScript = _noticeWindow.transform.FindChild("btn_yes").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		yesBtnScript.SetBtnEnable(false);
		
		_noticeWindow.transform.FindChild("GT_Notice").guiText.text = string.Empty;
		
		// Popup Window를 Interface를 부르기 위함.
		SetOnlyMsgToPopupWindow(false);
	}		
	
	void SetOnlyMsgToPopupWindow(bool flag)
	{
		_popupWindow = flag;
				
		// 배경
		GameObject.Find("popup_black_bg").guiTexture.enabled = flag;
		
		if(flag == true)
		{
			// A time scale of 0 makes Time.deltaTime 0, freezing the clock and timers, while
			// Update still reads keys and button names still arrive.
			Time.timeScale = 0.0f;
		}
		else {
			Time.timeScale = 1.0f;
		}
	}
	
	bool IsPopupWindow()
	{
		return _popupWindow;		
	}
}
