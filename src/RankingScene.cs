/*
 * Shows a ranking screen: it has DBManager load one page of ranked characters, writes up to eight
 * rows into scene GUI objects, and spawns a rotatable 3D model of the selected row along with its
 * attack and defense figures. Button presses arrive as names through OnSceneGUI. While a popup is
 * open, only popup and menu names are handled; otherwise the code handles rows, paging and the
 * three list tabs. Paging and the tabs share _page, _max_page, _listType, _classIDforSort and
 * _hireList, and every reload is followed by SetList so the rows match what DBManager now holds.
 * Popups open and close through SetOnlyMsgToPopupWindow, whose closed flag lasts until the next
 * Update so one tap cannot also reach the screen under a closing window.
 */
using UnityEngine;
using System.Collections.Generic;

using Mobage.Common.Dialog;

using Mobage.KR.Platform;

using JsonObject  = System.Collections.Generic.Dictionary<string, object>;

/// <summary>
/// Relies on scene objects found by name, such as CostumeInfo, ClassInfo, GT_Page, GT_NameSelected,
/// RankList0 to RankList7, the popup windows and NoticeConsole; GameObject.Find returns null for a
/// missing name, so using that result throws.
/// </summary>
public class RankingScene : MonoBehaviour {
    /// <summary>
    /// The model shown for the selected row; SetDisplayCharacter destroys and replaces it, and
    /// Update turns it on a horizontal drag.
    /// </summary>
    private GameObject _classObject;
	
	/// <summary>
	/// 1-based page number passed to DBManager; the paging buttons keep it between 1 and _max_page.
	/// </summary>
	private int _page = 1;
	/// <summary>
	/// Upper page bound shown in GT_Page; the week tab sets it to 50, and the total and popularity
	/// tabs set it to 100.
	/// </summary>
	private int _max_page = 50;
	/// <summary>
	/// Row index into the loaded page (0 to 7), or -1 for none; it is the DBManager index used for
	/// the model, the fellow window and hiring.
	/// </summary>
	private int _selectedCharacterIndex = -1;
	/// <summary>
	/// Passed unchanged to every LoadRanking call; nothing in this class changes it.
	/// </summary>
	private int _levelRange = 40;
	/// <summary>
	/// Class filter for LoadRanking; every assignment here sets -1.
	/// </summary>
	private int _classIDforSort = -1;
	
	/// <summary>
	/// The values are stored in _listType as ints, so 0, the week list, is also the starting list.
	/// </summary>
	public enum eListType
	{
		WEEK_RANKING,
		TOTAL_RANKING,
		POPULARITY,
	}
	/// <summary>
	/// Indexed by class ID for row icons and the fellow window's class icon, so it needs an entry
	/// for every class ID DBManager can return.
	/// </summary>
	public Texture2D[]	texture;
	/// <summary>
	/// Last touch position; the x difference from one Moved frame to the next drives the model's
	/// rotation.
	/// </summary>
	private Vector2      TouchMoved;
	
	public AudioClip	_buttonClick;
	
    /// <summary>
    /// Copied from CharacterScene in Start and sent as the requester in friend requests.
    /// </summary>
    private int	_myCharacterUID;
	/// <summary>
	/// True while a popup is open; read through IsPopupWindow to route button names and Escape.
	/// </summary>
	private bool	_popupWindow = false;
	private bool  _windowJustClosed = false;	// 윈도우가 바로 뜨고 바로 닫히는 현상을 방지
	
	/// <summary>
	/// Damage and defense computed from the model by SetDisplayCharacter; FellowWindowOpen shows
	/// them, so they describe the last model spawned.
	/// </summary>
	private int _damageOfCharacter;
	private int _defenseOfCharacter;	
	
	
	
	/// <summary>
	/// Scene loaded by the back button; another scene can set it before loading this one.
	/// </summary>
	public static string prevScene = "Character";	
	
	/// <summary>
	/// Passed to LoadRanking; the popularity tab sets it true and the total tab sets it false.
	/// </summary>
	private bool _hireList = false;
	/// <summary>
	/// Holds an eListType value as an int; it starts at 0, so Start loads the weekly list.
	/// </summary>
	private int _listType = 0;
	
	private CostumeInfo  _costumeInfoScript;
	
	/// <summary>
	/// Awake runs before Start, so the costume table is ready when Start's SetDisplayCharacter
	/// calls GetCostumePrefab.
	/// </summary>
	void Awake() {
		_costumeInfoScript = GameObject.Find("CostumeInfo").GetComponent<CostumeInfo>();
	}
    private void Start() {
		if (Version.PLATFORM != "MOBAGE") 
		{
	       	// Turns off the MobageButton component on MobageCallback for any platform other than
	       	// the one tested.
	       	MobageButton MobageCallbackObject = GameObject.Find("MobageCallback").transform.GetComponent("MobageButton") as MobageButton;
	            MobageCallbackObject.enabled = false;
	    }
		
		_myCharacterUID = CharacterScene.currentCharacterUID;

		if (_listType == (int)eListType.WEEK_RANKING) {			
			DBManager.instance.LoadRanking_Week(_page);
		} else { 			
			// Passes -1 directly, which equals the initial _classIDforSort.
			DBManager.instance.LoadRanking(_page, _levelRange, -1, _hireList);
		}		
		
		// Selects row 0 of the loaded page, so _selectedCharacterIndex is 0 and the fellow button
		// works before any row is tapped.
		int classID = DBManager.instance.GetClassID(0);
		SetDisplayCharacter(classID, 0);
		
		// On first entry this reads "1 / 50".
		GameObject.Find("GT_Page").guiText.text = _page.ToString() + " / " + _max_page.ToString();
		
		SetList();
		// Runs last so every popup starts hidden; its closes also set _windowJustClosed, so
		// OnSceneGUI ignores names until the first Update.
		CloseAllWindow();
	}
	
	/// <summary>
	/// Hides the friend notice, main menu, fellow and option windows in turn; each close clears the
	/// popup flag and marks a just-closed frame, even when that window was not open.
	/// </summary>
	private void CloseAllWindow() {
		NoticeWindowClose("NW_AddFriend");
		MainMenuWindowClose();
		FellowWindowClose();
		
		OptionWindowClose();
	}
	
	private void Update() {
		// LoadCharacter에서 윈도우가 바로 뜨고 바로 닫히는 현상을 방지
		if (_windowJustClosed) {
			// Clearing it here lets OnSceneGUI accept names again from this frame on.
			_windowJustClosed = false;
		}
		
		// Escape, which is the Android back key, closes every popup when one is open; otherwise it
		// goes to Character rather than prevScene.
		if (Input.GetKeyUp(KeyCode.Escape)) {
			// 윈도우가 열려있으면 닫는다.
			if (IsPopupWindow()) {
				CloseAllWindow();				
			}
			else {
	            Application.LoadLevel("Character");
			}
		}
		
				
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            // Records where the touch began so the first Moved frame has a start point.
            TouchMoved = Input.GetTouch(0).position;
        }
		
	    if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
		{
            float beforeTouchXPos = TouchMoved.x;
            float afterTouchXPos = Input.GetTouch(0).position.x;
            // Example: dragging left from x=300 to x=280 gives 20, so the model turns
            // 20*30*deltaTime degrees about world up, which is 10 degrees at 60 fps.
            float deltaXMovment = beforeTouchXPos - afterTouchXPos;
            _classObject.transform.Rotate(Vector3.up, deltaXMovment*30.0f*Time.deltaTime, Space.World);
		
            // Resetting the start point each frame makes the turn follow movement in each frame,
            // not the total drag distance.
            TouchMoved = Input.GetTouch(0).position;
		}
    }
	/// <summary>
	/// Handles the name of a pressed GUI button. IsButtonName plays the click sound on a match, so
	/// the click plays once, for the branch that is taken.
	/// </summary>
	public void OnSceneGUI(string name) {
		// 윈도우 닫히고 Scene 이동되는 버그 방지
		if (_windowJustClosed) {
			return;
		}
		
		// 팝업 윈도우가 열려있을때. 우선순위로 처리된다.
		if (IsPopupWindow()) {			
			if (IsButtonName(name, "msg_btn_friend_add_yes")) {
				// Sends a friend request for the name in GT_NameSelected, then closes the notice.
				RequestFriend();
				NoticeWindowClose("NW_AddFriend");
			}
			else if (IsButtonName(name, "msg_btn_friend_add_no")) {
				NoticeWindowClose("NW_AddFriend");
			}
			else if (IsButtonName(name, "btn_menu_close")) {
                MainMenuWindowClose();
            }
            else if (IsButtonName(name, "btn_menu_shop")) {
				// Setting ShopScene.prevScene first lets the shop come back to this scene.
				ShopScene.prevScene = "Ranking";
				Application.LoadLevel("Shop");
            }
			else if (IsButtonName(name, "btn_menu_option")) {
				MainMenuWindowClose();
				OptionWindowOpen();
			}
			else if (IsButtonName(name, "btn_confirm_option")) {
				OptionWindowClose();
			}
            else if (IsButtonName(name, "btn_check_eff_sound")) {
                SoundCheck _SoundCtrl = GetComponent("SoundCheck") as SoundCheck;
                // Toggles the setting in SoundCheck first, then refreshes the matching
                // OptionWindow check box so it shows the new state; the two chat and BGM branches
                // below follow the same order.
                _SoundCtrl.SetEffSoundOption();

                GameObject checkBtnWindow = GameObject.Find("OptionWindow");
                OptionWindow _btnCtrl = checkBtnWindow.GetComponent("OptionWindow") as OptionWindow;
                _btnCtrl.SetEffSoundOptionBtn();

            }
            else if (IsButtonName(name, "btn_check_bgm")) {
                SoundCheck _SoundCtrl = GetComponent("SoundCheck") as SoundCheck;
                _SoundCtrl.SetSoundOption();

                GameObject checkBtnWindow = GameObject.Find("OptionWindow");
                OptionWindow _btnCtrl = checkBtnWindow.GetComponent("OptionWindow") as OptionWindow;
                _btnCtrl.SetSoundOptionBtn();

            }
            else if (IsButtonName(name, "btn_check_chat")) {
                ChatMiniWindow _chatCtrl = GameObject.Find("ChattingBar").GetComponent("ChatMiniWindow") as ChatMiniWindow;
                _chatCtrl.SetEnableOption();

                GameObject checkBtnWindow = GameObject.Find("OptionWindow");
                OptionWindow _btnCtrl = checkBtnWindow.GetComponent("OptionWindow") as OptionWindow;
                _btnCtrl.SetChatOptionBtn();

            }
			else if (IsButtonName(name, "btn_menu_help")) {
				// Help opens only on the platform tested; elsewhere the button does nothing.
				if (Version.PLATFORM == "MOBAGE")
					openDocument((int)DocumentType.HELP);
			}
			else if (IsButtonName(name, "btn_menu_ranking")) {
				MainMenuWindowClose();
			}
			else if (IsButtonName(name, "btn_menu_friends")) {
				FriendListScene.prevScene = "Ranking";
				Application.LoadLevel("FriendList");
			}
			else if (IsButtonName(name, "btn_menu_stage")) {
				Application.LoadLevel("WorldMap");
			}
			else if (IsButtonName(name, "btn_menu_main")) {
				Application.LoadLevel("Character");
			}
			else if (IsButtonName(name, "btn_menu_mailbox")) {
				MailBoxScene.prevScene = "Ranking";
				Application.LoadLevel("MailBox");
			}
			else if (IsButtonName(name, "btn_menu_chat")) {
				Application.LoadLevel("testChat");
			}
			else if (IsButtonName(name, "btn_menu_auction")) {
				GameManger.LoadLevel("Auction");
			}
			else if (IsButtonName(name, "btn_menu_challenge") || IsButtonName(name, "btn_menu_chat") || IsButtonName(name, "btn_menu_guild")) {
				GameObject NoticeConsole = GameObject.Find("NoticeConsole");
            	NoticeConsole script = NoticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
				script.ShowMsg(Localization.MSG_ITS_BETA());
				script.HideMsg(2.0f);
			}
			else if (IsButtonName(name, "btn_fellow_no")) {
				FellowWindowClose();
			}
			else if (IsButtonName(name, "btn_fellow_yes")) {
				// Hiring costs level*1000 gold: a level 12 character costs 12000, so
				// CharacterScene.currentCharacterGold must be at least 12000.
				int level = DBManager.instance.GetLevel(_selectedCharacterIndex);
				if (CharacterScene.currentCharacterGold >= level*1000) {
					int _charUID = DBManager.instance.GetCharacterUID(_selectedCharacterIndex);
					// If HireFellow returns false, the window stays open and no message is shown.
					if (DBManager.instance.HireFellow(CharacterScene.currentCharacterUID, _charUID)) {
						FellowWindowClose();
						Application.LoadLevel("WorldMap");
					}
				}
				else {
					GameObject NoticeConsole = GameObject.Find("NoticeConsole");
            		NoticeConsole script = NoticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
					script.ShowMsg(Localization.MSG_NOT_ENOUGH_GOLD());
					script.HideMsg(2.0f);
				}
			}
			return;
		}
		
		
		// Row buttons are named character_info0 to character_info7; a match selects that row and
		// shows its model.
		for (int i=0; i<8; i++) {
			if (IsButtonName(name, "character_info"+i.ToString())) {
				int classID = DBManager.instance.GetClassID(i);
				SetDisplayCharacter(classID, i);
			}
		}
		
		if (IsButtonName(name, "btn_top_icon_back")) {
			// Goes back to whichever scene prevScene names.
			Application.LoadLevel(prevScene);
		}
	 	else if(IsButtonName(name,"btn_menu")) {
            MainMenuWindowOpen();
        }
		else if (IsButtonName(name, "page_next")) {
			// Pages forward only while below _max_page; the selection becomes -1, but the old
			// model stays on screen.
			if (_page < _max_page) {
				_page++;			
				_selectedCharacterIndex = -1;
				if (_listType == (int)eListType.WEEK_RANKING) {			
					DBManager.instance.LoadRanking_Week(_page);
				} 
				else {	
					// Uses the filter and _hireList set by the last tab, so paging stays inside
					// the current list.
					DBManager.instance.LoadRanking(_page, _levelRange, _classIDforSort, _hireList);
				}
				GameObject.Find("GT_Page").guiText.text = _page.ToString() + " / " + _max_page.ToString();				
				SetList();				
			}			
		}
		else if (IsButtonName(name, "page_prev")) {
			if (_page > 1) {
				_page--;			
				_selectedCharacterIndex = -1;
				if (_listType == (int)eListType.WEEK_RANKING) {			
					DBManager.instance.LoadRanking_Week(_page);
				} 
				else {
					DBManager.instance.LoadRanking(_page, _levelRange, _classIDforSort, _hireList);
				}
				GameObject.Find("GT_Page").guiText.text = _page.ToString() + " / " + _max_page.ToString();
				SetList();
			}			
		}
		else if (IsButtonName(name, "btn_invite_friend")) {
			// Opens the yes/no notice, whose yes branch above sends the request.
			NoticeWindowOpen("NW_AddFriend", Localization.WIN_ADD_FRIEND());			
		}
		else if (IsButtonName(name, "btn_invite_party")) {
			// -1 means no character is selected, as after a page or tab change until a row is
			// tapped. After Start, row 0 is already selected.
			if (_selectedCharacterIndex != -1) {			
				FellowWindowOpen();
				
			}
		}

		
		else if (IsButtonName(name, "btn_week_ranking")) {			
			// Week tab: back to page 1 of 50; _classIDforSort and _hireList keep their values, and
			// the week load does not take them.
			_listType = (int)eListType.WEEK_RANKING;
			_page = 1;
			_selectedCharacterIndex = -1;
			_max_page = 50;			
			DBManager.instance.LoadRanking_Week(_page);			
			GameObject.Find("GT_Page").guiText.text = _page.ToString() + " / " + _max_page.ToString();				
			SetList();
		}
        else if (IsButtonName(name, "btn_class_sort_all")) {
			// Total tab: clears the class filter and the hire flag and allows 100 pages.
			_listType = (int)eListType.TOTAL_RANKING;
			_classIDforSort = -1;
			_max_page = 100;
			_page = 1;	
			_selectedCharacterIndex = -1;
			_hireList = false;
			DBManager.instance.LoadRanking(_page, _levelRange, _classIDforSort, _hireList);
			GameObject.Find("GT_Page").guiText.text = _page.ToString() + " / " + _max_page.ToString();				
			SetList();
		}       
        else if (IsButtonName(name, "btn_popular")) {
			// The same as the total tab except that _hireList is true, which is the only
			// difference in the LoadRanking arguments.
			_listType = (int)eListType.POPULARITY;
			_classIDforSort = -1;
			_page = 1;
			_selectedCharacterIndex = -1;
			_max_page = 100;
			_hireList = true;
			DBManager.instance.LoadRanking(_page, _levelRange, _classIDforSort, _hireList);
			GameObject.Find("GT_Page").guiText.text = _page.ToString() + " / " + _max_page.ToString();				
			SetList();
		}
	}
	
	
	
	/// <summary>
	/// Replaces the shown model with one for row selectedIndex. A body costume prefab matching the
	/// row's costume UID and class is used before the plain class prefab for the row's gender. If
	/// neither exists, the method returns with no model and the name label unchanged, although the
	/// selection has already moved.
	/// </summary>
	private void SetDisplayCharacter(int classID, int selectedIndex) {		
		DestroyObject(_classObject);
		_selectedCharacterIndex = selectedIndex;
		
		Vector3 pos = new Vector3(0,0.15f,0);
		
		// 코스튬이 있으면 코스튬 프리펩 소환
		int costumeBodyUID = DBManager.instance.GetCostumeBodyUID(selectedIndex);
		GameObject costumePrefab = GetCostumePrefab(costumeBodyUID, classID);
		if (costumePrefab == null) {
			// 프리펩 소환
			int gender = DBManager.instance.GetGender(selectedIndex);
			GameObject prefab = GetClassPrefab(classID, gender);
			if (prefab == null) {
				return;
			}
			_classObject = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
			
			CharacterBase script = _classObject.GetComponent("CharacterBase") as CharacterBase;
			script.SetEquipment_Enchant(selectedIndex);
		}
		else {				
			_classObject = Instantiate(costumePrefab, pos, Quaternion.identity) as GameObject;
			
			CharacterBase script = _classObject.GetComponent("CharacterBase") as CharacterBase;
			script.SetCostume_Enchant(selectedIndex);
		}	
		
		// The head costume is applied after the body because it needs the spawned _classObject.
		int costumeHeadUID = DBManager.instance.GetCostumeHeadUID(selectedIndex);
		GameObject costumeHeadPrefab = GetCostumePrefab(costumeHeadUID, classID);
		if (costumeHeadPrefab != null) {	
			CharacterBase script = _classObject.GetComponent("CharacterBase") as CharacterBase;
			script.SetCostumeHead(costumeHeadPrefab);
		}		
		
		// LookRotation toward -z is a 180 degree turn about y; multiplying by Euler(-90,0,0)
		// afterwards applies the x tilt in that turned local frame.
		Vector3 relativePos = new Vector3(0, 0, -1);
		Quaternion rotation = Quaternion.LookRotation(relativePos);
		rotation *= Quaternion.Euler(-90.0f, 0, 0);
		_classObject.transform.rotation = rotation;
		
		CharacterWalk _characterWalk = _classObject.transform.GetComponent("CharacterWalk") as CharacterWalk;
		// Damage and defense are read before CharacterWalk is destroyed; afterwards the walk, HP
		// bar and shadow parts are removed, leaving only the model.
		_damageOfCharacter = (int)_characterWalk.CalcDamage();
		_defenseOfCharacter = (int)_characterWalk.CalcDefense();
		Object.Destroy(_characterWalk);
		
		PlayerHPBar _playerhp = _classObject.transform.GetComponent("PlayerHPBar") as PlayerHPBar;
		Object.Destroy(_playerhp);
		
		Object.Destroy((_classObject.transform.FindChild("Shadow")).gameObject);
		
		// This label is the name that the friend request methods send.
		GameObject.Find("GT_NameSelected").guiText.text = DBManager.instance.GetName(selectedIndex);
	}
	
	/// <summary>
	/// Searches the costume table in order for an entry matching both class ID and UID; the first
	/// match wins, and null means no costume, which makes SetDisplayCharacter fall back to the
	/// class prefab.
	/// </summary>
	public GameObject GetCostumePrefab(int uID, int classID){
		for(int i=0;i< _costumeInfoScript._costumeInfo.Length;i++){
			if(_costumeInfoScript._costumeInfo[i].classID == classID && _costumeInfoScript._costumeInfo[i].uID == uID){
				return _costumeInfoScript._costumeInfo[i].prefab;
			}
		}
		return null;
	}	
	
	/// <summary>
	/// Looks up ClassInfo on each call and defers to it for the prefab.
	/// </summary>
	private GameObject GetClassPrefab(int classID, int gender) {
        ClassInfo _script = GameObject.Find("ClassInfo").GetComponent("ClassInfo") as ClassInfo;
		return _script.GetClassPrefab(classID, gender);
	}
	
	/// <summary>
	/// Clears all 8 rows first, then fills only the rows that were loaded.
	/// </summary>
	private void SetList() {
		// Rows past the loaded count stay blank with disabled info buttons; for example, a page
		// with 3 characters shows rows 0 to 2 only.
		for (int i=0; i<8; i++) {
			// 초기화
			GameObject.Find("RankList"+i.ToString()).guiTexture.texture = null;
			GameObject.Find("RankList"+i.ToString()).transform.FindChild("GT_Rank").guiText.text = "";
			GameObject.Find("RankList"+i.ToString()).transform.FindChild("GT_Level").guiText.text = "";
			GameObject.Find("RankList"+i.ToString()).transform.FindChild("GT_Name").guiText.text = "";	
			GameObject.Find("RankList"+i.ToString()).transform.FindChild("icon_costume").guiTexture.enabled = false;		
			GameObject.Find("RankList"+i.ToString()).transform.FindChild("btn_info").guiTexture.enabled = false;
			MyGUIBtn script = GameObject.Find("RankList"+i.ToString()).transform.FindChild("btn_info").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
			script.SetBtnEnable(false);
		}
		
		// Row i shows DBManager entry i, so entries map one-to-one onto RankList0 to RankList7.
		for (int i=0; i<DBManager.instance.GetCharacterLoadedCount(); i++) {
			// 표기
			GameObject.Find("RankList"+i.ToString()).guiTexture.texture = texture[DBManager.instance.GetClassID(i)];

			GameObject.Find("RankList"+i.ToString()).transform.FindChild("GT_Rank").guiText.text = DBManager.instance.GetCharacterRank(i).ToString();
			GameObject.Find("RankList"+i.ToString()).transform.FindChild("GT_Level").guiText.text = "Lv."+DBManager.instance.GetLevel(i).ToString();
			GameObject.Find("RankList"+i.ToString()).transform.FindChild("GT_Name").guiText.text = DBManager.instance.GetName(i);		
			// The costume icon was disabled in the first loop, so only costumed rows show it.
			if(IsCostumePlayer(i)){
				GameObject.Find("RankList"+i.ToString()).transform.FindChild("icon_costume").guiTexture.enabled = true;
			}
			GameObject.Find("RankList"+i.ToString()).transform.FindChild("btn_info").guiTexture.enabled = true;			
			MyGUIBtn script = GameObject.Find("RankList"+i.ToString()).transform.FindChild("btn_info").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
			script.SetBtnEnable(true);
		}
		
		// The tab highlight is refreshed after every list load so it follows _listType.
		SetTabButton();
	}
	
	/// <summary>
	/// Plays only when PlayerPrefs key effSound is 1; a missing key reads as 0, so the sound stays
	/// off until the option is saved.
	/// </summary>
	private void AudioPlay(AudioClip audioClip){
			if (PlayerPrefs.GetInt("effSound") ==1)
				audio.PlayOneShot(audioClip);
	}	
	
	/// <summary>
	/// Exact comparison; on a match it plays the click, so every branch test in OnSceneGUI also
	/// triggers the click sound.
	/// </summary>
	private bool IsButtonName(string name, string menu) {
		if (name == menu) {
			AudioPlay(_buttonClick);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// A row counts as costumed when either the current head or body costume UID is 2000 or more;
	/// for example, head 0 and body 2003 gives true.
	/// </summary>
	private bool IsCostumePlayer(int index){
		if(DBManager.instance.GetCurrentCostumeHeadUID(index) >= 2000){
			return true;
		}
		
		if(DBManager.instance.GetCurrentCostumeBodyUID(index) >= 2000){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Sends the displayed name of the selected character, so that label must be set
	/// before this runs.
	/// </summary>
	private void AddFriendCharacter() {
		string selectedName = GameObject.Find("GT_NameSelected").guiText.text;
		// On success or failure it shows a fixed localized message for 2 seconds.
		if (DBManager.instance.SetFriend(_myCharacterUID, selectedName)) {
        	GameObject NoticeConsole = GameObject.Find("NoticeConsole");
        	NoticeConsole script = NoticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
			script.ShowMsg(Localization.MSG_ADD_FRIEND_SUCCESS());
			script.HideMsg(2.0f);
		}
		else {
         	GameObject NoticeConsole = GameObject.Find("NoticeConsole");
        	NoticeConsole script = NoticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
			script.ShowMsg(Localization.MSG_ADD_FRIEND_FAILED());
			script.HideMsg(2.0f);
		}
	}
	
	/// <summary>
	/// Unlike AddFriendCharacter, a failure shows the text DBManager returns through rtnData
	/// instead of a fixed message.
	/// </summary>
	private void RequestFriend() {
		string selectedName = GameObject.Find("GT_NameSelected").guiText.text;
		string rtnData = string.Empty;
		if (DBManager.instance.RequestFriend(_myCharacterUID, selectedName, out rtnData)) {
        	GameObject NoticeConsole = GameObject.Find("NoticeConsole");
        	NoticeConsole script = NoticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
			script.ShowMsg(Localization.MSG_SENT_REQ_FRIEND());
			script.HideMsg(2.0f);
		}
		else {
         	GameObject NoticeConsole = GameObject.Find("NoticeConsole");
        	NoticeConsole script = NoticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
			script.ShowMsg(rtnData);
			script.HideMsg(2.0f);
		}
	}
	
	/// <summary>
	/// Unchecks all three tabs, then checks the one for _listType, so exactly one is checked for
	/// any of the three enum values.
	/// </summary>
	private void SetTabButton() {
		MyGUIBtn script = null;
		script = GameObject.Find("tap_week").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		script.SetCheckedButton(false);
		script = GameObject.Find("tap_total").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		script.SetCheckedButton(false);
		script = GameObject.Find("tap_popularity").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		script.SetCheckedButton(false);
		
		if (_listType == (int)eListType.WEEK_RANKING) {			
			script = GameObject.Find("tap_week").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
			script.SetCheckedButton(true);
		}
		else if (_listType == (int)eListType.TOTAL_RANKING) {			
			script = GameObject.Find("tap_total").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
			script.SetCheckedButton(true);
		}
		else if (_listType == (int)eListType.POPULARITY) {			
			script = GameObject.Find("tap_popularity").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
			script.SetCheckedButton(true);
		}		
	}
	
	/// <summary>
	/// Shows the named notice, its yes and no buttons and msg, then marks a popup open so
	/// OnSceneGUI routes names to the popup branch.
	/// </summary>
	private void NoticeWindowOpen(string windowName, string msg) {
		GameObject go = GameObject.Find(windowName);
		go.guiTexture.enabled = true;
		go.transform.FindChild("btn_no").guiTexture.enabled = true;
		MyGUIBtn script = go.transform.FindChild("btn_no").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		script.SetBtnEnable(true);
		go.transform.FindChild("btn_yes").guiTexture.enabled = true;
		script = go.transform.FindChild("btn_yes").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		script.SetBtnEnable(true);	
		go.transform.FindChild("GT_Notice").guiText.text = msg;
		
		SetOnlyMsgToPopupWindow(true);
	}
	
	/// <summary>
	/// Undoes NoticeWindowOpen and clears the text; the final call starts the just-closed frame.
	/// </summary>
	private void NoticeWindowClose(string windowName) {
		GameObject go = GameObject.Find(windowName);
		go.guiTexture.enabled = false;
		go.transform.FindChild("btn_no").guiTexture.enabled = false;
		MyGUIBtn script = go.transform.FindChild("btn_no").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		script.SetBtnEnable(false);
		go.transform.FindChild("btn_yes").guiTexture.enabled = false;
		script = go.transform.FindChild("btn_yes").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		script.SetBtnEnable(false);
		go.transform.FindChild("GT_Notice").guiText.text = string.Empty;
		
		SetOnlyMsgToPopupWindow(false);
	}
	
    /// <summary>
    /// Opening any window goes through SetOnlyMsgToPopupWindow(true), which turns on the dark
    /// backdrop and popup routing.
    /// </summary>
    public void OptionWindowOpen() {
        GameObject go = GameObject.Find("OptionWindow");

        OptionWindow _OptionWindow = go.GetComponent("OptionWindow") as OptionWindow;
        _OptionWindow.Open();

        SetOnlyMsgToPopupWindow(true);
    }

    public void OptionWindowClose() {
        GameObject go = GameObject.Find("OptionWindow");

        OptionWindow _OptionWindow = go.GetComponent("OptionWindow") as OptionWindow;
        _OptionWindow.Close();

        SetOnlyMsgToPopupWindow(false);
    }	
	
	/// <summary>
	/// Fills the hire window from the selected row; attack and defense are the values cached by the
	/// last SetDisplayCharacter.
	/// </summary>
	private void FellowWindowOpen() {
		GameObject go = GameObject.Find("FellowWindow");
		
		go.guiTexture.enabled = true;
		go.transform.FindChild("btn_yes").guiTexture.enabled = true;
		MyGUIBtn script = go.transform.FindChild("btn_yes").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		script.SetBtnEnable(true);
		go.transform.FindChild("btn_no").guiTexture.enabled = true;
		script = go.transform.FindChild("btn_no").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		script.SetBtnEnable(true);	
		go.transform.FindChild("icon_class").guiTexture.enabled = true;
		go.transform.FindChild("GT_Attack").guiText.enabled = true;
		go.transform.FindChild("GT_CurrentGold").guiText.enabled = true;
		go.transform.FindChild("GT_Defense").guiText.enabled = true;
		go.transform.FindChild("GT_Level").guiText.enabled = true;
		go.transform.FindChild("GT_Name").guiText.enabled = true;
		go.transform.FindChild("GT_Price").guiText.enabled = true;
		go.transform.FindChild("GT_UseCount").guiText.enabled = true;
		
		go.transform.FindChild("GT_Name").guiText.text = DBManager.instance.GetName(_selectedCharacterIndex);
		int level = DBManager.instance.GetLevel(_selectedCharacterIndex);
		go.transform.FindChild("GT_Level").guiText.text = level.ToString();
		go.transform.FindChild("GT_UseCount").guiText.text = "10";
		go.transform.FindChild("GT_CurrentGold").guiText.text = CharacterScene.currentCharacterGold.ToString();
		// Uses the same level*1000 as the hire branch, so level 7 shows 7000.
		go.transform.FindChild("GT_Price").guiText.text = (level * 1000).ToString();
		go.transform.FindChild("GT_Attack").guiText.text = _damageOfCharacter.ToString();
		go.transform.FindChild("GT_Defense").guiText.text = _defenseOfCharacter.ToString();
		int classID = DBManager.instance.GetClassID(_selectedCharacterIndex);
		go.transform.FindChild("icon_class").guiTexture.texture = texture[classID];
		
		SetOnlyMsgToPopupWindow(true);
	}
	
	/// <summary>
	/// Hides every element FellowWindowOpen enabled and ends popup routing.
	/// </summary>
	private void FellowWindowClose() {
		GameObject go = GameObject.Find("FellowWindow");
		
		go.guiTexture.enabled = false;
		go.transform.FindChild("btn_yes").guiTexture.enabled = false;
		MyGUIBtn script = go.transform.FindChild("btn_yes").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		script.SetBtnEnable(false);
		go.transform.FindChild("btn_no").guiTexture.enabled = false;
		script = go.transform.FindChild("btn_no").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		script.SetBtnEnable(false);		
		go.transform.FindChild("icon_class").guiTexture.enabled = false;
		go.transform.FindChild("GT_Attack").guiText.enabled = false;
		go.transform.FindChild("GT_CurrentGold").guiText.enabled = false;
		go.transform.FindChild("GT_Defense").guiText.enabled = false;
		go.transform.FindChild("GT_Level").guiText.enabled = false;
		go.transform.FindChild("GT_Name").guiText.enabled = false;
		go.transform.FindChild("GT_Price").guiText.enabled = false;
		go.transform.FindChild("GT_UseCount").guiText.enabled = false;
		
		SetOnlyMsgToPopupWindow(false);
	}
	
	/// <summary>
	/// Called from the btn_menu branch; its buttons are handled in OnSceneGUI's popup branch.
	/// </summary>
	public void MainMenuWindowOpen() {
        GameObject go = GameObject.Find("MainMenuWindow");

        MainMenuWindow _MainMenuWindow = go.GetComponent("MainMenuWindow") as MainMenuWindow;
        _MainMenuWindow.Open();

        SetOnlyMsgToPopupWindow(true);
    }

    public void MainMenuWindowClose() {
        GameObject go = GameObject.Find("MainMenuWindow");

        MainMenuWindow _MainMenuWindow = go.GetComponent("MainMenuWindow") as MainMenuWindow;
        _MainMenuWindow.Close();

        SetOnlyMsgToPopupWindow(false);
    }
	
	// 팝업창이 열려있다는 메시지만 셋팅
	private void SetOnlyMsgToPopupWindow(bool flag) {
		// 윈도우가 꺼진 시점을 체크 
		if (!flag) {
			// Set only on close; OnSceneGUI ignores names while it is set, and Update clears it.
			_windowJustClosed = true;
		}
		
		// One flag serves every window, so any close clears the backdrop and routing.
		GameObject.Find("popup_black_bg").guiTexture.enabled = flag;
		_popupWindow = flag;
	}
	
	private bool IsPopupWindow() {
		return _popupWindow;
	}
	    
	/// <summary>
	/// Opens the platform document of the given type; onDialogComplete runs on dismiss and does
	/// nothing.
	/// </summary>
	private void openDocument(int type) {
		MobageKRService.openDocument(type, new DialogCompleteCallBackLib.onDismiss(onDialogComplete));
	}
	
	public void onDialogComplete(){
		
	}    
}
