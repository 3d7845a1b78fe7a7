/*
 * Runs the friend list screen. On start it loads one page of the current list type from
 * DBManager.instance into eight fixed row objects. Button presses arrive by name through
 * OnSceneGUI, which either drives the open popup or acts on the list. Selecting a row builds a 3D
 * preview of that character, caches its attack and defense, and writes its name to
 * GT_NameSelected, which delete and hire read back later. Every popup open or close goes through
 * SetOnlyMsgToPopupWindow, whose single flag decides whether OnSceneGUI takes the popup branch and
 * whether the back key closes windows or leaves the scene.
 */
using UnityEngine;

public class FriendListScene : MonoBehaviour 
{
	/// <summary>
	/// Scene loaded by the top back button; the Android back key in Update loads Character instead,
	/// whatever this holds.
	/// </summary>
	public static string prevScene = "Character";
	
	// Prefab
	public GameObject[] ClassPrefab;
	
	/// <summary>
	/// Preview model built by SetDisplayCharacter; it is destroyed and replaced on each new
	/// selection or successful delete, and Update rotates it while it exists.
	/// </summary>
	private GameObject _classObject;
	
	// Texture
	public Texture2D[] texture;
	
	/// <summary>
	/// Last touch position seen; Update measures each drag step against it and then moves it
	/// forward, so rotation follows the finger step by step rather than from where the touch began.
	/// </summary>
	private Vector2 TouchMoved;
	
	/// <summary>
	/// Played by IsButtonName on every name match, if effect sounds are on.
	/// </summary>
	public AudioClip _buttonClick;
	
	/// <summary>
	/// Current player's character UID, copied from CharacterScene in Start and passed to every
	/// DBManager friend call.
	/// </summary>
	private int _myCharacterUID;
	
	// Virtual page
	private int _page = 1;
	/// <summary>
	/// Fixed page count used as the page label denominator and as the upper bound for page_next; it
	/// is not read from DBManager.
	/// </summary>
	private int _max_page = 100;
	/// <summary>
	/// Which list is loaded: 0 sent requests, 1 received requests, 2 friends, 3 recommendations,
	/// matching the four tab buttons; it also decides which row buttons SetList enables and whether
	/// delete may run.
	/// </summary>
	private int _listType = 2;
	
	/// <summary>
	/// One flag shared by every popup, so closing any popup clears it even if another was opened.
	/// </summary>
	private bool _popupWindow;
	
	public GUIStyle _myInputStyle;
	/// <summary>
	/// Text typed in the add-friend field; cleared on cancel and after a request is sent.
	/// </summary>
	private string stringToEdit = string.Empty;
	
	/// <summary>
	/// x and y are fractions of the screen measured from the bottom-left, while width and height
	/// are pixels that Start scales by the screen expand rate; OnGUI centers the field on that
	/// point.
	/// </summary>
	public Rect _inputBox;
	/// <summary>
	/// Maximum text length passed to GUI.TextField.
	/// </summary>
	public int _inputStringCount;
	
	/// <summary>
	/// Set only by AddFriendWindowOpen and cleared by AddFriendWindowClose; OnGUI draws the field
	/// only while it is true.
	/// </summary>
	private bool _enableInput;
	
	/// <summary>
	/// Row index into the loaded page, not a UID; -1 when no row is selected, and reset to -1 by
	/// every SetList.
	/// </summary>
	private int _selectedCharacterIndex;
	
	/// <summary>
	/// Attack and defense of the previewed character, worked out in SetDisplayCharacter before its
	/// CharacterWalk is removed and shown later by FellowWindowOpen.
	/// </summary>
	private int _damageOfCharacter;
	private int _defenseOfCharacter;
	
	public Font _fontBigSize;
	
	/// <summary>
	/// Costume table found once in Awake so GetCostumePrefab can search it; Awake runs before
	/// Start, so it is ready before any row is clicked.
	/// </summary>
	private CostumeInfo _costumeInfoScript;
	
	void Awake()
	{
		_costumeInfoScript =
			GameObject.Find("CostumeInfo").GetComponent("CostumeInfo") as CostumeInfo;
	}
	
	// Use this for initialization
	void Start () 
	{
		// Outside the Mobage platform the Mobage callback button is disabled.
		if(Version.PLATFORM != "MOBAGE")
		{
			MobageButton mobageBtn = GameObject.Find("MobageCallback").transform.GetComponent("MobageButton") as MobageButton;
			mobageBtn.enabled = false;
		}
	
		// The UID must be set before LoadFriendList, which passes it to DBManager.
		_myCharacterUID = CharacterScene.currentCharacterUID;
		// The screen always opens on the friends tab.
		_listType = 2;
		// Loading comes before SetList, which fills the rows from what DBManager now holds.
		LoadFriendList();
		
		float pixelExpandLvl = DBManager.instance.GetScreenPixelExpandRate();
		// Only width and height are scaled; x and y stay screen fractions. A 200x40 box at expand
		// rate 1.5 becomes 300x60 pixels.
		_inputBox = new Rect(_inputBox.x, _inputBox.y, _inputBox.width*pixelExpandLvl, _inputBox.height*pixelExpandLvl);
		
		// Page label reads like "1 / 100".
		GameObject.Find("GT_Page").guiText.text = _page.ToString()+" / "+_max_page.ToString();

		SetList();
		// Hides every popup and the dark background, leaving the popup flag false so the first
		// press reaches the list branch of OnSceneGUI.
		CloseAllWindow();
		
		// The two largest expand levels switch the input field to the big font.
		if(pixelExpandLvl == DBManager.instance.pixelExpandLvl3 ||
			pixelExpandLvl == DBManager.instance.pixelExpandLvl4)
		{
			_myInputStyle.font = _fontBigSize;
		}
	}
	
	// 오픈된 창을 모두 닫음
	private void CloseAllWindow()
	{
		// Each close also clears the shared popup flag, so after this call it is false.
		NoticeWindowClose("NW_FriendDelete");
		AddFriendWindowClose();
		MainMenuWindowClose();
		FellowWindowClose();
		OptionWindowClose();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// 안드로이드에서의 back키
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			// With a popup open the back key closes all windows; otherwise it leaves for the
			// Character scene.
			if(IsPopupWindow())
			{
				CloseAllWindow();
			}
			else
			{
				Application.LoadLevel("Character");
			}
		}
		
		// 배경 회전 시점
		
		if(Input.touchCount <= 0)
			return;
		
		if(Input.GetTouch(0).phase == TouchPhase.Began)
	    {
			TouchMoved = Input.GetTouch(0).position;
		}
	
	    if(Input.GetTouch(0).phase == TouchPhase.Moved)
		{
			float beforeTouchXPos = TouchMoved.x;
	        float afterTouchXPos =  Input.GetTouch(0).position.x;
			// A drag to the left gives a positive value. Example: x going from 300 to 280 gives
			// 20, and at deltaTime 0.02 the model turns 20*30*0.02 = 12 degrees about the up axis.
			float subValue = beforeTouchXPos - afterTouchXPos;

	        // No model exists before the first row click or after a delete.
	        if(_classObject != null)
	        	_classObject.transform.Rotate(Vector3.up * subValue * 30 * Time.deltaTime);
	        // Moving the reference every frame makes the next step relative to this one, so
	        // rotation speed tracks finger speed.
	        TouchMoved = Input.GetTouch(0).position;
		}	
	}
	
	void OnGUI()
	{
		if(_enableInput == true)
		{
			// Converts from the bottom-left fraction to GUI coordinates, whose origin is top-left,
			// and centers the box. On an 800x480 screen with x 0.5, y 0.5 and a 200x40 box: _x =
			// 400 - 100 = 300, _y = 480 - (240 + 20) = 220.
			float _x = _inputBox.x*Screen.width -_inputBox.width/2;
			float _y = Screen.height-(_inputBox.y*Screen.height + _inputBox.height/2);
		
			stringToEdit = GUI.TextField(
				new Rect(_x,_y,this._inputBox.width,this._inputBox.height), 
				stringToEdit, this._inputStringCount, _myInputStyle);
		}
	}
	
	//------------------- Button Control -------------------//
	
	public void OnSceneGUI(string name)
	{	
		// While any popup is open only popup and menu names are handled, and the branch returns,
		// so row, tab and paging buttons are ignored.
		if(IsPopupWindow())
		{
			if(IsButtonName(name, "msg_btn_friend_del_yes"))
			{
				// Delete runs before the window closes; it checks the list type and the selected
				// name itself.
				DeleteFriendCharacter();
				NoticeWindowClose("NW_FriendDelete");
			}
			else if(IsButtonName(name, "msg_btn_friend_del_no"))
			{
				NoticeWindowClose("NW_FriendDelete");
			}
			else if(IsButtonName(name, "btn_cancel"))
			{
				stringToEdit = string.Empty;
				AddFriendWindowClose();
			}
			else if(IsButtonName(name, "btn_add_friend"))
			{
				// An empty field just closes the window without asking DBManager.
				if(stringToEdit == string.Empty)
				{
					AddFriendWindowClose();
				}
				else
				{
					// The request is sent before the window closes and the field is cleared.
					RequestFriend(stringToEdit);
					AddFriendWindowClose();
					stringToEdit = string.Empty;
				}
			}
			else if(IsButtonName(name, "btn_menu_close"))
			{
				MainMenuWindowClose();
			}
			else if(IsButtonName(name, "btn_menu_shop"))
			{
				// Marks this scene as the one Shop came from.
				ShopScene.prevScene = "FriendList";
				// loading Shop scene 
				Application.LoadLevel("Shop");
			}
			else if(IsButtonName(name, "btn_menu_option"))
			{
				MainMenuWindowClose();
				OptionWindowOpen();
			}
			else if(IsButtonName(name, "btn_confirm_option"))
			{
				OptionWindowClose();
			}
			else if(IsButtonName(name, "btn_check_eff_sound"))
			{
				// Toggles the effect sound setting, then has the option window redraw its checkbox
				// to match.
				SoundCheck soundCheck = GetComponent("SoundCheck") as SoundCheck;
				soundCheck.SetEffSoundOption();
				
				GameObject optionWindow = GameObject.Find("OptionWindow");
				OptionWindow scriptOptionWindow = optionWindow.GetComponent("OptionWindow") as OptionWindow;
				scriptOptionWindow.SetEffSoundOptionBtn();
			}
			else if(IsButtonName(name, "btn_check_bgm"))
			{
				// Toggles the background music setting, then has the option window redraw its
				// checkbox to match.
				SoundCheck soundCheck = GetComponent("SoundCheck") as SoundCheck;
				soundCheck.SetSoundOption();
				
				GameObject optionWindow = GameObject.Find("OptionWindow");
				OptionWindow scriptOptionWindow = optionWindow.GetComponent("OptionWindow") as OptionWindow;
				scriptOptionWindow.SetSoundOptionBtn();
			}
			else if(IsButtonName(name, "btn_check_chat"))
			{
				// Toggles the chat bar option, then updates the matching checkbox in the option
				// window.
				ChatMiniWindow chatMiniWindow = GameObject.Find("ChattingBar").GetComponent("ChatMiniWindow") as ChatMiniWindow;
				chatMiniWindow.SetEnableOption();
				
				GameObject optionWindow = GameObject.Find("OptionWindow");
				OptionWindow scriptOptionWindow = optionWindow.GetComponent("OptionWindow") as OptionWindow;
				scriptOptionWindow.SetChatOptionBtn();
			}
			else if(IsButtonName(name, "btn_menu_help"))
			{
				// Help opens only on Mobage; elsewhere the press does nothing beyond the click
				// sound.
				if(Version.PLATFORM == "MOBAGE")
					openDocument((int)Mobage.Common.Dialog.DocumentType.HELP);
			}
			else if(IsButtonName(name, "btn_menu_ranking"))
			{
				RankingScene.prevScene = "FriendList";
				Application.LoadLevel("Ranking");
			}
			else if(IsButtonName(name, "btn_menu_friends"))
			{
				MainMenuWindowClose();
			}
			else if(IsButtonName(name, "btn_menu_stage"))
			{
				Application.LoadLevel("WorldMap");
			}
			else if(IsButtonName(name, "btn_menu_main"))
			{
				Application.LoadLevel("Character");
			}
			else if(IsButtonName(name, "btn_menu_mailbox"))
			{
				MailBoxScene.prevScene = "FriendList";
				Application.LoadLevel("MailBox");
			}
			else if(IsButtonName(name, "btn_menu_chat"))
			{
				Application.LoadLevel("testChat");
			}
			else if(IsButtonName(name, "btn_menu_auction"))
			{
				GameManger.LoadLevel("Auction");
			}
			else if(IsButtonName(name, "btn_menu_challenge")||
					IsButtonName(name, "btn_menu_chat")||
					IsButtonName(name, "btn_menu_guild"))
			{
				GameObject noticeConsole = GameObject.Find("NoticeConsole");
				NoticeConsole scriptNoticeConsole = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
				scriptNoticeConsole.ShowMsg(Localization.MSG_ITS_BETA());
				scriptNoticeConsole.HideMsg(2);
			}
			else if(IsButtonName(name, "btn_fellow_no"))
			{
				FellowWindowClose();
			}
			else if(IsButtonName(name, "btn_fellow_yes"))
			{
				// Hire price is the selected character's level times 1000, the same formula
				// FellowWindowOpen shows, so level 7 costs 7000 gold. Gold is read from
				// CharacterScene and is not changed here.
				int price = DBManager.instance.GetLevel(_selectedCharacterIndex)*1000;
				if(CharacterScene.currentCharacterGold < price)
				{
					GameObject noticeConsole = GameObject.Find("NoticeConsole");
					NoticeConsole scriptNoticeConsole = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
					scriptNoticeConsole.ShowMsg(Localization.MSG_NOT_ENOUGH_GOLD());
					scriptNoticeConsole.HideMsg(2);
				}
				else
				{
					int friendUID = 
						DBManager.instance.GetCharacterUID(_selectedCharacterIndex);
					// On a successful hire the window closes and the world map loads; otherwise
					// the window stays open and no message is shown.
					if(DBManager.instance.HireFellow(_myCharacterUID, friendUID) == true)
					{
						FellowWindowClose();
						Application.LoadLevel("WorldMap");				
					}
				}
			}
			
			return;
		}
	
		// 캐릭터 클릭 시
		for(int i=0;i<DBManager.instance.GetCharacterLoadedCount();i++)
		{
			// Row buttons carry the row index in their name, so character_info3 selects the fourth
			// loaded row.
			if(IsButtonName(name, "character_info"+i.ToString()))
			{
				// The class ID drives both the costume lookup and the fallback class prefab.
				int classID = DBManager.instance.GetClassID(i);
				SetDisplayCharacter(classID, i);
			}
		}
		
		// 친구 요청 수락, 거절 버튼
		for(int i=0;i<DBManager.instance.GetCharacterLoadedCount();i++)
		{
			// Accept sends the row's name, not its UID; on success the list is reloaded so the
			// rows reflect the change.
			if(IsButtonName(name, "btn_friend_accept"+i.ToString()))
			{
				string errMsg = string.Empty;
				string friendName = DBManager.instance.GetName(i);
				if(DBManager.instance.AllowFriend(_myCharacterUID, friendName, out errMsg) == true)
				{
					GameObject noticeConsole = GameObject.Find("NoticeConsole");
					NoticeConsole scriptNoticeConsole = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
					scriptNoticeConsole.ShowMsg(Localization.MSG_ACCEPT_FRIEND());
					scriptNoticeConsole.HideMsg(2);
					LoadFriendList();
					SetList();
				}
				else
				{
					GameObject noticeConsole = GameObject.Find("NoticeConsole");
					NoticeConsole scriptNoticeConsole = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
					scriptNoticeConsole.ShowMsg(errMsg);
					scriptNoticeConsole.HideMsg(2);
				}
				break;
			}
		}
		
		// 보낸 요청 취소 버튼
		for(int i=0;i<DBManager.instance.GetCharacterLoadedCount();i++)
		{
			// Cancelling a sent request and rejecting a received one both end in DelFriend and
			// differ only in the message shown.
			if(IsButtonName(name, "btn_friend_cancel"+i.ToString()))
			{
				string friendName = DBManager.instance.GetName(i);
				CancelRequestFriend(friendName);
				break;
			}
		}
		
		// 추천 목록 친구 요청 버튼
		for(int i=0;i<DBManager.instance.GetCharacterLoadedCount();i++)
		{
			// Recommendation rows send a request by row name through the same path as the
			// add-friend window.
			if(IsButtonName(name, "btn_friend_request"+i.ToString()))
			{
				string friendName = DBManager.instance.GetName(i);
				RequestFriend(friendName);
				break;
			}
		}
		
		for(int i=0;i<DBManager.instance.GetCharacterLoadedCount();i++)
		{
			if(IsButtonName(name, "btn_friend_reject"+i.ToString()))
			{
				string friendName = DBManager.instance.GetName(i);
				RejectFriend(friendName);
				break;
			}
		}
		
		
		// Uses prevScene, unlike the Android back key.
		if(IsButtonName(name, "btn_top_icon_back"))
		{
			Application.LoadLevel(prevScene);
		}
		else if(IsButtonName(name, "btn_menu"))
		{
			MainMenuWindowOpen();
		}
		else if(IsButtonName(name, "page_next"))
		{
			// Paging stays within 1 to _max_page. It calls DBManager directly, so the list type
			// and tab highlight stay as they were.
			if(_page < _max_page)
			{
				_page++;
				DBManager.instance.LoadFriendList(_myCharacterUID, _page, _listType);
				GameObject.Find("GT_Page").guiText.text = _page.ToString()+" / "+_max_page.ToString();
				SetList();
			}
		}
		else if(IsButtonName(name, "page_prev"))
		{
			if(_page > 1)
			{
				_page--;
				DBManager.instance.LoadFriendList(_myCharacterUID, _page, _listType);
				GameObject.Find("GT_Page").guiText.text = _page.ToString()+" / "+_max_page.ToString();
				SetList();
			}
		}
		else if(IsButtonName(name, "btn_add"))
		{
			AddFriendWindowOpen();
		}
		else if(IsButtonName(name, "btn_mail"))
		{
			GameObject noticeConsole = GameObject.Find("NoticeConsole");
			NoticeConsole scriptNoticeConsole = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
			scriptNoticeConsole.ShowMsg(Localization.MSG_ITS_BETA());
			scriptNoticeConsole.HideMsg(2);
		}
		else if(IsButtonName(name, "btn_delete"))
		{
			// The name is read from the label written by SetDisplayCharacter; empty means no row
			// has been clicked since the last delete.
			string selectedName = GameObject.Find("GT_NameSelected").guiText.text;
			if(selectedName == string.Empty)
			{
				GameObject noticeConsole = GameObject.Find("NoticeConsole");
				NoticeConsole scriptNoticeConsole = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
				scriptNoticeConsole.ShowMsg(Localization.MSG_NO_SELECTED_FRIEND());
				scriptNoticeConsole.HideMsg(2);
				return;
			}
			
			// Only opens the confirmation; the delete itself waits for msg_btn_friend_del_yes.
			NoticeWindowOpen("NW_FriendDelete", Localization.WIN_DEL_FRIEND());
		}
		else if(IsButtonName(name, "btn_invite_party"))
		{
			// -1 means no row of the list shown is selected.
			if(_selectedCharacterIndex != -1)
				FellowWindowOpen();
		}
		else if(IsButtonName(name, "tap_friend"))
		{
			// Switching tabs keeps the current page number; LoadFriendList also moves the tab
			// highlight.
			_listType = 2;
			LoadFriendList();
			SetList();
		}
		else if(IsButtonName(name, "tap_friend_received"))
		{
			_listType = 1;
			LoadFriendList();
			SetList();
		}
		else if(IsButtonName(name, "tap_friend_sent"))
		{
			_listType = 0;
			LoadFriendList();
			SetList();
		}
		else if(IsButtonName(name, "tap_friend_recommend"))
		{
			_listType = 3;
			LoadFriendList();
			SetList();
		}
		else if(IsButtonName(name, "btn_refresh"))
		{
			// Refresh reloads the same page and list type.
			LoadFriendList();
			SetList();
		}
	}
	
	/// <summary>
	/// Used by the add-friend window, which passes typed text, and by recommendation rows, which
	/// pass the row name. On failure DBManager fills errMsg and that text is shown as is.
	/// </summary>
	private void RequestFriend(string friendName)
	{
		string errMsg = string.Empty;
		if(DBManager.instance.RequestFriend(_myCharacterUID, friendName, out errMsg) == true)
		{
			GameObject noticeConsole = GameObject.Find("NoticeConsole");
			NoticeConsole scriptNoticeConsole = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
			scriptNoticeConsole.ShowMsg(Localization.MSG_SENT_REQ_FRIEND());
			scriptNoticeConsole.HideMsg(2);
		}
		else
		{
			GameObject noticeConsole = GameObject.Find("NoticeConsole");
			NoticeConsole scriptNoticeConsole = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
			scriptNoticeConsole.ShowMsg(errMsg);
			scriptNoticeConsole.HideMsg(2);
		}
	}
	
	/// <summary>
	/// Rejects a received request through DelFriend; on success the list is reloaded before the
	/// message is shown.
	/// </summary>
	private void RejectFriend(string selectedName)
	{
		string errMsg = string.Empty;
		if(DBManager.instance.DelFriend(_myCharacterUID, selectedName, out errMsg) == true)
		{
			LoadFriendList();
			SetList();
			GameObject noticeConsole = GameObject.Find("NoticeConsole");
			NoticeConsole scriptNoticeConsole = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
			scriptNoticeConsole.ShowMsg(Localization.MSG_REJECT_REQ_FRIEND());
			scriptNoticeConsole.HideMsg(2);
		}
		else
		{
			GameObject noticeConsole = GameObject.Find("NoticeConsole");
			NoticeConsole scriptNoticeConsole = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
			scriptNoticeConsole.ShowMsg(errMsg);
			scriptNoticeConsole.HideMsg(2);
		}
	}
	
	/// <summary>
	/// Withdraws a sent request through DelFriend, reloading the list on success.
	/// </summary>
	private void CancelRequestFriend(string selectedName)
	{
		string errMsg = string.Empty;
		if(DBManager.instance.DelFriend(_myCharacterUID, selectedName, out errMsg) == true)
		{
			LoadFriendList();
			SetList();
			GameObject noticeConsole = GameObject.Find("NoticeConsole");
			NoticeConsole scriptNoticeConsole = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
			scriptNoticeConsole.ShowMsg(Localization.MSG_CANCEL_REQ_FRIEND_SUCCESS());
			scriptNoticeConsole.HideMsg(2);
		}
		else
		{
			GameObject noticeConsole = GameObject.Find("NoticeConsole");
			NoticeConsole scriptNoticeConsole = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
			scriptNoticeConsole.ShowMsg(errMsg);
			scriptNoticeConsole.HideMsg(2);
		}
	}
	
	/// <summary>
	/// Runs from the delete confirmation.
	/// </summary>
	private void DeleteFriendCharacter()
	{
		// Delete applies only on the friends tab; on other tabs the confirm press does nothing.
		if(_listType != 2)
		{
			return;
		}
		
		string selectedName = GameObject.Find("GT_NameSelected").guiText.text;
		
		if(selectedName == string.Empty)
		{
			GameObject noticeConsole = GameObject.Find("NoticeConsole");
			NoticeConsole scriptNoticeConsole = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
			scriptNoticeConsole.ShowMsg(Localization.MSG_NO_SELECTED_FRIEND());
			scriptNoticeConsole.HideMsg(2);
			return;
		}
		
		string errMsg = string.Empty;
		// On success the preview, the name label and the list all reset, so a second delete needs
		// a new selection.
		if(DBManager.instance.DelFriend(_myCharacterUID, selectedName, out errMsg) == true)
		{
			Destroy(_classObject);
			GameObject.Find("GT_NameSelected").guiText.text = string.Empty;
			LoadFriendList();
			SetList();
			GameObject noticeConsole = GameObject.Find("NoticeConsole");
			NoticeConsole scriptNoticeConsole = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
			scriptNoticeConsole.ShowMsg(Localization.MSG_DEL_FRIEND_SUCCESS());
			scriptNoticeConsole.HideMsg(2);
		}
		else
		{
			GameObject noticeConsole = GameObject.Find("NoticeConsole");
			NoticeConsole scriptNoticeConsole = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
			scriptNoticeConsole.ShowMsg(errMsg);
			scriptNoticeConsole.HideMsg(2);
		}
	}
	
	/// <summary>
	/// Builds the preview for row selectedIndex of the loaded page.
	/// </summary>
	private void SetDisplayCharacter(int classID, int selectedIndex)
	{
		// Any previous preview is removed first, so at most one model exists.
		Destroy(_classObject);
		
		// The index is stored before the model is built, so it is set even when no prefab is
		// found.
		_selectedCharacterIndex = selectedIndex;
		
		// Fixed spot slightly above the origin where every preview stands.
		Vector3 position = new Vector3(0.0f, 0.15f, 0.0f);

		int bodyCostumeUID = DBManager.instance.GetCostumeBodyUID(selectedIndex);
		
		// A body costume for this class takes the place of the plain class model.
		GameObject costumePrefab = GetCostumePrefab(bodyCostumeUID, classID);
		
		// With no costume, the class model for the character's gender is used and its equipment
		// applied. If there is no class prefab either, the method stops here and updates no model,
		// stats or name.
		if(costumePrefab == null)
		{
			int gender = DBManager.instance.GetGender(selectedIndex);
			
			GameObject prefab = GetClassPrefab(classID, gender);
			if (prefab == null) 
			{
				return;
			}
			_classObject =
				(GameObject)Instantiate(prefab, position, Quaternion.identity);
			
			CharacterBase script = _classObject.GetComponent("CharacterBase") as CharacterBase;
			
			script.SetEquipment_Enchant(selectedIndex);
		}
		else
		{
			// A costume model gets costume enchant data instead of equipment.
			_classObject =
				(GameObject)Instantiate(costumePrefab, position, Quaternion.identity);
			
			CharacterBase script = _classObject.GetComponent("CharacterBase") as CharacterBase;
			
			script.SetCostume_Enchant(selectedIndex);
		}
		
		int costumeHeadUID = DBManager.instance.GetCostumeHeadUID(selectedIndex);
		
		// The head costume is looked up separately and added to whichever body was built.
		GameObject costumeHeadPrefab = GetCostumePrefab(costumeHeadUID, classID);
		
		if(costumeHeadPrefab != null)
		{
			CharacterBase script = _classObject.GetComponent("CharacterBase") as CharacterBase;
			script.SetCostumeHead(costumeHeadPrefab);
		}
		
		// Faces the model toward -Z, then tilts it -90 degrees about X.
		Vector3 vectorDest = new Vector3(0.0f, 0.0f, -1.0f);
		Quaternion rotationDest = Quaternion.LookRotation(vectorDest);
		rotationDest *= Quaternion.Euler (-90,0,0);
		_classObject.transform.rotation = rotationDest;
		
		CharacterWalk _characterWalk = _classObject.transform.GetComponent("CharacterWalk") as CharacterWalk;
		// Stats are taken before CharacterWalk is destroyed. The component is used only for these
		// two calls, and it, the HP bar and the Shadow child are then removed from the preview.
		_damageOfCharacter = (int)_characterWalk.CalcDamage();
		_defenseOfCharacter = (int)_characterWalk.CalcDefense();
		Destroy(_characterWalk);
		
		PlayerHPBar _playerHPBar = _classObject.transform.GetComponent("PlayerHPBar") as PlayerHPBar;
		Destroy(_playerHPBar);
		Destroy(_classObject.transform.FindChild("Shadow").gameObject);
		
		// This label is what the delete check and DeleteFriendCharacter read back.
		GameObject.Find("GT_NameSelected").guiText.text = DBManager.instance.GetName(selectedIndex);
	}
	
	public GameObject GetCostumePrefab(int uID, int classID)
	{
		// Linear search returning the first entry that matches both class ID and costume UID; null
		// when none match, which callers treat as no costume.
		for(int i=0; i<_costumeInfoScript._costumeInfo.Length;i++)
		{
			if(_costumeInfoScript._costumeInfo[i].classID == classID &&
				_costumeInfoScript._costumeInfo[i].uID == uID)
			{
				return _costumeInfoScript._costumeInfo[i].prefab;
			}
		}
		
		return null;
	}
	
	private GameObject GetClassPrefab(int classID, int gender)
	{
		// Finds ClassInfo again on every call rather than keeping it.
		ClassInfo classInfo = 
			GameObject.Find("ClassInfo").GetComponent("ClassInfo") as ClassInfo;
		
		return classInfo.GetClassPrefab(classID, gender);
	}
	
	private void SetList()
	{
		// A new list leaves no row selected: the old index would point at another character.
		_selectedCharacterIndex = -1;
		MyGUIBtn script = null;
		
		// Initialize List Info
		for(int i=0;i<8;i++)
		{
			// All eight row slots are hidden and blanked first, so rows past the loaded count stay
			// empty. Each button is both hidden and disabled through MyGUIBtn.
			GameObject.Find("FriendList"+i.ToString()).transform.FindChild("btn_info").guiTexture.enabled = false;
			script = GameObject.Find("FriendList"+i.ToString()).transform.FindChild("btn_info").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
			script.SetBtnEnable(false);
			
			GameObject.Find("FriendList"+i.ToString()).transform.FindChild("btn_friend_accept").guiTexture.enabled = false;
			script = GameObject.Find("FriendList"+i.ToString()).transform.FindChild("btn_friend_accept").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
			script.SetBtnEnable(false);
			
			GameObject.Find("FriendList"+i.ToString()).transform.FindChild("btn_friend_reject").guiTexture.enabled = false;
			script = GameObject.Find("FriendList"+i.ToString()).transform.FindChild("btn_friend_reject").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
			script.SetBtnEnable(false);
			
			GameObject.Find("FriendList"+i.ToString()).transform.FindChild("btn_friend_cancel").guiTexture.enabled = false;
			script = GameObject.Find("FriendList"+i.ToString()).transform.FindChild("btn_friend_cancel").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
			script.SetBtnEnable(false);
			
			GameObject.Find("FriendList"+i.ToString()).transform.FindChild("btn_friend_request").guiTexture.enabled = false;
			script = GameObject.Find("FriendList"+i.ToString()).transform.FindChild("btn_friend_request").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
			script.SetBtnEnable(false);
			
			GameObject.Find("FriendList"+i.ToString()).guiTexture.enabled = false;
			GameObject.Find("FriendList"+i.ToString()).transform.FindChild("GT_Rank").guiText.text = string.Empty;
			GameObject.Find("FriendList"+i.ToString()).transform.FindChild("GT_Level").guiText.text = string.Empty;
			GameObject.Find("FriendList"+i.ToString()).transform.FindChild("GT_Name").guiText.text = string.Empty;
		}
		
		// Set Character List
		for(int i=0;i<DBManager.instance.GetCharacterLoadedCount();i++)
		{
			// Only loaded rows are filled; each gets its info button plus the action buttons for
			// the current list type.
			GameObject.Find("FriendList"+i.ToString()).transform.FindChild("btn_info").guiTexture.enabled = true;
			script = GameObject.Find("FriendList"+i.ToString()).transform.FindChild("btn_info").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
			script.SetBtnEnable(true);
			
			// 친구 리스트 클릭 가능일 때
			if(_listType == 2)
			{
				GameObject.Find("FriendList"+i.ToString()).transform.FindChild("btn_info").guiTexture.enabled = true;
				script = GameObject.Find("FriendList"+i.ToString()).transform.FindChild("btn_info").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
				script.SetBtnEnable(true);
			}
			else if(_listType == 1)
			{
				// Received requests get accept and reject.
				GameObject.Find("FriendList"+i.ToString()).transform.FindChild("btn_friend_accept").guiTexture.enabled = true;
				script = GameObject.Find("FriendList"+i.ToString()).transform.FindChild("btn_friend_accept").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
				script.SetBtnEnable(true);
				
				GameObject.Find("FriendList"+i.ToString()).transform.FindChild("btn_friend_reject").guiTexture.enabled = true;
				script = GameObject.Find("FriendList"+i.ToString()).transform.FindChild("btn_friend_reject").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
				script.SetBtnEnable(true);
			}
			else if(_listType == 0)
			{
				// Sent requests get cancel.
				GameObject.Find("FriendList"+i.ToString()).transform.FindChild("btn_friend_cancel").guiTexture.enabled = true;
				script = GameObject.Find("FriendList"+i.ToString()).transform.FindChild("btn_friend_cancel").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
				script.SetBtnEnable(true);
			}
			else if(_listType == 3)
			{
				// Recommendations get request.
				GameObject.Find("FriendList"+i.ToString()).transform.FindChild("btn_friend_request").guiTexture.enabled = true;
				script = GameObject.Find("FriendList"+i.ToString()).transform.FindChild("btn_friend_request").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
				script.SetBtnEnable(true);
			}
			
			GameObject.Find("FriendList"+i.ToString()).guiTexture.enabled = true;
			// The row icon is picked from texture by class ID, so texture needs one entry per
			// class ID.
			GameObject.Find("FriendList"+i.ToString()).guiTexture.texture  = texture[DBManager.instance.GetClassID(i)];
			// Level shows as, for example, "Lv.12".
			GameObject.Find("FriendList"+i.ToString()).transform.FindChild("GT_Level").guiText.text = "Lv."+DBManager.instance.GetLevel(i).ToString();
			GameObject.Find("FriendList"+i.ToString()).transform.FindChild("GT_Name").guiText.text = DBManager.instance.GetName(i);
		}
	}
	
	private void AudioPlay(AudioClip audioClip)
	{
		// Plays only when the stored effSound value is exactly 1; PlayerPrefs.GetInt returns 0 for
		// a missing key, so sound stays off until the key is set.
		if(PlayerPrefs.GetInt("effSound") != 1){return;}
		
		audio.PlayOneShot(audioClip);
	}
	
	// 버튼 이름이 맞을 경우 true
	private bool IsButtonName(string name, string menu)
	{
		// A match also plays the click sound, so each handled press sounds once through this
		// check.
		if(name == menu)
		{
			AudioPlay(_buttonClick);
			return true;
		}
		else
			return false;
	}
	
	private void LoadFriendList()
	{
		// Loads the page for the current UID, page and list type, then syncs the tab highlight to
		// _listType.
		DBManager.instance.LoadFriendList(_myCharacterUID, _page, _listType);
		SetTabButton();
	}
	
	private void SetTabButton()
	{
		MyGUIBtn myGUIBtn = null;
		// All four tabs are unchecked first, then the one for _listType is checked; a value
		// outside 0 to 3 leaves none checked.
		myGUIBtn = (MyGUIBtn) GameObject.Find ("tap_friend").transform.GetComponent ("MyGUIBtn");
		myGUIBtn.SetCheckedButton(false);
		myGUIBtn = (MyGUIBtn) GameObject.Find ("tap_friend_received").transform.GetComponent ("MyGUIBtn");
		myGUIBtn.SetCheckedButton(false);
		myGUIBtn = (MyGUIBtn) GameObject.Find ("tap_friend_sent").transform.GetComponent ("MyGUIBtn");
		myGUIBtn.SetCheckedButton(false);
		myGUIBtn = (MyGUIBtn) GameObject.Find ("tap_friend_recommend").transform.GetComponent ("MyGUIBtn");
		myGUIBtn.SetCheckedButton(false);
		
		if(_listType == 0)
		{
			myGUIBtn = (MyGUIBtn) GameObject.Find ("tap_friend_sent").transform.GetComponent ("MyGUIBtn");
			myGUIBtn.SetCheckedButton(true);
		}
		else if(_listType == 1)
		{
			myGUIBtn = (MyGUIBtn) GameObject.Find ("tap_friend_received").transform.GetComponent ("MyGUIBtn");
			myGUIBtn.SetCheckedButton(true);
		}
		else if(_listType == 2)
		{
			myGUIBtn = (MyGUIBtn) GameObject.Find ("tap_friend").transform.GetComponent ("MyGUIBtn");
			myGUIBtn.SetCheckedButton(true);
		}
		else if(_listType == 3)
		{
			myGUIBtn = (MyGUIBtn) GameObject.Find ("tap_friend_recommend").transform.GetComponent ("MyGUIBtn");
			myGUIBtn.SetCheckedButton(true);
		}
	}
	
	public void OptionWindowOpen()
	{
		GameObject optionWindow = GameObject.Find("OptionWindow");
		OptionWindow scriptOptionWindow = optionWindow.GetComponent("OptionWindow") as OptionWindow;
		scriptOptionWindow.Open();
		
		// The option window shares the popup flag with every other window.
		SetOnlyMsgToPopupWindow(true);
	}
	
	public void OptionWindowClose()
	{
		GameObject optionWindow = GameObject.Find("OptionWindow");
		OptionWindow scriptOptionWindow = optionWindow.GetComponent("OptionWindow") as OptionWindow;
		scriptOptionWindow.Close();
		
		SetOnlyMsgToPopupWindow(false);
	}
	
	// Open FellowWindow
	private void FellowWindowOpen()
	{
		// Shows the hire window for the selected row. It reads the stats cached by
		// SetDisplayCharacter, so a row must be clicked first, which the -1 check in OnSceneGUI
		// requires.
		Transform window = GameObject.Find("FellowWindow").transform;
				
		window.guiTexture.enabled = true;
		window.FindChild("btn_yes").guiTexture.enabled = true;
		MyGUIBtn script = window.FindChild("btn_yes").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		script.SetBtnEnable(true);
		
		window.FindChild("btn_no").guiTexture.enabled = true;
		script = window.FindChild("btn_no").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		script.SetBtnEnable(true);
		
		window.FindChild("icon_class").guiTexture.enabled = true;
		window.FindChild("GT_Attack").guiText.enabled = true;
		window.FindChild("GT_CurrentGold").guiText.enabled = true;
		window.FindChild("GT_Defense").guiText.enabled = true;
		window.FindChild("GT_Level").guiText.enabled = true;
		window.FindChild("GT_Name").guiText.enabled = true;
		window.FindChild("GT_Price").guiText.enabled = true;
		window.FindChild("GT_UseCount").guiText.enabled = true;
		
		window.FindChild("GT_Name").guiText.text = DBManager.instance.GetName(_selectedCharacterIndex);
		int level = DBManager.instance.GetLevel(_selectedCharacterIndex);
		window.FindChild("GT_Level").guiText.text = level.ToString();
		
		// The use count is fixed text.
		window.FindChild("GT_UseCount").guiText.text = "10";
		window.FindChild("GT_CurrentGold").guiText.text = CharacterScene.currentCharacterGold.ToString();
		// Price text uses the same level times 1000 as the check in OnSceneGUI.
		window.FindChild("GT_Price").guiText.text = (level*1000).ToString();
		
		window.FindChild("GT_Attack").guiText.text = _damageOfCharacter.ToString();
		window.FindChild("GT_Defense").guiText.text = _defenseOfCharacter.ToString();
		
		int classID = DBManager.instance.GetClassID(_selectedCharacterIndex);
		window.FindChild("icon_class").guiTexture.texture  = texture[classID];

		SetOnlyMsgToPopupWindow(true);
	}
	
	private void FellowWindowClose()
	{
		Transform window = GameObject.Find("FellowWindow").transform;
				
		window.guiTexture.enabled = false;
		window.FindChild("btn_yes").guiTexture.enabled = false;
		MyGUIBtn script = window.FindChild("btn_yes").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		script.SetBtnEnable(false);
		
		window.FindChild("btn_no").guiTexture.enabled = false;
		script = window.FindChild("btn_no").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		script.SetBtnEnable(false);
		
		window.FindChild("icon_class").guiTexture.enabled = false;
		window.FindChild("GT_Attack").guiText.enabled = false;
		window.FindChild("GT_CurrentGold").guiText.enabled = false;
		window.FindChild("GT_Defense").guiText.enabled = false;
		window.FindChild("GT_Level").guiText.enabled = false;
		window.FindChild("GT_Name").guiText.enabled = false;
		window.FindChild("GT_Price").guiText.enabled = false;
		window.FindChild("GT_UseCount").guiText.enabled = false;
		
		SetOnlyMsgToPopupWindow(false);
	}
	
	// Open AddFriendWindow
	private void AddFriendWindowOpen()
	{
		Transform window = GameObject.Find("AddFriendWindow").transform;
				
		window.guiTexture.enabled = true;
		window.FindChild("btn_add_friend").guiTexture.enabled = true;
		MyGUIBtn script = window.FindChild("btn_add_friend").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		script.SetBtnEnable(true);
		
		window.FindChild("btn_cancel").guiTexture.enabled = true;
		script = window.FindChild("btn_cancel").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		script.SetBtnEnable(true);
		
		SetOnlyMsgToPopupWindow(true);
		// Turns on the OnGUI text field.
		_enableInput = true;
	}
	
	private void AddFriendWindowClose()
	{
		Transform window = GameObject.Find("AddFriendWindow").transform;
				
		window.guiTexture.enabled = false;
		window.FindChild("btn_add_friend").guiTexture.enabled = false;
		MyGUIBtn script = window.FindChild("btn_add_friend").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		script.SetBtnEnable(false);
		
		window.FindChild("btn_cancel").guiTexture.enabled = false;
		script = window.FindChild("btn_cancel").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		script.SetBtnEnable(false);
		
		SetOnlyMsgToPopupWindow(false);
		_enableInput = false;
	}
	
	/// <summary>
	/// Shared yes/no window found by name; an empty message keeps whatever GT_Notice already held.
	/// </summary>
	private void NoticeWindowOpen(string windowName, string msg)
	{
		Transform window = GameObject.Find(windowName).transform;
		
		window.guiTexture.enabled = true;
		window.FindChild("btn_no").guiTexture.enabled = true;
		MyGUIBtn script = window.FindChild("btn_no").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		script.SetBtnEnable(true);
		
		window.FindChild("btn_yes").guiTexture.enabled = true;
		script = window.FindChild("btn_yes").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		script.SetBtnEnable(true);
		
		if(msg != string.Empty)
		{
			window.FindChild("GT_Notice").guiText.text = msg;
		}
		
		SetOnlyMsgToPopupWindow(true);
	}
	
	private void NoticeWindowClose(string windowName)
	{
		Transform window = GameObject.Find(windowName).transform;
		
		window.guiTexture.enabled = false;
		window.FindChild("btn_no").guiTexture.enabled = false;
		MyGUIBtn script = window.FindChild("btn_no").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		script.SetBtnEnable(false);
		
		window.FindChild("btn_yes").guiTexture.enabled = false;
		script = window.FindChild("btn_yes").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		script.SetBtnEnable(false);
		
		// Closing always blanks the notice text.
		window.FindChild("GT_Notice").guiText.text = string.Empty;
		
		SetOnlyMsgToPopupWindow(false);
	}
	
	public void MainMenuWindowOpen()
	{
		GameObject MainMenuObject = GameObject.Find("MainMenuWindow");
		MainMenuWindow script = MainMenuObject.GetComponent("MainMenuWindow") as MainMenuWindow;
		script.Open();
		SetOnlyMsgToPopupWindow(true);
	}
	
	public void MainMenuWindowClose()
	{
		GameObject MainMenuObject = GameObject.Find("MainMenuWindow");
		MainMenuWindow script = MainMenuObject.GetComponent("MainMenuWindow") as MainMenuWindow;
		script.Close();
		SetOnlyMsgToPopupWindow(false);
	}

	/// <summary>
	/// Dims the screen behind popups and records the state that IsPopupWindow reports.
	/// </summary>
	private void SetOnlyMsgToPopupWindow(bool flag)
	{
		GameObject.Find("popup_black_bg").guiTexture.enabled = flag;
		_popupWindow = flag;
	}
	
	private bool IsPopupWindow()
	{
		return _popupWindow;
	}
	
	/// <summary>
	/// Opens a Mobage document dialog with onDialogComplete as the callback, which does nothing.
	/// </summary>
	private void openDocument(int type) { 
		MobageKRService.openDocument( type ,onDialogComplete); 
	} 
	
	public void onDialogComplete() { 
    }

}
