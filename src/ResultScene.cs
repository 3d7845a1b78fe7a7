/*
 * Shows the end-of-stage result, lets the player open up to three reward chests, then saves the
 * result and loads the Character scene. Static fields carry the stage outcome in, and Start fills
 * the labels and buttons from them. OnSceneGUI, reached through SceneBase, handles clicks, while
 * Update drives a step machine that waits 0.3 s, saves through DBManager, then waits 0.3 s more
 * before loading. Opening a notice window sets _popupWindow and freezes Time.timeScale, which
 * sends clicks to the popup buttons only and stalls the timers. Once a save has started, chests
 * can no longer be opened.
 */
using UnityEngine;
using System;

public class ResultScene : MonoBehaviour {

	/// <summary>
	/// Indexed by chest slot 0 to 2, matching treasure_box_slot0 to treasure_box_slot2. Once a slot
	/// is opened, its OnSceneGUI branch no longer matches.
	/// </summary>
	private bool[] _boxOpened = new bool[3];
	/// <summary>
	/// Indexed by rank: 0 shows C, 1 shows B and 2 shows A.
	/// </summary>
	private string[] _stageRank = new string[3]{"C", "B", "A"};
	/// <summary>
	/// Gold returned by DBManager for each slot. Slot 0 is also checked, and may be overwritten, by
	/// CheckIsHack.
	/// </summary>
	private int[] _boxRewardGold = new int[3];

	private ItemInfo _itemInfoScript;
	private TopInfoBar _topInfoScript;
	
	/// <summary>
	/// Statics outlive scene loads, so these hold whatever was set before this scene started. Start
	/// reads them and SaveStageResult sends them.
	/// </summary>
	public static int obtainedGold;
	public static int obtainedExp;
	public static int stageID;
	public static int rank;
	public static int potionUID;
	public static int usedPotionCount;
	public static int secondPotionUID;
	public static int usedSecondPotionCount;

	// 상자 보상 최대, 최소 값
	public int boxRewardGoldMax;
	public int boxRewardGoldMin;
	// 상자 보상 텍스쳐
	public Texture2D emptyRewardBox = null;
	public Texture2D goldRewardTexture = null;

	// 승리 시 or 패배 시 배경
	public Texture2D completeBG = null;
	public Texture2D failedBG = null;

	/// <summary>
	/// Passed unchanged to each chest open and to the save call.
	/// </summary>
	public static string stageTransID = "NULL";

	/// <summary>
	/// Running sum of chest gold, added to obtainedGold only for display in ResultText.
	/// </summary>
	private int _totalBoxRewardGold = 0;
	
	// 스테이지 클리어, 실패
	public static bool IsMissionComplete = false;

	// 현재 Scene의 상태
	private enum eSceneStep
	{
		SS_IDEL,
		/// <summary>
		/// Update acts only on SS_SAVE and SS_LOADLEVEL. SS_WAIT_RESPONSE just marks the save as
		/// under way, and SaveStep reads SS_ERROR.
		/// </summary>
		SS_SAVE,
		SS_WAIT_RESPONSE,
		SS_LOADLEVEL,
		SS_ERROR,
	};

	// 현재 스텝
	private int _sceneStep = (int)eSceneStep.SS_IDEL;
	// 누적 시간
	private float _accumTime = 0.0f;
	
	private bool _requestedSaveStageResult = false;
	
	// 현재 상태가 서버와 통신하는 팝업창인지?
	private bool _popupWindow = false;
	
	// sound part
	public AudioClip _boxOpenAudio;
	public AudioClip _buttonClick;

	/// <summary>
	/// The confirm lock blocks chest opening and repeat saves. Each box lock is set at the end of
	/// an attempt on its slot, even one that fails the gold or cash check for slots 1 and 2.
	/// </summary>
	private bool _btn_confirm_lock;
	private bool _btn_box0_lock;
	private bool _btn_box1_lock;
	private bool _btn_box2_lock;

	private void Awake()
	{		
		// Both are needed by the item lookups and top-bar setters. Awake runs before Start, so
		// they are ready when Start calls LoadCharacterInfo.
		_itemInfoScript = DBManager.GetItemInfoTable();
		_topInfoScript = GetComponent("TopInfoBar") as TopInfoBar;
	}

	public static string _bannerLinkURL = string.Empty;
	
	private void Start()
	{
		// This first line shows only stage gold and exp; ResultText later rebuilds it with chest
		// gold and doubled exp. Example: rank 2, gold 120 and exp 40 give A, +120, +40.
		GameObject.Find("GT_Result").guiText.text = Localization.WRD_RANK() + " : " + _stageRank[rank] + "   +" + Localization.WRD_GOLD() + " : " + obtainedGold.ToString() + "   +" + Localization.WRD_EXP() + " : " + obtainedExp.ToString();
		GameObject.Find("GT_MainNotice").guiText.text = Localization.MSG_CHOOSE_BOX();
		// A failed stage shows empty chests and the failed background, and the chest branches in
		// OnSceneGUI refuse to open.
		if (IsMissionComplete == false)
		{
			GameObject.Find("GT_MainNotice").guiText.text = Localization.MSG_NO_REWARD();
			GameObject.Find("treasure_box_slot0").guiTexture.texture = emptyRewardBox;
			GameObject.Find("treasure_box_slot1").guiTexture.texture = emptyRewardBox;
			GameObject.Find("treasure_box_slot2").guiTexture.texture = emptyRewardBox;
			GameObject.Find("stage_clear_bg").guiTexture.texture = failedBG;
		}
		// Closing both windows hides them and also sets Time.timeScale back to 1, which is global
		// and stays set across scene loads.
		NoticeWindowClose("NW_GiveUpStage");
		NoticeWindowClose("NW_ExpDouble");
		
		LoadCharacterInfo();

		// With no link, the banner is hidden and its button disabled; btn_banner also checks the
		// URL again before opening it.
		if (_bannerLinkURL == string.Empty)
		{
			GameObject banner_btn_go = GameObject.Find ("banner");
			banner_btn_go.guiTexture.enabled = false;
			MyGUIBtn gui_banner_btn = banner_btn_go.transform.GetComponent("MyGUIBtn") as MyGUIBtn;
			gui_banner_btn.SetBtnEnable (false);
		}

		// These three languages show the gold-priced double-exp button and hide the cash-priced
		// one. All other languages do the reverse.
		if (Version.LANGUAGE_ID == (int)Version.eLanguage.ENGLISH
		    || Version.LANGUAGE_ID == (int)Version.eLanguage.THAI
		    || Version.LANGUAGE_ID == (int)Version.eLanguage.PHILHIPPINE ) // Mobage외의 환경이면
		{
			MyGUIBtn gui_btn_exp_double = GameObject.Find ("btn_exp_double").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
			gui_btn_exp_double.SetBtnEnable (false);
			GameObject.Find ("btn_exp_double").guiTexture.enabled = false;

			gui_btn_exp_double = GameObject.Find ("btn_exp_double_gold").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
			gui_btn_exp_double.SetBtnEnable (true);
			GameObject.Find ("btn_exp_double_gold").guiTexture.enabled = true;
		}
		else
		{
			MyGUIBtn gui_btn_exp_double = GameObject.Find ("btn_exp_double_gold").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
			gui_btn_exp_double.SetBtnEnable (false);
			GameObject.Find ("btn_exp_double_gold").guiTexture.enabled = false;
			
			gui_btn_exp_double = GameObject.Find ("btn_exp_double").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
			gui_btn_exp_double.SetBtnEnable (true);
			GameObject.Find ("btn_exp_double").guiTexture.enabled = true;
		}

		if (IsMissionComplete == true)
		{
			if (Version.LANGUAGE_ID == (int)Version.eLanguage.ENGLISH
			    || Version.LANGUAGE_ID == (int)Version.eLanguage.THAI
			    || Version.LANGUAGE_ID == (int)Version.eLanguage.PHILHIPPINE ) // Mobage외의 환경이면
			{
				// The price arrays are indexed by stageID - 1, so stage 1 reads element 0.
				GameObject.Find ("GT_Exp2Times").guiText.text = stageGoldForExp2times[stageID - 1].ToString();
			}
			else
			{
				GameObject.Find ("GT_Exp2Times").guiText.text = stageRubyForExp2times[stageID - 1].ToString();
			}
		}
		else
		{
			// On a failed stage the price label is hidden, and the matching button stays visible
			// but disabled, with its disabled texture.
			GameObject.Find ("GT_Exp2Times").guiText.enabled = false;
			if (Version.LANGUAGE_ID == (int)Version.eLanguage.ENGLISH
			    || Version.LANGUAGE_ID == (int)Version.eLanguage.THAI
			    || Version.LANGUAGE_ID == (int)Version.eLanguage.PHILHIPPINE ) // Mobage외의 환경이면
			{
				MyGUIBtn gui_btn_exp_double = GameObject.Find ("btn_exp_double_gold").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
				gui_btn_exp_double.SetBtnEnable (false);
				GameObject.Find ("btn_exp_double_gold").guiTexture.enabled = true;
				GameObject.Find ("btn_exp_double_gold").guiTexture.texture = disableExp2timesGoldBtnTexure;
			}
			else
			{
				MyGUIBtn gui_btn_exp_double = GameObject.Find ("btn_exp_double").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
				gui_btn_exp_double.SetBtnEnable (false);
				GameObject.Find ("btn_exp_double").guiTexture.enabled = true;
				GameObject.Find ("btn_exp_double").guiTexture.texture = disableExp2timesBtnTexure;
			}
		}

		AndroidManager.GetInstance ();
		AndroidManager.GetInstance ().ShowADFresca ();

		ActivePoint.Init();
	}
	
	/// <summary>
	/// FixedUpdate does not run while Time.timeScale is 0, so the AP display freezes while a popup
	/// is open.
	/// </summary>
	private void FixedUpdate()
	{
		ActivePoint.UpdateActivePoint();
		_topInfoScript.SetAPInfo(ActivePoint.CurrentPoint());
	}

	private void Update()
	{
		// Escape swaps an open double-exp window for the give-up window.
		if (Input.GetKeyUp(KeyCode.Escape) == true) {
			NoticeWindowClose("NW_ExpDouble");
			NoticeWindowOpen("NW_GiveUpStage", Localization.WIN_GIVEUP());
		}

		// deltaTime is 0 while a popup freezes time, so the 0.3 s delay only counts with no window
		// open. SaveStageResult changes the step on its first run, so this branch fires once.
		if (_sceneStep == (int)eSceneStep.SS_SAVE)
		{
			_accumTime += Time.deltaTime;
			if (_accumTime > 0.3f)
			{
				SaveStageResult();
				_accumTime = 0.0f;
			}
		}
		else if (_sceneStep == (int)eSceneStep.SS_LOADLEVEL)
		{
			// _accumTime was reset after the save, so the load comes 0.3 s after a successful
			// save.
			_accumTime += Time.deltaTime;
			if (_accumTime > 0.3f)
			{
				Application.LoadLevel("Character");
			}
		}
	}

	private void AudioPlay(AudioClip audioClip)
	{
		// Sound plays only when the effSound pref is exactly 1.
		if (PlayerPrefs.GetInt("effSound") == 1) {
			audio.PlayOneShot(audioClip);
		}
	}

	// GUI 이벤트
	public void OnSceneGUI (string name) {
		// While a popup is up, only its buttons respond, and the return drops every other click.
		if (IsPopupWindow() == true)
		{
			if (name == "msg_btn_giveup_yes") {
				AudioPlay (_buttonClick);
				NoticeWindowClose("NW_GiveUpStage");
				Application.LoadLevel("Character");
			}
			else if (name == "msg_btn_giveup_no" && IsPopupWindow() == true) {
				AudioPlay (_buttonClick);
				NoticeWindowClose("NW_GiveUpStage");
			}
			else if (name == "msg_btn_exp_double_no") {
				NoticeWindowClose("NW_ExpDouble");
			}
			else if (name == "msg_btn_exp_double_yes") {
				// SaveStep must run first: it sets _exp2times, which ResultText reads to double
				// the shown exp. Closing the window afterwards restores timeScale, so the save
				// timer can run.
				SaveStep(true);
				ResultText();				
				NoticeWindowClose("NW_ExpDouble");
			}
			return;
		}

		// Confirm saves without doubling exp.
		if (name == "btn_confirm")
		{
			SaveStep (false);
			ResultText ();
		}
		else if (name == "btn_exp_double")
		{
			int currentCharacterIndex = DBManager.instance.GetSelectedCharacterIndex ();
			int currentCash = DBManager.instance.GetCurrentCash(currentCharacterIndex);
			// Cash is only compared with the price here. With too little, a notice is shown and no
			// window opens.
			if (currentCash < stageRubyForExp2times[stageID - 1])
			{
				GameObject.Find ("GT_MainNotice").guiText.text = Localization.MSG302();
				return;
			}
			NoticeWindowOpen("NW_ExpDouble", Localization.GetMsg_ExpDouble(obtainedExp));
		}
		else if (name == "btn_exp_double_gold")
		{
			int currentCharacterIndex = DBManager.instance.GetSelectedCharacterIndex ();
			int currentGold = DBManager.instance.GetCurrentGold(currentCharacterIndex);
			// Same check as above, against gold and the gold price array.
			if (currentGold < stageGoldForExp2times[stageID - 1])
			{
				GameObject.Find ("GT_MainNotice").guiText.text = Localization.MSG302();
				return;
			}
			NoticeWindowOpen("NW_ExpDouble", Localization.GetMsg_ExpDouble(obtainedExp));
		}
		else if (name == "btn_banner")
		{
			if (_bannerLinkURL != string.Empty)
			{
				Application.OpenURL (_bannerLinkURL);
			}
		}
		else if (name == "treasure_box_slot0" && _boxOpened[0] == false)
		{
			// These returns happen before the slot lock is set.
			if (_btn_confirm_lock == true)
			{
				return;
			}
			if (_btn_box0_lock == true)
			{
				return;
			}


			if (IsMissionComplete == false)
			{
				return;
			}

			int obtainGold = 0;
			int obtainItemUID = 0;
			string itemIconName = string.Empty;
			string itemName = string.Empty;
			int boxIndex = 0;

			_boxRewardGold [boxIndex] = 0;
			// The return value is both the gold shown for the chest and the test for whether a
			// reward was granted; zero skips the top-bar and potion updates.
			_boxRewardGold [boxIndex] = DBManager.instance.openRewardGoldBox (stageTransID, stageID, rank, out obtainGold, out obtainItemUID, out itemIconName, out itemName);
			
			// The slot is marked opened whatever the reward, so this branch is never entered
			// again.
			_boxOpened[boxIndex] = true;

			SetResultText("treasure_box_slot0", boxIndex, obtainItemUID, itemIconName, itemName);
			if (_boxRewardGold[boxIndex] != 0)
			{
				SetGoldInfo(obtainGold);
				SetLuckyBoxPotion(obtainItemUID, 1);
			}
			
				
			// A zero reward adds nothing; the sum feeds ResultText.
			_totalBoxRewardGold += _boxRewardGold[boxIndex];
			ResultText();
			
			AudioPlay(_boxOpenAudio);
			_btn_box0_lock = true;
		}
		else if (name == "treasure_box_slot1" && _boxOpened[1] == false)
		{
			if (_btn_confirm_lock == true)
			{
				return;
			}
			if (_btn_box1_lock == true)
			{
				return;
			}


			if (IsMissionComplete == false)
			{
				return;
			}

			// 골드가 최소치 이상이어야 오픈 가능
			int selectedCharacterIndex = DBManager.instance.GetSelectedCharacterIndex ();
			int currentGold = DBManager.instance.GetCurrentGold(selectedCharacterIndex);			
			int opendGold = 1;
			// Slot 1 needs at least 1 gold held. With 0 gold, a notice is shown and the slot is
			// still locked.
			if (currentGold >= opendGold)
			{
				// Set before opening. SetResultText replaces it with the item texture when an item
				// is won.
				GameObject.Find ("treasure_box_slot1").guiTexture.texture = goldRewardTexture;

				int obtainGold = 0;
				int obtainCash = 0;
				int obtainItemUID = 0;
				string itemIconName = string.Empty;
				string itemName = string.Empty;

				int boxIndex = 1;

				_boxRewardGold [boxIndex] = 0;
				// Slots 1 and 2 share openRewardCashBox, told apart by boxIndex, and it also
				// returns cash that goes to the top bar.
				_boxRewardGold [boxIndex] = DBManager.instance.openRewardCashBox (boxIndex, stageTransID, stageID, rank, out obtainCash, out obtainGold, out obtainItemUID, out itemIconName, out itemName);
				
				_boxOpened[boxIndex] = true;
				
				SetResultText("treasure_box_slot1", boxIndex, obtainItemUID, itemIconName, itemName);
				if (_boxRewardGold[boxIndex] != 0)
				{
					SetCashInfo(obtainCash);
					SetGoldInfo(obtainGold);
					SetLuckyBoxPotion(obtainItemUID, 1);
				}
				
				_totalBoxRewardGold += _boxRewardGold[boxIndex];
				ResultText();
				AudioPlay(_boxOpenAudio);
			}
			else
			{
				GameObject.Find ("GT_MainNotice").guiText.text = Localization.MSG302();
			}
			_btn_box1_lock = true;
		}
		else if (name == "treasure_box_slot2" && _boxOpened[2] == false)
		{
			if (_btn_confirm_lock == true)
			{
				return;
			}
			if (_btn_box2_lock == true)
			{
				return;
			}


			if (IsMissionComplete == false)
			{
				return;
			}

			// 캐쉬가 최소치 이상이어야 오픈 가능
			int selectedCharacterIndex = DBManager.instance.GetSelectedCharacterIndex ();
			int currentCash = DBManager.instance.GetCurrentCash(selectedCharacterIndex);
			int vedio_opend_cash = 0;
			if (Version.LANGUAGE_ID == (int)Version.eLanguage.ENGLISH
			    || Version.LANGUAGE_ID == (int)Version.eLanguage.THAI
			    || Version.LANGUAGE_ID == (int)Version.eLanguage.PHILHIPPINE ) // Mobage외의 환경이면
			{
				vedio_opend_cash = 2; // 영어버전 무료상자 개방 최소 포인트
			}
			else
			{
				vedio_opend_cash = 5;
			}
			// Example: in the three listed languages a player with 2 cash can open slot 2, while
			// elsewhere 5 is needed. Below that, a notice is shown and the slot is locked.
			if (currentCash >= vedio_opend_cash)
			{
				int obtainGold = 0;
				int obtainCash = 0;
				int obtainItemUID = 0;
				string itemIconName = string.Empty;
				string itemName = string.Empty;

				int boxIndex = 2;
				
				_boxRewardGold [boxIndex] = 0;
				_boxRewardGold [boxIndex] = DBManager.instance.openRewardCashBox(boxIndex, stageTransID, stageID, rank, out obtainCash, out obtainGold, out obtainItemUID, out itemIconName, out itemName);
				
				_boxOpened[boxIndex] = true;
				
				SetResultText("treasure_box_slot2", boxIndex, obtainItemUID, itemIconName, itemName);
				if (_boxRewardGold[boxIndex] != 0)
				{
					SetCashInfo(obtainCash);
					SetGoldInfo(obtainGold);
					SetLuckyBoxPotion(obtainItemUID, 1);
				}
				
				_totalBoxRewardGold += _boxRewardGold[boxIndex];
				ResultText();
				AudioPlay(_boxOpenAudio);
			}
			else
			{
				GameObject.Find ("GT_MainNotice").guiText.text = Localization.MSG301();
			}
			_btn_box2_lock = true;
		}
	}

	bool _exp2times = false;

	/// <summary>
	/// The first call plays the click and moves to SS_SAVE. While the lock holds, later calls only
	/// overwrite _exp2times. If SaveStageResult has cleared the lock and set SS_ERROR, the next
	/// call shows the failure notice and loads the Character scene at once.
	/// </summary>
	private void SaveStep(bool isExpDouble)
	{
		_exp2times = isExpDouble;

		if (_btn_confirm_lock == false)
		{
			AudioPlay(_buttonClick);
			
			if (_sceneStep == (int)eSceneStep.SS_ERROR)
			{
				GameObject.Find ("GT_MainNotice").guiText.text = Localization.MSG_SAVE_RESULT_FAILED();
				Application.LoadLevel("Character");
			}
			else
			{
				GameObject.Find ("GT_MainNotice").guiText.text = Localization.MSG_SAVE_RESULT();
				_sceneStep = (int)eSceneStep.SS_SAVE;
			}
		}
		_btn_confirm_lock = true;
	}

	/// <summary>
	/// Reads _boxRewardGold[boxIndex], so callers store the reward before calling. An item UID of 0
	/// means a gold reward.
	/// </summary>
	private void SetResultText(string boxName, int boxIndex, int rewardItemUID, string iconName, string itemName)
	{
		if (rewardItemUID == 0)
		{
			GameObject.Find (boxName).guiTexture.texture = goldRewardTexture;
			GameObject.Find ("GT_MainNotice").guiText.text = Localization.GetMsg_ObtainedGoldBox (_boxRewardGold[boxIndex].ToString());
		}
		else
		{
			GameObject.Find (boxName).guiTexture.texture = FindItemTexture(rewardItemUID);
			GameObject.Find("GT_MainNotice").guiText.text = FindItemName(rewardItemUID);
		}
	}

	/// <summary>
	/// Example: obtainedGold 100 with chests of 30 and 50 shows +180. Exp 40 shows +80 when
	/// doubled.
	/// </summary>
	private void ResultText()
	{
		if (_exp2times == true)
		{
			GameObject.Find ("GT_Result").guiText.text = Localization.WRD_RANK() + " : " + _stageRank[rank] + "   +" + Localization.WRD_GOLD() + " : " + (obtainedGold + _totalBoxRewardGold).ToString() + "   +" + Localization.WRD_EXP() + " : " + (obtainedExp * 2).ToString();
		}
		else
		{
			GameObject.Find ("GT_Result").guiText.text = Localization.WRD_RANK() + " : " + _stageRank[rank] + "   +" + Localization.WRD_GOLD() + " : " + (obtainedGold + _totalBoxRewardGold).ToString() + "   +" + Localization.WRD_EXP() + " : " + obtainedExp.ToString();
		}
	}

	/// <summary>
	/// This setter and the next two clamp negative values to 0 before passing them to the top bar.
	/// </summary>
	private void SetAPInfo(int ap)
	{
		if( ap < 0 )
			ap = 0;
		_topInfoScript.SetAPInfo(ap);
	}

	private void SetCashInfo(int currentCash)
	{
		if( currentCash < 0 )
			currentCash = 0;
		_topInfoScript.SetCashInfo(currentCash);
	}
	
	private void SetGoldInfo(int currentGold)
	{
		if( currentGold < 0 )
			currentGold = 0;
		_topInfoScript.SetGoldInfo(currentGold);
	}

	/// <summary>
	/// The _requestedSaveStageResult flag makes the save request go out once. If it fails, the step
	/// goes to SS_ERROR and confirm is unlocked, so the next confirm reports it and leaves.
	/// </summary>
	private void SaveStageResult()
	{
		if( _requestedSaveStageResult == false )
		{
			_requestedSaveStageResult = true;
			_sceneStep = (int)eSceneStep.SS_WAIT_RESPONSE;

			// Runs before the DB call, so any values it resets are the ones saved.
			CheckIsHack (stageID);

			int processStageID = stageID;
			// A failed stage saves with stage ID 0, while gold, exp and potion counts are still
			// sent.
			if( IsMissionComplete == false )
				processStageID = 0;
			
			if(  DBManager.instance.SaveStageResult( obtainedGold, obtainedExp, processStageID, rank, potionUID, usedPotionCount, secondPotionUID, usedSecondPotionCount, stageTransID, _exp2times) == true )
			{
				GameObject.Find("GT_MainNotice").guiText.text = Localization.MSG_SAVE_RESULT_SUCCESS();
				_sceneStep = (int)eSceneStep.SS_LOADLEVEL;

			}
			else
			{
				_sceneStep = (int)eSceneStep.SS_ERROR;
				_btn_confirm_lock = false;
			}
		}
	}

	public int[] stageRubyForExp2times;
	public int[] stageGoldForExp2times;

	public Texture2D disableExp2timesBtnTexure;
	public Texture2D disableExp2timesGoldBtnTexure;

	/// <summary>
	/// Linear search of the item table. A UID of 0, or no match, gives null.
	/// </summary>
	private Texture2D FindItemTexture(int itemUID)
	{
		if (itemUID == 0)
			return null;

		for ( int i = 0; i < _itemInfoScript._itemInfo.Length; i++ )
		{
			if( _itemInfoScript._itemInfo[i].UniqueID == itemUID )
				return _itemInfoScript._itemInfo[i].texture;
		}

		return null;
	}

	/// <summary>
	/// Same search, returning GetItemName for the match, or an empty string.
	/// </summary>
	private string FindItemName(int itemUID)
	{
		if (itemUID == 0)
			return string.Empty;

		for ( int i = 0; i < _itemInfoScript._itemInfo.Length; i++ )
		{
			if( _itemInfoScript._itemInfo[i].UniqueID == itemUID )
				return _itemInfoScript.GetItemName(i);
		}
		
		return string.Empty;
	}

	/// <summary>
	/// Shows the window, enables its yes and no buttons and sets its text, then marks the popup
	/// open and freezes time. NoticeWindowClose undoes each of these steps.
	/// </summary>
	private void NoticeWindowOpen(string windowName, string msg)
	{
		GameObject noticeWindow = GameObject.Find(windowName);
		noticeWindow.guiTexture.enabled = true;
		noticeWindow.transform.FindChild("btn_no").guiTexture.enabled = true;
		MyGUIBtn gui_btn_No = noticeWindow.transform.FindChild("btn_no").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		gui_btn_No.SetBtnEnable(true);
		noticeWindow.transform.FindChild("btn_yes").guiTexture.enabled = true;
		MyGUIBtn gui_btn_Yes = noticeWindow.transform.FindChild("btn_yes").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		gui_btn_Yes.SetBtnEnable(true);
		noticeWindow.transform.FindChild("GT_Notice").guiText.text = msg;
		SetOnlyMsgToPopupWindow(true);
	}

	private void NoticeWindowClose(string windowName)
	{
		GameObject noticeWindow = GameObject.Find(windowName);
		noticeWindow.guiTexture.enabled = false;
		noticeWindow.transform.FindChild("btn_no").guiTexture.enabled = false;
		MyGUIBtn gui_btn_No = noticeWindow.transform.FindChild("btn_no").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		gui_btn_No.SetBtnEnable(false);
		noticeWindow.transform.FindChild("btn_yes").guiTexture.enabled = false;
		MyGUIBtn gui_btn_Yes = noticeWindow.transform.FindChild("btn_yes").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		gui_btn_Yes.SetBtnEnable(false);
		
		noticeWindow.transform.FindChild("GT_Notice").guiText.text = string.Empty;
		SetOnlyMsgToPopupWindow(false);
	}
	
	private void SetOnlyMsgToPopupWindow(bool flag)
	{
		_popupWindow = flag;
		// The flag gates OnSceneGUI, and a timeScale of 0 stops the deltaTime timers and
		// FixedUpdate until it is set back to 1.
		GameObject.Find("popup_black_bg").guiTexture.enabled = flag;
		if (flag == true)
		{
			Time.timeScale = 0.0f;
		}
		else
		{
			Time.timeScale = 1.0f;
		}
	}

	private bool IsPopupWindow()
	{
		return _popupWindow;
	}

	// 캐릭터 정보를 가져온다.
	private void LoadCharacterInfo()
	{
		// Reloads the character before reading level, gold and cash for the top bar.
		DBManager.instance.LoadCharacter();

		int currentCharacterIndex = DBManager.instance.GetSelectedCharacterIndex ();

		int currentCharacterLevel = DBManager.instance.GetLevel(currentCharacterIndex);
		_topInfoScript.SetLevelInfo (currentCharacterLevel);

		int currentGold = DBManager.instance.GetCurrentGold(currentCharacterIndex);
		_topInfoScript.SetGoldInfo(currentGold);

		int currentCash = DBManager.instance.GetCurrentCash(currentCharacterIndex);
		_topInfoScript.SetCashInfo (currentCash);
		
		_topInfoScript.SetAPInfo(ActivePoint.CurrentPoint());
	}

	private void CheckIsHack(int stageID)
	{
		// Example: maxGold 500 allows up to 600, so stage gold 550 plus chest 80 gives 630, and
		// both drop to 10. Exp above GetMaxEXP drops to 10. maxGold is indexed by stageID, not
		// stageID - 1.
		if (obtainedGold + _boxRewardGold[0] > DBManager.instance.maxGold[stageID] + 100)
		{
			obtainedGold = 10;
			_boxRewardGold[0] = 10;
		}

		int maxExp = DBManager.instance.GetMaxEXP (stageID);

		if (obtainedExp > maxExp)
		{
			obtainedExp = 10;
		}
	}

	/// <summary>
	/// Only potions change the DB. The new count is owned plus add_count, so 3 owned plus 1 gives
	/// 4. It is written only when the potion equipped in the matching slot has the same
	/// prefabIndex.
	/// </summary>
	private void SetLuckyBoxPotion(int itemUID, int add_count)
	{
		int item_index = SearchItemInfoIndexByUID(itemUID);
		if (item_index < 0)
			return;
		if( _itemInfoScript._itemInfo[item_index].itemType == (int)ITEM.ITEMTYPE.POTION )
		{
			// Item Count
			if (DBManager.instance.MyOwnedItemList.Count <= 0)
			{
				DBManager.instance.LoadOwnedItemList(CharacterScene.currentCharacterUID);
			}
			int ownedItemCount = DBManager.instance.GetOwnedItemCount(itemUID);
			ownedItemCount += add_count;
			
			if( _itemInfoScript._itemInfo[item_index].partsType == (int)ItemInfo.ePotionPart.POTION_PART)
			{
				// 포션을 착용하고 있는 상태이면, 포션의 변경을 DB에 적용
				int equipedPotion = DBManager.instance.GetEquipedPotionID();

				if( equipedPotion == _itemInfoScript._itemInfo[item_index].prefabIndex )
				{
					SetEquipedPotionToDB(_itemInfoScript._itemInfo[item_index].prefabIndex, ownedItemCount);
				}
			}
			else if( _itemInfoScript._itemInfo[item_index].partsType == (int)ItemInfo.ePotionPart.SECOND_POTION_PART)
			{
				// 포션을 착용하고 있는 상태이면, 포션의 변경을 DB에 적용
				int equipedPotion = DBManager.instance.GetSecondEquipedPotionID();
				
				if( equipedPotion == _itemInfoScript._itemInfo[item_index].prefabIndex )
				{
					SetSecondEquipedPotionToDB(_itemInfoScript._itemInfo[item_index].prefabIndex, ownedItemCount);
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the first matching index, or -1 when none matches, which makes SetLuckyBoxPotion
	/// return early.
	/// </summary>
	private int SearchItemInfoIndexByUID(int itemUID)
	{
		for( int i = 0; i < _itemInfoScript._itemInfo.Length; i++ )
		{
			if( _itemInfoScript._itemInfo[i].UniqueID == itemUID)
			{
				return i;
			}
		}
		return -1;
	}
	
	private void SetEquipedPotionToDB(int potionIndex, int remainCount)
	{
		int selectedCharacter = DBManager.instance.GetSelectedCharacterIndex();
		DBManager.instance.SetEquipedPotion(selectedCharacter, potionIndex, remainCount);
	}

	private void SetSecondEquipedPotionToDB(int potionIndex, int remainCount)
	{
		int selectedCharacter = DBManager.instance.GetSelectedCharacterIndex();
		DBManager.instance.SetSecondEquipedPotion(selectedCharacter, potionIndex, remainCount);
	}
}
