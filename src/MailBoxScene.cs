/*
 * Runs the mailbox screen for the current character. It loads one page of mail through DBManager
 * into eight list rows and turns each button name passed to OnSceneGUI into an action: read,
 * reply, collect an attachment, delete, compose and send mail, or open the menu, option, inventory
 * and gold-attach popups. One popup flag and one popup name gate the input: while a popup is open,
 * only that popup's buttons are handled and the compose text fields are not drawn. The draft text
 * and the single attachment live in fields that the send branch reads and WriteMailWindowClose
 * wipes.
 */
using UnityEngine;

/// <summary>
/// Unity component that expects a SoundCheck component and an AudioSource on its own GameObject,
/// because the option branch and AudioPlay look them up there rather than through GameObject.Find.
/// </summary>
public class MailBoxScene : MonoBehaviour
{
    /// <summary>
    /// Character whose mail is shown, or -1 until Start or LoadMailBox sets it. Loading,
    /// collecting, deleting, sending and the inventory popup all pass this value, so it must be set
    /// before any of them runs. LoadMailBox assigns it again on every reload.
    /// </summary>
    private int _myCharacterUID = -1;

    /// <summary>
    /// Row index on the current page of the last mail opened, 0 to 7. Reply, collect and delete all
    /// act on this row. SetList clears it and closes the read window when the page changes or the
    /// list reloads.
    /// </summary>
    private int _selectedMailIndex = -1;

    /// <summary>
    /// One-based page number sent to DBManager.LoadMailBox. The page_next and page_prev branches
    /// keep it between 1 and _max_page.
    /// </summary>
    private int _page = 1;
    /// <summary>
    /// Upper bound for paging and the second number on the page label. At the start the label reads
    /// "1 / 20".
    /// </summary>
    private int _max_page = 20;

    /// <summary>
    /// Row background textures, indexed in SetList by DBManager.GetMailType(i). The array therefore
    /// needs an entry for every type value that call can return.
    /// </summary>
    public Texture2D[] texture;

    /// <summary>
    /// Set only through SetOnlyMsgToPopupWindow. While it is true, OnSceneGUI handles only the
    /// named popup's buttons and returns, Escape closes popups instead of leaving the scene, and
    /// OnGUI stops drawing the compose fields.
    /// </summary>
    private bool _popupWindow = false;

    //+write mail system
    public GUIStyle _myInputStyle;
    /// <summary>
    /// Body field placement. x and y are fractions of the screen width and height that mark the
    /// field's centre, with y counted up from the bottom edge. Width and height are pixels, and
    /// Start scales them once.
    /// </summary>
    public Rect _inputBox;
    /// <summary>
    /// maxLength handed to GUI.TextField for the body. The send branch separately rejects bodies
    /// longer than 22 characters.
    /// </summary>
    public int _inputStringCount = 15;
    /// <summary>
    /// True only between WriteMailWindowOpen and WriteMailWindowClose. OnGUI draws the body and
    /// title fields only while it is true.
    /// </summary>
    private bool _enableInput = false;
    /// <summary>
    /// Body text that GUI.TextField writes back on every OnGUI pass. The send branch requires it to
    /// be non-empty and at most 22 characters long.
    /// </summary>
    private string stringToEdit = string.Empty;

    /// <summary>
    /// Style for the title field. OnGUI also uses it for the recipient field.
    /// </summary>
    public GUIStyle _myInputStyle_Title;
    /// <summary>
    /// Title field placement, in the same fraction-and-pixel form as _inputBox.
    /// </summary>
    public Rect _inputBox_Title;
    /// <summary>
    /// maxLength passed to GUI.TextField for the title.
    /// </summary>
    public int _inputStringCount_Title = 10;
    /// <summary>
    /// Title text. Sending is refused while it is empty.
    /// </summary>
    private string stringToEdit_Title = string.Empty;

    /// <summary>
    /// Recipient field placement. It is drawn only while _enableInput_ToName is true.
    /// </summary>
    public Rect _inputBox_ToName;
    /// <summary>
    /// maxLength passed to GUI.TextField for the recipient name.
    /// </summary>
    public int _inputStringCount_ToName = 10;
    /// <summary>
    /// Recipient name passed to SendMail. WriteMailWindowOpen pre-fills it for a reply.
    /// </summary>
    private string stringToEdit_ToName = string.Empty;
    /// <summary>
    /// True when compose was opened with an empty recipient, which is the case for a new mail. It
    /// is false for a reply, where the sender's name is fixed and no recipient field is drawn.
    /// </summary>
    private bool _enableInput_ToName = false;

    /// <summary>
    /// Name of the popup currently open, used by OnSceneGUI to choose the button set. Every close
    /// resets it to an empty string.
    /// </summary>
    private string _popupWindowName = string.Empty;

    /// <summary>
    /// Click sound played by IsButtonName on each matching name.
    /// </summary>
    public AudioClip _buttonClick;

    /// <summary>
    /// The three attachment fields are passed to SendMail unchanged, and 0 means nothing is
    /// attached. Choosing an inventory item zeroes the gold. Confirming gold zeroes both item
    /// fields. So at most one kind of attachment is ever set.
    /// </summary>
    private int _attachedItemOwnedUID = 0;
    private int _attachedItemUID = 0;
    /// <summary>
    /// Gold amount parsed from GoldAttachWindow.goldString when the gold popup is confirmed.
    /// </summary>
    private int _attachedGold = 0;

    /// <summary>
    /// Font swapped into both input styles by Start at the two listed pixel expand levels.
    /// </summary>
    public Font _fontBigSize;
    //-

    private ItemInfo _itemInfoScript = null;
    //+Backkey Control
    public static string prevScene = "Character";
    /// <summary>
    /// Awake runs before Start, so the item table is ready before any name lookup can happen.
    /// </summary>
    void Awake ()
    {
        _itemInfoScript = DBManager.GetItemInfoTable ();		
    }
    //-

    // Use this for initialization
    void Start ()
    {
        // On any platform other than the one named here, the button behaviour on the callback
        // object is disabled so that it stays inert.
        if(Version.PLATFORM != "MOBAGE") {
            Behaviour mobageBtn = GameObject.Find ("MobageCallback").transform.GetComponent ("MobageButton") as MobageButton;
            mobageBtn.enabled = false;
        }
        
        // Both mail windows are closed first. That hides their textures and buttons and resets the
        // draft and attachment fields, whatever state the scene objects were saved in.
        WriteMailWindowClose ();
        ReadMailWindowClose ();
        
        // Shows the starting page as "current / max", for example "1 / 20".
        GameObject.Find ("GT_Page_MailBox").guiText.text = _page.ToString () + " / " + _max_page.ToString ();
        
        // Each popup close also calls SetOnlyMsgToPopupWindow(false), so no popup is flagged when
        // the list loads.
        CloseAllWindow ();
        
        // Resolves the character UID and loads page _page. SetList needs that loaded count, so
        // this call must come first.
        LoadMailBox ();
        
        // Fills the rows and hides the read window. This also leaves _selectedMailIndex at -1.
        SetList ();
		//+write mail system
		float rate = DBManager.instance.GetScreenPixelExpandRate ();
        
        // Only the size is scaled, because x and y are screen fractions. For example, a rate of 2
        // turns a 200×40 box into 400×80 while its centre stays put.
        _inputBox = new Rect (_inputBox.x, _inputBox.y, _inputBox.width * rate, _inputBox.height * rate);
        _inputBox_Title = new Rect (_inputBox_Title.x, _inputBox_Title.y, _inputBox_Title.width * rate, _inputBox_Title.height * rate);
        _inputBox_ToName = new Rect (_inputBox_ToName.x, _inputBox_ToName.y, _inputBox_ToName.width * rate, _inputBox_ToName.height * rate);
        
        //캐릭터 UID 정리
        if (CharacterScene.currentCharacterUID != -1)
            _myCharacterUID = CharacterScene.currentCharacterUID;
        
        // Exact float comparison: the big font is used only when the rate equals one of these two
        // values exactly.
        if (rate == DBManager.instance.pixelExpandLvl3 || rate == DBManager.instance.pixelExpandLvl4) {
            _myInputStyle.font = _fontBigSize;
            _myInputStyle_Title.font = _fontBigSize;
        }
		//-
    }
    
    /// <summary>
    /// Closes the four popups but not the mail windows. Each close clears the popup flag and name.
    /// </summary>
    private void CloseAllWindow ()
    {
        InventoryWindowClose ();
        GoldAttachWindowClose ();
        MainMenuWindowClose ();
        OptionWindowClose ();
    }
	//+write mail system
    void OnGUI ()
    {
        // Unity may call OnGUI several times per frame. The fields are drawn only while compose is
        // open and no popup is open, so the inventory and gold windows are not covered by text
        // fields and cannot receive typing.
        if (_enableInput && !IsPopupWindow ()) {
            // Converts the stored centre to a GUI top-left corner. On an 800-pixel-wide screen
            // with x = 0.5 and width 400, the result is 400 − 200 = 200.
            float x = _inputBox.x * Screen.width - _inputBox.width / 2.0f;
            // GUI coordinates start at the top, while the stored y counts up from the bottom, so
            // it is flipped. For example, on a 480-pixel-high screen with y = 0.6 and height 80,
            // the result is 480 − (288 + 40) = 152.
            float y = Screen.height - (_inputBox.y * Screen.height + _inputBox.height / 2.0f);
            // GUI.TextField returns the edited text. Assigning it back is what keeps the typing
            // between frames, and the count caps its length.
            stringToEdit = GUI.TextField (new Rect (x, y, _inputBox.width, _inputBox.height), stringToEdit, _inputStringCount, _myInputStyle);
		
            x = _inputBox_Title.x * Screen.width - _inputBox_Title.width / 2.0f;
            y = Screen.height - (_inputBox_Title.y * Screen.height + _inputBox_Title.height / 2.0f);
            stringToEdit_Title = GUI.TextField (new Rect (x, y, _inputBox_Title.width, _inputBox_Title.height), stringToEdit_Title, _inputStringCount_Title, _myInputStyle_Title);
		

            // The recipient field appears only for a new mail. In a reply, the name is already set
            // in stringToEdit_ToName.
            if (_enableInput_ToName) {
                x = _inputBox_ToName.x * Screen.width - _inputBox_ToName.width / 2.0f;
                y = Screen.height - (_inputBox_ToName.y * Screen.height + _inputBox_ToName.height / 2.0f);
                stringToEdit_ToName = GUI.TextField (new Rect (x, y, _inputBox_ToName.width, _inputBox_ToName.height), stringToEdit_ToName, _inputStringCount_ToName, _myInputStyle_Title);
            }
        }
    }
	//-
    void Update ()
    {
        // GetKeyUp fires once, on release. With a popup open, all four popups close. Otherwise the
        // scene goes to "Character".
        if (Input.GetKeyUp (KeyCode.Escape)) {
            if (IsPopupWindow ()) {
                CloseAllWindow ();	
            } else {
                Application.LoadLevel ("Character");
            }
        }	
    }
    
    /// <summary>
    /// Receives a pressed button's name and acts on it. Because IsButtonName plays the click on
    /// each match, a name matched by several branches clicks once per match.
    /// </summary>
    public void OnSceneGUI (string name)
    {
        // While any popup is open, the return at the end of this block means list, read, compose
        // and paging buttons are ignored.
        if (IsPopupWindow () == true) {
            //+Menu
            if (_popupWindowName == "MainMenuWindow") {
                if (IsButtonName (name, "btn_menu_close") == true) {
                    MainMenuWindowClose ();
                } else if (IsButtonName (name, "btn_menu_shop") == true) {
                    // Sets the shop's return scene before leaving, so it can come back to this
                    // screen.
                    ShopScene.prevScene = "MailBox";	
                    Application.LoadLevel ("Shop");
                } else if (IsButtonName (name, "btn_menu_option") == true) {	
                    MainMenuWindowClose ();
                    OptionWindowOpen ();
                } else if (IsButtonName (name, "btn_menu_help") == true) {	
                    // Help only opens a document on the named platform. Elsewhere the button only
                    // clicks.
                    if (Version.PLATFORM == "MOBAGE") {
                        openDocument ((int)Mobage.Common.Dialog.DocumentType.HELP);
                    }
                } else if (IsButtonName (name, "btn_menu_ranking") == true) {
                    RankingScene.prevScene = "MailBox";
                    Application.LoadLevel ("Ranking");
                } else if (IsButtonName (name, "btn_menu_friends") == true) {
                    FriendListScene.prevScene = "MailBox";
                    Application.LoadLevel ("FriendList");
                } else if (IsButtonName (name, "btn_menu_stage") == true) {
                    Application.LoadLevel ("WorldMap");  
                } else if (IsButtonName (name, "btn_menu_main") == true) {
                    Application.LoadLevel ("Character");  
                } else if (IsButtonName (name, "btn_menu_mailbox") == true) {
                    // This screen is already the mailbox, so the button just closes the menu.
                    MainMenuWindowClose ();
                } else if (IsButtonName (name, "btn_menu_chat") == true) {	//+Chatting System
                    Application.LoadLevel ("testChat");
                } else if (IsButtonName (name, "btn_menu_auction") == true) {
                    // Auction is loaded through GameManger.LoadLevel rather than
                    // Application.LoadLevel.
                    GameManger.LoadLevel ("Auction");
                } else if (IsButtonName (name, "btn_menu_challenge") == true ||
					IsButtonName (name, "btn_menu_chat") == true ||
					IsButtonName (name, "btn_menu_guild") == true) {
                    // Shows the beta notice and passes 2.0 to HideMsg, the same value every notice
                    // on this screen uses.
                    if (_popupWindowName == "MainMenuWindow") {
                        GameObject noticeConsole = GameObject.Find ("NoticeConsole");
                        NoticeConsole noticeConsoleCS = noticeConsole.transform.GetComponent ("NoticeConsole") as NoticeConsole;
                        noticeConsoleCS.ShowMsg (Localization.MSG_ITS_BETA ());
                        noticeConsoleCS.HideMsg (2.0f);
                    }
                }
                //-
            }
            //+Option
            else if (_popupWindowName == "OptionWindow") {
                // Confirm closes the option popup, which also clears the popup flag.
                if (IsButtonName (name, "btn_confirm_option") == true) {	
                    OptionWindowClose ();
                } else if (IsButtonName (name, "btn_check_eff_sound") == true) {	
                    // The setting is toggled first through SoundCheck on this GameObject. The
                    // OptionWindow then refreshes its button to show the new state.
                    SoundCheck soundCheckCS = GetComponent ("SoundCheck") as SoundCheck;
                    soundCheckCS.SetEffSoundOption ();
				
                    GameObject optionWindow = GameObject.Find ("OptionWindow");
                    OptionWindow optionWindowCS = optionWindow.GetComponent ("OptionWindow") as OptionWindow;
                    optionWindowCS.SetEffSoundOptionBtn ();
                } else if (IsButtonName (name, "btn_check_bgm") == true) {	
                    // The same order applies to background music: change the setting, then update
                    // the option button.
                    SoundCheck soundCheckCS = GetComponent ("SoundCheck") as SoundCheck;
                    soundCheckCS.SetSoundOption ();
				
                    GameObject optionWindow = GameObject.Find ("OptionWindow");
                    OptionWindow optionWindowCS = optionWindow.GetComponent ("OptionWindow") as OptionWindow;
                    optionWindowCS.SetSoundOptionBtn ();
                } else if (IsButtonName (name, "btn_check_chat") == true) {	//+Chatting System
                    // Chat toggle. The setting lives on the ChatMiniWindow attached to
                    // "ChattingBar", and the option button is refreshed afterwards.
                    ChatMiniWindow chatWindow = GameObject.Find ("ChattingBar").GetComponent ("ChatMiniWindow") as ChatMiniWindow;
                    chatWindow.SetEnableOption ();
				
                    GameObject optionWindow = GameObject.Find ("OptionWindow");
                    OptionWindow optionWindowCS = optionWindow.GetComponent ("OptionWindow") as OptionWindow;
                    optionWindowCS.SetChatOptionBtn ();
                }
                //-
            }// 아이템선택  
            else if (_popupWindowName == "InventoryWindow") {
                // btn_select0, btn_select1 and btn_select2 run the same steps for inventory slots
                // 0, 1 and 2 of the current inventory page.
                if (IsButtonName (name, "btn_select0") == true) {
                    GameObject inventoryWindow = GameObject.Find ("InventoryWindow");
                    InventoryWindow inventoryWindowCS = inventoryWindow.transform.GetComponent ("InventoryWindow") as InventoryWindow;
				
					//+write mail system 1. 선택한 아이템 이름과 정보를 표시한다
                    GameObject writeMailWindow = GameObject.Find ("Win_WriteMail");
					// The enchant suffix is added only for a level above 0. For example, level 3
					// gives " +3", and level 0 gives no suffix.
					int enchantLevel = inventoryWindowCS.GetSelectedItemEnchantLevel(0);
					string enchantText = string.Empty;
					if(enchantLevel > 0)
					{
						enchantText = " +"+ enchantLevel.ToString();
					}
                    // FindItemName returns an empty string for UID 0 or an unknown UID, so the
                    // label then shows only the suffix.
                    writeMailWindow.transform.FindChild ("GT_Item").guiText.text = FindItemName (inventoryWindowCS.GetSelectedItemUID (0)) + enchantText;
                    // Stores the chosen item and zeroes the gold, so the item replaces any gold
                    // attached earlier.
                    _attachedItemOwnedUID = inventoryWindowCS.GetSelectedItemOwnedUID (0);
                    _attachedItemUID = inventoryWindowCS.GetSelectedItemUID (0);
                    _attachedGold = 0;
                    // The attachment clear button is shown and enabled only when the slot held an
                    // item.
                    if (_attachedItemUID != 0) {
                        writeMailWindow.transform.FindChild ("btn_close").guiTexture.enabled = true;
					
                        MyGUIBtn btnDelete = writeMailWindow.transform.FindChild ("btn_close").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
                        btnDelete.SetBtnEnable (true);
                    }//-
                    // Closing the inventory clears the popup flag, which brings compose back and
                    // makes OnGUI draw its fields again.
                    InventoryWindowClose ();
                } else if (IsButtonName (name, "btn_select1") == true) {
                    GameObject inventoryWindow = GameObject.Find ("InventoryWindow");
                    InventoryWindow inventoryWindowCS = inventoryWindow.transform.GetComponent ("InventoryWindow") as InventoryWindow;
					
                    //+write mail system 1. 선택한 아이템 이름과 정보를 표시한다
                    GameObject writeMailWindow = GameObject.Find ("Win_WriteMail");
					// Slot 1 uses the same suffix rule as slot 0.
					int enchantLevel = inventoryWindowCS.GetSelectedItemEnchantLevel(1);
					string enchantText = string.Empty;
					if(enchantLevel > 0)
					{
						enchantText = " +"+ enchantLevel.ToString();
					}
                    writeMailWindow.transform.FindChild ("GT_Item").guiText.text = FindItemName (inventoryWindowCS.GetSelectedItemUID (1))+ enchantText;
                    // Slot 1 item replaces any earlier attachment, and the gold is zeroed.
                    _attachedItemOwnedUID = inventoryWindowCS.GetSelectedItemOwnedUID (1);
                    _attachedItemUID = inventoryWindowCS.GetSelectedItemUID (1);
                    _attachedGold = 0;
                    if (_attachedItemUID != 0) {
                        writeMailWindow.transform.FindChild ("btn_close").guiTexture.enabled = true;
					
                        MyGUIBtn btnDelete = writeMailWindow.transform.FindChild ("btn_close").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
                        btnDelete.SetBtnEnable (true);
                    }//-
					
                    InventoryWindowClose ();
                } else if (IsButtonName (name, "btn_select2") == true) {
                    GameObject inventoryWindow = GameObject.Find ("InventoryWindow");
                    InventoryWindow inventoryWindowCS = inventoryWindow.transform.GetComponent ("InventoryWindow") as InventoryWindow;
					
                    //+write mail system 1. 선택한 아이템 이름과 정보를 표시한다
                    GameObject writeMailWindow = GameObject.Find ("Win_WriteMail");
					// Slot 2 uses the same suffix rule as slot 0.
					int enchantLevel = inventoryWindowCS.GetSelectedItemEnchantLevel(2);
					string enchantText = string.Empty;
					if(enchantLevel > 0)
					{
						enchantText = " +"+ enchantLevel.ToString();
					}
                    writeMailWindow.transform.FindChild ("GT_Item").guiText.text = FindItemName (inventoryWindowCS.GetSelectedItemUID (2))+ enchantText;
                    // Slot 2 item replaces any earlier attachment, and the gold is zeroed.
                    _attachedItemOwnedUID = inventoryWindowCS.GetSelectedItemOwnedUID (2);
                    _attachedItemUID = inventoryWindowCS.GetSelectedItemUID (2);
                    _attachedGold = 0;
                    if (_attachedItemUID != 0) {
                        writeMailWindow.transform.FindChild ("btn_close").guiTexture.enabled = true;
					
                        MyGUIBtn btnDelete = writeMailWindow.transform.FindChild ("btn_close").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
                        btnDelete.SetBtnEnable (true);
                    }//-
					
                    InventoryWindowClose ();
                } else if (IsButtonName (name, "btn_page_next_inven_win") == true) {
                    GameObject inventoryWindow = GameObject.Find ("InventoryWindow");
                    InventoryWindow inventoryWindowCS = inventoryWindow.transform.GetComponent ("InventoryWindow") as InventoryWindow;
                    // Paging inside the inventory leaves the popup open and its flag unchanged.
                    inventoryWindowCS.SetPageNext ();
                } else if (IsButtonName (name, "btn_page_prev_inven_win") == true) {
                    GameObject inventoryWindow = GameObject.Find ("InventoryWindow");
                    InventoryWindow inventoryWindowCS = inventoryWindow.transform.GetComponent ("InventoryWindow") as InventoryWindow;
                    inventoryWindowCS.SetPagePrev ();
                } else if (IsButtonName (name, "btn_add_gold") == true) {
                    // Close must run before Open. Close resets the popup flag and name, and Open
                    // then sets them to "GoldAttachWindow". In the reverse order no popup would be
                    // flagged.
                    InventoryWindowClose ();
                    GoldAttachWindowOpen ();
                } else if (IsButtonName (name, "btn_close_inven_window") == true) {
                    InventoryWindowClose ();
                }	
			
            } else if (_popupWindowName == "GoldAttachWindow") {
                if (IsButtonName (name, "btn_gold_attach_confirm") == true) {
                    // Clears the item before reading the gold, so confirmed gold replaces any
                    // item.
                    _attachedItemOwnedUID = 0;
                    _attachedItemUID = 0;
                    _attachedGold = 0;
					
                    // The text is parsed only when CheckOnlyNumber accepts it. Otherwise
                    // _attachedGold stays 0 and the else branch below runs.
                    if (DBManager.instance.CheckOnlyNumber (GoldAttachWindow.goldString) == true) {
                        _attachedGold = int.Parse (GoldAttachWindow.goldString);
                    }
					
                    // A nonzero amount is shown as goldString, a space and
                    // Localization.WRD_GOLD(), and the clear button is enabled.
                    if (_attachedGold != 0) {
						//+write mail system 1. 선택한 골드 표시
                        GameObject writeMailWindow = GameObject.Find ("Win_WriteMail");
                        writeMailWindow.transform.FindChild ("GT_Item").guiText.text = GoldAttachWindow.goldString + " "+Localization.WRD_GOLD();
                        writeMailWindow.transform.FindChild ("btn_close").guiTexture.enabled = true;
					
                        MyGUIBtn btnDelete = writeMailWindow.transform.FindChild ("btn_close").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
                        btnDelete.SetBtnEnable (true);
                        //-
                    } else {
						//+write mail system 2. 골드값이 0일 경우 지운다
                        GoldAttachWindow.goldString = string.Empty;
					
                        // The item fields were already zeroed, so a zero or rejected amount leaves
                        // the mail with no attachment. The static goldString is emptied and the
                        // label and clear button are blanked to match.
                        GameObject writeMailWindow = GameObject.Find ("Win_WriteMail");
                        writeMailWindow.transform.FindChild ("GT_Item").guiText.text = string.Empty;
                        writeMailWindow.transform.FindChild ("btn_close").guiTexture.enabled = false;
					
                        MyGUIBtn btnDelete = writeMailWindow.transform.FindChild ("btn_close").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
                        btnDelete.SetBtnEnable (false);
                        //-
                    }
                    // Closing the gold popup returns to compose in both cases.
                    GoldAttachWindowClose ();
                } else if (IsButtonName (name, "btn_gold_attach_cancel") == true) {
                    GoldAttachWindowClose ();
                }
            }
			
            // Ends popup handling, so none of the checks below see a popup's button names.
            return;
        }
		
        if (IsButtonName (name, "btn_close_read_window") == true) {
            // Close only hides and clears the read window. The selected index stays as it was.
            ReadMailWindowClose ();
        } else if (IsButtonName (name, "btn_reply_read_window") == true) {
            // Reply needs a selected row. The sender's name opens compose with a fixed recipient
            // and no recipient field.
            if (_selectedMailIndex != -1) {
                ReadMailWindowClose ();
                WriteMailWindowOpen (DBManager.instance.GetMailFromName (_selectedMailIndex));
            }
        } else if (IsButtonName (name, "btn_get_item_read_window") == true) {			
            //+mail get item error
            int boxuid = DBManager.instance.GetMailUID (_selectedMailIndex);			
            // boxuid comes from the selected row. errorMessage is filled by GetMailItemAttached
            // and shown only when the call returns false.
            string errorMessage = string.Empty;
            // On success the page is reloaded and the rows rebuilt. SetList already closes the
            // read window and resets the selection, and the explicit close follows it.
            if (DBManager.instance.GetMailItemAttached (_myCharacterUID, boxuid, out errorMessage)) {
				
                LoadMailBox ();
                SetList ();			
                ReadMailWindowClose ();				
                GameObject noticeConsole = GameObject.Find ("NoticeConsole");
                NoticeConsole noticeConsoleCS = noticeConsole.transform.GetComponent ("NoticeConsole") as NoticeConsole;
                noticeConsoleCS.ShowMsg (Localization.MSG_MAIL_GET_ITEM ());
                noticeConsoleCS.HideMsg (2.0f);
            } else {
				
                // On failure the read window stays open and the DB call's message is shown as
                // given.
                GameObject noticeConsole = GameObject.Find ("NoticeConsole");
                NoticeConsole noticeConsoleCS = noticeConsole.transform.GetComponent ("NoticeConsole") as NoticeConsole;
                noticeConsoleCS.ShowMsg (errorMessage);
                noticeConsoleCS.HideMsg (2.0f);
            }
        } else if (IsButtonName (name, "btn_delete_read_window") == true) {
            int boxuid = DBManager.instance.GetMailUID (_selectedMailIndex);
            // On success the list is rebuilt and a notice is shown. When DelMail returns false,
            // nothing on screen changes.
            if (DBManager.instance.DelMail (_myCharacterUID, boxuid)) {
                LoadMailBox ();
                SetList ();
                ReadMailWindowClose ();
				//+members system. 메일 삭제시, 삭제하였습니다 메시지 표시
                GameObject noticeConsole = GameObject.Find ("NoticeConsole");
                NoticeConsole noticeConsoleCS = noticeConsole.transform.GetComponent ("NoticeConsole") as NoticeConsole;
                noticeConsoleCS.ShowMsg (Localization.MSG_MAIL_DELETE_SUCCESS ());
                noticeConsoleCS.HideMsg (2.0f);
				//-
            }
        } else if (IsButtonName (name, "btn_refresh") == true) {
            // Refresh reloads the current page. LoadMailBox also resolves the character UID again.
            LoadMailBox ();
            SetList ();
        } else if (IsButtonName (name, "btn_attach_write_window") == true) {
            // Opens the inventory popup for _myCharacterUID. The compose fields hide while it is
            // open.
            InventoryWindowOpen ();	
        } else if (IsButtonName (name, "btn_cancel_write_window") == true) {
            // Cancel discards the draft and the attachment through WriteMailWindowClose.
            WriteMailWindowClose ();
        } else if (IsButtonName (name, "btn_send_write_window") == true) {
            //제목확인
            if (stringToEdit_Title == string.Empty) {
                // Checks run in a fixed order: title, body, body length, then recipient. The first
                // failure shows a notice and returns, so SendMail is not called.
                GameObject noticeConsole = GameObject.Find ("NoticeConsole");
                NoticeConsole noticeConsoleCS = noticeConsole.transform.GetComponent ("NoticeConsole") as NoticeConsole;
                noticeConsoleCS.ShowMsg (Localization.MSG_MAIL_TITLE ());
                noticeConsoleCS.HideMsg (2.0f);
                return;
            }
			
            //내요확인
            if (stringToEdit == string.Empty) {
                GameObject noticeConsole = GameObject.Find ("NoticeConsole");
                NoticeConsole noticeConsoleCS = noticeConsole.transform.GetComponent ("NoticeConsole") as NoticeConsole;
                noticeConsoleCS.ShowMsg (Localization.MSG_MAIL_MESSAGE ());
                noticeConsoleCS.HideMsg (2.0f);
                return;
            }
			
            // A second cap beside _inputStringCount. For example, a 23-character body is refused
            // with this fixed English text.
            if (stringToEdit.Length > 22) {
                GameObject noticeConsole = GameObject.Find ("NoticeConsole");
                NoticeConsole noticeConsoleCS = noticeConsole.transform.GetComponent ("NoticeConsole") as NoticeConsole;
                noticeConsoleCS.ShowMsg ("Message Length Error(22)!");
                noticeConsoleCS.HideMsg (2.0f);
                return;
            }
			
            //받는사람 확인
            if (stringToEdit_ToName == string.Empty && _enableInput_ToName == true) {
                // The recipient is checked only when its field is shown. In a reply it is filled
                // from the mail's sender.
                GameObject noticeConsole = GameObject.Find ("NoticeConsole");
                NoticeConsole noticeConsoleCS = noticeConsole.transform.GetComponent ("NoticeConsole") as NoticeConsole;
                noticeConsoleCS.ShowMsg (Localization.MSG_MAIL_TONAME ());
                noticeConsoleCS.HideMsg (2.0f);
                return;
            }
			
            // The current attachment is copied into locals and passed to SendMail together with
            // the literal 1.
            int attItemUID = _attachedItemUID;
            int attItemOwnedUID = _attachedItemOwnedUID;
            int attGold = _attachedGold;
			
            // On true, compose closes, which wipes the text and attachment, and a notice is shown.
            // On false, compose stays open with its input intact.
            if (DBManager.instance.SendMail (stringToEdit_ToName, _myCharacterUID, stringToEdit_Title, stringToEdit, 1, attItemUID, attItemOwnedUID, attGold) == true) {
                WriteMailWindowClose ();
                GameObject noticeConsole = GameObject.Find ("NoticeConsole");
                NoticeConsole noticeConsoleCS = noticeConsole.transform.GetComponent ("NoticeConsole") as NoticeConsole;
                noticeConsoleCS.ShowMsg (Localization.MSG_MAIL_SEND_SUCCESS ());
                noticeConsoleCS.HideMsg (2.0f);
            }
        } else if (IsButtonName (name, "btn_attachment_cancel") == true) {
            // Clears the attachment label and all three attachment fields, then hides and disables
            // the clear button.
            GameObject writeMailWindow = GameObject.Find ("Win_WriteMail");
            writeMailWindow.transform.FindChild ("GT_Item").guiText.text = string.Empty;
            _attachedItemOwnedUID = 0;
            _attachedItemUID = 0;
            _attachedGold = 0;
            writeMailWindow.transform.FindChild ("btn_close").guiTexture.enabled = false;
			
            MyGUIBtn btnDelete = writeMailWindow.transform.FindChild ("btn_close").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
            btnDelete.SetBtnEnable (false);
        }
		
        // Row buttons are named "btn_read" plus the row index. The loop runs for every name,
        // including names already handled above.
        for (int i=0; i < DBManager.instance.GetMyMailBoxCount(); i++) {
            if (IsButtonName (name, "btn_read" + i.ToString ()) == true) {
                string title = DBManager.instance.GetMailTitle (i);
                string fromCharacter = DBManager.instance.GetMailFromName (i);
                string comments = DBManager.instance.GetMailMessage (i);
                int itemUID = DBManager.instance.GetMailItemUID (i);
				int enchant = DBManager.instance.GetMailItemEnchant(i);
                int gold = DBManager.instance.GetMailGold (i);
                // ReadMailWindowOpen closes compose, so opening a mail drops any unsent draft and
                // attachment.
                ReadMailWindowOpen (title, fromCharacter, comments, itemUID, gold,enchant);
                // Set after the window opens, because nothing inside ReadMailWindowOpen resets it.
                // The return then skips the menu and paging checks.
                _selectedMailIndex = i;
                return;
            }
        }
		
        //+Menu
        if (IsButtonName (name, "btn_top_icon_back") == true) {
            // No return follows, but none of the later names can match the same string.
            Application.LoadLevel (prevScene);
        }
        if (IsButtonName (name, "btn_menu") == true) {
            MainMenuWindowOpen ();
        } else if (IsButtonName (name, "btn_mail") == true) {
            // An empty recipient makes WriteMailWindowOpen show the editable recipient field.
            WriteMailWindowOpen (string.Empty);
        } else if (IsButtonName (name, "page_next") == true) {
            // Paging stops at the bounds: on page 20 page_next does nothing, and on page 1
            // page_prev does nothing.
            if (_page < _max_page) {
                _page++;
                // Paging calls DBManager.LoadMailBox directly, so the character UID is not
                // resolved again. SetList then clears the selection, because row indices now refer
                // to the new page.
                DBManager.instance.LoadMailBox (_myCharacterUID, _page);
                GameObject.Find ("GT_Page_MailBox").guiText.text = _page.ToString () + " / " + _max_page.ToString ();
                SetList ();
            }
        } else if (IsButtonName (name, "page_prev") == true) {
            if (_page > 1) {
                _page--;
                // Same steps as page_next: load the page, update the label, rebuild the rows.
                DBManager.instance.LoadMailBox (_myCharacterUID, _page);
                GameObject.Find ("GT_Page_MailBox").guiText.text = _page.ToString () + " / " + _max_page.ToString ();
                SetList ();
            }
        }
        //-
    }
	
    private void AudioPlay (AudioClip audioClip)
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so no click plays until the option
        // stores 1 under "effSound".
        if (PlayerPrefs.GetInt ("effSound") == 1)
            audio.PlayOneShot (audioClip);
    }
	
	
    private bool IsButtonName (string name, string menu)
    {
        // Exact, case-sensitive match. The click sound is a side effect of a match, not only of
        // the button press.
        if (name == menu) {
            AudioPlay (_buttonClick);
            return true;
        }
        return false;
    }
	
    private void LoadMailBox ()
    {
        // With no current character set by CharacterScene, the character data is loaded and the
        // selected character's UID is used instead.
        if (CharacterScene.currentCharacterUID == -1) {
            DBManager.instance.LoadCharacter ();
            int characterIndex = DBManager.instance.GetSelectedCharacterIndex ();
            _myCharacterUID = DBManager.instance.GetCharacterUID (characterIndex);
        } else {
            _myCharacterUID = CharacterScene.currentCharacterUID;
        }
		
        // Loads page _page for that UID. GetMyMailBoxCount and the per-index getters then read
        // from this result.
        DBManager.instance.LoadMailBox (_myCharacterUID, _page);
    }
	
    private void SetList ()
    {
        // Closes the read window and clears the selection, since row indices may now point at
        // different mail.
        ReadMailWindowClose ();
        _selectedMailIndex = -1;
        MyGUIBtn myGUIBtn = null;
        // First hides all eight rows: the background, the read button's texture and MyGUIBtn, and
        // the title. Rows past the loaded count therefore stay blank.
        for (int i=0; i<8; i++) {
            GameObject.Find ("MailList" + i.ToString ()).transform.FindChild ("btn_read").guiTexture.enabled = false;
            myGUIBtn = GameObject.Find ("MailList" + i.ToString ()).transform.FindChild ("btn_read").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
            myGUIBtn.SetBtnEnable (false);
		
            GameObject.Find ("MailList" + i.ToString ()).guiTexture.enabled = false;
            GameObject.Find ("MailList" + i.ToString ()).transform.FindChild ("GT_Title").guiText.text = string.Empty;
        }
		
        // Then shows the first count rows. They are found by the names MailList0 to MailList7, so
        // the loaded count is expected to be at most 8.
        for (int i=0; i<DBManager.instance.GetMyMailBoxCount(); i++) {
            GameObject.Find ("MailList" + i.ToString ()).transform.FindChild ("btn_read").guiTexture.enabled = true;
            myGUIBtn = GameObject.Find ("MailList" + i.ToString ()).transform.FindChild ("btn_read").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
            myGUIBtn.SetBtnEnable (true);
		
            GameObject.Find ("MailList" + i.ToString ()).guiTexture.enabled = true;
            // The row background is chosen by mail type through the texture array.
            GameObject.Find ("MailList" + i.ToString ()).guiTexture.texture = texture [DBManager.instance.GetMailType (i)];
            GameObject.Find ("MailList" + i.ToString ()).transform.FindChild ("GT_Title").guiText.text = DBManager.instance.GetMailTitle (i);			
        }
    }
	//+write mail system
    private string FindItemName (int itemUID)
    {
        // UID 0 means no item and returns an empty string without scanning.
        if (itemUID == 0)
            return string.Empty;
		
        // Linear scan: the first entry whose UniqueID matches gives its name through GetItemName
        // with that index. No match returns an empty string.
        for (int i=0; i<_itemInfoScript._itemInfo.Length; i++) {
            if (_itemInfoScript._itemInfo [i].UniqueID == itemUID) {
                return _itemInfoScript.GetItemName (i);
            }
        }
        return string.Empty;
    }
	//-
    //+Option
    public void OptionWindowOpen ()
    {
        // Opens the option window, then flags it so OnSceneGUI routes the option buttons.
        GameObject optionWindow = GameObject.Find ("OptionWindow");
        OptionWindow optionWindowCS = optionWindow.GetComponent ("OptionWindow") as OptionWindow;
        optionWindowCS.Open ();
		
        SetOnlyMsgToPopupWindow (true, "OptionWindow");
    }
	
    public void OptionWindowClose ()
    {
        // Closing clears the popup flag whichever popup was recorded, because
        // SetOnlyMsgToPopupWindow(false) always resets both flag and name.
        GameObject optionWindow = GameObject.Find ("OptionWindow");
        OptionWindow optionWindowCS = optionWindow.GetComponent ("OptionWindow") as OptionWindow;
        optionWindowCS.Close ();
		
        SetOnlyMsgToPopupWindow (false);
    }
    //-
	
    //+Inventory
    private void InventoryWindowClose ()
    {
        // Closes the inventory popup and clears the popup flag and name.
        GameObject inventoryWindow = GameObject.Find ("InventoryWindow");
        InventoryWindow inventoryWindowCS = inventoryWindow.transform.GetComponent ("InventoryWindow") as InventoryWindow;
        inventoryWindowCS.Close ();
		
        SetOnlyMsgToPopupWindow (false);
    }
	
    private void InventoryWindowOpen ()
    {
        GameObject inventoryWindow = GameObject.Find ("InventoryWindow");
        InventoryWindow inventoryWindowCS = inventoryWindow.transform.GetComponent ("InventoryWindow") as InventoryWindow;
        // Passes _myCharacterUID so the inventory lists that character's items. The flag set
        // afterwards routes the slot and paging buttons here.
        inventoryWindowCS.Open (_myCharacterUID);
		
        SetOnlyMsgToPopupWindow (true, "InventoryWindow");
    }
    //-
	
    //+Gold Attach
    private void GoldAttachWindowClose ()
    {
        // Closes the gold popup and clears the popup flag and name.
        GameObject goldInputWindow = GameObject.Find ("GoldAttachWindow");
        GoldAttachWindow goldInputWindowCS = goldInputWindow.transform.GetComponent ("GoldAttachWindow") as GoldAttachWindow;
        goldInputWindowCS.Close ();
		
        SetOnlyMsgToPopupWindow (false);
    }
	
    private void GoldAttachWindowOpen ()
    {
        // Opens the gold popup and flags it, so its confirm and cancel buttons reach the gold
        // branch.
        GameObject goldInputWindow = GameObject.Find ("GoldAttachWindow");
        GoldAttachWindow goldInputWindowCS = goldInputWindow.transform.GetComponent ("GoldAttachWindow") as GoldAttachWindow;
        goldInputWindowCS.Open ();
		
        SetOnlyMsgToPopupWindow (true, "GoldAttachWindow");
    }
    //-
	
    //+ReadMain
    private void ReadMailWindowOpen (string title, string fromCharacter, string commments, int itemUID, int gold, int itemEnchant)
    {
        // Resets the read window first, then closes compose, which discards any draft and
        // attachment. After that, every part of the read window is enabled and filled.
        ReadMailWindowClose ();
        WriteMailWindowClose ();
        GameObject readMailWindow = GameObject.Find ("Win_ReadMail");
        readMailWindow.guiTexture.enabled = true;
	
        readMailWindow.transform.FindChild ("btn_close").guiTexture.enabled = true;
        MyGUIBtn myGUIBtn = readMailWindow.transform.FindChild ("btn_close").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (true);
	
        readMailWindow.transform.FindChild ("btn_delete").guiTexture.enabled = true;
        myGUIBtn = readMailWindow.transform.FindChild ("btn_delete").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (true);
	
        readMailWindow.transform.FindChild ("btn_reply").guiTexture.enabled = true;
        myGUIBtn = readMailWindow.transform.FindChild ("btn_reply").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (true);

        readMailWindow.transform.FindChild ("btn_get_item").guiTexture.enabled = true;
        myGUIBtn = readMailWindow.transform.FindChild ("btn_get_item").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (true);
	
        readMailWindow.transform.FindChild ("text_title").guiTexture.enabled = true;
        readMailWindow.transform.FindChild ("text_addresser").guiTexture.enabled = true;
        readMailWindow.transform.FindChild ("text_receive").guiTexture.enabled = true;
        readMailWindow.transform.FindChild ("text_attach").guiTexture.enabled = true;
	
        readMailWindow.transform.FindChild ("GT_Title").guiText.enabled = true;
        readMailWindow.transform.FindChild ("GT_From").guiText.enabled = true;
        readMailWindow.transform.FindChild ("GT_Comments").guiText.enabled = true;
	
        readMailWindow.transform.FindChild ("GT_Title").guiText.text = title;
        readMailWindow.transform.FindChild ("GT_From").guiText.text = fromCharacter;
		//+mail give item name + enchant
		string itemName = FindItemName(itemUID);	
		// The enchant is added only when a name was found and the level is above 0. For example,
		// an item name with level 5 gets " +5".
		if(itemName != string.Empty && itemEnchant > 0)	
		{
			itemName = itemName +" +"+itemEnchant.ToString();
		}
        string itemInfo = itemName;
        // Gold is appended right after the item text. With no item and 300 gold the label reads
        // "300Gold".
        if (gold > 0) {
            itemInfo = itemInfo + gold.ToString () +"Gold";
        }
        // Enabled here. ReadMailWindowClose clears this label's text but leaves its enabled state
        // unchanged.
        readMailWindow.transform.FindChild ("GT_Item").guiText.enabled = true;
        readMailWindow.transform.FindChild ("GT_Item").guiText.text = itemInfo;
		//-
        readMailWindow.transform.FindChild ("GT_Comments").guiText.text = commments;
	
    }
	
    private void ReadMailWindowClose ()
    {
        // Hides the background, each button's texture and MyGUIBtn, and the static captions.
        GameObject readMailWindow = GameObject.Find ("Win_ReadMail");
        readMailWindow.guiTexture.enabled = false;
	
        readMailWindow.transform.FindChild ("btn_close").guiTexture.enabled = false;
        MyGUIBtn myGUIBtn = readMailWindow.transform.FindChild ("btn_close").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (false);
	
        readMailWindow.transform.FindChild ("btn_delete").guiTexture.enabled = false;
        myGUIBtn = readMailWindow.transform.FindChild ("btn_delete").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (false);
	
        readMailWindow.transform.FindChild ("btn_reply").guiTexture.enabled = false;
        myGUIBtn = readMailWindow.transform.FindChild ("btn_reply").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (false);
	
        readMailWindow.transform.FindChild ("btn_get_item").guiTexture.enabled = false;
        myGUIBtn = readMailWindow.transform.FindChild ("btn_get_item").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (false);
	
        readMailWindow.transform.FindChild ("text_title").guiTexture.enabled = false;
        readMailWindow.transform.FindChild ("text_addresser").guiTexture.enabled = false;
        readMailWindow.transform.FindChild ("text_receive").guiTexture.enabled = false;
        readMailWindow.transform.FindChild ("text_attach").guiTexture.enabled = false;
	
        // Labels are disabled and their text is wiped, so the next open cannot show data from an
        // earlier mail.
        readMailWindow.transform.FindChild ("GT_Title").guiText.enabled = false;
        readMailWindow.transform.FindChild ("GT_From").guiText.enabled = false;
        readMailWindow.transform.FindChild ("GT_Comments").guiText.enabled = false;
	
        readMailWindow.transform.FindChild ("GT_Title").guiText.text = string.Empty;
        readMailWindow.transform.FindChild ("GT_From").guiText.text = string.Empty;
        readMailWindow.transform.FindChild ("GT_Comments").guiText.text = string.Empty;
        readMailWindow.transform.FindChild ("GT_Item").guiText.text = string.Empty;
    }
    //-
	
    //+WriteMail
    private void WriteMailWindowOpen (string toName)
    {
        // Closing compose first wipes the previous draft and attachment. The read window is then
        // hidden so only compose shows.
        WriteMailWindowClose ();
        ReadMailWindowClose ();
        GameObject writeMailWindow = GameObject.Find ("Win_WriteMail");
        writeMailWindow.guiTexture.enabled = true;
	
        writeMailWindow.transform.FindChild ("btn_cancel").guiTexture.enabled = true;
        MyGUIBtn myGUIBtn = writeMailWindow.transform.FindChild ("btn_cancel").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (true);
	
        writeMailWindow.transform.FindChild ("btn_send").guiTexture.enabled = true;
        myGUIBtn = writeMailWindow.transform.FindChild ("btn_send").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (true);
	
        writeMailWindow.transform.FindChild ("btn_attach").guiTexture.enabled = true;
        myGUIBtn = writeMailWindow.transform.FindChild ("btn_attach").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (true);
		
        writeMailWindow.transform.FindChild ("text_title").guiTexture.enabled = true;
        writeMailWindow.transform.FindChild ("text_addressee").guiTexture.enabled = true;
        writeMailWindow.transform.FindChild ("text_write").guiTexture.enabled = true;
        writeMailWindow.transform.FindChild ("text_attach").guiTexture.enabled = true;

        writeMailWindow.transform.FindChild ("GT_To").guiText.enabled = true;
        // The recipient is shown in GT_To and copied into stringToEdit_ToName, which SendMail
        // receives. For a new mail both are empty until the field is typed in.
        writeMailWindow.transform.FindChild ("GT_To").guiText.text = toName;
        stringToEdit_ToName = toName;
        writeMailWindow.transform.FindChild ("GT_Item").guiText.enabled = true;
        writeMailWindow.transform.FindChild ("GT_Item").guiText.text = string.Empty;
		
		//+write mail system inputstring 입력시 입력창 표시
        if (toName == string.Empty)
            _enableInput_ToName = true;
        else
            _enableInput_ToName = false;
		
        // Set last, so OnGUI starts drawing the fields only once the window is fully shown.
        _enableInput = true;
		//-
    }

    private void WriteMailWindowClose ()
    {
        // Hides every compose part, including the attachment clear button.
        GameObject writeMailWindow = GameObject.Find ("Win_WriteMail");
        writeMailWindow.guiTexture.enabled = false;
	
        writeMailWindow.transform.FindChild ("btn_cancel").guiTexture.enabled = false;
        MyGUIBtn myGUIBtn = writeMailWindow.transform.FindChild ("btn_cancel").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (false);
	
        writeMailWindow.transform.FindChild ("btn_send").guiTexture.enabled = false;
        myGUIBtn = writeMailWindow.transform.FindChild ("btn_send").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (false);
	
        writeMailWindow.transform.FindChild ("btn_attach").guiTexture.enabled = false;
        myGUIBtn = writeMailWindow.transform.FindChild ("btn_attach").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (false);
		
        writeMailWindow.transform.FindChild ("text_title").guiTexture.enabled = false;
        writeMailWindow.transform.FindChild ("text_addressee").guiTexture.enabled = false;
        writeMailWindow.transform.FindChild ("text_write").guiTexture.enabled = false;
        writeMailWindow.transform.FindChild ("text_attach").guiTexture.enabled = false;
        writeMailWindow.transform.FindChild ("GT_To").guiText.enabled = false;
        writeMailWindow.transform.FindChild ("GT_To").guiText.text = string.Empty;
        writeMailWindow.transform.FindChild ("GT_Item").guiText.enabled = false;
        writeMailWindow.transform.FindChild ("GT_Item").guiText.text = string.Empty;
	
        writeMailWindow.transform.FindChild ("btn_close").guiTexture.enabled = false;
        myGUIBtn = writeMailWindow.transform.FindChild ("btn_close").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (false);
		//+write mail system
        stringToEdit = string.Empty;
        stringToEdit_Title = string.Empty;
        stringToEdit_ToName = string.Empty;
		
        _attachedItemUID = 0;
        _attachedItemOwnedUID = 0;
        _attachedGold = 0;
		
        // Stops OnGUI from drawing the fields. _enableInput_ToName is left as it is, but this flag
        // gates it.
        _enableInput = false;
		//-
    }
    //-
	
    //+Menu
    public void MainMenuWindowOpen ()
    {
        // Shows the menu background and enables every menu button, then flags "MainMenuWindow" so
        // OnSceneGUI routes the menu names.
        GameObject mainMenuWindow = GameObject.Find ("MainMenuWindow");
        mainMenuWindow.guiTexture.enabled = true;
	
        mainMenuWindow.transform.FindChild ("btn_menu_close").guiTexture.enabled = true;
        MyGUIBtn myGUIBtn = mainMenuWindow.transform.FindChild ("btn_menu_close").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (true);
		
        mainMenuWindow.transform.FindChild ("btn_menu_option").guiTexture.enabled = true;
        myGUIBtn = mainMenuWindow.transform.FindChild ("btn_menu_option").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (true);
		
        mainMenuWindow.transform.FindChild ("btn_menu_help").guiTexture.enabled = true;
        myGUIBtn = mainMenuWindow.transform.FindChild ("btn_menu_help").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (true);
		
        mainMenuWindow.transform.FindChild ("btn_menu_shop").guiTexture.enabled = true;
        myGUIBtn = mainMenuWindow.transform.FindChild ("btn_menu_shop").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (true);

		//+menu btn
        mainMenuWindow.transform.FindChild ("btn_menu_auction").guiTexture.enabled = true;
        myGUIBtn = mainMenuWindow.transform.FindChild ("btn_menu_auction").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (true);
		
        mainMenuWindow.transform.FindChild ("btn_menu_challenge").guiTexture.enabled = true;
        myGUIBtn = mainMenuWindow.transform.FindChild ("btn_menu_challenge").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (true);
		
        mainMenuWindow.transform.FindChild ("btn_menu_chat").guiTexture.enabled = true;
        myGUIBtn = mainMenuWindow.transform.FindChild ("btn_menu_chat").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (true);
		
        mainMenuWindow.transform.FindChild ("btn_menu_guild").guiTexture.enabled = true;
        myGUIBtn = mainMenuWindow.transform.FindChild ("btn_menu_guild").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (true);
		
        mainMenuWindow.transform.FindChild ("btn_menu_mailbox").guiTexture.enabled = true;
        myGUIBtn = mainMenuWindow.transform.FindChild ("btn_menu_mailbox").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (true);
				
        mainMenuWindow.transform.FindChild ("btn_menu_ranking").guiTexture.enabled = true;
        myGUIBtn = mainMenuWindow.transform.FindChild ("btn_menu_ranking").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (true);
		
        mainMenuWindow.transform.FindChild ("btn_menu_friends").guiTexture.enabled = true;
        myGUIBtn = mainMenuWindow.transform.FindChild ("btn_menu_friends").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (true);
		
        mainMenuWindow.transform.FindChild ("btn_menu_main").guiTexture.enabled = true;
        myGUIBtn = mainMenuWindow.transform.FindChild ("btn_menu_main").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (true);
		
        mainMenuWindow.transform.FindChild ("btn_menu_stage").guiTexture.enabled = true;
        myGUIBtn = mainMenuWindow.transform.FindChild ("btn_menu_stage").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (true);
		//-
		
        SetOnlyMsgToPopupWindow (true, "MainMenuWindow");
    }
	
    public void MainMenuWindowClose ()
    {
        // Mirror of MainMenuWindowOpen. It disables the same buttons and clears the popup flag and
        // name.
        GameObject mainMenuWindow = GameObject.Find ("MainMenuWindow");
        mainMenuWindow.guiTexture.enabled = false;
	
        mainMenuWindow.transform.FindChild ("btn_menu_close").guiTexture.enabled = false;
        MyGUIBtn myGUIBtn = mainMenuWindow.transform.FindChild ("btn_menu_close").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (false);
		
        mainMenuWindow.transform.FindChild ("btn_menu_option").guiTexture.enabled = false;
        myGUIBtn = mainMenuWindow.transform.FindChild ("btn_menu_option").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (false);
		
        mainMenuWindow.transform.FindChild ("btn_menu_help").guiTexture.enabled = false;
        myGUIBtn = mainMenuWindow.transform.FindChild ("btn_menu_help").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (false);
		
        mainMenuWindow.transform.FindChild ("btn_menu_shop").guiTexture.enabled = false;
        myGUIBtn = mainMenuWindow.transform.FindChild ("btn_menu_shop").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (false);

		//+menu btn
        mainMenuWindow.transform.FindChild ("btn_menu_auction").guiTexture.enabled = false;
        myGUIBtn = mainMenuWindow.transform.FindChild ("btn_menu_auction").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (false);
		
        mainMenuWindow.transform.FindChild ("btn_menu_challenge").guiTexture.enabled = false;
        myGUIBtn = mainMenuWindow.transform.FindChild ("btn_menu_challenge").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (false);
		
        mainMenuWindow.transform.FindChild ("btn_menu_chat").guiTexture.enabled = false;
        myGUIBtn = mainMenuWindow.transform.FindChild ("btn_menu_chat").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (false);
		
		mainMenuWindow.transform.FindChild ("btn_menu_guild").guiTexture.enabled = false;
        myGUIBtn = mainMenuWindow.transform.FindChild ("btn_menu_guild").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (false);
		
        mainMenuWindow.transform.FindChild ("btn_menu_mailbox").guiTexture.enabled = false;
        myGUIBtn = mainMenuWindow.transform.FindChild ("btn_menu_mailbox").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (false);
		
        mainMenuWindow.transform.FindChild ("btn_menu_ranking").guiTexture.enabled = false;
        myGUIBtn = mainMenuWindow.transform.FindChild ("btn_menu_ranking").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (false);
		
        mainMenuWindow.transform.FindChild ("btn_menu_friends").guiTexture.enabled = false;
        myGUIBtn = mainMenuWindow.transform.FindChild ("btn_menu_friends").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (false);
		
		mainMenuWindow.transform.FindChild ("btn_menu_main").guiTexture.enabled = false;
        myGUIBtn = mainMenuWindow.transform.FindChild ("btn_menu_main").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (false);
		
        mainMenuWindow.transform.FindChild ("btn_menu_stage").guiTexture.enabled = false;
        myGUIBtn = mainMenuWindow.transform.FindChild ("btn_menu_stage").transform.GetComponent ("MyGUIBtn") as MyGUIBtn;
        myGUIBtn.SetBtnEnable (false);
		//-
		
        SetOnlyMsgToPopupWindow (false);
    }
    //-
	
    void SetOnlyMsgToPopupWindow (bool flag, string winName = "")
    {
        // The dark backdrop follows the flag. There is one slot for the popup name, so opening a
        // second popup replaces the first name, and the default empty name clears it on close.
        GameObject popupBlackBg = GameObject.Find ("popup_black_bg");
        popupBlackBg.guiTexture.enabled = flag;
	
        _popupWindow = flag;
        _popupWindowName = winName;
    }

    bool IsPopupWindow ()
    {
        // The shared gate read by OnGUI, Update and OnSceneGUI.
        return _popupWindow;
    }

    private void openDocument (int type)
    {        
        // Opens the document of the given type and registers onDialogComplete as the callback.
        MobageKRService.openDocument (type, onDialogComplete);
    }
	
    /// <summary>
    /// Callback registered in openDocument. Its body is empty, so closing the document changes
    /// nothing on this screen.
    /// </summary>
    public void onDialogComplete ()
    {
    }
}
