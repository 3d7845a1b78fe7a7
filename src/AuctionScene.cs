/*
 * Runs the auction-house screen: it loads one page of listings through DBManager, draws them into
 * eight fixed rows, and handles every button click, which arrives by name in OnSceneGUI. At most
 * one popup is tracked at a time, as a flag plus a window name: inventory, register, detail,
 * search or a yes/no notice. While that flag is set, clicks go only to the open popup's branch and
 * the main-screen buttons do nothing. Purchase, cancel and register requests report through
 * NoticeConsole, and on success they reload the current page and redraw the rows. The page number,
 * search terms and chosen duration are kept in fields and reused by every reload, and Escape
 * closes any popup or otherwise returns to the Character scene.
 */
using UnityEngine;

/// <summary>
/// Scene objects are looked up by name on each use with GameObject.Find, which returns null when no
/// active object has that name. Every window, label and row named below must therefore exist and be
/// active in the scene, or the member access that follows the lookup throws.
/// </summary>
public class AuctionScene : MonoBehaviour
{
  /// <summary>
  /// IsButtonName plays this clip whenever a button name matches, and AudioPlay plays it only when
  /// the effSound preference is 1.
  /// </summary>
  public AudioClip _buttonClick;

  // 팝업 윈도우 상태 플래그
  private bool    _popupWindow = false;

  /// <summary>
  /// Set in Awake; FindItemName searches this table to turn an item's unique ID into its display
  /// name.
  /// </summary>
  private ItemInfo          _itemInfoScript;
  /// <summary>
  /// The current page, counted from 1. The page buttons keep it between 1 and _max_page, and
  /// running a search sets it back to 1.
  /// </summary>
  private int               _page   = 1;
  /// <summary>
  /// Caps the next-page button and appears in the page label, for example "1 / 100". This class
  /// never changes it.
  /// </summary>
  private int               _max_page   = 100;
  /// <summary>
  /// Row index on the loaded page of the listing last opened in the detail window, and -1 until a
  /// row is picked. Purchase and cancel turn it into an auction UID through
  /// DBManager.GetAuctionUID.
  /// </summary>
  private int               _selectedAuctionIndex = -1;
  /// <summary>
  /// Chooses which popup branch of OnSceneGUI receives clicks. SetOnlyMsgToPopupWindow sets it and
  /// clears it to empty on every close.
  /// </summary>
  private string            _popupWindowName = string.Empty;

  // 내 캐릭터 UID
  private int               _myCharacterUID = -1;
  /// <summary>
  /// Listing length in days that is sent to RegAuctionItem. The duration buttons set it to 1, 10,
  /// 20 or 30.
  /// </summary>
  private int               _regItemEndDate = 1;
  /// <summary>
  /// Search filters passed to every DBManager.LoadAuction call, both here and in the page buttons.
  /// Both are empty until a search is run.
  /// </summary>
  private string            _searchItemName = string.Empty;
  private string            _searchSeller   = string.Empty;

  /// <summary>
  /// Awake runs before Start and before any click can arrive, so the item table is ready by the
  /// time FindItemName needs it.
  /// </summary>
  void Awake()
  {
    _itemInfoScript = DBManager.GetItemInfoTable();
  }

  // Use this for initialization
  void Start()
  {
    // 선택된 캐릭터의 정보를 읽어온다
    DBManager.instance.LoadCharacter();
    // 경매장 정보를 읽어온다(1페이지)

    // 선택된 캐릭터 번호, 소지금, UID get
    int selectedCharacter = DBManager.instance.GetSelectedCharacterIndex();
    // Kept for opening the inventory and registering items. Purchase and cancel take their
    // character UID from CharacterScene.currentCharacterUID instead.
    _myCharacterUID = DBManager.instance.GetCharacterUID(selectedCharacter);
    int currentGold = DBManager.instance.GetCurrentGold(selectedCharacter);
    SetCurrentGoldInfo(currentGold);

    // LoadAuction fills DBManager's current page, and SetList only reads that data, so it must run
    // second.
    LoadAuction();
    SetList();

    GameObject page_lbl = GameObject.Find("GT_Page_Auction");
    // Shows the starting label, for example "1 / 100".
    page_lbl.guiText.text = _page.ToString() + " / " + _max_page.ToString();
    
    // Hides every popup and leaves the popup flag cleared, so the scene starts with main-screen
    // input active.
    CloseAllWindow();
  }
	
	// Update is called once per frame
  void Update() 
  {
    // 뒤로가기 버튼 이벤트
    if( Input.GetKeyUp( KeyCode.Escape ) )
    {
      // An open popup takes Escape first; leaving the scene happens only when no popup is
      // recorded.
      if( IsPopupWindow() )
      {
        CloseAllWindow();
      }
      else
        Application.LoadLevel("Character");
    }
  }

  /// <summary>
  /// Each close call clears the popup flag and name, so after this method they are false and empty
  /// no matter which window was open. The notice window is closed by the name of the purchase
  /// confirmation.
  /// </summary>
  void CloseAllWindow()
  {
    InventoryWindowClose();
    AuctionRegisterWindowClose();
    AuctionDetailWindowClose();
    AuctionSearchWindowClose();
    NoticeWindowClose("NW_BuyAuctionItem");
  }

  #region UI_Events
  /// <summary>
  /// The caller passes the clicked button's name, and each branch compares it with IsButtonName,
  /// which plays the click sound on a match. When a popup is recorded, only that popup's branch is
  /// checked and the method returns before the main-screen buttons are reached.
  /// </summary>
  public void OnSceneGUI(string name)
  {
    // 팝업 윈도가 떳을 경우의 버튼 클릭 이벤트
    if( IsPopupWindow() )
    {
      // 구입확인 팝업창
      if(_popupWindowName == "NW_BuyAuctionItem")
      {
        // 예
        if(IsButtonName(name, "msg_btn_buy_yes"))
        {
          // The confirm notice and the buy-now button run the same steps. They read the selected
          // row's auction UID, call PurchaseAuctionItem, and on success show the success text,
          // write the returned gold and reload the page; on failure they show the message that the
          // call filled in.
          string tempMsg = string.Empty;
          int outGold = 0;
          // 본인 UID
          int buyer = CharacterScene.currentCharacterUID;
          // 구입하려는 경매 UID
          int auctionUID = DBManager.instance.GetAuctionUID(_selectedAuctionIndex);
          // 구매처리를 완료한 다음, 나머지 소지금을 패킷에서 전해 받음
          if( DBManager.instance.PurchaseAuctionItem(auctionUID, buyer, out outGold, out tempMsg) )
          {
            GameObject noticeConsole = GameObject.Find("NoticeConsole");
            NoticeConsole _noticeConsole = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
            _noticeConsole.ShowMsg(Localization.MSG_BUY_AUCTION_SUCCESS());
            _noticeConsole.HideMsg(2);
            // outGold is the gold left after the purchase, as returned by the call, so the label
            // is updated without reading the character again.
            SetCurrentGoldInfo(outGold);
            // Reloading the same page with the same filters takes the sold listing off the list.
            LoadAuction();
            SetList();
          }
          else
          {
            GameObject noticeConsole = GameObject.Find("NoticeConsole");
            NoticeConsole _noticeConsole = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
            _noticeConsole.ShowMsg(tempMsg);
            _noticeConsole.HideMsg(2);
          }
          // The confirmation closes on both success and failure, which clears the popup flag.
          NoticeWindowClose("NW_BuyAuctionItem");
        }
        // 아니오
        else if(IsButtonName(name, "msg_btn_buy_no"))
        {
          NoticeWindowClose("NW_BuyAuctionItem");
        }
      } // 구입확인 팝업창
      // 경매 등록 윈도우
      else if(_popupWindowName == "InventoryWindow")
      {
        // 다음 페이지
        if( IsButtonName(name, "btn_page_next_inven_win") )
        {
          // Paging inside the inventory is handled by the inventory window itself; this scene only
          // forwards the click.
          GameObject inventorWindow = GameObject.Find("InventoryWindow");
          InventoryWindow _inventorWindow = inventorWindow.transform.GetComponent("InventoryWindow") as InventoryWindow;
          _inventorWindow.SetPageNext();
        }
        // 이전 페이지
        else if( IsButtonName(name, "btn_page_prev_inven_win") )
        {
          GameObject inventorWindow = GameObject.Find("InventoryWindow");
          InventoryWindow _inventorWindow = inventorWindow.transform.GetComponent("InventoryWindow") as InventoryWindow;
          _inventorWindow.SetPagePrev();
        }
        // 닫기
        else if( IsButtonName(name, "btn_close_inven_window") )
        {
          InventoryWindowClose();
        }
        // 선택
        else
        {
          // The inventory shows three selectable slots, named btn_select0 to btn_select2, and i is
          // both the slot number and the button suffix.
          for(int i = 0; i < 3; ++i )
          {
            if( IsButtonName(name, "btn_select" + i.ToString()) )
            {
              GameObject invenWin = GameObject.Find("InventoryWindow");
              InventoryWindow inventorWindow = invenWin.transform.GetComponent("InventoryWindow") as InventoryWindow;

              // 아이템의 이름과 유니크 UID를 구한다
              string enchantString = string.Empty;

              // 강화 단계를 구한다
              int selItemEnchantLevel = inventorWindow.GetSelectedItemEnchantLevel(i);
              // Only a positive enchant level adds a suffix. For example, level 3 turns a name N
              // into "N +3", and level 0 adds nothing.
              if(selItemEnchantLevel > 0)
              {
                enchantString = " +" + selItemEnchantLevel.ToString();
              }

              // 표시용 아이템명
              string selItemName = FindItemName(inventorWindow.GetSelectedItemUID(i)) + enchantString;
              // 리스트 추가 시 필요한 UID들
              int selOwnedUID = inventorWindow.GetSelectedItemOwnedUID(i);
              int selItemUID = inventorWindow.GetSelectedItemUID(i);

              // Closing first clears the popup flag, and the open call after it then records the
              // register window. In the reverse order the register window would be visible while
              // no popup was recorded.
              InventoryWindowClose();
              AuctionRegisterWindowOpen(selItemName, selOwnedUID, selItemUID);
            }
          }
        }
      }
      // 경매장 상세정보
      else if(_popupWindowName == "AuctionDetailWindow")
      {
        // 즉시 구매
        if( IsButtonName(name, "btn_buy_now") )
        {
          // Same purchase steps as the confirm notice, started straight from the detail window.
          string tempMsg = string.Empty;
          int outGold = 0;
          // 본인 UID
          int buyer = CharacterScene.currentCharacterUID;
          // 구입하려는 경매 UID
          int auctionUID = DBManager.instance.GetAuctionUID(_selectedAuctionIndex);
          // 구매처리를 완료한 다음, 나머지 소지금을 패킷에서 전해 받음
          if( DBManager.instance.PurchaseAuctionItem(auctionUID, buyer, out outGold, out tempMsg) )
          {
            GameObject noticeConsole = GameObject.Find("NoticeConsole");
            NoticeConsole _noticeConsole = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
            _noticeConsole.ShowMsg(Localization.MSG_BUY_AUCTION_SUCCESS());
            _noticeConsole.HideMsg(2);
            SetCurrentGoldInfo(outGold);
            LoadAuction();
            SetList();
          }
          else
          {
            GameObject noticeConsole = GameObject.Find("NoticeConsole");
            NoticeConsole _noticeConsole = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
            _noticeConsole.ShowMsg(tempMsg);
            _noticeConsole.HideMsg(2);
          }
          // The detail window closes after either outcome.
          AuctionDetailWindowClose();
        }
        // 경매 취소
        else if( IsButtonName(name, "btn_cancel_auction") )
        {
          // 여기서 경매 취소처리 한다
          string tempMsg = string.Empty;
          // The owner UID is read from CharacterScene, the same source that purchase uses.
          int owner = CharacterScene.currentCharacterUID;
          // 취소하려는 경매 UID
          int auctionUID = DBManager.instance.GetAuctionUID(_selectedAuctionIndex);
          // On success the page is reloaded; no gold label update is made because no gold comes
          // back from this call.
          if( DBManager.instance.CancelAuction(auctionUID, owner, out tempMsg) )
          {
            GameObject noticeConsole = GameObject.Find("NoticeConsole");
            NoticeConsole _noticeConsole = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
            _noticeConsole.ShowMsg(Localization.MSG_CANCEL_AUCTION_SUCCESS());
            _noticeConsole.HideMsg(2);
            LoadAuction();
            SetList();
          }
          else
          {
            GameObject noticeConsole = GameObject.Find("NoticeConsole");
            NoticeConsole _noticeConsole = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
            _noticeConsole.ShowMsg(tempMsg);
            _noticeConsole.HideMsg(2);
          }
          AuctionDetailWindowClose();
        }
        // 닫기
        else if( IsButtonName(name, "btn_close_detail_window") )
        {
          AuctionDetailWindowClose();
        }
      }
      // 경매장 검색 수정되는 값만 반영함
      else if(_popupWindowName == "AuctionSearchWindow")
      {
        // 닫기
        if( IsButtonName(name, "btn_close_search_window") )
        {
          AuctionSearchWindowClose();
        }
        // 조사 버튼
        else if( IsButtonName(name, "btn_search_auction") )
        {
          // The search terms are copied from the search window's static fields and persist for
          // later page moves and refreshes. Results load from page 1.
          _searchItemName = AuctionSearchWindow._itemName;
          _searchSeller   = AuctionSearchWindow._seller;
          _page = 1;
          GameObject.Find("GT_Page_Auction").guiText.text = _page.ToString() + " / " + _max_page.ToString();
          // The reload runs after the page reset and after the new filters are stored, so it
          // fetches page 1 of the filtered results.
          LoadAuction();
          SetList();
          AuctionSearchWindowClose();
        }
      }
      // 경매등록창
      else if(_popupWindowName == "AuctionRegisterWindow")
      {
        // 닫기
        if( IsButtonName(name, "btn_close_reg_window") )
        {
          AuctionRegisterWindowClose();
        }
        // 등록 기간
        else if( IsButtonName(name, "btn_d1") )
        {
          GameObject regWin = GameObject.Find("AuctionRegisterWindow");
          AuctionRegisterWindow regiWin = regWin.transform.GetComponent("AuctionRegisterWindow") as AuctionRegisterWindow;
          // The register window is told which duration button to mark, using an index that it
          // derives from the button name.
          regiWin.SetSelectBtn(regiWin.GetSelectedButtonIndex(name));
          // The duration is in days; it is reset to 1 when the register window opens.
          _regItemEndDate = 1;
        }
        // 등록 기간
        else if( IsButtonName(name, "btn_d10") )
        {
          GameObject regWin = GameObject.Find("AuctionRegisterWindow");
          AuctionRegisterWindow regiWin = regWin.transform.GetComponent("AuctionRegisterWindow") as AuctionRegisterWindow;
          regiWin.SetSelectBtn(regiWin.GetSelectedButtonIndex(name));
          _regItemEndDate = 10;
        }
        // 등록 기간
        else if( IsButtonName(name, "btn_d20") )
        {
          GameObject regWin = GameObject.Find("AuctionRegisterWindow");
          AuctionRegisterWindow regiWin = regWin.transform.GetComponent("AuctionRegisterWindow") as AuctionRegisterWindow;
          regiWin.SetSelectBtn(regiWin.GetSelectedButtonIndex(name));
          _regItemEndDate = 20;
        }
        // 등록 기간
        else if( IsButtonName(name, "btn_d30") )
        {
          GameObject regWin = GameObject.Find("AuctionRegisterWindow");
          AuctionRegisterWindow regiWin = regWin.transform.GetComponent("AuctionRegisterWindow") as AuctionRegisterWindow;
          regiWin.SetSelectBtn(regiWin.GetSelectedButtonIndex(name));
          _regItemEndDate = 30;
        }
        // 확인
        else if( IsButtonName(name, "btn_confirm") )
        {
          // 가격 무결성 체크
          int price = 0;
          // The price typed in the register window is read from a static field and parsed only
          // after CheckOnlyNumber accepts it.
          if( DBManager.instance.CheckOnlyNumber( AuctionRegisterWindow._price ) )
          {
            string tempMsg = null;
            price = int.Parse( AuctionRegisterWindow._price );
            int ownedUID = AuctionRegisterWindow._ownedUID;

            // Sends this character's UID, the chosen owned item instance, the price and the
            // duration in days.
            if( DBManager.instance.RegAuctionItem(_myCharacterUID, ownedUID, price, _regItemEndDate, out tempMsg) )
            {
              GameObject noticeConsole = GameObject.Find("NoticeConsole");
              NoticeConsole _noticeConsole = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
              _noticeConsole.ShowMsg(Localization.MSG_REG_AUCTION_SUCCESS());
              _noticeConsole.HideMsg(2);
              LoadAuction();
              SetList();
            }
            else
            {
              GameObject noticeConsole = GameObject.Find("NoticeConsole");
              NoticeConsole _noticeConsole = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
              _noticeConsole.ShowMsg(tempMsg);
              _noticeConsole.HideMsg(2);
            }

            // Reached only for a numeric price, after either result. A rejected price leaves the
            // register window open so the value can be typed again.
            AuctionRegisterWindowClose();
          }
          else
          {
            GameObject noticeConsole = GameObject.Find("NoticeConsole");
            NoticeConsole _noticeConsole = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
            _noticeConsole.ShowMsg(Localization.MSG_INVALID_INPUT());
            _noticeConsole.HideMsg(2);
          }
        }
      }
      // Stops here so that a click in a popup never also triggers a main-screen button or a row
      // button.
      return;
    }

    // 등록
    if( IsButtonName(name, "btn_registration") )
    {
      // Registering starts in the inventory; picking a slot there leads on to the register window.
      InventoryWindowOpen();
    }
    // Page Next
    else if( IsButtonName(name, "page_next") )
    {
      // Next is ignored on the last page; for example, on page 100 it does nothing.
      if(_page < _max_page)
      {
        ++_page;
        // Uses the same arguments as LoadAuction, so the active search filters also apply while
        // paging.
        DBManager.instance.LoadAuction(_page, _searchItemName, _searchSeller);
        GameObject page_lbl = GameObject.Find("GT_Page_Auction");
        page_lbl.guiText.text = _page.ToString() + " / " + _max_page.ToString();
        SetList();
      }
    }
    // Page Prev
    else if( IsButtonName(name, "page_prev") )
    {
      // 조건에 따라 비활성화
      if(_page > 1)
      {
        // Prev is ignored on page 1, so _page never drops below 1.
        --_page;
        DBManager.instance.LoadAuction(_page, _searchItemName, _searchSeller);
        GameObject page_lbl = GameObject.Find("GT_Page_Auction");
        page_lbl.guiText.text = _page.ToString() + " / " + _max_page.ToString();
        SetList();
      }
    }
    // 조회
    else if( IsButtonName(name, "btn_search") )
    {
      AuctionSearchWindowOpen();
    }
    // 새로고침
    else if( IsButtonName(name, "btn_refresh") )
    {
      // Refresh keeps both the current page and the search filters.
      LoadAuction();
      SetList();
    }
    // 상점
    else if( IsButtonName(name, "btn_shop") )
    {
      Application.LoadLevel("Shop");
    }
    // 마을
    else if( IsButtonName(name, "btn_back") )
    {
      Application.LoadLevel("Character");
    }

    // 번호별로 OTHERS일때, 나와 일치할때 분기
    for(int i = 0; i < DBManager.instance.GetAuctionCount(); ++i)
    {
      // Detail Information 타입이 0 가 되면 타인의 판매중인 물품 선택
      // 판매
      if( IsButtonName(name, "btn_info" + i.ToString()) )
      {
        // Row i's info button appears only on other characters' listings and opens the detail
        // window in purchase mode. Storing i lets a later buy-now read the auction UID of this
        // same row.
        _selectedAuctionIndex = i;
        string itmName = DBManager.instance.GetAuctionItemName(i);
        int itmUID                    = DBManager.instance.GetAuctionItemUID(i);
        int itmEnchant                = DBManager.instance.GetAuctionItemEnchant(i);
        int itmDDay                   = DBManager.instance.GetAuctionDday(i);
        int itmBuyPrice               = DBManager.instance.GetAuctionBuyPirce(i);
        int itmMaxPrice               = DBManager.instance.GetAuctionMaxPirce(i);
        string itmRegChar             = DBManager.instance.GetAuctionRegChar(i);
        int mode = (int)AuctionDetailWindow.eMode.PURCHASE_MODE;

        AuctionDetailWindowOpen(mode, itmName, itmUID, itmEnchant, itmDDay, itmBuyPrice, itmMaxPrice, itmRegChar);
        // Returns once a row button matches, so no later row names are compared.
        return;
      }
      // 타입이 1이면 내가 입찰한 것 취소 버튼
      // 경매 취소
      else if( IsButtonName(name, "btn_cancel" + i.ToString()) )
      {
        // Row i's cancel button appears only on this character's own listings and opens the same
        // detail window in cancel mode.
        _selectedAuctionIndex = i;
        string itmName = DBManager.instance.GetAuctionItemName(i);
        int itmUID                    = DBManager.instance.GetAuctionItemUID(i);
        int itmEnchant                = DBManager.instance.GetAuctionItemEnchant(i);
        int itmDDay                   = DBManager.instance.GetAuctionDday(i);
        int itmBuyPrice               = DBManager.instance.GetAuctionBuyPirce(i);
        int itmMaxPrice               = DBManager.instance.GetAuctionMaxPirce(i);
        string itmRegChar             = DBManager.instance.GetAuctionRegChar(i);
        int mode = (int)AuctionDetailWindow.eMode.CANCEL_MODE;

        AuctionDetailWindowOpen(mode, itmName, itmUID, itmEnchant, itmDDay, itmBuyPrice, itmMaxPrice, itmRegChar);
        return;
      }
    }
  }
  #endregion

  /// <summary>
  /// DBManager keeps the loaded page; GetAuctionCount and the row getters used by SetList read from
  /// it.
  /// </summary>
  void LoadAuction()
  {
    DBManager.instance.LoadAuction(_page, _searchItemName, _searchSeller);
  }

  /// <summary>
  /// Works in two passes. The first hides both buttons and blanks the texts on all eight rows,
  /// AuctionList0 to AuctionList7, so nothing is left over from the previous page. The second fills
  /// the first GetAuctionCount rows.
  /// </summary>
  void SetList()
  {
    // 값에 따라서 보여지는 버튼 다르게
    MyGUIBtn _btn;
    // GUI 텍스트 비우기
    for(int i = 0; i < 8; ++i)
    {
      // 판매 목록 정보 버튼
      GameObject.Find("AuctionList" + i.ToString()).transform.FindChild("btn_info").guiTexture.enabled = false;
      _btn = GameObject.Find("AuctionList" + i.ToString()).transform.FindChild("btn_info").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
      _btn.SetBtnEnable(false);

      // 내 입찰 물품일 경우 보여 줄 버튼
      GameObject.Find("AuctionList" + i.ToString()).transform.FindChild("btn_cancel").guiTexture.enabled = false;
      _btn = GameObject.Find("AuctionList" + i.ToString()).transform.FindChild("btn_cancel").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
      _btn.SetBtnEnable(false);

      GameObject.Find("AuctionList" + i.ToString()).transform.FindChild("GT_Name").guiText.text = string.Empty;
      GameObject.Find("AuctionList" + i.ToString()).transform.FindChild("GT_BuyPrice").guiText.text = string.Empty;
      GameObject.Find("AuctionList" + i.ToString()).transform.FindChild("GT_MaxPrice").guiText.text = string.Empty;
      GameObject.Find("AuctionList" + i.ToString()).transform.FindChild("GT_RegChar").guiText.text = string.Empty;
      GameObject.Find("AuctionList" + i.ToString()).transform.FindChild("GT_Dday").guiText.text = string.Empty;
    }

    // 선택된 캐릭터
    int applied_char_num = DBManager.instance.GetSelectedCharacterIndex();

    // 리스트 그림
    for(int i = 0; i < DBManager.instance.GetAuctionCount(); ++i)
    {
      // 적용된 캐릭터가 거래 물품의 주인이 아닐 경우를 분기
      if(DBManager.instance.GetAuctionRegChar(i) != DBManager.instance.GetName(applied_char_num))
      {
        // Ownership is decided by comparing the listing's registering character name with the
        // selected character's name. Each filled row turns on exactly one button: info for other
        // characters' listings, and cancel for this character's own.
        GameObject.Find("AuctionList" + i.ToString()).transform.FindChild("btn_info").guiTexture.enabled = true;
        _btn = GameObject.Find("AuctionList" + i.ToString()).transform.FindChild("btn_info").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        _btn.SetBtnEnable(true);
      }
      // 내꺼
      else
      {
        GameObject.Find("AuctionList" + i.ToString()).transform.FindChild("btn_cancel").guiTexture.enabled = true;
        _btn = GameObject.Find("AuctionList" + i.ToString()).transform.FindChild("btn_cancel").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        _btn.SetBtnEnable(true);
      }

      GameObject.Find("AuctionList" + i.ToString()).transform.FindChild("GT_Name").guiText.text = DBManager.instance.GetAuctionItemName(i);
      GameObject.Find("AuctionList" + i.ToString()).transform.FindChild("GT_BuyPrice").guiText.text = DBManager.instance.GetAuctionBuyPirce(i).ToString();
      GameObject.Find("AuctionList" + i.ToString()).transform.FindChild("GT_MaxPrice").guiText.text = DBManager.instance.GetAuctionMaxPirce(i).ToString();
      GameObject.Find("AuctionList" + i.ToString()).transform.FindChild("GT_RegChar").guiText.text = DBManager.instance.GetAuctionRegChar(i);
      // Days remaining get a "D-" prefix; for example, 5 is shown as "D-5".
      GameObject.Find("AuctionList" + i.ToString()).transform.FindChild("GT_Dday").guiText.text = "D-" + DBManager.instance.GetAuctionDday(i).ToString();
    }
  }

  #region Utils
  // 버튼 이름이랑 같으면 사운드 재생함
  bool IsButtonName(string name, string menu)
  {
    // Because the sound plays inside the comparison, each matched button plays the click exactly
    // once, and comparisons that fail stay silent.
    if(name == menu)
    {
      AudioPlay(_buttonClick);

      return true;
    }
    else
      return false;
  }

  void AudioPlay(AudioClip audioClip)
  {
    // PlayerPrefs.GetInt returns 0 when the key is absent, so with no saved setting the click
    // stays silent; only the value 1 plays it.
    if(PlayerPrefs.GetInt("effSound") == 1)
    {
      // Plays the clip on this object's AudioSource without stopping sounds that are already
      // playing.
      audio.PlayOneShot ( audioClip );
    }
  }

  void SetCurrentGoldInfo(int gold)
  {
    // The gold text lives on the GT_Current Gold child of the MyCurrentGold object.
    GameObject gold_info = GameObject.Find("MyCurrentGold").transform.FindChild("GT_CurrentGold").gameObject;
		gold_info.guiText.text = gold.ToString();
  }

  // 경매장에 올라갈 아이템의 유니크 번호를 가지고 아이템 이름을 찾는다
  string FindItemName(int itemUID)
  {
    // 빈 갑이 들어 오면 이름도 빈다
    if(itemUID == 0)
      return string.Empty;

    // A linear search that returns the name at the first entry whose UniqueID matches. When no
    // entry matches, the result is empty, as it is for an ID of 0.
    for(int i = 0; i < _itemInfoScript._itemInfo.Length; ++i)
    {
      if(_itemInfoScript._itemInfo[i].UniqueID==itemUID)
        return _itemInfoScript.GetItemName(i);
    }

    return string.Empty;
  }
  #endregion

  #region OpenCloseWindowRegionn
  void AuctionSearchWindowOpen()
  {
    GameObject aucSearchWin = GameObject.Find("AuctionSearchWindow");
    AuctionSearchWindow _aucSearchWin = aucSearchWin.transform.GetComponent("AuctionSearchWindow") as AuctionSearchWindow;

    _aucSearchWin.Open();
    // Recording the name sends later clicks to the search branch of OnSceneGUI.
    SetOnlyMsgToPopupWindow(true, "AuctionSearchWindow");
  }

  void AuctionSearchWindowClose()
  {
    GameObject aucSearchWin = GameObject.Find("AuctionSearchWindow");
    AuctionSearchWindow _aucSearchWin = aucSearchWin.transform.GetComponent("AuctionSearchWindow") as AuctionSearchWindow;

    _aucSearchWin.Close();
    // Every close method clears the flag and name outright; they do not restore a popup that was
    // recorded before.
    SetOnlyMsgToPopupWindow(false);
  }

  void AuctionDetailWindowOpen(int mode, string itemName, int itemUID, int itemEnchant, int dDay, int price, int maxPrice, string seller)
  {
    GameObject aucDetailWin = GameObject.Find("AuctionDetailWindow");
    AuctionDetailWindow _aucDetailWin = aucDetailWin.transform.GetComponent("AuctionDetailWindow") as AuctionDetailWindow;

    // Passes all of the row's fields plus the mode, so the window can show the listing without
    // querying DBManager itself.
    _aucDetailWin.Open(mode, itemName, itemUID, itemEnchant, dDay, price, maxPrice, seller);
    SetOnlyMsgToPopupWindow(true, "AuctionDetailWindow");
  }

  void AuctionDetailWindowClose()
  {
    GameObject aucDetailWin = GameObject.Find("AuctionDetailWindow");
    AuctionDetailWindow _aucDetailWin = aucDetailWin.transform.GetComponent("AuctionDetailWindow") as AuctionDetailWindow;

    _aucDetailWin.Close();
    SetOnlyMsgToPopupWindow(false);
  }

  void AuctionRegisterWindowOpen(string itemName, int ownedUID, int itemUID)
  {
    GameObject aucRegisterWin = GameObject.Find("AuctionRegisterWindow");
    AuctionRegisterWindow _aucRegisterWin = aucRegisterWin.transform.GetComponent("AuctionRegisterWindow") as AuctionRegisterWindow;

    _aucRegisterWin.Open(itemName, ownedUID, itemUID);
    // Each new registration starts at 1 day until a duration button is pressed.
    _regItemEndDate = 1;
    SetOnlyMsgToPopupWindow(true, "AuctionRegisterWindow");
  }

  void AuctionRegisterWindowClose()
  {
    GameObject aucRegisterWin = GameObject.Find("AuctionRegisterWindow");
    AuctionRegisterWindow _aucRegisterWin = aucRegisterWin.transform.GetComponent("AuctionRegisterWindow") as AuctionRegisterWindow;

    _aucRegisterWin.Close();
    SetOnlyMsgToPopupWindow(false);
  }

  // 인벤토리 창 엶
  void InventoryWindowOpen()
  {
    GameObject invenWin = GameObject.Find("InventoryWindow");
    InventoryWindow inventorWindow = invenWin.transform.GetComponent("InventoryWindow") as InventoryWindow;

    // Opens the inventory for this scene's character UID, which was read in Start.
    inventorWindow.Open(_myCharacterUID);
    SetOnlyMsgToPopupWindow(true, "InventoryWindow");
  }

  // 인벤토리 창 닫음
  void InventoryWindowClose()
  {
    GameObject invenWin = GameObject.Find("InventoryWindow");
    InventoryWindow inventorWindow = invenWin.transform.GetComponent("InventoryWindow") as InventoryWindow;

    inventorWindow.Close();
    SetOnlyMsgToPopupWindow(false);
  }

  /// <summary>
  /// Shows a yes/no notice window by name, enables both of its buttons, and fills in the title and
  /// message. The name it records becomes the popup name, so for NW_BuyAuctionItem the clicks go to
  /// the purchase-confirmation branch.
  /// </summary>
  void NoticeWindowOpen(string windowName, string title, string msg)
  {
    // 알림 메시지 창
    GameObject noticeWindow = GameObject.Find(windowName);
    noticeWindow.guiTexture.enabled = true;
    // no 버튼
    noticeWindow.transform.FindChild("btn_no").guiTexture.enabled = true;
    MyGUIBtn _btn = noticeWindow.transform.FindChild("btn_no").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
    _btn.SetBtnEnable(true);
    // yes 버튼
    noticeWindow.transform.FindChild("btn_yes").guiTexture.enabled = true;
    _btn = noticeWindow.transform.FindChild("btn_yes").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
    _btn.SetBtnEnable(true);
    // 메시지
    noticeWindow.transform.FindChild("GT_Notice").guiText.text = msg;
    noticeWindow.transform.FindChild("GT_Title").guiText.text  = title;
    SetOnlyMsgToPopupWindow(true, windowName);
  }

  /// <summary>
  /// The reverse of NoticeWindowOpen: it hides the window and both buttons, blanks the texts and
  /// clears the popup record.
  /// </summary>
  void NoticeWindowClose(string windowName)
  {
    // 알림 메시지 창
    GameObject noticeWindow = GameObject.Find(windowName);
    noticeWindow.guiTexture.enabled = false;
    // no 버튼
    noticeWindow.transform.FindChild("btn_no").guiTexture.enabled = false;
    MyGUIBtn _btn = noticeWindow.transform.FindChild("btn_no").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
    _btn.SetBtnEnable(false);
    // yes 버튼
    noticeWindow.transform.FindChild("btn_yes").guiTexture.enabled = false;
    _btn = noticeWindow.transform.FindChild("btn_yes").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
    _btn.SetBtnEnable(false);
    // 메시지
    noticeWindow.transform.FindChild("GT_Notice").guiText.text = string.Empty;
    noticeWindow.transform.FindChild("GT_Title").guiText.text  = string.Empty;
    SetOnlyMsgToPopupWindow(false);
  }

  /// <summary>
  /// Only one popup slot exists: opening a second popup overwrites the first one's name, and any
  /// close clears it. The dark background shows whenever the flag is set, and winName defaults to
  /// empty so that closing clears the name.
  /// </summary>
  void SetOnlyMsgToPopupWindow(bool flag, string winName = "")
  {
    GameObject popup_black_bg = GameObject.Find("popup_black_bg");
    popup_black_bg.guiTexture.enabled = flag;

    // Global Vars
    _popupWindow = flag;
    _popupWindowName = winName;
  }

  /// <summary>
  /// OnSceneGUI and Update read this to decide whether clicks and Escape belong to a popup.
  /// </summary>
  bool IsPopupWindow()
  {
    return _popupWindow;
  }
  #endregion

}
