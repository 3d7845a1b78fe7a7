/*
 * Builds and drives an HP/MP bar HUD for the character this component is attached to. Start
 * instantiates either the normal or the fellow bar prefab at a fixed viewport position, writes the
 * level text, caches the bar textures and chooses the class icon from the CharacterBase component
 * on the same object. Each Update resizes the HP and MP bars from the ratio of current to maximum
 * value, scaled by the pixel expand rate. The setters clamp values into the 0..max range, and
 * SetFellow must run before Start for fellow mode to take effect.
 */
using UnityEngine;

public class PlayerHPBar : MonoBehaviour {
	private float 		_currentHealth;
	private float		_currentMana;
	public	float		maxHealth;
	private int			_healthBarWidth;
	public	float		maxMana;
	private int			_manaBarWidth;
	private float		_pixelExpand;
	
	public GameObject	HPBarPrefab;
	public GameObject	HPBarFellowPrefab;
	private GameObject	HPBarObject;
	private GUITexture 	_hpBarTexture;
	private GUITexture 	_mpBarTexture;
	private GUITexture	_barBGTexure;
	
	/// <summary>
	/// Only SetFellow sets this. Start reads it once, so a later call does not change the prefab,
	/// the level source or the scale.
	/// </summary>
	private bool		isFellow = false;	// HP바가 펠로우 전용인가
	
	// Use this for initialization
	void Start() {
		string level = "1";
		if( isFellow ) {
			int fellowLevel = DBManager.instance.GetFellowLevel();
			level = fellowLevel.ToString();
			
			// HP바 클래스 아이콘 생성
			Vector3 detailBarPosition	= new Vector3( 0.03f, 0.58f, 0 );				
			CreateHPBarObject(detailBarPosition, level, true);	// Fellow Mode true			
		} else {
			level = DBManager.instance.GetLevelOfCurrentCharacter().ToString();
			
			// HP바 클래스 아이콘 생성
			Vector3 detailBarPosition	= new Vector3( 0.01f, 0.78f, 0 );				
			CreateHPBarObject(detailBarPosition, level, false);	// Fellow Mode false
		}
		
		// Both values start full, so any SetCurrentHP or SetCurrentMP call made before Start is
		// overwritten here.
		_currentHealth = maxHealth;
		_currentMana = maxMana;
		
		_pixelExpand = DBManager.instance.GetScreenPixelExpandRate();
		// Fellow bars are drawn at 65% of the normal scale; for example, a rate of 2 gives 1.3.
		if( isFellow ) _pixelExpand *= 0.65f;
	}
	
	// Update is called once per frame
	void Update () {
		
        // Only negative ratios are clamped here. The setters keep values at or below the maximum,
        // so the ratio normally stays within 0..1.
        float healthBarRatio = _currentHealth / maxHealth;
        if( healthBarRatio < 0f ) healthBarRatio = 0f;
        // A full bar is 109 units wide. For example, 50 of 200 HP gives 0.25 × 109 = 27.25, which
        // is truncated to 27 and then multiplied by _pixelExpand.
        _healthBarWidth      = (int)(healthBarRatio * 109);
		// Every inset is rebuilt each frame from fixed base coordinates times _pixelExpand, so no
		// scaling builds up between frames. The HP row sits at y 47 and the MP row at y 36, both
		// starting at x 58 inside a 120×28 background placed at (52, 30).
		_hpBarTexture.pixelInset = new Rect(   58 * _pixelExpand, 47 * _pixelExpand, 
												_healthBarWidth * _pixelExpand, 6 * _pixelExpand );
		
        float manaBarRatio = _currentMana / maxMana;
		if( manaBarRatio < 0f ) manaBarRatio = 0f;
		_manaBarWidth      = (int)(manaBarRatio * 109);
		_mpBarTexture.pixelInset = new Rect(   58 * _pixelExpand, 36 * _pixelExpand, 
												_manaBarWidth * _pixelExpand, 6 * _pixelExpand );
		
		_barBGTexure.pixelInset = new Rect(  52 * _pixelExpand, 30 * _pixelExpand, 
												120 * _pixelExpand, 28 * _pixelExpand );												
	}
	
	public float GetCurrentHP()
	{
		return _currentHealth;		
	}
	public void SetCurrentHP(float hp)
	{
		_currentHealth = hp;
		// Clamped to 0..maxHealth; for example, healing to 250 with a maxHealth of 200 stores 200.
		if(_currentHealth > maxHealth)
			_currentHealth = maxHealth;
		
		if(_currentHealth < 0f)
			_currentHealth = 0f;
	}
	public void SetHP_Full()
	{
		_currentHealth = maxHealth;
	}
	
	public float GetCurrentMP()
	{
		return _currentMana;		
	}
	public void SetCurrentMP(float mp)
	{
		_currentMana = mp;
		if(_currentMana > maxMana)
			_currentMana = maxMana;
		
		if(_currentMana < 0f)
			_currentMana = 0f;
	}
	public void SetMP_Full()
	{
		_currentMana = maxMana;
	}
	
	/// <summary>
	/// Shows one class icon and hides the other three. A knight uses gender 1 for ch_bg_knight and
	/// gender 2 for ch_bg_knight_fe. Any other gender value for a knight, or any class other than
	/// knight, priest and archer, leaves every icon as it was.
	/// </summary>
	private void SetClassIcon(int classID, int gender)
	{
		// 클래스 변경
		if(classID == (int)CharacterBase.eClassType.KNIGHT)
		{
			if(gender == 1)
			{
				HPBarObject.transform.FindChild("ch_bg_knight").guiTexture.enabled = true;
				HPBarObject.transform.FindChild("ch_bg_knight_fe").guiTexture.enabled = false;
				HPBarObject.transform.FindChild("ch_bg_archer").guiTexture.enabled = false;
				HPBarObject.transform.FindChild("ch_bg_priest").guiTexture.enabled = false;
			}
			else if(gender == 2)
			{
				HPBarObject.transform.FindChild("ch_bg_knight").guiTexture.enabled = false;
				HPBarObject.transform.FindChild("ch_bg_knight_fe").guiTexture.enabled = true;
				HPBarObject.transform.FindChild("ch_bg_archer").guiTexture.enabled = false;
				HPBarObject.transform.FindChild("ch_bg_priest").guiTexture.enabled = false;
			}
		}
		else if(classID == (int)CharacterBase.eClassType.PRIEST)
		{
			HPBarObject.transform.FindChild("ch_bg_knight").guiTexture.enabled = false;
			HPBarObject.transform.FindChild("ch_bg_knight_fe").guiTexture.enabled = false;
			HPBarObject.transform.FindChild("ch_bg_archer").guiTexture.enabled = false;
			HPBarObject.transform.FindChild("ch_bg_priest").guiTexture.enabled = true;					
		}
		else if(classID == (int)CharacterBase.eClassType.ARCHER)
		{
			HPBarObject.transform.FindChild("ch_bg_knight").guiTexture.enabled = false;
			HPBarObject.transform.FindChild("ch_bg_knight_fe").guiTexture.enabled = false;
			HPBarObject.transform.FindChild("ch_bg_archer").guiTexture.enabled = true;
			HPBarObject.transform.FindChild("ch_bg_priest").guiTexture.enabled = false;
		}
	}
	
	private void CreateHPBarObject(Vector3 position, string level, bool isFellow)
	{
		// Any bar made earlier by this component is destroyed before a new one replaces it.
		Destroy(HPBarObject);
		
		if(!isFellow)
			HPBarObject = Instantiate(HPBarPrefab, position, Quaternion.identity) as GameObject;
		else
			HPBarObject = Instantiate(HPBarFellowPrefab, position, Quaternion.identity) as GameObject;
	
		// 캐릭터 레벨 Setting			
		HPBarObject.transform.FindChild("ch_level_txt").guiText.text = level;	
				
		_hpBarTexture = HPBarObject.transform.FindChild("ch_bar_hp").guiTexture;
		_mpBarTexture = HPBarObject.transform.FindChild("ch_bar_mp").guiTexture;
		_barBGTexure = HPBarObject.transform.FindChild("ch_bar_bg").guiTexture;
		
		// Class and gender come from a CharacterBase component on the same GameObject, through its
		// _classID and _gender fields.
		CharacterBase script = transform.GetComponent("CharacterBase") as CharacterBase;
		int classID = script._classID;
		int gender = script._gender;		
		SetClassIcon(classID, gender);
	}
	
	/// <summary>
	/// Must be called before Start to take effect, as noted on isFellow.
	/// </summary>
	public void SetFellow()
	{
		isFellow = true;
	}
}
