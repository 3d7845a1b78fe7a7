/*
 * Loads the current character's stage progress, lays out one map button per stage, and lets the
 * player scroll the map and open stages, menus and dialogs. Loading waits about one second after
 * the scene starts, then reads the character and stage list, builds the buttons and centres the
 * map on the latest stage. Update then turns vertical swipes into equal moves of the background
 * and all buttons. Pressed button names arrive in OnSceneGUI, which handles either popup-window
 * buttons or map buttons, depending on the _popupWindow flag kept by SetOnlyMsgToPopupWindow. Each
 * window is shown or hidden by switching its named child textures, texts and MyGUIBtn components
 * on or off.
 */
using System;
using UnityEngine;

public class WorldMapScene : MonoBehaviour
{
	/// <summary>
	/// Values match the integer stored in _mode: NORMAL is 0, HARD is 1, ULTIMATE is 2.
	/// </summary>
	public enum eMode
	{
		NORMAL,
		HARD,
		ULTIMATE
	}
	/// <summary>
	/// FocusOnLastStage indexes this array with the completed-stage count, so with IDs 1, 2, 3… in
	/// array order, the entry it centres is the first uncompleted stage.
	/// </summary>
	public STAGE[] StageMaps;
	public GameObject _newStagePrefab;
	public GameObject _newDungeonPrefab;
	/// <summary>
	/// Indexed by the rank from GetRankOfStage, so each array must have an entry for every rank a
	/// completed stage can have.
	/// </summary>
	public GameObject[] _completedStagePrefab;
	public GameObject[] _completedDungeonPrefab;
	public GameObject _lockedDungeonPrefab;
	public GameObject _lockedStagePrefab;
	public Texture2D[] _classTexture;
	public AudioClip _buttonClick;
	/// <summary>
	/// Set per scene and copied into the static _mode in Start, so ChangeMode knows which map
	/// variant is loaded.
	/// </summary>
	public int _stageMode;
	public static int _mode = 0;
	/// <summary>
	/// The last touch position in screen pixels. Update uses it for swipe deltas, and OnSceneGUI
	/// uses it to ignore stage presses made over the top bar.
	/// </summary>
	private Vector2 TouchMoved;
	private GameObject _worldMapBG;
	private SceneUI _scriptSceneUI;
	private bool _popupWindow;
	/// <summary>
	/// Set whenever a window closes or the menu opens, and cleared by the next loaded Update. While
	/// set, OnSceneGUI drops every button name.
	/// </summary>
	private bool _windowJustClosed;
	/// <summary>
	/// Stays false until LoadCharacterData has run once, whether it succeeded or not.
	/// </summary>
	private bool _sceneDataLoaded;
	private float _accumTime;
	/// <summary>
	/// -1 until a stage button is pressed. Enter and the stage info window read StageMaps at this
	/// index.
	/// </summary>
	private int _selectedStageIndex = -1;
	private string _selectedStageName = string.Empty;
	private int _fellowAttack;
	private int _fellowDefense;
	private bool _loadedFellowInfo;
	/// <summary>
	/// Screen y in pixels, with the origin at the bottom, above which a touch counts as being on
	/// the top menu bar.
	/// </summary>
	private float _topMenuBarLimit;
	private void Awake()
	{
		// Example: a 960-pixel-high screen with an expand rate of 2 gives 960 - 52 = 908.
		_topMenuBarLimit = (float)Screen.height - 26f * DBManager.instance.GetScreenPixelExpandRate();
	}
	private void Start()
	{
			// On any other platform, the callback object must still exist in the scene, because
			// Find is dereferenced without a check.
			if(Version.PLATFORM != "MOBAGE")
			{
				MobageButton mCallbackButton = (MobageButton)GameObject.Find("MobageCallback").transform.GetComponent("MobageButton");
				mCallbackButton.enabled = false;
			}
		SetTutorialComplete((int)TutorialManager.eTutorialID.SELECT_STAGE);
		// Closing every window starts the scene with no popup. Each close also sets
		// _windowJustClosed, which stays set until the first Update after loading.
		MainMenuWindowClose();
		StageInfoWindowClose();
		NoticeWindowClose("NW_FellowDelete");
		ConsoleMsg(Localization.MSG_LOADING());
		ActivePoint.Init();
		// Publishes this scene's mode through the static field, which keeps its value across scene
		// loads.
		_mode = _stageMode;
	}
	// Update is called once per frame
	private void FixedUpdate()
	{
	}
	private void Update()
	{
		// Data loading is put off until more than one second has passed, while the loading message
		// from Start is shown. Escape and swipes are ignored until then.
		if (_sceneDataLoaded == false) {
			_accumTime += Time.deltaTime;
			if (_accumTime > 1.0f){
				LoadCharacterData();
			}
			return;
		}
		// Ends the grace period that began with a window closing. From here on, OnSceneGUI handles
		// button names again.
		if (_windowJustClosed) {
			_windowJustClosed = false;
		}
			// Escape goes back to the Character scene, even when a popup is open.
			if (Input.GetKeyUp(KeyCode.Escape) ) {
				Application.LoadLevel("Character");
			}

			// With no touch, or no map after a failed load, there is nothing to scroll. Escape has
			// already been checked above.
			if (Input.touchCount == 0 || _worldMapBG == null) {
				// Without this return, a failed load (map background still null) would throw on
				// the first touch.
				return;
			}

			Touch TouchPoint = Input.GetTouch(0);
			// Began records the start point. Each Moved frame then uses only the distance since
			// the previous frame, because TouchMoved is updated at the end.
			if (TouchPoint.phase == TouchPhase.Began){
				TouchMoved = Input.GetTouch(0).position;
			}
			if (Input.GetTouch(0).phase == TouchPhase.Moved) {
				float Offset_Y = TouchMoved.y;
				float TouchPosition_Y = Input.GetTouch(0).position.y;
				float Swipe_Y = TouchPosition_Y - Offset_Y;
				float Damp = 0.0f;
				// Turns the pixel delta into a fraction of the screen height: a 96-pixel swipe on
				// a 960-pixel screen gives 0.1.
				float MoveFactor = Swipe_Y / Screen.height;
				// A step that would take the background's y above 0.8 or below 0.1 is dropped, not
				// clamped. From y 0.75, a step of +0.1 (giving 0.85) becomes 0 and the map does
				// not move.
				if (_worldMapBG.transform.position.y + MoveFactor > 0.8f){
					MoveFactor = 0.0f;
				}
				if (_worldMapBG.transform.position.y + MoveFactor < 0.1f){
					MoveFactor = 0.0f;
				}
				// Damp is always 0, so x never changes and scrolling is vertical only.
				_worldMapBG.transform.position = new Vector3(_worldMapBG.transform.position.x + Damp,_worldMapBG.transform.position.y + MoveFactor,_worldMapBG.transform.position.z);
				
				// The buttons get the same offset, so they stay over their spots on the
				// background.
				_scriptSceneUI.MoveAllButton(Damp,MoveFactor);
				
				TouchMoved = Input.GetTouch(0).position;
			}
	}
	private void LoadCharacterData()
	{
		// The character must be loaded before the selected index and UID are read from it.
		DBManager.instance.LoadCharacter();
		int index = DBManager.instance.GetSelectedCharacterIndex();
		int characterUID = DBManager.instance.GetCharacterUID( index );
		string msg = string.Empty;
		// On failure, only the error message is shown. The background reference stays null, so
		// Update skips scrolling, and the loading backdrop stays visible.
		if (DBManager.instance.LoadStageList(characterUID, out msg) == true) {
			// Resets the stage transaction ID to the same "NULL" value that
			// CreateStageTransactionID treats as a failed request.
			ResultScene.stageTransID = "NULL";
			_worldMapBG = GameObject.Find("world_map_bg");
			_scriptSceneUI = (SceneUI)GetComponent("SceneUI");
			// Buttons must exist, and _worldMapBG and _scriptSceneUI must be set, before
			// FocusOnLastStage moves them.
			CreateStageButton();
			FocusOnLastStage();
			ConsoleMsg(Localization.MSG901());
			GameObject.Find("loading_bg").guiTexture.enabled = false;
		}
		else {
			ConsoleMsg(msg);
		}
		// Set even on failure, so loading is never retried in this scene.
		_sceneDataLoaded = true;
	}
	#region [Functions]
	/// <summary>
	/// Adds one button per StageMaps entry. Each button's prefab shows whether the stage is
	/// completed (with its rank), next to play, or locked.
	/// </summary>
	private void CreateStageButton()
	{
		SceneUI scriptSceneUI = (SceneUI)GetComponent("SceneUI");
		int lastStageID = DBManager.instance.GetCompletedStageID();
		int i;
		for (i = 0; i < StageMaps.Length; i++) {
			MyGUIButton btn = new MyGUIButton();
			btn.name = StageMaps[i].name;
			btn.pos = StageMaps[i].pos;
			btn.PixelOffset = StageMaps[i].pixelOffset;
			// Example: with 3 stages completed, IDs 1–3 (ID-1 equal to 0–2) are completed, ID 4 is
			// new, and ID 5 and above are locked.
			if(StageMaps[i].ID - 1 < lastStageID) {
				int rank = DBManager.instance.GetRankOfStage( StageMaps[i].ID );
				if ( StageMaps[i].isDungeon == true) { 
					btn.buttonPrefab = _completedDungeonPrefab[rank];
				}
				else { 
					btn.buttonPrefab = _completedStagePrefab[rank];
				}
			}
			else if(StageMaps[i].ID - 1 == lastStageID) {
				if (StageMaps[i].isDungeon == true)	btn.buttonPrefab = _newDungeonPrefab;
				else 					btn.buttonPrefab = _newStagePrefab;
			}
			else {
				// Renaming locked buttons means their presses match no stage name in OnSceneGUI,
				// unless a stage itself has that name.
				btn.name = "loacked";
				if (StageMaps[i].isDungeon == true)btn.buttonPrefab = _lockedDungeonPrefab;
				else btn.buttonPrefab = _lockedStagePrefab;
			}
			scriptSceneUI.AddButton(btn);
		}
	}
	/// <summary>
	/// Scrolls so the stage at index "completed count" sits near the middle of the screen (y 0.5)
	/// in viewport units.
	/// </summary>
	private void FocusOnLastStage()
	{
		int lastStageID = DBManager.instance.GetCompletedStageID();
		// Stops indexing past the end once every stage is done. Example: 20 entries and 20
		// completed gives index 19.
		if ( lastStageID >= StageMaps.Length) lastStageID = StageMaps.Length - 1;
		// Example: pos.y 0.9 and a pixel offset of 48 on a 960-pixel screen gives 0.9 + 0.05 =
		// 0.95, so MoveFactor is 0.5 - 0.95 = -0.45.
		float stagePos = StageMaps[lastStageID].pos.y + ( StageMaps[lastStageID].pixelOffset.y / (float)Screen.height);
		float Damp = 0.0f;
		float MoveFactor = 0.5f - stagePos;
		// Unlike Update, an out-of-range move is replaced by a fixed shift, not zeroed. From a
		// background y of 0.5, the example move of -0.45 would give 0.05, so it becomes -0.4 and
		// lands on 0.1.
		if (_worldMapBG.transform.position.y + MoveFactor > 0.8f){
			MoveFactor = 0.3f;
		}
		if (_worldMapBG.transform.position.y + MoveFactor < 0.1f){
			MoveFactor = -0.4f;
		}
		_worldMapBG.transform.position = new Vector3(_worldMapBG.transform.position.x + Damp,_worldMapBG.transform.position.y + MoveFactor,_worldMapBG.transform.position.z);
		_scriptSceneUI.MoveAllButton(Damp,MoveFactor);
	}
	private void SetTutorialComplete(int toturial_id)
	{
		TutorialManager script = (TutorialManager)transform.GetComponent("TutorialManager");
		script.SetTutorialComplete(toturial_id);
	}
	private void AudioPlay( AudioClip audioClip )
	{
		// Plays only when the setting is exactly 1. PlayerPrefs.GetInt returns 0 for a missing
		// key, so the default is silent.
		if (PlayerPrefs.GetInt("effSound") == 1) {
			audio.PlayOneShot(audioClip);
		}
	}
	/// <summary>
	/// Plays the click only on a match. An else-if chain therefore plays it once, for the branch
	/// that runs.
	/// </summary>
	private bool IsButtonName( string name, string menu )
	{
		if (name == menu) {				
			AudioPlay(_buttonClick);
			return true;
		}
		return false;		
	}
	/// <summary>
	/// Gets the name of each pressed button. While a popup is open, only popup buttons are handled
	/// and the method returns early. Otherwise the top bar, menu and stage buttons are handled.
	/// </summary>
	public void OnSceneGUI( string name )
	{
		// Drops every press between a window closing and the next Update.
		if (_windowJustClosed) {
			return;
		}	
		// The closing return keeps map and top-bar buttons from reacting through an open window.
		if ( IsPopupWindow() )	{  // popup menu
			if ( IsButtonName(name, "btn_menu_close") ) {
				MainMenuWindowClose();
				ConsoleMsg(Localization.MSG901());				
			}
			else if ( IsButtonName(name, "btn_menu_shop") ) {
				ShopScene.prevScene = "WorldMap";
				Application.LoadLevel( "Shop" );
			}
			else if ( IsButtonName(name, "btn_menu_option") ) {
				MainMenuWindowClose();
				OptionWindowOpen();
			}
			else if ( IsButtonName(name, "btn_confirm_option") ) {
				OptionWindowClose();
			}
			else if ( IsButtonName(name, "btn_check_eff_sound") ) {
				SoundCheck scriptSoundCheck = (SoundCheck)GetComponent("SoundCheck");
				scriptSoundCheck.SetEffSoundOption();
				GameObject optionWindow = GameObject.Find("OptionWindow");
				OptionWindow script = (OptionWindow)optionWindow.GetComponent("OptionWindow");
				script.SetEffSoundOptionBtn();
			}
			else if ( IsButtonName(name, "btn_check_bgm") ) {
				SoundCheck scriptSoundCheck = (SoundCheck)GetComponent("SoundCheck");
				scriptSoundCheck.SetSoundOption();
				GameObject optionWindow = GameObject.Find("OptionWindow");
				OptionWindow script = (OptionWindow)optionWindow.GetComponent("OptionWindow");
				script.SetSoundOptionBtn();
			}
			else if ( IsButtonName(name, "btn_check_chat") ) {
				ChatMiniWindow scriptChatMiniWindow = (ChatMiniWindow)GameObject.Find("ChattingBar").GetComponent("ChatMiniWindow");
				scriptChatMiniWindow.SetEnableOption();
				GameObject optionWindow = GameObject.Find("OptionWindow");
				OptionWindow script = (OptionWindow)optionWindow.GetComponent("OptionWindow");
				script.SetChatOptionBtn();
			}			
			else if ( IsButtonName(name, "btn_menu_help") ) {
				// On other platforms this button only plays the click.
				if(Version.PLATFORM == "MOBAGE")openDocument((int)Mobage.Common.Dialog.DocumentType.HELP);
			}
			else if ( IsButtonName(name, "btn_menu_ranking") ) {
				RankingScene.prevScene = "WorldMap";
				Application.LoadLevel( "Ranking" );
			}
			else if ( IsButtonName(name, "btn_menu_friends") ) {
				FriendListScene.prevScene = "WorldMap";
				Application.LoadLevel( "FriendList" );
			}
			else if ( IsButtonName(name, "btn_menu_stage") ) {
				MainMenuWindowClose();
			}
			else if ( IsButtonName(name, "btn_menu_main") ) {
				Application.LoadLevel( "Character" );
			}
			else if ( IsButtonName(name, "btn_menu_mailbox") ) {
				MailBoxScene.prevScene = "WorldMap";
				Application.LoadLevel( "MailBox" );
			}
			else if ( IsButtonName(name, "btn_menu_chat") ) {
				Application.LoadLevel( "testChat" );
			}
			else if ( IsButtonName(name, "btn_menu_auction") ) {
				GameManger.LoadLevel( "Auction" );
			}
			else if ( IsButtonName(name, "btn_menu_challenge")
					|| IsButtonName(name, "btn_menu_chat")
					|| IsButtonName(name, "btn_menu_guild")
			) {
				ConsoleMsg(Localization.MSG_ITS_BETA());
			}
			else if ( IsButtonName(name, "btn_stage_cancel") ) {
				StageInfoWindowClose();
				ConsoleMsg(Localization.MSG901());
			}
			else if ( IsButtonName(name, "btn_stage_enter") ) {
				
				// Checks the level limit of the stage picked through the stage buttons, at
				// _selectedStageIndex.
				int playerLevel = DBManager.instance.GetLevelOfCurrentCharacter();
				string enterMsg = Localization.MSG900();				
				if (StageMaps[_selectedStageIndex].levelLimt <= playerLevel){
					// If the request fails, an error message is shown, but the stage scene below
					// is loaded either way.
					CreateStageTransactionID();
					ConsoleMsg(enterMsg);
					SetTutorialComplete((int)TutorialManager.eTutorialID.SELECT_STAGE);
					Application.LoadLevel(_selectedStageName);
				}
				else {
					ConsoleMsg(Localization.MSG_NOT_ENOUGH_LEVEL());
				}
			}
			else if ( IsButtonName(name, "btn_delete_fellow") ) {
				// Order matters: the stage window's close clears popup mode before the notice's
				// open sets it again, so the popup stays active.
				StageInfoWindowClose();
				NoticeWindowOpen("NW_FellowDelete", Localization.NW_DELETE_FELLOW());
			}
			else if ( IsButtonName(name, "btn_fellow_del_yes") ) {
				// If deletion fails, nothing happens and the notice window stays open.
				if (DBManager.instance.DelFellow(CharacterScene.currentCharacterUID) == true) {
					GameObject consoleObj = GameObject.Find("NoticeConsole");
					NoticeConsole scriptConsole = (NoticeConsole)consoleObj.transform.GetComponent("NoticeConsole");
					scriptConsole.ShowMsg(Localization.MSG_DELETED_FELLOW());
					// The confirmation is hidden after 2 seconds.
					scriptConsole.HideMsg(2.0f);
					NoticeWindowClose("NW_FellowDelete");
				}
			}
			else if ( IsButtonName(name, "btn_fellow_del_no") ) {
				NoticeWindowClose("NW_FellowDelete");
				// "No" goes back to the stage info window, which reloads the fellow display.
				StageInfoWindowOpen();
			}
			return;  // popup window end
		}
		
		if ( IsButtonName(name, "btn_menu") ) {
			// Sets the drop flag, so names delivered before the next Update are ignored once the
			// menu is open.
			_windowJustClosed = true;
			MainMenuWindowOpen();
		} 
		// Not chained to the menu check above. The mode switch is allowed from level 50 up.
		if ( IsButtonName(name,"btn_change_mode") ) {
			int Level = DBManager.instance.GetLevelOfCurrentCharacter();
			if(Level >= 50)
			{
			// Loads the other map variant.
			ChangeMode();				
			}
			else
			{
				GameObject noticeConsole = GameObject.Find("NoticeConsole");
				NoticeConsole script = (NoticeConsole)noticeConsole.transform.GetComponent("NoticeConsole");
				script.ShowMsg("You should be above Lv.50 ");
			}

		}
		else if ( IsButtonName(name, "btn_top_icon_shop") ) {
			ShopScene.prevScene = "WorldMap";
			Application.LoadLevel( "Shop" );
		}
		
		else if ( IsButtonName(name, "btn_top_icon_help") ) {
		}
		else if ( IsButtonName(name, "btn_top_icon_back") ) {
			Application.LoadLevel( "Character" );
		}
		else if ( IsButtonName(name, "btn_shop_plus_ruby") ) {
			// The flag for the Shop scene is set before loading it, as in the two branches below.
			ShopScene.isOpenBuyRubyListWindow = true;
			SetTutorialComplete((int)TutorialManager.eTutorialID.GO_SHOP);
			Application.LoadLevel( "Shop" );
		}
		else if ( IsButtonName(name, "btn_shop_plus_gold") ) {
			ShopScene.isOpenGoldBuyCategory = true;
			SetTutorialComplete((int)TutorialManager.eTutorialID.GO_SHOP);
			Application.LoadLevel( "Shop" );
		}
		else if ( IsButtonName(name, "btn_shop_plus_ap") ) {
			ShopScene.isOpenAPBuyCategory = true;
			SetTutorialComplete((int)TutorialManager.eTutorialID.GO_SHOP);
			Application.LoadLevel( "Shop" );
		}
		


		/// Select Stage
		if ( _topMenuBarLimit > TouchMoved.y) {
			for ( int i = 0 ; i < StageMaps.Length ; i++ ) {
				// The loop does not break, so if two stages share a name, the last match sets the
				// selection.
				if (IsButtonName(name, StageMaps[i].name))	{	
					_selectedStageIndex = i;
					_selectedStageName = StageMaps[i].sceneName;
					StageInfoWindowOpen();
					GameObject consoleObj = GameObject.Find("NoticeConsole");
					NoticeConsole scriptConsole = (NoticeConsole)consoleObj.transform.GetComponent("NoticeConsole");
					scriptConsole.HideMsg(0.1f);
				}
			}
		}
	}			
	
	/// <summary>
	/// NORMAL loads the hard map and HARD loads the normal map. Any other mode does nothing.
	/// </summary>
	void ChangeMode()
	{
		if(_mode == (int)eMode.NORMAL)Application.LoadLevel("WorldMapHard");
		else if(_mode == (int)eMode.HARD)Application.LoadLevel("WorldMap");
	}
	/// <summary>
	/// Gets the fellow's attack and defense by creating a temporary character from its class
	/// prefab, applying the fellow's equipment, and reading the computed stats. If no prefab is
	/// found, the previous values are kept.
	/// </summary>
	private void SetFellowCharacter()
	{
		int fellowClassID = DBManager.instance.GetFellowClassID();
		int fellowGender = DBManager.instance.GetFellowGender(); 		
		GameObject pref = GetClassPrefab(fellowClassID, fellowGender);
		if (pref == null) return;
		GameObject inst = (GameObject)Instantiate(pref, new Vector3(0,0,0), Quaternion.identity);		
		
		CharacterBase scriptPCBase = (CharacterBase)inst.GetComponent("CharacterBase");
		scriptPCBase.SetFellowEquipment_Enchant();
		
		CharacterWalk scriptCharWalk = (CharacterWalk)inst.transform.GetComponent("CharacterWalk");
		_fellowAttack = (int)scriptCharWalk.CalcDamage();
		_fellowDefense = (int)scriptCharWalk.CalcDefense();
		// Both the walk component and the temporary object are destroyed, so nothing is left in
		// the scene.
		Destroy (scriptCharWalk);
		Destroy (inst);
	}
	private GameObject GetClassPrefab(int classID, int gender)
	{
		ClassInfo scriptClassInfo = (ClassInfo)GameObject.Find("ClassInfo").GetComponent("ClassInfo");
		return scriptClassInfo.GetClassPrefab(classID,gender);
	}
	private void CreateStageTransactionID()
	{
		string stageTransID = DBManager.instance.createStageTransactionID();
		ResultScene.stageTransID = stageTransID;
		// This is the value the enter handler relies on, and ResultScene keeps it.
		if(stageTransID == "NULL")
		{
			ConsoleMsg(Localization.MSG_STAGEINFO_LOAD_ERR());
		}
	}
	/// <summary>
	/// Every message goes to the one NoticeConsole object, which must exist in the scene.
	/// </summary>
	private void ConsoleMsg(string msg)
	{
		GameObject consoleObj = GameObject.Find("NoticeConsole");
		NoticeConsole scriptConsole = (NoticeConsole)consoleObj.transform.GetComponent("NoticeConsole");
		scriptConsole.ShowMsg(msg);
	}
	/// <summary>
	/// Fills and shows the stage info window for _selectedStageIndex, so that index must be set
	/// first.
	/// </summary>
	private void StageInfoWindowOpen()
	{		
		GameObject go = GameObject.Find("StageInfoWindow");
		go.guiTexture.enabled = true;
		go.transform.FindChild("btn_enter").guiTexture.enabled = true;
		MyGUIBtn scriptBtn = (MyGUIBtn)go.transform.FindChild("btn_enter").transform.GetComponent("MyGUIBtn");
		scriptBtn.SetBtnEnable(true);
		go.transform.FindChild("btn_cancel").guiTexture.enabled = true;
		scriptBtn = (MyGUIBtn)go.transform.FindChild("btn_cancel").transform.GetComponent("MyGUIBtn");
		scriptBtn.SetBtnEnable(true);
		go.transform.FindChild("GT_KillCount").guiText.enabled = true;
		go.transform.FindChild("GT_Level").guiText.enabled = true;
		go.transform.FindChild("GT_LimitTime").guiText.enabled = true;
		go.transform.FindChild("GT_StageNo").guiText.enabled = true;
		go.transform.FindChild("GT_FellowName").guiText.enabled = true;
		go.transform.FindChild("GT_FellowLevel").guiText.enabled = true;
		go.transform.FindChild("GT_FellowAttack").guiText.enabled = true;
		go.transform.FindChild("GT_FellowDefense").guiText.enabled = true;
		go.transform.FindChild("GT_FellowUseCount").guiText.enabled = true;
		
		// AP cost is shown only in Japanese. Otherwise the field is hidden and emptied.
		if( Version.LANGUAGE_ID == (int)Version.eLanguage.JAPAN)
		{
			go.transform.FindChild("GT_AP").guiText.enabled = true;
			go.transform.FindChild("GT_AP").guiText.text = StageMaps[_selectedStageIndex].activePoint.ToString();
		}
		else
		{
			go.transform.FindChild("GT_AP").guiText.enabled = false;
			go.transform.FindChild("GT_AP").guiText.text = string.Empty;
		}
		go.transform.FindChild("GT_KillCount").guiText.text = StageMaps[_selectedStageIndex].killCount.ToString();
		go.transform.FindChild("GT_Level").guiText.text = Localization.GetMsg_StageLimit( StageMaps[_selectedStageIndex].levelLimt.ToString() );
		// Allows 24 seconds per kill. Example: 7 kills gives 168 seconds, shown as 2 minutes 48
		// seconds.
		int playMinute = StageMaps[_selectedStageIndex].killCount * 24 / 60;
		int playSecond = StageMaps[_selectedStageIndex].killCount * 24 % 60;
		go.transform.FindChild("GT_LimitTime").guiText.text = playMinute + Localization.WRD_MIN() + playSecond + Localization.WRD_SEC();
		go.transform.FindChild("GT_StageNo").guiText.text = StageMaps[_selectedStageIndex].ID.ToString();
		// Fellow data is read from the database once per scene visit. Later opens reuse it, even
		// after a deletion.
		if (_loadedFellowInfo == false) {
			DBManager.instance.LoadFellowCharacter( CharacterScene.currentCharacterUID );
			_loadedFellowInfo = true;
		}
		// Without a fellow, the fellow text fields are shown with the empty text left by
		// StageInfoWindowClose.
		if (DBManager.instance.HasFellow() == true) {
			go.transform.FindChild("btn_delete_fellow").guiTexture.enabled = true;
			scriptBtn = (MyGUIBtn)go.transform.FindChild("btn_delete_fellow").transform.GetComponent("MyGUIBtn");
			scriptBtn.SetBtnEnable(true);
			SetFellowCharacter();
			go.transform.FindChild("icon_class").guiTexture.enabled = true;
			// The fellow's class ID is the index into _classTexture.
			go.transform.FindChild("icon_class").guiTexture.texture = _classTexture[DBManager.instance.GetFellowClassID()];
			go.transform.FindChild("GT_FellowName").guiText.text = DBManager.instance.GetFellowName();
			go.transform.FindChild("GT_FellowLevel").guiText.text = DBManager.instance.GetFellowLevel().ToString();
			go.transform.FindChild("GT_FellowAttack").guiText.text = _fellowAttack.ToString();
			go.transform.FindChild("GT_FellowDefense").guiText.text = _fellowDefense.ToString();
			go.transform.FindChild("GT_FellowUseCount").guiText.text = DBManager.instance.GetFellowUseCount().ToString();
		}
		
		SetOnlyMsgToPopupWindow(true);
	}
	/// <summary>
	/// Hides everything Open shows, plus the delete button and class icon, and empties the fellow
	/// texts, so the next open of a stage without a fellow shows blanks.
	/// </summary>
	private void StageInfoWindowClose()
	{		
		GameObject go = GameObject.Find("StageInfoWindow");
		go.guiTexture.enabled = false;
		go.transform.FindChild("btn_enter").guiTexture.enabled = false;
		MyGUIBtn scriptBtn = (MyGUIBtn)go.transform.FindChild("btn_enter").transform.GetComponent("MyGUIBtn");
		scriptBtn.SetBtnEnable(false);
		go.transform.FindChild("btn_cancel").guiTexture.enabled = false;
		scriptBtn = (MyGUIBtn)go.transform.FindChild("btn_cancel").transform.GetComponent("MyGUIBtn");
		scriptBtn.SetBtnEnable(false);
		go.transform.FindChild("btn_delete_fellow").guiTexture.enabled = false;
		scriptBtn = (MyGUIBtn)go.transform.FindChild("btn_delete_fellow").transform.GetComponent("MyGUIBtn");
		scriptBtn.SetBtnEnable(false);
		go.transform.FindChild("icon_class").guiTexture.enabled = false;
		go.transform.FindChild("GT_KillCount").guiText.enabled = false;
		go.transform.FindChild("GT_Level").guiText.enabled = false;
		go.transform.FindChild("GT_LimitTime").guiText.enabled = false;
		go.transform.FindChild("GT_StageNo").guiText.enabled = false;
		go.transform.FindChild("GT_FellowName").guiText.enabled = false;
		go.transform.FindChild("GT_FellowLevel").guiText.enabled = false;
		go.transform.FindChild("GT_FellowAttack").guiText.enabled = false;
		go.transform.FindChild("GT_FellowDefense").guiText.enabled = false;
		go.transform.FindChild("GT_FellowUseCount").guiText.enabled = false;
		go.transform.FindChild("GT_AP").guiText.enabled = false;
		
		
		go.transform.FindChild("GT_FellowName").guiText.text = string.Empty;
		go.transform.FindChild("GT_FellowLevel").guiText.text = string.Empty;
		go.transform.FindChild("GT_FellowAttack").guiText.text = string.Empty;
		go.transform.FindChild("GT_FellowDefense").guiText.text = string.Empty;
		go.transform.FindChild("GT_FellowUseCount").guiText.text = string.Empty;

		SetOnlyMsgToPopupWindow(false);
	}
	public void OptionWindowOpen()
	{
		GameObject optionWindow = GameObject.Find("OptionWindow");
		OptionWindow script = (OptionWindow)optionWindow.GetComponent("OptionWindow");
		// OptionWindow shows its own contents. This scene only switches popup mode.
		script.Open();
		SetOnlyMsgToPopupWindow(true);
	}
	public void OptionWindowClose()
	{
		GameObject optionWindow = GameObject.Find("OptionWindow");
		OptionWindow script = (OptionWindow)optionWindow.GetComponent("OptionWindow");
		script.Close();
		SetOnlyMsgToPopupWindow(false);
	}	
	/// <summary>
	/// Shows all 13 menu buttons and makes them clickable. MainMenuWindowClose switches off the
	/// same list.
	/// </summary>
	private void MainMenuWindowOpen()
	{		
		GameObject go = GameObject.Find("MainMenuWindow");
		go.guiTexture.enabled = true;
		go.transform.FindChild("btn_menu_close").guiTexture.enabled = true;
		MyGUIBtn script = (MyGUIBtn)go.transform.FindChild("btn_menu_close").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(true);
		go.transform.FindChild("btn_menu_option").guiTexture.enabled = true;
		script = (MyGUIBtn)go.transform.FindChild("btn_menu_option").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(true);	
		go.transform.FindChild("btn_menu_help").guiTexture.enabled = true;
		script = (MyGUIBtn)go.transform.FindChild("btn_menu_help").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(true);			
		go.transform.FindChild("btn_menu_shop").guiTexture.enabled = true;
		script = (MyGUIBtn)go.transform.FindChild("btn_menu_shop").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(true);
		go.transform.FindChild("btn_menu_auction").guiTexture.enabled = true;
		script = (MyGUIBtn)go.transform.FindChild("btn_menu_auction").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(true);
		go.transform.FindChild("btn_menu_challenge").guiTexture.enabled = true;
		script = (MyGUIBtn)go.transform.FindChild("btn_menu_challenge").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(true);
		go.transform.FindChild("btn_menu_chat").guiTexture.enabled = true;
		script = (MyGUIBtn)go.transform.FindChild("btn_menu_chat").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(true);
		go.transform.FindChild("btn_menu_guild").guiTexture.enabled = true;
		script = (MyGUIBtn)go.transform.FindChild("btn_menu_guild").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(true);
		go.transform.FindChild("btn_menu_mailbox").guiTexture.enabled = true;
		script = (MyGUIBtn)go.transform.FindChild("btn_menu_mailbox").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(true);
		go.transform.FindChild("btn_menu_ranking").guiTexture.enabled = true;
		script = (MyGUIBtn)go.transform.FindChild("btn_menu_ranking").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(true);
		go.transform.FindChild("btn_menu_friends").guiTexture.enabled = true;
		script = (MyGUIBtn)go.transform.FindChild("btn_menu_friends").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(true);
		go.transform.FindChild("btn_menu_main").guiTexture.enabled = true;
		script = (MyGUIBtn)go.transform.FindChild("btn_menu_main").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(true);
		go.transform.FindChild("btn_menu_stage").guiTexture.enabled = true;
		script = (MyGUIBtn)go.transform.FindChild("btn_menu_stage").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(true);
		SetOnlyMsgToPopupWindow(true);
	}
	private void MainMenuWindowClose()
	{		
		GameObject go = GameObject.Find("MainMenuWindow");
		go.guiTexture.enabled = false;
		go.transform.FindChild("btn_menu_close").guiTexture.enabled = false;
		MyGUIBtn script = (MyGUIBtn)go.transform.FindChild("btn_menu_close").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(false);
		go.transform.FindChild("btn_menu_option").guiTexture.enabled = false;
		script = (MyGUIBtn)go.transform.FindChild("btn_menu_option").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(false);
		go.transform.FindChild("btn_menu_help").guiTexture.enabled = false;
		script = (MyGUIBtn)go.transform.FindChild("btn_menu_help").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(false);
		go.transform.FindChild("btn_menu_shop").guiTexture.enabled = false;
		script = (MyGUIBtn)go.transform.FindChild("btn_menu_shop").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(false);
		go.transform.FindChild("btn_menu_auction").guiTexture.enabled = false;
		script = (MyGUIBtn)go.transform.FindChild("btn_menu_auction").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(false);
		go.transform.FindChild("btn_menu_challenge").guiTexture.enabled = false;
		script = (MyGUIBtn)go.transform.FindChild("btn_menu_challenge").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(false);
		go.transform.FindChild("btn_menu_chat").guiTexture.enabled = false;
		script = (MyGUIBtn)go.transform.FindChild("btn_menu_chat").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(false);
		go.transform.FindChild("btn_menu_guild").guiTexture.enabled = false;
		script = (MyGUIBtn)go.transform.FindChild("btn_menu_guild").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(false);
		go.transform.FindChild("btn_menu_mailbox").guiTexture.enabled = false;
		script = (MyGUIBtn)go.transform.FindChild("btn_menu_mailbox").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(false);
		go.transform.FindChild("btn_menu_ranking").guiTexture.enabled = false;
		script = (MyGUIBtn)go.transform.FindChild("btn_menu_ranking").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(false);
		go.transform.FindChild("btn_menu_friends").guiTexture.enabled = false;
		script = (MyGUIBtn)go.transform.FindChild("btn_menu_friends").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(false);
		go.transform.FindChild("btn_menu_main").guiTexture.enabled = false;
		script = (MyGUIBtn)go.transform.FindChild("btn_menu_main").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(false);
		go.transform.FindChild("btn_menu_stage").guiTexture.enabled = false;
		script = (MyGUIBtn)go.transform.FindChild("btn_menu_stage").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(false);
		SetOnlyMsgToPopupWindow(false);
	}
	/// <summary>
	/// Works for any window with btn_no, btn_yes and GT_Notice children. The window is looked up by
	/// the given name.
	/// </summary>
	private void NoticeWindowOpen(string windowName, string msg)
	{		
		GameObject go = GameObject.Find(windowName);
		go.guiTexture.enabled = true;
		go.transform.FindChild("btn_no").guiTexture.enabled = true;
		MyGUIBtn scriptBtn = (MyGUIBtn)go.transform.FindChild("btn_no").transform.GetComponent("MyGUIBtn");
		scriptBtn.SetBtnEnable(true);
		go.transform.FindChild("btn_yes").guiTexture.enabled = true;
		MyGUIBtn scriptBtnYes = (MyGUIBtn)go.transform.FindChild("btn_yes").transform.GetComponent("MyGUIBtn");
		scriptBtnYes.SetBtnEnable(true);
		go.transform.FindChild("GT_Notice").guiText.text = msg;
		SetOnlyMsgToPopupWindow(true);
	}
	private void NoticeWindowClose(string windowName)
	{		
		GameObject go = GameObject.Find(windowName);
		go.guiTexture.enabled = false;
		go.transform.FindChild("btn_no").guiTexture.enabled = false;
		MyGUIBtn scriptBtn = (MyGUIBtn)go.transform.FindChild("btn_no").transform.GetComponent("MyGUIBtn");
		scriptBtn.SetBtnEnable(false);
		go.transform.FindChild("btn_yes").guiTexture.enabled = false;
		MyGUIBtn scriptBtnYes = (MyGUIBtn)go.transform.FindChild("btn_yes").transform.GetComponent("MyGUIBtn");
		scriptBtnYes.SetBtnEnable(false);
		go.transform.FindChild("GT_Notice").guiText.text = string.Empty;
		SetOnlyMsgToPopupWindow(false);
	}
	/// <summary>
	/// One flag for all windows: any close ends popup mode, even if another window is still shown,
	/// and also sets _windowJustClosed. Opening never sets _windowJustClosed.
	/// </summary>
	private void SetOnlyMsgToPopupWindow(bool flag)
	{
		if (flag == false) {
			_windowJustClosed = true;
		}		
		GameObject popupBG = GameObject.Find("popup_black_bg");
		popupBG.guiTexture.enabled = flag;
		_popupWindow = flag;
	}
	private bool IsPopupWindow()
	{
		return _popupWindow;
	}
	#endregion
	
	#region [Mobage]

	/// <summary>
	/// Passes onDialogComplete as the callback for when the dialog ends. It does nothing.
	/// </summary>
	private void openDocument(int type){
		MobageKRService.openDocument(type,onDialogComplete);
	}
	public void onDialogComplete() {
	}
	#endregion
}
