using UnityEngine;
using System;

public class CharacterScene : MonoBehaviour {

	public static bool JustCreated = false;
	public static bool JustStarted = false;
	public static int 	currentCharacterUID = -1;
	public static string currentCharacterName = string.Empty;
	public static int 	currentCharacterCompletedStageID = 0;
	public static int 	currentCharacterGold = 0;
	public static int 	currentLevel = 1;
	public static string currentAccountCode = string.Empty;
	private static int[] prevLevel = new int[3];
	public static bool  regAccountCodeEnable = false;


	Vector2 	TouchMoved;
	int 		_selectedIndex = -1;
	
	public	GameObject		[] 	ClassPrefab;
	private GameObject			_classObjectSelected;
	public	GameObject			[] _characterSelectBtn;
	
	public 	GUIStyle		_myButtonStyle;
	private bool			_popupWindow = false;

	public 	AudioClip			_buttonClick;
	public 	AudioClip			_eventWindow;
	private bool 			_windowJustClosed = false;
	
	private bool			_sceneDataLoaded = false;
	private float			_accumTime = 0f;
	
	public 	Texture2D []	soundBtn;
	
	private CostumeInfo		_costumeInfoScript;
	private TopInfoBar 		_topInfoScript;
	
	void Awake()
	{
		_costumeInfoScript = GameObject.Find("CostumeInfo").GetComponent("CostumeInfo") as CostumeInfo;
		_topInfoScript = this.GetComponent("TopInfoBar") as TopInfoBar;
	}
	// Use this for initialization
	void Start () 
	{
		if(Version.PLATFORM != "MOBAGE")
		{
			MobageButton callbackScript = GameObject.Find("MobageCallback").transform.GetComponent("MobageButton") as MobageButton;
			callbackScript.enabled	= false;
		}
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		CloseAllWindow();
		
		GameObject msgUI = GameObject.Find("NoticeConsole");
		NoticeConsole msgScript = msgUI.transform.GetComponent("NoticeConsole") as NoticeConsole;
		msgScript.ShowMsg(Localization.MSG_LOADING());
		msgScript.HideMsg(3f);
		
		SetSoundBtnTexture();
		
		ActivePoint.Init();
		ShopScene.prevScene = "Character";

		// 캐시누우리 사용안하면 끄기
		if(Version.LANGUAGE_ID != ((int)Version.eLanguage.KOREA))
		{
			GameObject.Find("btn_top_icon_cafe").transform.guiTexture.enabled = false;
			MyGUIBtn cafeBtnScript = GameObject.Find("btn_top_icon_cafe").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
			cafeBtnScript.SetBtnEnable(false);
		}
		
	}
	
	
	void CloseAllWindow()
	{
		NoticeWindowClose("NW_CharacterDelete");
		NoticeWindowClose("NW_ExitGame");
		NoticeWindowClose("NW_EventLv5");
		ConfirmWindowClose("NW_EventNotice");
		MainMenuWindowClose();
		OptionWindowClose();
		RegAccountCodeWindowClose();
		MyAccountInfoWindowClose();
		ConfirmMiniWindowClose();
	}
	
	void FixedUpdate()
	{
		ActivePoint.UpdateActivePoint();
		_topInfoScript.SetAPInfo(ActivePoint.CurrentPoint());
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(_sceneDataLoaded == false) 
		{
			_accumTime += Time.deltaTime;
			if(_accumTime > 1f) // 1초후 로딩 시작
			{
				_sceneDataLoaded = true;
				LoadCharacterData();
			}
			return;
		}
		
		if(_windowJustClosed == true)
		{
			_windowJustClosed = false;
		}

		if( Input.GetKeyUp(KeyCode.Escape) )
		{
			if(IsPopupWindow() == true)
				CloseAllWindow();
			else
				NoticeWindowOpen("NW_ExitGame", string.Empty, Localization.WIN_EXIT_GAME());	// 종료하겠습니까?
			return;
		}
		
		if(Input.touchCount <= 0)
			return;
		
		if(Input.GetTouch(0).phase == TouchPhase.Began)
		{
			TouchMoved = Input.GetTouch(0).position;
		}

		if(Input.GetTouch(0).phase == TouchPhase.Moved && _classObjectSelected != null)
		{
       		float prevX = TouchMoved.x;
			float currentX = Input.GetTouch(0).position.x;
			float deltaX = prevX - currentX;
			_classObjectSelected.transform.Rotate(
        		Vector3.up,
        		deltaX * 30 * Time.deltaTime);
        	 TouchMoved = Input.GetTouch(0).position;
		}

		if(Input.GetTouch(0).phase == TouchPhase.Ended)
		{
		}
		
	}
	
	void LoadNotice()
	{
		string title = string.Empty, notice = string.Empty;
		if(DBManager.instance.GetNotice(currentCharacterUID, out title, out notice) == true)
		{
			if(JustStarted == true)
			{
				ConfirmWindowOpen("NW_EventNotice", title, notice);
				JustStarted = false;
			}
		}
		else
		{
			 // 계정코드 입력창 
			 RegAccountCodeWindowOpen();
		}
	}
	
	void LoadCharacterData()
	{
		// 캐릭터 로딩
		DBManager.instance.LoadCharacter();
		
		// 선택된 캐릭터로 설정
		_selectedIndex = DBManager.instance.GetSelectedCharacterIndex();
		if(_selectedIndex >=  DBManager.instance.MyCharacterList.Count)
		{
			_selectedIndex = 0;
		}

		// 캐릭터를 로딩했으면 튜토리얼을 완료한다
		if(DBManager.instance.GetCharacterLoadedCount() > 0)
		{
			SetTutorialComplete((int)TutorialManager.eTutorialID.SELECT_CLASS);
			SetTutorialComplete((int)TutorialManager.eTutorialID.CHARACTER_NAME);
			SetTutorialComplete((int)TutorialManager.eTutorialID.COMFIRM);
		}
		
		if(CharacterScene.JustCreated == true)
		{
			_selectedIndex = DBManager.instance.MyCharacterList.Count-1;
			CharacterScene.JustCreated = false;
		}		
		
		// 선택된 캐릭터 표시
		SetPositionMySelectedCharacter(_selectedIndex);
		
		// 캐릭터 슬록에 캐릭터 이름표시
		SetCharacterNameToGUI();

		LoadNotice();
	}
	
	void SetPositionMySelectedCharacter(int selectedIndex)
	{
		if(selectedIndex >= DBManager.instance.MyCharacterList.Count)
		{
			Application.LoadLevel("CreateCharacter");
			return;
		}
		
		if(_classObjectSelected != null)
			Destroy (_classObjectSelected);
		
		int classID = DBManager.instance.GetClassID(selectedIndex);
		int gender = DBManager.instance.GetGender(selectedIndex);
		
		SetSelectedIndex(selectedIndex);

		// 몸 코스튬
		int uID = DBManager.instance.GetCostumeBodyUID(selectedIndex);
		GameObject costumePrefab = GetCostumePrefab(uID, classID);
		if(costumePrefab != null)
		{
			_classObjectSelected = (GameObject)Instantiate (costumePrefab, new Vector3(0f, 0f, 1.8f), Quaternion.identity);
			CharacterBase costumeBody = _classObjectSelected.GetComponent("CharacterBase") as CharacterBase;
			costumeBody.SetCostume_Enchant(selectedIndex);
		}
		else
		{
			// 장비 장착
			GameObject classPrefab = GetClassPrefab(classID, gender);
			if(classPrefab == null)
				return;
				
			_classObjectSelected = (GameObject)Instantiate (classPrefab, new Vector3(0f, 0f, 1.8f), Quaternion.identity);
			CharacterBase equipStatus		= _classObjectSelected.GetComponent("CharacterBase") as CharacterBase;
			equipStatus.SetEquipment_Enchant(selectedIndex);
		}

		// 헤드 코스튬
		int uID_head = DBManager.instance.GetCostumeHeadUID(selectedIndex);
		GameObject costumePrefab_head = GetCostumePrefab(uID_head, classID);
		if(costumePrefab_head != null)
		{
			CharacterBase costumeHead = _classObjectSelected.GetComponent("CharacterBase") as CharacterBase;
			costumeHead.SetCostumeHead(costumePrefab_head);
		}
		
		Vector3 newXZ = new Vector3(0f, 0f, -1f);
		Quaternion lookRotation = Quaternion.LookRotation(newXZ);
		lookRotation *= Quaternion.Euler(-90f,0,0);
		_classObjectSelected.transform.rotation = lookRotation;
		
		CharacterWalk characterWalk = _classObjectSelected.transform.GetComponent("CharacterWalk") as CharacterWalk;
		Destroy(characterWalk);
		PlayerHPBar	playerHealth = _classObjectSelected.transform.GetComponent("PlayerHPBar") as PlayerHPBar;
		Destroy(playerHealth);

		SetCharacterInfoToGuiText();
		SetSelectBtn(selectedIndex);

		currentCharacterUID = DBManager.instance.GetCharacterUID(selectedIndex);
		currentCharacterName = DBManager.instance.GetName(selectedIndex);
		currentCharacterCompletedStageID = DBManager.instance.GetCompletedStageID();
		currentCharacterGold = DBManager.instance.GetCurrentGold(selectedIndex);
		currentLevel = DBManager.instance.GetLevel(selectedIndex);
	}
	
	void SetCharacterInfoToGuiText()
	{
		CharacterBase characterInfo = _classObjectSelected.GetComponent("CharacterBase") as CharacterBase;
		GameObject.Find("GT_Name").guiText.text = DBManager.instance.GetName(_selectedIndex);
		GameObject.Find("GT_Class").guiText.text = Localization.WRD_CLASS()+" : "+DBManager.instance.GetClassName(DBManager.instance.GetClassID(_selectedIndex));
		
		TopInfoBar topCharInfoScript = this.GetComponent("TopInfoBar") as TopInfoBar;
		topCharInfoScript.SetGoldInfo(DBManager.instance.GetCurrentGold(_selectedIndex));

		// 레벨
		if(prevLevel[_selectedIndex] == 0)
			prevLevel[_selectedIndex] = DBManager.instance.GetLevel(_selectedIndex);
		
		int currentLevel = DBManager.instance.GetLevel(_selectedIndex);
		// 레벨 업 되었을때 날리기
		if(prevLevel[_selectedIndex] != currentLevel && currentLevel != 1)
		{
			// AP 회복
			ActivePoint.SetFullPoint();
			
			// 메세지 출력
			GameObject msgUI = GameObject.Find("NoticeConsole");
			NoticeConsole msgScript = msgUI.transform.GetComponent("NoticeConsole") as NoticeConsole;
			msgScript.ShowMsg(Localization.MSG_LEVELUP());
			msgScript.HideMsg(3f);
			
			string eventMsg = string.Empty;
			switch(currentLevel)
			{
				case 5:
				case 10:
				case 15:
				case 20:
				case 25:
				case 30:
				case 35:
				case 40:
				case 45:
				case 50:
						if(DBManager.instance.IsValidEvenLv5(currentCharacterUID, currentLevel, out eventMsg) == true)
						{
							NoticeWindowOpen("NW_EventLv5", Localization.EVENT_LV5_TITLE(), eventMsg);
							AudioPlay(_eventWindow);
						}
						break;
				default: break;
			}
		}
		prevLevel[_selectedIndex] = currentLevel;
		
		topCharInfoScript.SetLevelInfo(currentLevel);	// 레벨
		topCharInfoScript.SetAPInfo(ActivePoint.CurrentPoint());

		// 캐시
		int currentCash =  DBManager.instance.GetCurrentCash(_selectedIndex);
		topCharInfoScript.SetCashInfo(currentCash);
		
		
		GameObject.Find("GT_Attack").guiText.text = Localization.WRD_ATTACKPOWER()+" : "+characterInfo.CalcAttackDamage().ToString();
		GameObject.Find("GT_Defense").guiText.text = Localization.WRD_DEFENSE()+" : "+characterInfo.CalcDefense().ToString();
		
		PlayerHPBar	playerHealth = _classObjectSelected.GetComponent("PlayerHPBar") as PlayerHPBar;
		GameObject.Find("GT_HP").guiText.text = "HP : " + playerHealth.maxHealth;
		
	}

	void SetSelectBtn(int selectedIndex)
	{
		for(int i=0; i<3; i++)
		{
			MyGUIBtn buttonScript = _characterSelectBtn[i].GetComponent("MyGUIBtn") as MyGUIBtn;
			if(buttonScript._btnIndex == selectedIndex)
			{
				buttonScript.SetCheckedButton(true);
			}
            else
            {
                buttonScript.SetCheckedButton(false);
            }
		}
	}

	void SetSelectedIndex(int index)
	{
		_selectedIndex = index;
		DBManager.instance.SetSelectedCharacterIndex(index);
	}
	
	void DeleteCharacter()
	{
		if(DBManager.instance.GetCharacterCount() > 0)
		{
			DBManager.instance.RemoveCharacter();
			
			Array.Clear(prevLevel, 0, prevLevel.Length);	// the characters after it move up a slot
			
			if(DBManager.instance.GetCharacterCount() > 0)
			{
				_selectedIndex = DBManager.instance.GetSelectedCharacterIndex();
				SetPositionMySelectedCharacter(_selectedIndex);
			}
			else
			{
				Destroy (_classObjectSelected);
			}
		}
	}
	
	void SetCharacterNameToGUI()
	{
		GameObject.Find("GT_Name_slot0").guiText.text = string.Empty;
		GameObject.Find("GT_Name_slot1").guiText.text = string.Empty;
		GameObject.Find("GT_Name_slot2").guiText.text = string.Empty;
		
		int i = 0;		
		foreach(CharacterInfo character in  DBManager.instance.MyCharacterList)
		{
			
			GameObject.Find("GT_Name_slot" + i.ToString()).guiText.text = character.name;
			
			i++;
		}
	}
	
	GameObject GetClassPrefab(int classID, int gender)
	{
		ClassInfo classInfo = GameObject.Find("ClassInfo").GetComponent("ClassInfo") as ClassInfo;
		return classInfo.GetClassPrefab(classID, gender);
	}
	
	public void OnSceneGUI(string name)
	{
		if(_windowJustClosed == true)
			return;
		
		if(IsPopupWindow() == true)
		{
			if(IsButtonName(name, "msg_btn_char_del_yes") == true)
			{
				DeleteCharacter();
				SetCharacterNameToGUI();
				NoticeWindowClose("NW_CharacterDelete");
			}
			else if(IsButtonName(name, "msg_btn_char_del_no") == true)
			{
				NoticeWindowClose("NW_CharacterDelete");
			}
			else if(IsButtonName(name, "btn_menu_close") == true)
			{
				MainMenuWindowClose();
			}
			else if(IsButtonName(name, "btn_menu_shop") == true)
			{
                if (DBManager.instance.GetCharacterCount() <= 0)
                {
                    Application.LoadLevel("CreateCharacter");
                }
                else
                {
    			    SetTutorialComplete((int)TutorialManager.eTutorialID.GAME_START);
    				Application.LoadLevel("Shop");
                }
                MainMenuWindowClose();
			}
			else if(IsButtonName(name, "btn_menu_option") == true)
			{
				MainMenuWindowClose();
				OptionWindowOpen();
			}
			else if(IsButtonName(name, "btn_menu_help") == true)
			{
				if(Version.PLATFORM == "MOBAGE")
				{
					openDocument((int)DialogCompleteCallBackLib.Type.USER_AGREEMENT);
				}
				else
				{
					MainMenuWindowClose();
					ConfirmMiniWindowOpen(Localization.MSG_HELP_MENU());
				}
			}
			else if(IsButtonName(name, "msg_btn_exit_game_yes") == true)
			{
				Application.Quit();
			}
			else if(IsButtonName(name, "msg_btn_exit_game_no") == true)
			{
				NoticeWindowClose("NW_ExitGame");
			}			
			else if(IsButtonName(name, "btn_menu_ranking") == true)
			{
				RankingScene.prevScene = "Character";
				Application.LoadLevel("Ranking");
			}
			else if(IsButtonName(name, "btn_menu_friends") == true)
			{
				FriendListScene.prevScene = "Character";
				Application.LoadLevel("FriendList");
			}
			else if(IsButtonName(name, "btn_menu_stage") == true)
			{
				Application.LoadLevel("WorldMap");
			}
			else if(IsButtonName(name, "btn_menu_main") == true)
			{
				MainMenuWindowClose();
			}
			else if(IsButtonName(name, "btn_menu_mailbox") == true)
			{
				MailBoxScene.prevScene = "Character";
				Application.LoadLevel("MailBox");
			}
			else if(IsButtonName(name, "btn_menu_chat") == true)
			{
				Application.LoadLevel("testChat");
			}
			else if(IsButtonName(name, "btn_menu_auction") == true)
			{
				GameManger.LoadLevel("Auction");
			}
			else if(IsButtonName(name, "btn_menu_challenge") == true || IsButtonName(name, "btn_menu_chat") == true|| IsButtonName(name, "btn_menu_guild") == true)
			{
				GameObject msgUI = GameObject.Find("NoticeConsole");
				NoticeConsole msgScript = msgUI.transform.GetComponent("NoticeConsole") as NoticeConsole;
				msgScript.ShowMsg(Localization.MSG_ITS_BETA());
				msgScript.HideMsg(2f);
			}
			// 레벨 5 이벤트 당첨!
			else if(IsButtonName(name, "btn_lv5event_yes") == true)
			{
				if(DBManager.instance.ApplyEventLv5(currentCharacterUID) == true)
				{
					if(Version.LANGUAGE_ID == ((int)Version.eLanguage.ENGLISH)) {
						#if UNITY_ANDROID
						Application.OpenURL("https://market.android.com/details?id=kr.co.galrizo.HS_IAP_ENG");
						#endif										
					}else if(Version.LANGUAGE_ID == ((int)Version.eLanguage.JAPAN)) {
						#if UNITY_ANDROID
						Application.OpenURL("https://market.android.com/details?id=kr.co.galrizo.HS_IAP_JP");
						#endif
					}
				}
				NoticeWindowClose("NW_EventLv5");
			}
			else if(IsButtonName(name, "btn_lv5event_no") == true)
			{
				NoticeWindowClose("NW_EventLv5");
			}
			else if(IsButtonName(name, "btn_eventnotice_confirm") == true)
			{
				ConfirmWindowClose("NW_EventNotice");
				RegAccountCodeWindowOpen();
			}
			else if(IsButtonName(name, "btn_confirm_option") == true)
			{
				OptionWindowClose();
			}
			else if(IsButtonName(name, "btn_check_eff_sound") == true)
			{
				SoundCheck soundChk = this.GetComponent("SoundCheck") as SoundCheck;
				soundChk.SetEffSoundOption();
				
				GameObject windowObj = GameObject.Find("OptionWindow");
				OptionWindow windowScript = windowObj.GetComponent("OptionWindow") as OptionWindow;
				windowScript.SetEffSoundOptionBtn();
			}
			else if(IsButtonName(name, "btn_check_bgm") == true)
			{
				SoundCheck soundChk = this.GetComponent("SoundCheck") as SoundCheck;
				soundChk.SetSoundOption();
				
				GameObject windowObj = GameObject.Find("OptionWindow");
				OptionWindow windowScript = windowObj.GetComponent("OptionWindow") as OptionWindow;
				windowScript.SetSoundOptionBtn();
			}
			else if(IsButtonName(name, "btn_check_chat") == true)
			{
				ChatMiniWindow chat = GameObject.Find("ChattingBar").GetComponent("ChatMiniWindow") as ChatMiniWindow;
				chat.SetEnableOption();
				
				GameObject windowObj = GameObject.Find("OptionWindow");
				OptionWindow windowScript = windowObj.GetComponent("OptionWindow") as OptionWindow;
				windowScript.SetChatOptionBtn();
			}
			// 계정코드 입력창
			else if(IsButtonName(name, "btn_close_reg_code") == true)
			{
				RegAccountCodeWindowClose();
				regAccountCodeEnable = false;
			}
			else if(IsButtonName(name, "btn_confirm_reg_code") == true)
			{
				string resMsg = string.Empty;
				int resCashInfo = 0;
				if(RegAccountCodeWindow._accountCode == string.Empty)
				{
					GameObject msgUI = GameObject.Find("NoticeConsole");
					NoticeConsole msgScript = msgUI.transform.GetComponent("NoticeConsole") as NoticeConsole;
					msgScript.ShowMsg(Localization.MSG_NONE_ACCOUNT_CODE_ERROR());
					msgScript.HideMsg(2f);
					return;
				}
				
				// 네트워크로 요청
				if(DBManager.instance.RegAccountCode(
										RegAccountCodeWindow._accountCode, 
										out resCashInfo,
										out resMsg) == true)
				{
					RegAccountCodeWindowClose();
					
					// 캐시값 갱신
					TopInfoBar topCharInfoScript = this.GetComponent("TopInfoBar") as TopInfoBar;
					topCharInfoScript.SetCashInfo(resCashInfo);
					
					GameObject msgUI = GameObject.Find("NoticeConsole");
					NoticeConsole msgScript = msgUI.transform.GetComponent("NoticeConsole") as NoticeConsole;
					msgScript.ShowMsg(Localization.MSG_REG_ACCOUNT_CODE_SUCCESS());
					msgScript.HideMsg(2f);
					
					regAccountCodeEnable = false;
				}
				else
				{
					// 에러 메세짓 출력
					GameObject msgUI = GameObject.Find("NoticeConsole");
					NoticeConsole msgScript = msgUI.transform.GetComponent("NoticeConsole") as NoticeConsole;
					msgScript.ShowMsg(resMsg);
					msgScript.HideMsg(2f);
				}
			}
			else if(IsButtonName(name, "btn_close_my_account_info") == true)
			{
				MyAccountInfoWindowClose();
			}
			else if(IsButtonName(name, "btn_code_enter") == true)
			{
				MyAccountInfoWindowClose();
				regAccountCodeEnable = true;
				RegAccountCodeWindowOpen();
			}
			else if(IsButtonName(name, "btn_code_send") == true)
			{
				MyAccountInfoWindowClose();
				
				if(Version.PLATFORM == "ZENDEVIA" && Version.MARKET == ((int)Version.eMarket.TSTORE))
				{
					Application.OpenURL("tstore://PRODUCT_VIEW/0000304500/0");
				}
				else if(Version.PLATFORM == "MOBAGE")
				{
					// 구글 마켓 디테일 페이지
					Application.OpenURL("https://market.android.com/details?id=kr.daum_mobage.am_db.g13000126");
				}
				
				else if(Version.PLATFORM == "HS_MEMBER" && Version.MARKET == ((int)Version.eMarket.GOOGLEPLAY))
				{
					// 해외 스토어 코드 구매 창으로 이동
					if(Version.LANGUAGE_ID == ((int)Version.eLanguage.ENGLISH)) {
						#if UNITY_ANDROID
						Application.OpenURL("https://market.android.com/details?id=kr.co.galrizo.HS_IAP_ENG");
						#endif
					}else if(Version.LANGUAGE_ID == ((int)Version.eLanguage.JAPAN)) {
						#if UNITY_ANDROID
						Application.OpenURL("https://market.android.com/details?id=kr.co.galrizo.HS_IAP_JP");
						#endif
					}
				}
			}
			else if(IsButtonName(name, "btn_confirm_window") == true)
			{
				ConfirmMiniWindowClose();
			}
				
			return;
		}
		
		if(IsButtonName(name, "btn_top_icon_shop") == true)
		{
			if(DBManager.instance.GetCharacterCount() <= 0)
			{
				Application.LoadLevel("CreateCharacter");
			}
			else
			{
				SetTutorialComplete((int)TutorialManager.eTutorialID.GO_SHOP);
				Application.LoadLevel("Shop");
			}
			
		}
		
		if(IsButtonName(name, "btn_top_icon_luckybox") == true)
		{
			ShopScene.isOpenLuckyBoxCategory = true;
			Application.LoadLevel("Shop");
		}
		else if(IsButtonName(name, "new") == true )
		{
			Application.LoadLevel("CreateCharacter");
		}
		else if(IsButtonName(name, "del") == true )
		{
			NoticeWindowOpen("NW_CharacterDelete", string.Empty, Localization.WIN_DEL_CHAR());
		}
		else if(IsButtonName(name, "start") == true )
		{
			if(DBManager.instance.GetCharacterCount() <= 0)
			{
				Application.LoadLevel("CreateCharacter");
			}
			else
			{
				SetTutorialComplete((int)TutorialManager.eTutorialID.GAME_START);
				Application.LoadLevel("WorldMap");
			}
		}
		else if(IsButtonName(name, "character_slot0") == true)
		{
			SetPositionMySelectedCharacter(0);
		}
		else if(IsButtonName(name, "character_slot1") == true)
		{
			SetPositionMySelectedCharacter(1);
		}
		else if(IsButtonName(name, "character_slot2") == true)
		{
			SetPositionMySelectedCharacter(2);
		}
		else if(IsButtonName(name, "btn_menu") == true)
		{
			MainMenuWindowOpen();
		}
		
		else if(IsButtonName(name, "btn_shop_plus_ruby") == true)
		{
			if(currentLevel < 5 && Version.LANGUAGE_ID  == ((int)Version.eLanguage.ENGLISH))
			{
				GameObject msgUI = GameObject.Find("NoticeConsole");
				NoticeConsole msgScript = msgUI.transform.GetComponent("NoticeConsole") as NoticeConsole;
				msgScript.ShowMsg("Under lv.5 can't purchase rubies");
				msgScript.HideMsg(3f);
				return;
			}
			ShopScene.isOpenBuyRubyListWindow = true;
			SetTutorialComplete((int)TutorialManager.eTutorialID.GO_SHOP);
			Application.LoadLevel("Shop");
		}		
		else if(IsButtonName(name, "btn_shop_plus_gold") == true)
		{
			ShopScene.isOpenGoldBuyCategory = true;		
			SetTutorialComplete((int)TutorialManager.eTutorialID.GO_SHOP);
			Application.LoadLevel("Shop");
		}
		else if(IsButtonName(name, "btn_shop_plus_ap") == true)
		{
			ShopScene.isOpenAPBuyCategory = true;
			SetTutorialComplete((int)TutorialManager.eTutorialID.GO_SHOP);
			Application.LoadLevel("Shop");			
		}
		else if(IsButtonName(name, "btn_top_icon_help") == true)
		{
			openDocument((int)DialogCompleteCallBackLib.Type.USER_AGREEMENT);
		}
		else if(IsButtonName(name, "btn_top_icon_exit") == true)
		{
			NoticeWindowOpen("NW_ExitGame", string.Empty, Localization.WIN_EXIT_GAME());
		}	
		else if(IsButtonName(name, "btn_top_icon_info") == true)
		{
			MyAccountInfoWindowOpen(currentAccountCode);
		}
		else if(IsButtonName(name, "btn_top_icon_cafe") == true)
		{
			if( Version.LANGUAGE_ID == ((int)Version.eLanguage.KOREA)) // 캐시 누우리 는 한국에서만 사용합니다
			{
				Application.OpenURL("http://cafe.naver.com/nowcomgame");
			}
		}
		
	}
		
	private void AudioPlay(AudioClip audioClip)
	{
		if(PlayerPrefs.GetInt("effSound") == 1)
			audio.PlayOneShot(audioClip);
	}

	private bool IsButtonName(string name, string menu)
	{
		if( name == menu )
		{
			AudioPlay(_buttonClick);
			return true;
		}	
		return false;
	}

	void SetSoundBtnTexture()
	{
	}

	// 튜토리얼 완료
	void SetTutorialComplete(int toturial_id)
	{
		TutorialManager toturialMgr = this.transform.GetComponent("TutorialManager") as TutorialManager;
		toturialMgr.SetTutorialComplete(toturial_id);
	}
	
	GameObject GetCostumePrefab(int uID, int classID)
	{
		for(int i=0; i<_costumeInfoScript._costumeInfo.Length; i++)
		{
			if(_costumeInfoScript._costumeInfo[i].classID == classID
				&& _costumeInfoScript._costumeInfo[i].uID == uID)
			{
				return _costumeInfoScript._costumeInfo[i].prefab;
			}
		}
		
		return null;
	}

	void ConfirmWindowOpen(string windowName, string title,  string msg)
	{
		GameObject nUI  = GameObject.Find(windowName);
		nUI.guiTexture.enabled 			= true;
		
		Component confirmBtn = nUI.transform.FindChild("btn_confirm").transform.guiTexture;
		confirmBtn.guiTexture.enabled = true;
		MyGUIBtn diaYesBtnScript = confirmBtn.transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		diaYesBtnScript.SetBtnEnable(true);
		
		nUI.transform.FindChild("GT_Notice").guiText.text = msg;
		nUI.transform.FindChild("GT_Title").guiText.text = title;

		SetOnlyMsgToPopupWindow(true);
	}
	
	void ConfirmWindowClose(string windowName)
	{
		GameObject nUI  = GameObject.Find(windowName);
		nUI.guiTexture.enabled 			= false;
		
		Component confirmBtn = nUI.transform.FindChild("btn_confirm").transform.guiTexture;
		confirmBtn.guiTexture.enabled = false;
		MyGUIBtn diaYesBtnScript = confirmBtn.transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		diaYesBtnScript.SetBtnEnable(false);
		
		nUI.transform.FindChild("GT_Notice").guiText.text = string.Empty;
		nUI.transform.FindChild("GT_Title").guiText.text = string.Empty;

		SetOnlyMsgToPopupWindow(false);
	}
	
	void NoticeWindowOpen(string windowName, string title,  string msg)
	{
		GameObject nUI  = GameObject.Find(windowName);
		nUI.guiTexture.enabled 			= true;
		
		Component noBtn = nUI.transform.FindChild("btn_no").transform.guiTexture;
		noBtn.guiTexture.enabled = true;
		MyGUIBtn diaNoBtnScript = noBtn.transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		diaNoBtnScript.SetBtnEnable(true);
		
		Component yesBtn = nUI.transform.FindChild("btn_yes").transform.guiTexture;
		yesBtn.guiTexture.enabled = true;		
		MyGUIBtn diaYesBtnScript = yesBtn.transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		diaYesBtnScript.SetBtnEnable(true);
		
		nUI.transform.FindChild("GT_Notice").guiText.text = msg;
		nUI.transform.FindChild("GT_Title").guiText.text = title;

		SetOnlyMsgToPopupWindow(true);
	}
	
	void NoticeWindowClose(string windowName)
	{
		GameObject nUI  = GameObject.Find(windowName);
		nUI.guiTexture.enabled 			= false;
		
		Component noBtn = nUI.transform.FindChild("btn_no").transform.guiTexture;
		noBtn.guiTexture.enabled = false;
		MyGUIBtn diaNoBtnScript = noBtn.transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		diaNoBtnScript.SetBtnEnable(false);
		
		Component yesBtn = nUI.transform.FindChild("btn_yes").transform.guiTexture;
		yesBtn.guiTexture.enabled = false;		
		MyGUIBtn diaYesBtnScript = yesBtn.transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		diaYesBtnScript.SetBtnEnable(false);
		
		nUI.transform.FindChild("GT_Notice").guiText.text = string.Empty;
		nUI.transform.FindChild("GT_Title").guiText.text = string.Empty;

		SetOnlyMsgToPopupWindow(false);
	}	

	void ConfirmMiniWindowOpen(string notice)
	{
		GameObject _nUI  = GameObject.Find("ConfirmMiniWindow");
		_nUI.guiTexture.enabled 			= true;	
		
		Component confirmBtn = _nUI.transform.FindChild("btn_confirm").transform.guiTexture;
		confirmBtn.guiTexture.enabled = true;
		MyGUIBtn diaYesBtnScript = confirmBtn.transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		diaYesBtnScript.SetBtnEnable(true);
		
		_nUI.transform.FindChild("GT_Notice").guiText.enabled = true;
		_nUI.transform.FindChild("GT_Notice").guiText.text = notice;
		
		SetOnlyMsgToPopupWindow(true);
	}
	
	void ConfirmMiniWindowClose()
	{
		GameObject _nUI  = GameObject.Find("ConfirmMiniWindow");
		_nUI.guiTexture.enabled 			= false;	

		Component _confirmBtn = _nUI.transform.FindChild("btn_confirm").transform.guiTexture;
		_confirmBtn.guiTexture.enabled = false;
		MyGUIBtn diaYesBtnScript = _confirmBtn.transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		diaYesBtnScript.SetBtnEnable(false);
		
		_nUI.transform.FindChild("GT_Notice").guiText.enabled = false;
		_nUI.transform.FindChild("GT_Notice").guiText.text = string.Empty;
		
		SetOnlyMsgToPopupWindow(false);
	}
	
	void MyAccountInfoWindowOpen(string myAccountInfo)
	{
		GameObject obj = GameObject.Find("MyAccountInfoWindow");
		MyAccountInfoWindow script = obj.GetComponent("MyAccountInfoWindow") as MyAccountInfoWindow;
		script.Open(myAccountInfo);
		SetOnlyMsgToPopupWindow(true);
	}
	
	void MyAccountInfoWindowClose()
	{
		GameObject obj = GameObject.Find("MyAccountInfoWindow");
		MyAccountInfoWindow script = obj.GetComponent("MyAccountInfoWindow") as MyAccountInfoWindow;
		script.Close();
		SetOnlyMsgToPopupWindow(false);
	}
	
	void RegAccountCodeWindowOpen()
	{
		if(regAccountCodeEnable == false)
			return;
		GameObject obj = GameObject.Find("RegAccountCodeWindow");
		RegAccountCodeWindow script = obj.GetComponent("RegAccountCodeWindow") as RegAccountCodeWindow;
		script.Open();
		SetOnlyMsgToPopupWindow(true);
	}
	
	void RegAccountCodeWindowClose()
	{
		GameObject obj = GameObject.Find("RegAccountCodeWindow");
		RegAccountCodeWindow script = obj.GetComponent("RegAccountCodeWindow") as RegAccountCodeWindow;
		script.Close();
		SetOnlyMsgToPopupWindow(false);
	}
	
	void MainMenuWindowOpen()
	{
		GameObject obj = GameObject.Find("MainMenuWindow");
		MainMenuWindow script = obj.GetComponent("MainMenuWindow") as MainMenuWindow;
		script.Open();
		SetOnlyMsgToPopupWindow(true);
	}
	
	void MainMenuWindowClose()
	{
		GameObject obj = GameObject.Find("MainMenuWindow");
		MainMenuWindow script = obj.GetComponent("MainMenuWindow") as MainMenuWindow;
		script.Close();
		SetOnlyMsgToPopupWindow(false);
	}
	
	void OptionWindowOpen()
	{
		GameObject optionWinUI = GameObject.Find("OptionWindow");
		OptionWindow optionWinScript = optionWinUI.GetComponent("OptionWindow") as OptionWindow;
		optionWinScript.Open();
		
		SetOnlyMsgToPopupWindow(true);
	}
	
	void OptionWindowClose()
	{
		GameObject optionWinUI = GameObject.Find("OptionWindow");
		OptionWindow optionWinScript = optionWinUI.GetComponent("OptionWindow") as OptionWindow;
		optionWinScript.Close();
		
		SetOnlyMsgToPopupWindow(false);
	}


	void SetOnlyMsgToPopupWindow(bool flag)
	{
		if(flag == false)
			_windowJustClosed = true;
		GameObject.Find("popup_black_bg").guiTexture.enabled = flag; // 투명 버튼. 뒤에 있는 버튼을 못누르게 한다.
		_popupWindow = flag;
	}
	
	bool IsPopupWindow()
	{
		return _popupWindow;
	}
	
	private void openDocument(int type)
	{
		MobageKRService.openDocument(type, new DialogCompleteCallBackLib.onDismiss(onDialogComplete));
	}
	
	public void onDialogComplete()
	{
	}
}
