/*
 * Spawns the selected character in the town and toggles the main menu popup. Awake caches the
 * costume table, loads character data from DBManager and builds the player before Start closes the
 * menu. Button names arrive through OnSceneGUI, which opens or closes the menu depending on
 * _popupWindow. SetOnlyMsgToPopupWindow keeps that flag and the black backdrop texture in step.
 * Escape loads the Character scene.
 */
using UnityEngine;
using Com.Mobage.Unity;

public class TownScene : MonoBehaviour {
	[HideInInspector]
	public GameObject playerObject;
	[HideInInspector]
	public GameObject fellowObject;
	public GameObject[] _npcList;
	private bool _popupWindow = false;
	public AudioClip _buttonClick ;
	public AudioClip _eventWindow ;
	
	/// <summary>
	/// Set on every close and cleared by the next Update, so OnSceneGUI drops button events for the
	/// rest of that frame and a close click cannot also reopen the menu.
	/// </summary>
	private bool _windowJustClosed = false;
	
	private CostumeInfo _costumeInfoScript;
	
	
	void Awake(){
		// Cached before CreateCharacter runs, because its costume lookups read this table.
		_costumeInfoScript = GameObject.Find("CostumeInfo").GetComponent("CostumeInfo") as CostumeInfo;
		DBManager.instance.LoadCharacter();
		CreateCharacter();
	}
	
	// Use this for initialization
	void Start () {
		// Closing here also hides the backdrop and sets _windowJustClosed, so GUI events are
		// ignored until the first Update.
		MainMenuWindowClose();
	}
	
	void Update(){
		if(_windowJustClosed){
			_windowJustClosed = false;	
		}
		if (Input.GetKeyUp(KeyCode.Escape)){
			Application.LoadLevel("Character");
		}
	}
	
	/// <summary>
	/// With the menu open only btn_menu_close acts; with it closed only btn_menu acts; any other
	/// name does nothing.
	/// </summary>
	public void OnSceneGUI(string name){
	
		if(_windowJustClosed){
			return;	
		}
		if(IsPopupWindow()){
			if(IsButtonName(name, "btn_menu_close") ){
				MainMenuWindowClose();		
			}     	
		}
		else{
			if(IsButtonName(name, "btn_menu") ){
				MainMenuWindowOpen();		
			}
		}
	}
	
	private bool IsButtonName(string name, string menu){
		if(name == menu){
			return true;	
		}
		return false;
	}
	
	private void CreateCharacter(){
		int charIndex = DBManager.instance.GetSelectedCharacterIndex(); 
		
		int classID = DBManager.instance.GetClassID(charIndex);
		
		int gender = DBManager.instance.GetGender(charIndex);
		
		// Stays at the origin when no spawn_player object exists.
		Vector3 spawnPosition = new Vector3(0f, 0f, 0f);
		GameObject spawnPoint = GameObject.Find("spawn_player");
		if(spawnPoint != null){
			spawnPosition = spawnPoint.transform.position;
		}
		
		// A body costume matching the class wins: its prefab is spawned with costume enchant;
		// otherwise the class and gender prefab gets equipment enchant, and with no class prefab
		// the method returns without a player.
		int bodyUID = DBManager.instance.GetCostumeBodyUID(charIndex);
		GameObject bodyCostumePrefab = GetCostumePrefab(bodyUID, classID);
		if(bodyCostumePrefab != null){
			playerObject = Instantiate(bodyCostumePrefab, spawnPosition, Quaternion.identity) as GameObject;		
			CharacterBase pc = playerObject.GetComponent("CharacterBase") as CharacterBase;
			pc.SetCostume_Enchant(charIndex);
			pc.SetLevelDesign(DBManager.instance.GetLevel(charIndex));
		}
		else{
			GameObject classPrefab = GetClassPrefab(classID, gender);
			if(classPrefab == null){
				return;	
			}
			playerObject = Instantiate(classPrefab, spawnPosition, Quaternion.identity) as GameObject;		
			CharacterBase pc = playerObject.GetComponent("CharacterBase") as CharacterBase;
			pc.SetEquipment_Enchant(charIndex);
			pc.SetLevelDesign(DBManager.instance.GetLevel(charIndex));
		}
		
		// The head costume is added on top of either body; the branch above has already returned
		// if no class prefab was found.
		int headUID = DBManager.instance.GetCostumeHeadUID(charIndex);
		GameObject headCostumePrefab = GetCostumePrefab(headUID, classID);
		if(headCostumePrefab != null){
			CharacterBase pc = playerObject.GetComponent("CharacterBase") as CharacterBase;
			pc.SetCostumeHead(headCostumePrefab);
		}
	}
	
	/// <summary>
	/// Linear scan returning the first entry whose classID and uID both match, or null when none
	/// does.
	/// </summary>
	private GameObject GetCostumePrefab(int uID, int classID){
		for(int i=0; i < _costumeInfoScript._costumeInfo.Length; i++){
			if( _costumeInfoScript._costumeInfo[i].classID == classID &&
				_costumeInfoScript._costumeInfo[i].uID == uID){
				return _costumeInfoScript._costumeInfo[i].prefab;
			}
		}
		return null;	
	}
	
	private GameObject GetClassPrefab(int classID, int gender){
		ClassInfo classInfo = GameObject.Find("ClassInfo").GetComponent("ClassInfo") as ClassInfo;
		return classInfo.GetClassPrefab(classID, gender);
	}
	
	private void MainMenuWindowOpen(){
		GameObject menuWindowObject = GameObject.Find("MainMenuWindow");
		MainMenuWindow mmw = menuWindowObject.GetComponent("MainMenuWindow") as MainMenuWindow;
		mmw.Open();
		SetOnlyMsgToPopupWindow(true);
	}
	
	private void MainMenuWindowClose(){
		GameObject menuWindowObject = GameObject.Find("MainMenuWindow");
		MainMenuWindow mmw = menuWindowObject.GetComponent("MainMenuWindow") as MainMenuWindow;	
		mmw.Close();	
		SetOnlyMsgToPopupWindow(false);
	}
	
	/// <summary>
	/// The backdrop texture and _popupWindow always follow flag; only a false flag arms
	/// _windowJustClosed.
	/// </summary>
	private void SetOnlyMsgToPopupWindow(bool flag){
		if(!flag){
			_windowJustClosed = true;	
		}
		GameObject.Find ("popup_black_bg").guiTexture.enabled = flag;
		_popupWindow = flag;
	}
	
	private bool IsPopupWindow(){
		return _popupWindow;	
	}
}
