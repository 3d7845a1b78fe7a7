#define GAMEPRODUCTION
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopScene : SceneRoot {
    public enum eListType
    {
        INVENTORY = 0,
        SHOPITEM = 1,
        ENCHANT = 2,
    }
    void Start()
    {
        _itemList = _itemInfoScript._itemInfo;

        MobageButton mbtn;
        if(Version.PLATFORM != "MOBAGE")
        {
            mbtn = GameObject.Find("MobageCallback").transform.GetComponent("MobageButton") as MobageButton;
            mbtn.enabled = false;
        }


        #if GAMEPRODUCTION
        if (Version.PLATFORM == "MOBAGE")
        {
            int gap = 150;
            int gap_h = 50;
            int balanceX = 2;
            int balanceY = Screen.height - gap_h - 2;
            BalanceButton balcomp = GameObject.Find("MobageCallback").transform.GetComponent("BalanceButton") as BalanceButton;
            balcomp.enabled = true;
            MobageBalanceButton.initWithFrame(new Rect(balanceX, balanceY, gap, gap_h));
        }
        #endif

        CloseAllWindow();

        GameObject notice = GameObject.Find("NoticeConsole");
        NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
        console.ShowMsg(Localization.MSG_LOADING());
        console.HideMsg(2.0f);

        ResetSubCategoyBtn();

        MyCouponeInfoBarEnable(false);

        GameObject.Find("title_inventory").guiTexture.enabled = false;
        GameObject.Find("title_upgrade").guiTexture.enabled = false;
        _pixelExpand = DBManager.instance.GetScreenPixelExpandRate();
        if (_pixelExpand == DBManager.instance.pixelExpandLvl3 || _pixelExpand == DBManager.instance.pixelExpandLvl4)
        {
            _myInputStyle.font = _fontBigSize;
        }

        AndroidManager.GetInstance().SetHander(_handler);

        if (Version.MARKET == 0)
        {
            AndroidManager.GetInstance().InitBilling();
        }

        ActivePoint.Init();
    }

    private void LoadCharacterData()
    {
        DBManager.instance.LoadCharacter();

        //set current character infomation index : left side character bar from character scene
        int idx = DBManager.instance.GetSelectedCharacterIndex();

        _currentClassID = DBManager.instance.GetClassID(idx);
        _characterUID = DBManager.instance.GetCharacterUID(idx);
        _currentName = DBManager.instance.GetName(idx);
        _currentLevel = DBManager.instance.GetLevel(idx);
        _gender = DBManager.instance.GetGender(idx);
        _invenMaxCount = DBManager.instance.GetInvenMaxCount(idx);
        _totalPageOfInven = _invenMaxCount / _itemCountPerPage;

        int costumeID = DBManager.instance.GetCostumeBodyUID(idx);
        GameObject costumeClassObject = GetCostumePrefab(costumeID, _currentClassID);
        if (costumeClassObject == null)
        {
            _costumeView = false;
        }
        else
        {
            _costumeView = true;
        }
        SetDisplayCharacter(_currentClassID, idx, _costumeView);

        int level = DBManager.instance.GetLevel(idx);
        _topInfoScript.SetLevelInfo(level);//set character informations

        int gold = DBManager.instance.GetCurrentGold(idx);
        _topInfoScript.SetGoldInfo(gold);

        int cash = DBManager.instance.GetCurrentCash(idx);
        _topInfoScript.SetCashInfo(cash);

        _topInfoScript.SetAPInfo(ActivePoint.CurrentPoint());


        if (isOpenBuyRubyListWindow)
        {
            isOpenBuyRubyListWindow = false;
            BuyRubyListWindowOpen();
        }
        else if (isOpenGoldBuyCategory)
        {
            isOpenGoldBuyCategory = false;
            OpenGoldBuyCategory();
        }
        else if (isOpenAPBuyCategory)
        {
            isOpenAPBuyCategory = false;
            OpenAPBuyCategory();
        }
        _sceneDataLoaded = true;
        GameObject notice = GameObject.Find("NoticeConsole");
        NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
        console.HideMsg(0.0f);
    }

    private void SetCostumeView(bool costumeView, GameObject costumePrefab)
    {
        if (_costumeView != costumeView)
        {
            _costumeView = costumeView;
            int idx = DBManager.instance.GetSelectedCharacterIndex();
            SetDisplayCharacter(_currentClassID, idx, _costumeView, costumePrefab);
            if (_costumeView)
            {
                GameObject notice = GameObject.Find("NoticeConsole");
                NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
                console.ShowMsg(Localization.MSG_COSTUME_VIEW_ON());
                console.HideMsg(2.0f);
            }
            else
            {
                GameObject notice = GameObject.Find("NoticeConsole");
                NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
                console.ShowMsg(Localization.MSG_COSTUME_VIEW_OFF());
                console.HideMsg(2.0f);
            }
        }
        else
        {
            if (costumeView)
            {
                int idx = DBManager.instance.GetSelectedCharacterIndex();
                SetDisplayCharacter(_currentClassID, idx, _costumeView, costumePrefab);
            }
        }
    }

    public static string prevScene = "Character";

    void OnGUI()
    {
        if (_enableInput)
        {
            float GUIInputPosX = _inputPos.x * Screen.width + _inputBox.x * _pixelExpand;
            float GUIInputPosY = _inputPos.y * Screen.height + _inputBox.y * _pixelExpand;

            float GUIInputPosWidth = _inputBox.width * _pixelExpand;
            float GUIInputPosHeight = _inputBox.height * _pixelExpand;

            stringToEdit = GUI.TextField(
                        new Rect(GUIInputPosX, GUIInputPosY, GUIInputPosWidth, GUIInputPosHeight),
                        stringToEdit, _inputStringCount, _myInputStyle);

        }
    }

	void CloseAllWindow()
	{
		OptionWindowClose();
		BuyRubyListWindowClose();
		MainMenuWindowClose();
		SelectSkillSlotWindowClose();
		NoticeWindowClose("NW_BuyRuby");
		NoticeWindowClose("NW_RemoveItem");
		NoticeWindowClose("NW_ChangeGender");
		NoticeWindowClose("NW_ExpandInven");
		NoticeWindowClose("NW_BuyUpgradeStone");
		NoticeWindowClose("NW_LuckyBox");
        NoticeWindowClose("NW_BuyGold");
        NoticeWindowClose("NW_BuyApPotion");
        NoticeWindowClose("NW_UseApPotion");
        NoticeWindowClose("NW_BuyLuckyCoupon");
		ChangeNameWindowClose();
		BuyRubyConfirmWindowClose();
		EnchantWindowClose();
		LuckyBoxWindowClose();
		LuckBoxResultWindowClose();
		ConfirmMiniWindowClose();
	}

    void OnPause()
    {
        Application.LoadLevel("Character");
    }

    void OnStop()
    {
        Application.LoadLevel("Character");
    }

    void OnResume()
    {
        Application.LoadLevel("Character");
    }

    private void FixedUpdate()
    {
        ActivePoint.UpdateActivePoint();
        _topInfoScript.SetAPInfo(ActivePoint.CurrentPoint());
    }

	void Update()
    {
        float recalc = Time.deltaTime;
        if (ShopScene._deltaTime < recalc)
            ShopScene._deltaTime = recalc;


        if (Version.PLATFORM == "MOBAGE")
        {

            _balanceAccumTime += Time.deltaTime;
            if (_balanceAccumTime > 1.0f)
            {
                MobageBalanceButton.update();
                _balanceAccumTime = 0.0f;
            }
        }


        if (!_sceneDataLoaded)
        {
            _accumTime += Time.deltaTime;
            if (_accumTime > 1.0f)
            {
                LoadCharacterData();
            }

            return;
        }

        if (_windowJustClosed)
        {
            _windowJustClosed = false;
        }

        if (Input.GetKeyUp (KeyCode.Escape))//Japan : back button
        {
            if (IsPopupWindow())
            {
                CloseAllWindow();
            }
            else
            {
                Application.LoadLevel(prevScene);
            }
        }

        if (_loadedOwnedItem == false)
        {
            _loadingTimeOfOwnedItem -= Time.deltaTime;
            if (_loadingTimeOfOwnedItem < 0.0f)
            {
                LoadShopItemList();
                if (isOpenLuckyBoxCategory)
                {
                    isOpenLuckyBoxCategory = false;
                    SetLuckyBoxMenu(1);
                }
            }
        }

        if (Input.touchCount <= 0)
        {
            return;
        }

        Touch t = Input.GetTouch(0);
        if (t.phase == TouchPhase.Began)
        {
            TouchMoved = Input.GetTouch(0).position;
        }
        if (Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            float NowMove;
            float delta;
            NowMove = TouchMoved.x;                
            delta = NowMove - Input.GetTouch(0).position.x;

            GetClassObject().transform.Rotate(new Vector3(0, 1, 0), delta * 30 * Time.deltaTime);

            TouchMoved = Input.GetTouch(0).position;
        }
    }

    private void LoadShopItemList()
    {
        if (_loadedOwnedItem == true)
        {
            return;
        }

        if (DBManager.instance.LoadOwnedSkillList(_characterUID))
        {
            CheckIsOwnedSkill();
        }

        if (DBManager.instance.LoadOwnedItemList(_characterUID))
        {
            DBManager.instance.CheckSyncOwnedInfo(_characterUID);
            SetItemList();
            GameObject.Find("GT_Notice").guiText.text = string.Empty;
            _loadedOwnedItem = true;
        }
        else
        {
            GameObject.Find("GT_Notice").guiText.text = Localization.MSG_LOAD_OWNEDITEMLIST_FAILED();
            _loadedOwnedItem = true;
        }
    }

    private void PurchaseItem(int item_index)
    {
        int idx = DBManager.instance.GetSelectedCharacterIndex();
        int gold = DBManager.instance.GetCurrentGold(idx);
        int level = DBManager.instance.GetLevel(idx);
        if (gold >= GetItemPrice(_itemList[item_index].UniqueID) && level >= _itemList[item_index].level && _itemList[item_index].currencyType == 0)
        {
            CharacterBase classBase = GetClassObject().GetComponent("CharacterBase") as CharacterBase;
            if (_itemList[item_index].itemType == 0)
            {
                if (DBManager.instance.PurchaseItem(_characterUID, _itemList[item_index].UniqueID))
                {
                    gold -= GetItemPrice(_itemList[item_index].UniqueID);
                    SetCurrentGoldInfo(gold);
                    classBase.SetParts(_itemList[item_index].prefabIndex, _itemList[item_index].partsType, _costumeView);
                    SetPartsInfo(_itemList[item_index].prefabIndex, _itemList[item_index].partsType);
                    AudioPlay(_soundEqupied);
                    SetItemList(_categoryType, _subCategory);
                }
            }
            else if (_itemList[item_index].itemType == 3)
            {
                if (DBManager.instance.PurchaseCostume(_characterUID, _itemList[item_index].UniqueID))
                {
                    gold -= GetItemPrice(_itemList[item_index].UniqueID);
                    SetCurrentGoldInfo(gold);
                    SetCostumeInfoToDB(_itemList[item_index].UniqueID, _itemList[item_index].partsType);
                    AudioPlay(_soundEqupied);
                    SetItemList(_categoryType, _subCategory);
                }
            }
            else if (_itemList[item_index].itemType == 1)
            {
                if (DBManager.instance.PurchaseSkill(_characterUID, _itemList[item_index].UniqueID))
                {
                    gold -= GetItemPrice(_itemList[item_index].UniqueID, true);
                    SetCurrentGoldInfo(gold);
                    _itemList[item_index].IsOwned = true;
                    AudioPlay(_soundShopSell);
                    SelectSkillSlotWindowOpen(_itemList[item_index].prefabIndex);
                }
            }
            else if (_itemList[item_index].itemType == 2)
            {
                int ownedItemUID = DBManager.instance.PurchasePotion(_characterUID, _itemList[item_index].UniqueID);
                if (ownedItemUID != -1)
                {
                    AudioPlay(_soundShopSell);
                    gold -= GetItemPrice(_itemList[item_index].UniqueID);
                    SetCurrentGoldInfo(gold);
                    if (_itemList[item_index].partsType == -1 /*PotionSlot.CHARACTER*/)
                    {
                        SetEquipedPotionToDB(_itemList[item_index].prefabIndex, ownedItemUID);
                    }
                    else if (_itemList[item_index].partsType == -2 /*PotionSlot.PARTY*/)
                    {
                        SetSecondEquipedPotionToDB(_itemList[item_index].prefabIndex, ownedItemUID);
                    }
                }
            }
            else if (_itemList[item_index].itemType == 9)
            {
                LuckyBoxWindowOpen(_itemList[item_index].prefabIndex);
            }
            else if (_itemList[item_index].itemType == 14)     //lucky coupon
            {
                NoticeWindowOpen("NW_BuyLuckyCoupon", Localization.MSG_BUY_LUCKY_COUPON());
                _couponIDtoBuy = _itemList[item_index].prefabIndex;
            }
        }
        else
        {
            GameObject notice = GameObject.Find("NoticeConsole");
            NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
            string mgs = string.Empty;
            if (gold < GetItemPrice(_itemList[item_index].UniqueID))
            {
                mgs = Localization.MSG_NOT_ENOUGH_GOLD();
                OpenGoldBuyCategory();
            }
            else if (level < _itemList[item_index].level)
            {
                mgs = Localization.MSG_NOT_ENOUGH_LEVEL();
            }
            console.ShowMsg(mgs);
            console.HideMsg(2.0f);
        }
    }

    private void AudioPlay(AudioClip audioClip)
    {
        if (PlayerPrefs.GetInt ("effSound") == 1)
        {
            audio.PlayOneShot (audioClip);
        }
    }

    private void SetPotionOfLuckyBox(int itemUID, int add_count)
    {
        int itemListIndex = SearchItemInfoIndexByUID(itemUID);
        if (itemListIndex != -1 && _itemList[itemListIndex].itemType == 2)     //2:potion
        {
            int owned_count = DBManager.instance.GetOwnedItemCount(itemUID);
            owned_count += add_count;
            if (_itemList[itemListIndex].partsType == -1 /*PotionSlot.CHARACTER*/)
            {
                int equip_id = DBManager.instance.GetEquipedPotionID();
                if (equip_id == _itemList[itemListIndex].prefabIndex)
                {
                    SetEquipedPotionToDB(_itemList[itemListIndex].prefabIndex, owned_count);
                }
            }
            else if (_itemList[itemListIndex].partsType == -2 /*PotionSlot.PARTY*/)
            {
                int equip_id = DBManager.instance.GetSecondEquipedPotionID();
                if (equip_id == _itemList[itemListIndex].prefabIndex)
                {
                    SetSecondEquipedPotionToDB(_itemList[itemListIndex].prefabIndex, owned_count);
                }
            }
        }
    }

    private void PurchaseItemByRuby(int item_index)
    {
        int idx = DBManager.instance.GetSelectedCharacterIndex();
        int cash = DBManager.instance.GetCurrentCash(idx);
        if (cash < GetItemPrice(_itemList[item_index].UniqueID))
        {
            NoticeWindowOpen("NW_BuyRuby", Localization.WIN_BUY_RUBY());
            return;
        }

        int level = DBManager.instance.GetLevel(idx);
        if (level >= _itemList[item_index].level && _itemList[item_index].currencyType == 1)
        {
            CharacterBase classBase = GetClassObject().GetComponent("CharacterBase") as CharacterBase;
            if (_itemList[item_index].itemType == 0)
            {
                if (DBManager.instance.PurchaseItem(_characterUID, _itemList[item_index].UniqueID))
                {
                    cash -= GetItemPrice(_itemList[item_index].UniqueID);
                    SetCurrentRubyInfo(cash);
                    if (_itemList[item_index].partsType == 3 ||
                        _itemList[item_index].partsType == 4 ||
                        _itemList[item_index].partsType == 5)
                    {
                        SetCostumeView(false, null);
                    }
                    classBase.SetParts(_itemList[item_index].prefabIndex, _itemList[item_index].partsType, _costumeView);
                    SetPartsInfo(_itemList[item_index].prefabIndex, _itemList[item_index].partsType);
                    AudioPlay(_soundEqupied);
                }
            }
            else if (_itemList[item_index].itemType == 3)
            {
                if (IsMatchGender(_gender, _itemList[item_index].gender) == false)
                {
                    GameObject notice = GameObject.Find("NoticeConsole");
                    NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
                    console.ShowMsg(Localization.MSG_NOT_MATCH_GENDER());
                    console.HideMsg(2.0f);
                    return;
                }

                if (DBManager.instance.PurchaseCostume(_characterUID, _itemList[item_index].UniqueID))
                {
                    cash -= GetItemPrice(_itemList[item_index].UniqueID);
                    SetCurrentRubyInfo(cash);
                    if (_itemList[item_index].partsType == 3)
                    {
                        GameObject costumePrefab = GetCostumePrefab(_itemList[item_index].UniqueID, _currentClassID);
                        SetCostumeView(true, costumePrefab);
                    }
                    if (_itemList[item_index].partsType == 2)
                    {
                        GameObject costumeHeadPrefab = GetCostumePrefab(_itemList[item_index].UniqueID, _currentClassID);
                        SetCostumeHead(costumeHeadPrefab);
                    }

                    SetCostumeInfoToDB(_itemList[item_index].UniqueID, _itemList[item_index].partsType);
                    AudioPlay(_soundEqupied);
                }
            }
            else if (_itemList[item_index].itemType == 1)
            {
                if (DBManager.instance.PurchaseSkill(_characterUID, _itemList[item_index].UniqueID))
                {
                    cash -= GetItemPrice(_itemList[item_index].UniqueID, true);
                    SetCurrentRubyInfo(cash);
                    AudioPlay(_soundShopSell);
                    SetEquipedSkillToDB(_itemList[item_index].prefabIndex);
                    _itemList[item_index].IsOwned = true;
                }
            }
            else if (_itemList[item_index].itemType == 2)
            {
                int ownedItemUID = DBManager.instance.PurchasePotion(_characterUID, _itemList[item_index].UniqueID);
                if (ownedItemUID != -1)
                {
                    cash -= GetItemPrice(_itemList[item_index].UniqueID);
                    SetCurrentRubyInfo(cash);
                    AudioPlay(_soundShopSell);
                    if (_itemList[item_index].partsType == -1 /*PotionSlot.CHARACTER*/)
                    {
                        SetEquipedPotionToDB(_itemList[item_index].prefabIndex, ownedItemUID);
                    }
                    else if (_itemList[item_index].partsType == -2 /*PotionSlot.PARTY*/)
                    {
                        SetSecondEquipedPotionToDB(_itemList[item_index].prefabIndex, ownedItemUID);
                    }
                }
            }
            else if (_itemList[item_index].itemType == 4)   //change name
            {
                ChangeNameWindowOpen();
            }
            else if (_itemList[item_index].itemType == 5)
            {
                NoticeWindowOpen("NW_ChangeGender", Localization.MSG_CHANGE_GENDER());
            }
            else if(_itemList[item_index].itemType == 6)
            {
                NoticeWindowOpen("NW_ExpandInven", Localization.MSG_EXPAND_INVEN());
            }
            else if(_itemList[item_index].itemType == 8)
            {
                NoticeWindowOpen("NW_BuyUpgradeStone", Localization.MSG_BUY_UPGRADE_STONE());
                _stoneIDtoBuy = _itemList[item_index].prefabIndex;
            }
            else if (_itemList[item_index].itemType == 12)    // ap potion
            {
                NoticeWindowOpen("NW_BuyApPotion", Localization.MSG_BUY_AP_POTION());                
            }
            else if (_itemList[item_index].itemType == 10)     // gold (lucky box itemtype removed)
            {
                NoticeWindowOpen("NW_BuyGold", Localization.MSG_BUY_GOLD());
                _goldItemIDtoBuy = _itemList[item_index].prefabIndex;
            }
        }
        else
        {
            GameObject notice = GameObject.Find("NoticeConsole");
            NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
            string mgs = string.Empty;
            if (level < _itemList[item_index].level)
            {
                mgs = Localization.MSG_NOT_ENOUGH_LEVEL();
            }
            console.ShowMsg(mgs);
            console.HideMsg(2.0f);
        }
    }

    private void UnEquipCostume(int partType)
    {
        if (partType == 3)
        {
            DBManager.instance.SetCurrentCostumeBodyUID(0);
            DBManager.instance.RequestUnEquipCostume(CharacterScene.currentCharacterUID, partType);
            SetUnEquipCostume(partType);
            SetCostumeView(false, null);
            AudioPlay(_soundEqupied);
        }
        else if(partType == 2)
        {
            DBManager.instance.SetCurrentCostumeHeadUID(0);
            DBManager.instance.RequestUnEquipCostume(CharacterScene.currentCharacterUID, partType);
            SetUnEquipCostume(partType);
            int idx = DBManager.instance.GetSelectedCharacterIndex();
            SetDisplayCharacter(_currentClassID, idx, _costumeView);
            AudioPlay(_soundEqupied);
        }
    }

    private void RemoveItem(int itemUID, int ownedUID)
    {
        if (DBManager.instance.RemoveItem(_characterUID, ownedUID))
        {
            DBManager.instance.LoadOwnedItemList(_characterUID);
            AudioPlay(_soundAbandon);

            GameObject notice = GameObject.Find("NoticeConsole");
            NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
            console.ShowMsg(Localization.MSG_ITEM_REMOVED());
            console.HideMsg(2.0f);
        }
    }

    void SetCostumeHead(GameObject headPrefab)
    {
        CharacterBase classBase = GetClassObject().GetComponent("CharacterBase") as CharacterBase;
        classBase.SetCostumeHead(headPrefab);
    }

    private bool IsMatchClass(int characterClassID, int itemClassID)
    {
        if (characterClassID == itemClassID || itemClassID == -1)
        {
            return true;
        }
        return false;
    }

    private bool IsMatchGender(int characterGender, int itemGender)
    {
        if (characterGender == itemGender || itemGender == 0)
        {
            return true;
        }
        return false;
    }

    private void SetEquiped_OwnedItem(int ownedItemIndex, int partsType)
    {
        for (int i = 0; i < DBManager.instance.MyOwnedItemList.Count; i++)
        {
            if (((OwnedItemInfo)DBManager.instance.MyOwnedItemList[i]).whichParts == partsType)
            {
                ((OwnedItemInfo)DBManager.instance.MyOwnedItemList[i]).equiped = false;
            }
        }
        ((OwnedItemInfo)DBManager.instance.MyOwnedItemList[ownedItemIndex]).equiped = true;
    }

    private void SetEquiped_OwnedItemCostume(int ownedItemIndex, int partsType)
    {
        for (int i = 0; i < DBManager.instance.MyOwnedItemList.Count; i++)
        {
            if (IsCostume(((OwnedItemInfo)DBManager.instance.MyOwnedItemList[i]).itemUID) && ((OwnedItemInfo)DBManager.instance.MyOwnedItemList[i]).whichParts == partsType)
            {
                ((OwnedItemInfo)DBManager.instance.MyOwnedItemList[i]).equiped = false;
            }
        }
        ((OwnedItemInfo)DBManager.instance.MyOwnedItemList[ownedItemIndex]).equiped = true;
    }


    private void SetEquiped_OwnedPotion(int ownedIndex, int itemUID, int parts)
    {
        for (int i = 0; i < DBManager.instance.MyOwnedItemList.Count; i++)
        {
            if (IsPotion(((OwnedItemInfo)DBManager.instance.MyOwnedItemList[i]).itemUID) && ((OwnedItemInfo)DBManager.instance.MyOwnedItemList[i]).whichParts == parts)
            {
                ((OwnedItemInfo)DBManager.instance.MyOwnedItemList[i]).equiped = false;
            }
        }
        ((OwnedItemInfo)DBManager.instance.MyOwnedItemList[ownedIndex]).equiped = true;
    }

    private void SetUnEquipCostume(int partsType)
    {
        for (int i = 0; i < DBManager.instance.MyOwnedItemList.Count; i++)
        {
            if (IsCostume(((OwnedItemInfo)DBManager.instance.MyOwnedItemList[i]).itemUID) && ((OwnedItemInfo)DBManager.instance.MyOwnedItemList[i]).whichParts == partsType)
            {
                ((OwnedItemInfo)DBManager.instance.MyOwnedItemList[i]).equiped = false;
            }
        }
    }

    private void EquipOwnedItem_New(int itemListIndex, int ownedItemIndex)
    {
        GameObject notice = GameObject.Find("NoticeConsole");
        NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
        if (ownedItemIndex != -1)
        {
            OwnedItemInfo ownedItemInfo = (OwnedItemInfo)DBManager.instance.MyOwnedItemList[ownedItemIndex];
            ITEM itemInfo = _itemList[itemListIndex];
            if (itemInfo == null)
            {
                return;
            }
            int classID = itemInfo.classID;
            if (IsMatchClass(_currentClassID, classID) == false)
            {
                console.ShowMsg(Localization.MSG_NOT_MATCH_CLASS());
                console.HideMsg(2.0f);
                return;
            }

            int idx = DBManager.instance.GetSelectedCharacterIndex();
            int level = DBManager.instance.GetLevel(idx);
            if (level >= itemInfo.level)
            {
                CharacterBase classBase = GetClassObject().GetComponent("CharacterBase") as CharacterBase;
                if (itemInfo.itemType == 0)
                {
                    if (ownedItemInfo.equiped)
                    {
                        console.ShowMsg(Localization.MSG_ALREADY_EQUIPED());
                        console.HideMsg(2.0f);
                    }
                    else
                    {
                        if (itemInfo.partsType == 3 ||
                            itemInfo.partsType == 4 ||
                            itemInfo.partsType == 5)
                        {
                            SetCostumeView(false, null);
                        }
                        classBase.SetParts(itemInfo.prefabIndex, itemInfo.partsType, _costumeView);
                        SetPartsInfo(itemInfo.prefabIndex, itemInfo.partsType);
                        if (DBManager.instance.RequestEquip(ownedItemInfo.uID))
                        {
                            SetEquiped_OwnedItem(ownedItemIndex, ownedItemInfo.whichParts);
                        }
                        AudioPlay(_soundEqupied);
                    }
                }
                else if (itemInfo.itemType == 3)   
                {
                    if (IsMatchGender(_gender, itemInfo.gender) == false)
                    {
                        console.ShowMsg(Localization.MSG_NOT_MATCH_GENDER());
                        console.HideMsg(2.0f);
                        return;
                    }

                    if (itemInfo.partsType == 3)
                    {
                        GameObject costumePrefab = GetCostumePrefab(itemInfo.UniqueID, _currentClassID);
                        SetCostumeView(true, costumePrefab);
                    }
                    if (itemInfo.partsType == 2)
                    {
                        GameObject costumeHeadPrefab = GetCostumePrefab(itemInfo.UniqueID, _currentClassID);
                        SetCostumeHead(costumeHeadPrefab);
                    }

                    SetCostumeInfoToDB(itemInfo.UniqueID, itemInfo.partsType);
                    if (DBManager.instance.RequestEquipCostume(ownedItemInfo.uID))
                    {
                        SetEquiped_OwnedItemCostume(ownedItemIndex, ownedItemInfo.whichParts);
                    }
                    AudioPlay(_soundEqupied);
                }
                else if (itemInfo.itemType == 1)    //Skill
                {
                    SelectSkillSlotWindowOpen(itemInfo.prefabIndex);
                }
                else if (itemInfo.itemType == 2) // if potion
                {
                    int count = DBManager.instance.GetOwnedItemCount(itemInfo.UniqueID);
                    if (itemInfo.partsType == -1 /*PotionSlot.CHARACTER*/)
                    {
                        SetEquipedPotionToDB(itemInfo.prefabIndex, count);
                    }
                    else if (itemInfo.partsType == -2 /*PotionSlot.PARTY*/)
                    {
                        SetSecondEquipedPotionToDB(itemInfo.prefabIndex, count);
                    }
                }
            }
            else
            {
                console.ShowMsg(Localization.MSG_NOT_ENOUGH_LEVEL());
                console.HideMsg(2.0f);
            }

        }
    }

    private bool CheckEquiped_ShopItem(int prefabIndex, int partsID)
    {
        if (DBManager.instance.CheckEquiped(prefabIndex, partsID))
        {
            return true;
        }
        return false;
    }

    private int GetItemUID(int prefabIndex, int partsID)
    {
        for (int i = 0; i < _itemList.Length; i++)
        {
            if (_itemList[i].prefabIndex == prefabIndex && _itemList[i].partsType == partsID)
            {
                return _itemList[i].UniqueID;
            }
        }
        return -1;
    }

    private void CheckOwnedEquipedMark(int itemUID)
    {
        int uidMatchCount = 0;
        for (int i = 0; i < DBManager.instance.MyOwnedItemList.Count; i++)
        {
            if (((OwnedItemInfo)DBManager.instance.MyOwnedItemList[i]).itemUID == itemUID)
            {
                uidMatchCount++;
            }
        }
        if (uidMatchCount == 0)
        {
            for (int i = 0; i < DBManager.instance.MyOwnedItemList.Count; i++)
            {
                if (((OwnedItemInfo)DBManager.instance.MyOwnedItemList[i]).itemUID == itemUID)
                {
                    ((OwnedItemInfo)DBManager.instance.MyOwnedItemList[i]).equiped = true;
                    break;
                }
            }
        }
    }


    private bool CheckEquipedCostume(int uID, int partsID)
    {
        if (DBManager.instance.CheckEquipedCostume(uID, partsID))
        {
            return true;
        }
        return false;
    }

    private bool CheckEquipedSkill(int skillID)
    {
        if (DBManager.instance.CheckEquipedSkill(skillID, 0))
        {
            return true;
        }
        if (DBManager.instance.CheckEquipedSkill(skillID, 1))
        {
            return true;
        }
        return false;
    }

    private bool CheckEquipedPotion(int potionID)
    {
        if (DBManager.instance.CheckEquipedPotion(potionID))
        {
            return true;
        }
        return false;
    }
    private bool CheckSecondEquipedPotion(int potionID)
    {
        if (DBManager.instance.CheckSecondEquipedPotion(potionID))
        {
            return true;
        }
        return false;
    }

    private void SetPartsInfo(int prefabIndex, int partsID)
    {
        DBManager.instance.SetParts(prefabIndex, partsID);
    }

    private void SetCostumeInfoToDB(int uID, int partsType)
    {
        if (partsType == 2)
        {
            DBManager.instance.SetCurrentCostumeHeadUID(uID);
        }
        else if (partsType == 3)
        {
            DBManager.instance.SetCurrentCostumeBodyUID(uID);
        }
    }

    private void SetEquipedSkillToDB(int skillIndex)
    {
        int charIdx = DBManager.instance.GetSelectedCharacterIndex();
        DBManager.instance.SetEquipedSkillID(charIdx, skillIndex);
    }

    private void SaveSkillSlotToDB()
    {
        int charIdx = DBManager.instance.GetSelectedCharacterIndex();
        DBManager.instance.SetEquipedSkillID(charIdx, _tempSkillSlot[0]);
        DBManager.instance.SetSecondEquipedSkillID(charIdx, _tempSkillSlot[1]);
    }

    private void SetEquipedPotionToDB(int potionIndex, int remainCount)
    {
        int charIdx = DBManager.instance.GetSelectedCharacterIndex();
        DBManager.instance.SetEquipedPotion(charIdx, potionIndex, remainCount);                
    }

    private void SetSecondEquipedPotionToDB(int potionIndex, int remainCount)
    {
        int charIdx = DBManager.instance.GetSelectedCharacterIndex();
        DBManager.instance.SetSecondEquipedPotion(charIdx, potionIndex, remainCount);
    }


    private int _skillIDToEquip = -1;
    private int[] _tempSkillSlot = {-1, -1};
    private int _listType = (int)eListType.SHOPITEM;
    private string stringToEdit = string.Empty;
    private int _invenMaxCount = 60;

    private string _selectedRubyItemID = string.Empty;


    private bool IsButtonName(string name, string menu)
    {
        if (name == menu)
        {
            AudioPlay(_buttonClick);
            return true;
        }
        return false;
    }


    public void OnSceneGUI(string name)
    {
        if (_windowJustClosed)
        {
            return;
        }

        if (IsPopupWindow())//system popup
        {
            if (_popupWindowName == "LuckyBoxWindow")
            {
                LuckyBoxWindowGUI(name);
                return;
            }
            if (_popupWindowName == "OptionWindow")
            {
                OptionWindowGUI(name);
                return;
            }

            if (IsButtonName(name, "btn_lbr_confirm"))
            {
                LuckBoxResultWindowClose();
            }

            //No RUBY buy confirm
            if (IsButtonName(name, "msg_btn_buy_ruby_yes"))
            {
                NoticeWindowClose("NW_BuyRuby");
                BuyRubyListWindowOpen();
            }
            else if (IsButtonName(name, "msg_btn_buy_ruby_no"))
            {
                NoticeWindowClose("NW_BuyRuby");
            }

            //Inven expanion confirm
            if (IsButtonName(name, "msg_btn_expand_inven_no"))
            {
                NoticeWindowClose("NW_ExpandInven");
            }
            else if (IsButtonName(name, "msg_btn_expand_inven_yes"))
            {
                string errorMsg = string.Empty;
                int rubyAfterPurchase = 0;
                int changed_max_count = 0;
                if (DBManager.instance.RequestExpandInven(_characterUID, out rubyAfterPurchase, out changed_max_count, out errorMsg))
                {
                    _invenMaxCount = changed_max_count;
                    _totalPageOfInven = _invenMaxCount / _itemCountPerPage;
                    GameObject notice = GameObject.Find("NoticeConsole");
                    NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
                    console.ShowMsg(Localization.MSG_EXPAND_INVEN_SUCCESS());
                    console.HideMsg(2.0f);

                    TopInfoBar infoBar = GetComponent("TopInfoBar") as TopInfoBar;
                    infoBar.SetCashInfo(rubyAfterPurchase);
                }
                else
                {
                    GameObject notice = GameObject.Find("NoticeConsole");
                    NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
                    console.ShowMsg(errorMsg);
                    console.HideMsg(2.0f);
                }
                NoticeWindowClose("NW_ExpandInven");

            }

            //remove item confirm
            if (IsButtonName(name, "msg_btn_removeItem_no"))
            {
                NoticeWindowClose("NW_RemoveItem");
            }
            else if (IsButtonName(name, "msg_btn_removeItem_yes"))
            {
                OwnedItemInfo ownedItemInfo = (OwnedItemInfo)DBManager.instance.MyOwnedItemList[_ownedItemIndexSelected];
                RemoveItem(ownedItemInfo.itemUID, ownedItemInfo.uID);
                SetList();
                NoticeWindowClose("NW_RemoveItem");
            }

            //change name confirm
            if (IsButtonName(name, "btn_change_name_confirm"))
            {
                string errorMsg = string.Empty;
                int rubyAfterPurchase = 0;
                if (DBManager.instance.CheckValidName(stringToEdit))
                {
                    if (DBManager.instance.RequestChangeName(_characterUID, _currentName, stringToEdit, out rubyAfterPurchase, out errorMsg))
                    {
                        _currentName = stringToEdit;
                        GameObject notice = GameObject.Find("NoticeConsole");
                        NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
                        console.ShowMsg(Localization.MSG_CHANGED_NAME_SUCCESS());
                        console.HideMsg(2.0f);

                        TopInfoBar infoBar = GetComponent("TopInfoBar") as TopInfoBar;
                        infoBar.SetCashInfo(rubyAfterPurchase);
                    }
                    else
                    {
                        GameObject notice = GameObject.Find("NoticeConsole");
                        NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
                        console.ShowMsg(errorMsg);
                        console.HideMsg(2.0f);
                    }
                }
                else
                {
                    GameObject notice = GameObject.Find("NoticeConsole");
                    NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
                    console.ShowMsg(Localization.MSG_NOT_VALID_NAME());
                    console.HideMsg(2.0f);
                }
                ChangeNameWindowClose();
            }
            else if (IsButtonName(name, "btn_change_name_cancel"))
            {
                ChangeNameWindowClose();
            }


            //Gender changing confirm
            if (IsButtonName(name, "msg_btn_change_gender_no"))
            {
                NoticeWindowClose("NW_ChangeGender");
            }
            else if (IsButtonName(name, "msg_btn_change_gender_yes"))
            {
                string errorMsg = string.Empty;
                int rubyAfterPurchase = 0;
                if (DBManager.instance.RequestChangeGender(_characterUID, out rubyAfterPurchase, out errorMsg))
                {
                    GameObject notice = GameObject.Find("NoticeConsole");
                    NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
                    console.ShowMsg(Localization.MSG_CHANGED_GENDER_SUCCESS());
                    console.HideMsg(2.0f);

                    TopInfoBar infoBar = GetComponent("TopInfoBar") as TopInfoBar;
                    infoBar.SetCashInfo(rubyAfterPurchase);
                    Application.LoadLevel("Character");
                }
                else
                {
                    GameObject notice = GameObject.Find("NoticeConsole");
                    NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
                    console.ShowMsg(errorMsg);
                    console.HideMsg(2.0f);
                }
                NoticeWindowClose("NW_ChangeGender");
            }

            if (IsButtonName(name, ("msg_btn_buy_gold_no")))
            {
                NoticeWindowClose("NW_BuyGold");
                _goldItemIDtoBuy = 0;
            }
            else if (IsButtonName(name, "msg_btn_buy_gold_yes"))
            {
                string errorMsg = string.Empty;
                int gold = 0;
                int ruby = 0;
                if (DBManager.instance.PurchaseGold(_characterUID, _goldItemIDtoBuy, out ruby, out gold, out errorMsg))
                {
                    AudioPlay(_soundEqupied);
                    GameObject notice = GameObject.Find("NoticeConsole");
                    NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
                    console.ShowMsg(Localization.MSG_BUY_GOLD_SUCCESS());
                    console.HideMsg(2.0f);
                    SetCurrentGoldInfo(gold);
                    SetCurrentRubyInfo(ruby);
                }
                else
                {
                    GameObject notice = GameObject.Find("NoticeConsole");
                    NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
                    console.ShowMsg(errorMsg);
                    console.HideMsg(2.0f);
                }
                NoticeWindowClose("NW_BuyGold");
            }

            //Upgrade Stone Buy Confirm
            if (IsButtonName(name, "msg_btn_buy_upgrade_stone_no"))
            {
                NoticeWindowClose("NW_BuyUpgradeStone");
                _stoneIDtoBuy = 0;
            }
            else if (IsButtonName(name, "msg_btn_buy_upgrade_stone_yes"))
            {
                string errorMsg = string.Empty;
                int currentCash = 0;
                if (DBManager.instance.PurchaseUpgradeStone(_characterUID, _stoneIDtoBuy, out currentCash, out errorMsg))
                {
                    AudioPlay(_soundEqupied);
                    GameObject notice = GameObject.Find("NoticeConsole");
                    NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
                    console.ShowMsg(Localization.MSG_BUY_UPGRADE_STONE_SUCCESS());
                    console.HideMsg(2.0f);
                    SetCurrentRubyInfo(currentCash);
                }
                else
                {
                    GameObject notice = GameObject.Find("NoticeConsole");
                    NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
                    console.ShowMsg(errorMsg);
                    console.HideMsg(2.0f);
                }
                NoticeWindowClose("NW_BuyUpgradeStone");
            }

            //Ap potion use confirm
            if (IsButtonName(name, "msg_btn_use_ap_potion_no"))
            {
                NoticeWindowClose("NW_UseApPotion");                
            }
            else if (IsButtonName(name, "msg_btn_use_ap_potion_yes"))
            {
                NoticeWindowClose("NW_UseApPotion");
                UseApPotion();
            }

            //Buy AP Potion Confirm
            if (IsButtonName(name, "msg_btn_buy_ap_potion_no"))
            {
                NoticeWindowClose("NW_BuyApPotion");
            }
            else if (IsButtonName(name, "msg_btn_buy_ap_potion_yes"))
            {
                string errorMsg = string.Empty;
                int currentCash = 0;
                if (DBManager.instance.PurchaseApPotion(_characterUID, out currentCash, out errorMsg))
                {
                    AudioPlay(_soundEqupied);
                    GameObject notice = GameObject.Find("NoticeConsole");
                    NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
                    console.ShowMsg(Localization.MSG_BUY_AP_POTION_SUCCESS());
                    console.HideMsg(2.0f);
                    SetCurrentRubyInfo(currentCash);
                }
                else
                {
                    GameObject notice = GameObject.Find("NoticeConsole");
                    NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
                    console.ShowMsg(errorMsg);
                    console.HideMsg(2.0f);
                }
                NoticeWindowClose("NW_BuyApPotion");
            }


            //Buy LuckyBoxCoupon Confirm
            if (IsButtonName(name, "msg_btn_buy_lucky_coupon_no"))
            {
                NoticeWindowClose("NW_BuyLuckyCoupon");
                _couponIDtoBuy = 0;
            }
            else if (IsButtonName(name, "msg_btn_buy_lucky_coupon_yes"))
            {
                string errorMsg = string.Empty;
                int currentGold = 0;
                if (DBManager.instance.PurchaseLuckyCoupon(_characterUID, _couponIDtoBuy, out currentGold, out errorMsg))
                {
                    AudioPlay(_soundEqupied);
                    GameObject notice = GameObject.Find("NoticeConsole");
                    NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
                    console.ShowMsg(Localization.MSG_BUY_LUCKY_COUPON_SUCCESS());
                    console.HideMsg(2.0f);
                    SetCurrentGoldInfo(currentGold);
                    //update lucky coupon remain count
                    if (GetOwnedLuckyCouponCount() <= 0)
                    {
                        DBManager.instance.LoadOwnedItemList(_characterUID);
                    }
                    else
                    {
                        int luckyCount = 0;
                        if (_couponIDtoBuy == 1)
                        {
                            luckyCount = GetOwnedLuckyCouponCount() + 1;
                            SetOwnedLuckyCouponCount(luckyCount);
                        }
                        else if (_couponIDtoBuy == 2)
                        {
                            luckyCount = GetOwnedLuckyCouponCount() + 5;
                            SetOwnedLuckyCouponCount(luckyCount);
                        }
                    }
                    MyCouponeInfoBarEnable(true);
                }
                else
                {
                    GameObject notice = GameObject.Find("NoticeConsole");
                    NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
                    console.ShowMsg(errorMsg);
                    console.HideMsg(2.0f);
                }
                NoticeWindowClose("NW_BuyLuckyCoupon");
            }          

            //buy Ruby list ui
            if (IsButtonName(name, "btn_close_buy_ruby_window"))
            {
                BuyRubyListWindowClose();
            }           

            //Ruby buy confirm window
            if (IsButtonName(name, "btn_buy_confirm_cancel"))
            {
                BuyRubyConfirmWindowClose();
                _selectedRubyItemID = string.Empty;
            }
            else if (IsButtonName(name, "btn_buy_confirm_ruby"))
            {
                string transactionID = DBManager.instance.GetTstoreTransactionID(CharacterScene.currentAccountCode);
                if (transactionID != string.Empty && _selectedRubyItemID != string.Empty)
                {
                    TstoreTransaction.transactionID = transactionID;
                    TstoreTransaction.itemID = _selectedRubyItemID;
                    AndroidManager.GetInstance().popPurchaseDlgWrapper(TstoreTransaction.itemID, TstoreTransaction.transactionID, string.Empty);
                }

                BuyRubyConfirmWindowClose();
            }

            if (IsButtonName(name, "btn_buy_1"))//150
            {
                if (Version.PLATFORM == "MOBAGE")
                {
                    lastOrderItemIndex = 0;
                    CreateTransaction(lastOrderItemIndex);
                }
                else if (Version.PLATFORM == "ZENDEVIA" || Version.PLATFORM == "HS_MEMBER")
                {
                    if (Version.MARKET == 0)
                    {
                        if (Version.LANGUAGE_ID == 1)
                        {
                        }
                        else if (Version.LANGUAGE_ID == 2)
                        {
                            string transactionID = DBManager.instance.GetGoogleTransactionID(CharacterScene.currentAccountCode);
                            if (transactionID != string.Empty)
                            {
                                string validData = transactionID + "YOUR_PAYLOAD_SALT" + DBManager.instance.GetPlayerID();
                                string md5Hash = DBManager.instance.GetMD5Hash(validData);

                                TstoreTransaction.transactionID = transactionID;
                                TstoreTransaction.itemID = "ruby1_jp";

                                AndroidManager.GetInstance().Buy_INAPP("ruby1_jp", md5Hash);
                            }
                        }
                        else if (Version.LANGUAGE_ID == 0)
                        {
                            TstoreTransaction.itemID = "ruby150_eng";
                            Packet.CG_ASK_BILLING_TRANSACTIONID preq = new Packet.CG_ASK_BILLING_TRANSACTIONID();
                            preq.portalAccount = DBManager.instance.GetPlayerID();
                            preq.loginKey = DBManager.instance.GetLoginKey();
                            preq.itemID = TstoreTransaction.itemID;
                            Singleton<ConnectToGameserverClient>.GetInstance().SendPacket(preq);
                        }
                    }
                    else
                    {
                        //zendevia or tstore test
                        BuyRubyListWindowClose();
                        BuyRubyConfirmWindowOpen("550");
                        _selectedRubyItemID = "0900626493";
                    }
                }
            }
            else if (IsButtonName(name, "btn_buy_2"))//550
            {
                if (Version.PLATFORM == "MOBAGE")
                {
                    lastOrderItemIndex = 1;
                    CreateTransaction(lastOrderItemIndex);
                }
                else if (Version.PLATFORM == "ZENDEVIA" || Version.PLATFORM == "HS_MEMBER")
                {
                    if (Version.MARKET == 0)
                    {
                        if (Version.LANGUAGE_ID == 1)
                        {
                            string transactionID = DBManager.instance.GetGoogleTransactionID(CharacterScene.currentAccountCode);
                            if (transactionID != string.Empty)
                            {
                                string validData = transactionID + "YOUR_PAYLOAD_SALT" + DBManager.instance.GetPlayerID();
                                string md5Hash = DBManager.instance.GetMD5Hash(validData);

                                TstoreTransaction.transactionID = transactionID;
                                TstoreTransaction.itemID = "0900626495";

                                AndroidManager.GetInstance().Buy_INAPP("rubi40", md5Hash);
                            }
                        }
                        else if (Version.LANGUAGE_ID == 2)
                        {
                            string transactionID = DBManager.instance.GetGoogleTransactionID(CharacterScene.currentAccountCode);
                            if (transactionID != string.Empty)
                            {
                                string validData = transactionID + "YOUR_PAYLOAD_SALT" + DBManager.instance.GetPlayerID();
                                string md5Hash = DBManager.instance.GetMD5Hash(validData);

                                TstoreTransaction.transactionID = transactionID;
                                TstoreTransaction.itemID = "ruby6_jp";

                                AndroidManager.GetInstance().Buy_INAPP("ruby6_jp", md5Hash);
                            }
                        }
                        else if (Version.LANGUAGE_ID == 0)
                        {
                            TstoreTransaction.itemID = "ruby300_eng";
                            Packet.CG_ASK_BILLING_TRANSACTIONID preq = new Packet.CG_ASK_BILLING_TRANSACTIONID();
                            preq.portalAccount = DBManager.instance.GetPlayerID();
                            preq.loginKey = DBManager.instance.GetLoginKey();
                            preq.itemID = TstoreTransaction.itemID;
                            Singleton<ConnectToGameserverClient>.GetInstance().SendPacket(preq);
                        }
                    }
                    else
                    {
                        //zendevia or tstore test
                        BuyRubyListWindowClose();
                        BuyRubyConfirmWindowOpen("1,100");
                        _selectedRubyItemID = "0900626495";
                    }
                }
            }
            else if (IsButtonName(name, "btn_buy_3"))//1,100
            {
                if (Version.PLATFORM == "MOBAGE")
                {
                    lastOrderItemIndex = 2;
                    CreateTransaction(lastOrderItemIndex);
                }
                else if (Version.PLATFORM == "ZENDEVIA" || Version.PLATFORM == "HS_MEMBER")
                {
                    if (Version.MARKET == 0)
                    {
                        if (Version.LANGUAGE_ID == 1)
                        {
                            string transactionID = DBManager.instance.GetGoogleTransactionID(CharacterScene.currentAccountCode);
                            if (transactionID != string.Empty)
                            {
                                string validData = transactionID + "YOUR_PAYLOAD_SALT" + DBManager.instance.GetPlayerID();
                                string md5Hash = DBManager.instance.GetMD5Hash(validData);

                                TstoreTransaction.transactionID = transactionID;
                                TstoreTransaction.itemID = "0900626496";

                                AndroidManager.GetInstance().Buy_INAPP("rubi400", md5Hash);
                            }
                        }
                        else if (Version.LANGUAGE_ID == 2)
                        {
                            string transactionID = DBManager.instance.GetGoogleTransactionID(CharacterScene.currentAccountCode);
                            if (transactionID != string.Empty)
                            {
                                string validData = transactionID + "YOUR_PAYLOAD_SALT" + DBManager.instance.GetPlayerID();
                                string md5Hash = DBManager.instance.GetMD5Hash(validData);

                                TstoreTransaction.transactionID = transactionID;
                                TstoreTransaction.itemID = "ruby12_jp";

                                AndroidManager.GetInstance().Buy_INAPP("ruby12_jp", md5Hash);
                            }
                        }
                        else if (Version.LANGUAGE_ID == 0)
                        {
                            TstoreTransaction.itemID = "ruby1000_eng";
                            Packet.CG_ASK_BILLING_TRANSACTIONID preq = new Packet.CG_ASK_BILLING_TRANSACTIONID();
                            preq.portalAccount = DBManager.instance.GetPlayerID();
                            preq.loginKey = DBManager.instance.GetLoginKey();
                            preq.itemID = TstoreTransaction.itemID;
                            Singleton<ConnectToGameserverClient>.GetInstance().SendPacket(preq);
                        }
                    }
                    else
                    {
                        //zendevia or tstore test
                        BuyRubyListWindowClose();
                        BuyRubyConfirmWindowOpen("5,500");
                        _selectedRubyItemID = "0900626496";
                    }
                }
            }
            else if (IsButtonName(name, "btn_buy_4"))//5,500
            {
                if (Version.PLATFORM == "MOBAGE")
                {
                    lastOrderItemIndex = 3;
                    CreateTransaction(lastOrderItemIndex);
                }
                else if (Version.PLATFORM == "ZENDEVIA" || Version.PLATFORM == "HS_MEMBER")
                {
                    if (Version.MARKET == 0)
                    {
                        if (Version.LANGUAGE_ID == 1)
                        {
                            string transactionID = DBManager.instance.GetGoogleTransactionID(CharacterScene.currentAccountCode);
                            if (transactionID != string.Empty)
                            {
                                string validData = transactionID + "YOUR_PAYLOAD_SALT" + DBManager.instance.GetPlayerID();
                                string md5Hash = DBManager.instance.GetMD5Hash(validData);

                                TstoreTransaction.transactionID = transactionID;
                                TstoreTransaction.itemID = "0900626497";

                                AndroidManager.GetInstance().Buy_INAPP("rubi4000", md5Hash);
                            }
                        }
                        else if (Version.LANGUAGE_ID == 2)
                        {
                            string transactionID = DBManager.instance.GetGoogleTransactionID(CharacterScene.currentAccountCode);
                            if (transactionID != string.Empty)
                            {
                                string validData = transactionID + "YOUR_PAYLOAD_SALT" + DBManager.instance.GetPlayerID();
                                string md5Hash = DBManager.instance.GetMD5Hash(validData);

                                TstoreTransaction.transactionID = transactionID;
                                TstoreTransaction.itemID = "ruby30_jp";

                                AndroidManager.GetInstance().Buy_INAPP("ruby30_jp", md5Hash);
                            }
                        }
                        else if (Version.LANGUAGE_ID == 0)
                        {
                            TstoreTransaction.itemID = "ruby2100_eng";
                            Packet.CG_ASK_BILLING_TRANSACTIONID preq = new Packet.CG_ASK_BILLING_TRANSACTIONID();
                            preq.portalAccount = DBManager.instance.GetPlayerID();
                            preq.loginKey = DBManager.instance.GetLoginKey();
                            preq.itemID = TstoreTransaction.itemID;
                            Singleton<ConnectToGameserverClient>.GetInstance().SendPacket(preq);
                        }
                    }
                    else
                    {
                        //zendevia or tstore test
                        BuyRubyListWindowClose();
                        BuyRubyConfirmWindowOpen("33,000");
                        _selectedRubyItemID = "0900626497";
                    }
                }
            }
            else if (IsButtonName(name, "btn_buy_5"))//33,000
            {
                if (Version.PLATFORM == "MOBAGE")
                {
                }
                else if (Version.PLATFORM == "ZENDEVIA" || Version.PLATFORM == "HS_MEMBER")
                {
                    if (Version.MARKET == 0)
                    {
                        if (Version.LANGUAGE_ID == 1)
                        {
                        }
                        else if (Version.LANGUAGE_ID == 2)
                        {
                            string transactionID = DBManager.instance.GetGoogleTransactionID(CharacterScene.currentAccountCode);
                            if (transactionID != string.Empty)
                            {
                                string validData = transactionID + "YOUR_PAYLOAD_SALT" + DBManager.instance.GetPlayerID();
                                string md5Hash = DBManager.instance.GetMD5Hash(validData);

                                TstoreTransaction.transactionID = transactionID;
                                TstoreTransaction.itemID = "ruby60_jp";

                                AndroidManager.GetInstance().Buy_INAPP("ruby60_jp", md5Hash);
                            }
                        }
                    }
                }
            }
            else if (IsButtonName(name, "btn_buy_6"))//85,000
            {
                if (Version.PLATFORM == "MOBAGE")
                {
                }
                else if (Version.PLATFORM == "ZENDEVIA" || Version.PLATFORM == "HS_MEMBER")
                {
                    if (Version.MARKET == 0)
                    {
                        if (Version.LANGUAGE_ID == 1)
                        {
                        }
                        else if (Version.LANGUAGE_ID == 2)
                        {
                            string transactionID = DBManager.instance.GetGoogleTransactionID(CharacterScene.currentAccountCode);
                            if (transactionID != string.Empty)
                            {
                                string validData = transactionID + "YOUR_PAYLOAD_SALT" + DBManager.instance.GetPlayerID();
                                string md5Hash = DBManager.instance.GetMD5Hash(validData);

                                TstoreTransaction.transactionID = transactionID;
                                TstoreTransaction.itemID = "ruby85_jp";

                                AndroidManager.GetInstance().Buy_INAPP("ruby85_jp", md5Hash);
                            }
                        }
                    }
                }
            }

            if (IsButtonName(name, "btn_cancel_select_skillslot"))
            {
                SelectSkillSlotWindowClose();
            }
            else if (IsButtonName(name, "btn_confirm_select_skillslot"))
            {
                SaveSkillSlotToDB();
                SetItemList(_categoryType, _subCategory);    //To update skill equip infomations                
                SelectSkillSlotWindowClose();                
            }
            else if (IsButtonName(name, "btn_slot0_skillslot_window"))
            {
                if (_skillIDToEquip != -1)
                {
                    GameObject btn = GameObject.Find("SelectSkillSlotWindow").transform.FindChild("btn_skill_slot0").gameObject;
                    _tempSkillSlot[0] = _skillIDToEquip;
                    btn.guiTexture.texture = GetSkillIconTexture(_currentClassID, _skillIDToEquip);

                }
            }
            else if (IsButtonName(name, "btn_slot1_skillslot_window"))
            {
                if (_skillIDToEquip != -1)
                {
                    GameObject btn = GameObject.Find("SelectSkillSlotWindow").transform.FindChild("btn_skill_slot1").gameObject;
                    _tempSkillSlot[1] = _skillIDToEquip;
                    btn.guiTexture.texture = GetSkillIconTexture(_currentClassID, _skillIDToEquip);
                }
            }
           
            
            //enchant process
            else if (IsButtonName(name, "btn_cancel_upgrade"))
            {
                EnchantWindowClose();
            }
            else if (IsButtonName(name, "btn_upgrade_stone"))
            {
                string errorMsg = string.Empty;
                int enchant_result;
                if (DBManager.instance.RequestEnChant(EnchantWindow.ownedUIDToEnchant, out errorMsg, out enchant_result))
                {
                    if ((EnchantWindow.enchantLevel+1) >= 4 && enchant_result == 1)
                    {
                        SendChat(Localization.WRD_CHAT_NOTICE() + _currentName + Localization.GetMsg_UpgradeSuccessful(string.Empty, (EnchantWindow.enchantLevel + 1)));
                    }
                    AudioPlay(_enchantSuccess);
                }
                else
                {
                    AudioPlay(_enchantFailed);
                }
                EnchantWindowClose();
                GameObject notice = GameObject.Find("NoticeConsole");
                NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
                console.ShowMsg(errorMsg);
                console.HideMsg(2.0f);
                DBManager.instance.LoadOwnedItemList(_characterUID);
                SetList();
            }


            if (IsButtonName(name, "btn_menu_close"))
            {
                MainMenuWindowClose();
            }
            else if (IsButtonName(name, "btn_menu_shop"))
            {
                MainMenuWindowClose();
            }
            else if (IsButtonName(name, "btn_menu_option"))
            {
                MainMenuWindowClose();
                OptionWindowOpen();
            }
            else if (IsButtonName(name, "btn_top_icon_help") || IsButtonName(name, "btn_menu_help"))
            {
                if (Version.PLATFORM == "MOBAGE")
                {
                    openDocument((int)Mobage.Common.Dialog.DocumentType.HELP);
                }
                else
                {
                    MainMenuWindowClose();
                    ConfirmMiniWindowOpen(Localization.MSG_HELP_MENU());
                }
            }
            else if (IsButtonName(name, "btn_menu_ranking"))
            {
                RankingScene.prevScene = "Shop";
                Application.LoadLevel("Ranking");
            }
            else if (IsButtonName(name, "btn_menu_friends"))
            {
                FriendListScene.prevScene = "Shop";
                Application.LoadLevel("FriendList");
            }
            else if (IsButtonName(name, "btn_menu_stage"))
            {
                Application.LoadLevel("WorldMap");
            }
            else if (IsButtonName(name, "btn_menu_main"))
            {
                Application.LoadLevel("Character");
            }
            else if (IsButtonName(name, "btn_menu_mailbox"))
            {
                MailBoxScene.prevScene = "Shop";
                Application.LoadLevel("MailBox");
            }
            else if (IsButtonName(name, "btn_menu_chat"))
            {
                Application.LoadLevel("testChat");
            }
            else if (IsButtonName(name, "btn_menu_auction"))
            {
                GameManger.LoadLevel("Auction");
            }
            else if (IsButtonName(name, "btn_menu_challenge") || IsButtonName(name, "btn_menu_chat") || IsButtonName(name, "btn_menu_guild"))
            {
                GameObject notice = GameObject.Find("NoticeConsole");
                NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
                console.ShowMsg(Localization.MSG_ITS_BETA());
                console.HideMsg(2.0f);
            }

			else if (IsButtonName(name, "btn_confirm_window"))
			{
				ConfirmMiniWindowClose();
			}

            return;
        }

        if (_categoryType == 7)     //Lucky Box list view
        {
            MyCouponeInfoBarEnable(true);
        }
        else
        {
            MyCouponeInfoBarEnable(false);
        }

        if (IsButtonName(name, "btn_weapon"))
        {
            _pageNumber = 1;
            _categoryType = 1;
            _subCategory = 0;
            SetItemList(_categoryType, _subCategory);            
        }
        else if (IsButtonName(name, "btn_sub_first_weapon"))
        {
            _pageNumber = 1;
            _categoryType = 1;
            _subCategory = 1;
            SetItemList(_categoryType, _subCategory);                      
        }
        else if (IsButtonName(name, "btn_sub_second_weapon"))
        {
            _pageNumber = 1;
            _categoryType = 1;
            _subCategory = 2;
            SetItemList(_categoryType, _subCategory);
        }
        else if (IsButtonName(name, "btn_equip"))
        {
            _pageNumber = 1;
            _categoryType = 0;
            _subCategory = 0;
            SetItemList(_categoryType, _subCategory);
        }
        else if (IsButtonName(name, "btn_sub_body"))
        {
            _pageNumber = 1;
            _categoryType = 0;
            _subCategory = 1;
            SetItemList(_categoryType, _subCategory);
        }
        else if (IsButtonName(name, "btn_sub_head"))
        {
            _pageNumber = 1;
            _categoryType = 0;
            _subCategory = 2;
            SetItemList(_categoryType, _subCategory);
        }
        else if (IsButtonName(name, "btn_sub_arm"))
        {
            _pageNumber = 1;
            _categoryType = 0;
            _subCategory = 3;
            SetItemList(_categoryType, _subCategory);
        }
        else if (IsButtonName(name, "btn_sub_leg"))
        {
            _pageNumber = 1;
            _categoryType = 0;
            _subCategory = 4;
            SetItemList(_categoryType, _subCategory);
        }
        else if (IsButtonName(name, "btn_skill"))
        {
            _pageNumber = 1;
            _categoryType = 2;
            _subCategory = 0;
            SetItemList(_categoryType, _subCategory);
        }
        else if (IsButtonName(name, "btn_sub_active"))
        {
            _pageNumber = 1;
            _categoryType = 2;
            _subCategory = 1;
            SetItemList(_categoryType, _subCategory);
        }
        else if (IsButtonName(name, "btn_potion"))
        {
            _pageNumber = 1;
            _categoryType = 3;
            _subCategory = 0;
            SetItemList(_categoryType, _subCategory);
        }
        else if (IsButtonName(name, "btn_sub_character"))
        {
            _pageNumber = 1;
            _categoryType = 3;
            _subCategory = 1;
            SetItemList(_categoryType, _subCategory);
        }
        else if (IsButtonName(name, "btn_sub_party"))
        {
            _pageNumber = 1;
            _categoryType = 3;
            _subCategory = 2;
            SetItemList(_categoryType, _subCategory);
        }
        else if (IsButtonName(name, "btn_sub_ap_potion"))
        {
            _pageNumber = 1;
            _categoryType = 3;
            _subCategory = 3;
            SetItemList(_categoryType, _subCategory);
        }
        else if (IsButtonName(name, "btn_costume"))
        {
            _pageNumber = 1;
            _categoryType = 5;
            _subCategory = 0;
            SetItemList(_categoryType, _subCategory);
        }
        else if (IsButtonName(name, "btn_sub_body_costume"))
        {
            _pageNumber = 1;
            _categoryType = 5;
            _subCategory = 1;
            SetItemList(_categoryType, _subCategory);
        }
        else if (IsButtonName(name, "btn_sub_head_costume"))
        {
            _pageNumber = 1;
            _categoryType = 5;
            _subCategory = 2;
            SetItemList(_categoryType, _subCategory);
        }
        else if (IsButtonName(name, "btn_etc"))
        {
            _pageNumber = 1;
            _categoryType = 6;
            _subCategory = 1;            
            SetItemList(_categoryType, _subCategory);
        }
        else if (IsButtonName(name, "btn_sub_function"))
        {
            _pageNumber = 1;
            _categoryType = 6;
            _subCategory = 1;
            SetItemList(_categoryType, _subCategory);
        }
        else if (IsButtonName(name, "btn_sub_gold"))
        {
            _pageNumber = 1;
            _categoryType = 6;
            _subCategory = 4;
            SetItemList(_categoryType, _subCategory);
        }
        else if (IsButtonName(name, "btn_sub_upgrade_stone"))
        {
            _pageNumber = 1;
            _categoryType = 6;
            _subCategory = 2;
            SetItemList(_categoryType, _subCategory);
        }
        else if (IsButtonName(name, "btn_sub_luckybox"))
        {
            MyCouponeInfoBarEnable(true);
            _pageNumber = 1;
            _categoryType = 7;
            _subCategory = 1;         
            SetItemList(_categoryType, _subCategory);            
        }
        else if (IsButtonName(name, "btn_sub_luckybox_coupon"))
        {
            MyCouponeInfoBarEnable(true);
            _pageNumber = 1;
            _categoryType = 7;
            _subCategory = 2;
            SetItemList(_categoryType, _subCategory);
        }

        else if (IsButtonName(name, "btn_back"))
        {
            Application.LoadLevel(prevScene);
        }
        else if (IsButtonName(name, "btn_next_item_list"))
        {
            if (_listType == (int)eListType.SHOPITEM)
            {
                if (_pageNumber < _totalPage)
                {
                    _pageNumber++;
                    SetItemList(_categoryType, _subCategory);
                }
            }
            else if (_listType == (int)eListType.INVENTORY)
            {
                if (_pageNumberOfInven < _totalPageOfInven)
                {
                    _pageNumberOfInven++;
                    SetInventoryList();
                }
            }
            else if (_listType == (int)eListType.ENCHANT)
            {
                if (_pageNumberOfEnchant < _totalPageOfEnchant)
                {
                    _pageNumberOfEnchant++;
                    SetEnchantList();
                }
            }
        }
        else if (IsButtonName(name, "btn_prev_item_list"))
        {
            if (_listType == (int)eListType.SHOPITEM)
            {
                if (_pageNumber > 1)
                {
                    _pageNumber--;
                    SetItemList(_categoryType, _subCategory);
                }
            }
            else if (_listType == (int)eListType.INVENTORY)
            {
                if (_pageNumberOfInven > 1)
                {
                    _pageNumberOfInven--;
                    SetInventoryList();
                }
            }
            else if (_listType == (int)eListType.ENCHANT)
            {
                if (_pageNumberOfEnchant > 1)
                {
                    _pageNumberOfEnchant--;
                    SetEnchantList();
                }
            }
        }
        else if (IsButtonName(name, "btn_shop_plus_ruby"))
        {
            BuyRubyListWindowOpen();
        }
        else if (IsButtonName(name, "btn_shop_plus_gold"))
        {
            OpenGoldBuyCategory();
        }
        else if (IsButtonName(name, "btn_shop_plus_ap"))
        {
            OpenAPBuyCategory();
        }
        else if (IsButtonName(name, "btn_menu"))
        {
            MainMenuWindowOpen();
        }
        else if (IsButtonName(name, "btn_top_icon_back"))
        {
            Application.LoadLevel(prevScene);
        }
        else if (IsButtonName(name, "btn_top_icon_stage"))
        {
            Application.LoadLevel("WorldMap");
        }        
        else if (IsButtonName(name, "btn_left_menu_inven"))
        {            
            DBManager.instance.LoadOwnedItemList(_characterUID);
            _pageNumberOfInven = 1;            
            _enchantView = false;
            SetInventoryList();

            MyCouponeInfoBarEnable(false);
            GameObject.Find("title_inventory").guiTexture.enabled = true;
            GameObject.Find("title_upgrade").guiTexture.enabled = false;
        }
        else if (IsButtonName(name, "btn_left_menu_shop"))
        {            
            _pageNumber = 1;
            _categoryType = 1;
            _subCategory = 0;
            SetItemList(_categoryType, _subCategory);

            MyCouponeInfoBarEnable(false);
            GameObject.Find("title_inventory").guiTexture.enabled = false;
            GameObject.Find("title_upgrade").guiTexture.enabled = false;
        }
        else if (IsButtonName(name, "btn_left_menu_upgrade"))
        {            
            MyCouponeInfoBarEnable(false);
            SetUpgradeMenu();
        }
        else if (IsButtonName(name, "btn_left_menu_luckybox"))
        {
            MyCouponeInfoBarEnable(true);

            GameObject.Find("title_inventory").guiTexture.enabled = false;
            GameObject.Find("title_upgrade").guiTexture.enabled = false;
            _pageNumber = 1;
            _categoryType = 7;
            _subCategory = 1;
            SetItemList(_categoryType, _subCategory);
        }

        for (int i = 0; i < _itemPos.Length; i++)
        {
            int itemIndex = SearchItemIndex(i);
            if (name == _itemPos[i].iconBtnName && name != "empty")
            {
                if (itemIndex == -1)
                {
                    continue;
                }
                GameObject notice = GameObject.Find("NoticeConsole");
                NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
                if (IsMatchClass(_currentClassID, _itemList[itemIndex].classID) == false)
                {
                    console.ShowMsg(Localization.MSG_NOT_MATCH_CLASS());
                    console.HideMsg(2.0f);
                }

                CharacterBase classBase = GetClassObject().GetComponent("CharacterBase") as CharacterBase;
                if (_itemList[itemIndex].itemType == 7)
                {

                    MyCouponeInfoBarEnable(false);
                    SetUpgradeMenu();
                }
                else if (_itemList[itemIndex].itemType == 0)
                {
                    if (_itemList[itemIndex].partsType == 3 ||
                        _itemList[itemIndex].partsType == 4 ||
                        _itemList[itemIndex].partsType == 5)
                    {
                        SetCostumeView(false, null);
                    }
                    classBase.SetParts(_itemList[itemIndex].prefabIndex, _itemList[itemIndex].partsType, _costumeView);
                    AudioPlay(_soundEqupied);
                }
                else if (_itemList[itemIndex].itemType == 3)//set costume part
                {
                    if (IsMatchGender(_gender, _itemList[itemIndex].gender) == false)
                    {
                        console.ShowMsg(Localization.MSG_NOT_MATCH_GENDER());
                        console.HideMsg(2.0f);
                        return;
                    }

                    if (_itemList[itemIndex].partsType == 3)
                    {
                        GameObject costumePrefab = GetCostumePrefab(_itemList[itemIndex].UniqueID, _currentClassID);
                        SetCostumeView(true, costumePrefab);
                    }
                    if (_itemList[itemIndex].partsType == 2)
                    {
                        GameObject costumeHeadPrefab = GetCostumePrefab(_itemList[itemIndex].UniqueID, _currentClassID);
                        SetCostumeHead(costumeHeadPrefab);
                    }
                    AudioPlay(_soundEqupied);
                }
            }
            if (name == _itemPos[i].buyBtnName && name != "empty" && _listType == (int)eListType.SHOPITEM)//shop item list
            {
                if (_itemList[itemIndex].currencyType == 0)//Gold
                {
                    PurchaseItem(itemIndex);
                }
                else if (_itemList[itemIndex].currencyType == 1)//Ruby
                {
                    PurchaseItemByRuby(itemIndex);
                }
                SetList();
            }

            //enchant process
            if (name == _itemPos[i].enChantBtnName && name != "empty")
            {
                int enchantItemIndex = SearchItemIndexFromEnchantList(i);
                int ownedUIDToEnchant = ((OwnedItemInfo)_enchantItemList[enchantItemIndex]).uID;
                EnchantWindowOpen(ownedUIDToEnchant);
            }            
    
            //my inven
            if (name == _itemPos[i].equipBtnName && name != "empty")
            {
                EquipOwnedItem_New(itemIndex, SearchItemIndexFromInvenList(i));
                SetList();
            }
            if (name == _itemPos[i].unequipBtnName && name != "empty")
            {
                UnEquipCostume(_itemList[itemIndex].partsType);
                SetList();
            }
            if (name == _itemPos[i].removeItemBtnName && name != "empty")
            {
                _ownedItemIndexSelected = SearchItemIndexFromInvenList(i);
                NoticeWindowOpen("NW_RemoveItem", Localization.MSG_REMOVE_ITEM());
            }
            if (name == _itemPos[i].luckyBoxVewBtnName && name != "empty")
            {
                LuckyBoxWindowOpen(_itemList[itemIndex].prefabIndex);
            }
            if (name == _itemPos[i].useBtnName && name != "empty")
            {
                if (_itemList[itemIndex].itemType == 7)
                {
                    //enchant window open
                    MyCouponeInfoBarEnable(false);
                    SetUpgradeMenu();
                }
                else if (_itemList[itemIndex].itemType == 11)    //Ap Potion
                {
                    NoticeWindowOpen("NW_UseApPotion", Localization.MSG_USE_AP_POTION());
                }
                else if (_itemList[itemIndex].itemType == 13)    //Lucky Box
                {
                    //leftMenubar : luckybox select
                    SetLuckyBoxMenu(1);
                }
            }
        }
    }

    private void UseApPotion()
    {
        string errorMsg = string.Empty;
        int remainCount = 0;
        if (DBManager.instance.UseApPotion(_characterUID, out remainCount, out errorMsg))
        {
            SetOwnedApPotionPotionCount(remainCount);
            ActivePoint.SetFullPoint();

            GameObject notice = GameObject.Find("NoticeConsole");
            NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
            console.ShowMsg(Localization.MSG_USE_AP_POTION_SUCCESS());
            console.HideMsg(2.0f);
            SetList();
        }
        else
        {
            GameObject notice = GameObject.Find("NoticeConsole");
            NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
            console.ShowMsg(errorMsg);
            console.HideMsg(2.0f);
        }
    }
    private void SetList()
    {
        if (_listType == (int)eListType.SHOPITEM)
        {
            SetItemList(_categoryType, _subCategory);
        }
        else if (_listType == (int)eListType.INVENTORY)
        {
            SetInventoryList();
        }
        else if (_listType == (int)eListType.ENCHANT)
        {
            SetEnchantList();
        }
    }

    private void CheckIsOwnedSkill()
    {
        for (int i = 0; i < DBManager.instance.MyOwnedSkillList.Count; i++)
        {
            for (int j = 0; j < _itemList.Length; j++)
            {
                if (_itemList[j].UniqueID == DBManager.instance.GetOwnedSkillUID(i) && _itemList[j].itemType == 1)
                {
                    _itemList[j].IsOwned = true;
                }
            }
        }
    }

    private void SetItemList()
    {
        ItemList itemlist = GetComponent("ItemList") as ItemList;
        for (int i = 0; i < _itemPos.Length; i++)
        {
            _itemPos[i].itemBGObject = itemlist.AddItemBG(_itemPos[i].itemBGPrefab, _itemPos[i].itemBasePos, _itemPos[i].itemBGOffset, 1.0f);
        }
        SetItemList(_categoryType, _subCategory);
    }

    private void RestShopItemList()
    {
        InitMainCategoyBtn();
        for (int i = 0; i < _itemPos.Length; i++)
        {
            SetItemPriceInfo(i, string.Empty);
            SetItemStatusInfo(i, string.Empty);
            SetItemNameInfo(i, string.Empty);
            SetItemOptionInfo(i, string.Empty);
            SetItemOption2Info(i, string.Empty);
            SetItemLevelInfo(i, string.Empty, string.Empty);
            
            SetItemCountInfo(i, string.Empty);
        }
        ItemList itemlist = GetComponent("ItemList") as ItemList;
        itemlist.DestroyAll();
    }

    private void SetEnchantList()
    {
        _listType = (int)eListType.ENCHANT;
        RestShopItemList();
        ResetSubCategoyBtn();

        _enchantItemList.Clear();
        for (int i = 0; i < DBManager.instance.MyOwnedItemList.Count; i++)
        {
            OwnedItemInfo ownedInfo = (OwnedItemInfo)DBManager.instance.MyOwnedItemList[i];
            if (IsUpgradeEnable(ownedInfo.itemUID) && !ownedInfo.equiped)
            {
                _enchantItemList.Add(ownedInfo);
            }
        }

        if (_enchantItemList.Count <= 0)
        {
            GameObject notice = GameObject.Find("NoticeConsole");
            NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
            console.ShowMsg(Localization.MSG_HAVE_NO_UPGRADE_ITEM());
            console.HideMsg(2.0f);
        }

        _totalPageOfEnchant = _enchantItemList.Count / _itemCountPerPage;
        if (_enchantItemList.Count % _itemCountPerPage > 0)
        {
            _totalPageOfEnchant++;
        }
        if (_totalPageOfEnchant < 1)
        {
            _totalPageOfEnchant = 1;
        }

        ItemList itemlist = GetComponent("ItemList") as ItemList;
        for (int i = 0; i < _itemPos.Length; i++)
        {
            int itemListIndex = -1;
            int enchantItemListIndex = SearchItemIndexFromEnchantList(i);
            OwnedItemInfo ownedItemInfo = null;
            if (enchantItemListIndex != -1)
            {
                ownedItemInfo = ((OwnedItemInfo)_enchantItemList[enchantItemListIndex]);
                itemListIndex = SearchItemInfoIndexByUID(ownedItemInfo.itemUID);
            }

            if (itemListIndex != -1)//SET ICON
            {
                itemlist.AddBtn(_itemPos[i].enChantBtnPrefab, _itemPos[i].enChantBtnName, _itemPos[i].itemBasePos, _itemPos[i].enChantBtnOffset);

                string enchantString = string.Empty;
                if (ownedItemInfo.enchantLevel > 0)
                {
                    enchantString = " +" + ownedItemInfo.enchantLevel;
                }
                SetItemNameInfo(i, GetItemName(itemListIndex)+enchantString);
                SetItemLevelInfo(i, _itemList[itemListIndex].level.ToString(), _itemInfoScript.GetItemGradeName(itemListIndex));

                if (_itemList[itemListIndex].itemType == 0)   // Parts
                {
                    string atkData = string.Empty;
                    string defData = string.Empty;
                    float attack = GetItemInfo(ownedItemInfo.itemUID).attack;
                    float defense = GetItemInfo(ownedItemInfo.itemUID).defense;
                    if (attack > 0)
                    {
                        atkData = Localization.WRD_ATTACKPOWER() + " " + (GetItemInfo(ownedItemInfo.itemUID).attack + DBManager.instance.GetEnchantAttack(ownedItemInfo.enchantLevel)) + " ";
                    }
                    if (defense > 0)
                    {
                        defData = Localization.WRD_DEFENSE() + " " + (GetItemInfo(ownedItemInfo.itemUID).defense + DBManager.instance.GetEnchantDefense(ownedItemInfo.enchantLevel)) + " ";
                    }
                    SetItemOptionInfo(i, atkData + defData);
                }
                else
                {
                    SetItemOptionInfo(i, GetItemOption(itemListIndex));
                }
                SetItemOption2Info(i, _itemList[itemListIndex].option2);
                if (_itemList[itemListIndex].genderTexture.Length != 0)
                {
                    itemlist.AddBtn(_emptyItemBtnPrefab, _itemPos[i].iconBtnName, _itemPos[i].itemBasePos, _itemPos[i].iconBtnOffset, _itemList[itemListIndex].genderTexture[_gender - 1]);
                }
                else
                {
                    itemlist.AddBtn(_emptyItemBtnPrefab, _itemPos[i].iconBtnName, _itemPos[i].itemBasePos, _itemPos[i].iconBtnOffset, _itemList[itemListIndex].texture);
                }
            }
            else
            {
                itemlist.AddBtn(_emptyItemBtnPrefab, "empty", _itemPos[i].itemBasePos, _itemPos[i].iconBtnOffset);
            }
        }

        GameObject pageBG = GameObject.Find("page_bg");
        Transform trPage = pageBG.transform.FindChild("page_txt");
        trPage.guiText.text = _pageNumberOfEnchant + " / " + _totalPageOfEnchant;
    }

    private void LoadEnchantItemList()
    {
        _enchantItemList.Clear();
        for (int i = 0; i < DBManager.instance.MyOwnedItemList.Count; i++)
        {
            OwnedItemInfo ownedInfo = (OwnedItemInfo)DBManager.instance.MyOwnedItemList[i];
                        
            if (IsUpgradeEnable(ownedInfo.itemUID) && !ownedInfo.equiped)
            {
                _enchantItemList.Add(ownedInfo);
            }            
        }

        if (_enchantItemList.Count <= 0)
        {
            GameObject notice = GameObject.Find("NoticeConsole");
            NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
            console.ShowMsg(Localization.MSG_HAVE_NO_UPGRADE_ITEM());
            console.HideMsg(2.0f);
        }
    }

    private void SetInventoryList()
    {        
        _listType = (int)eListType.INVENTORY;
        RestShopItemList();
        ResetSubCategoyBtn();
        if (_enchantView)
        {
            LoadEnchantItemList();
        }

        ItemList itemlist = GetComponent("ItemList") as ItemList;
        for (int i = 0; i < _itemPos.Length; i++)
        {
            int itemListIndex = -1;
            int ownedItemListIndex = SearchItemIndexFromInvenList(i);
            OwnedItemInfo ownedItemInfo = null;
            if (ownedItemListIndex != -1)
            {
                ownedItemInfo = (OwnedItemInfo)DBManager.instance.MyOwnedItemList[ownedItemListIndex];
                itemListIndex = SearchItemInfoIndexByUID(ownedItemInfo.itemUID);
            }

            if (itemListIndex != -1)
            {
                if (_itemList[itemListIndex].itemType == 0)
                {
                    if (ownedItemInfo.equiped)
                    {
                        SetItemStatusInfo(i, Localization.WRD_EQUIPED());
                    }
                    else 
                    {
                        if (_enchantView)
                        {
                            if (IsUpgradeEnable(ownedItemInfo.itemUID))
                            {
                                itemlist.AddBtn(_itemPos[i].enChantBtnPrefab, _itemPos[i].enChantBtnName, _itemPos[i].itemBasePos, _itemPos[i].enChantBtnOffset);
                            }
                        }
                        else
                        {
                            itemlist.AddBtn(_itemPos[i].equipBtnPrefab, _itemPos[i].equipBtnName, _itemPos[i].itemBasePos, _itemPos[i].equipBtnOffset);

                            itemlist.AddBtn(_itemPos[i].removeItemBtnPrefab, _itemPos[i].removeItemBtnName, _itemPos[i].itemBasePos, _itemPos[i].removeItemBtnOffset);
                        }
                    }
                }
                else if (_itemList[itemListIndex].itemType == 3)
                {
                    if (_enchantView) { }
                    else
                    {
                        if (ownedItemInfo.equiped)
                        {
                            itemlist.AddBtn(_itemPos[i].unequipBtnPrefab, _itemPos[i].unequipBtnName, _itemPos[i].itemBasePos, _itemPos[i].unequipBtnOffset);
                            SetItemStatusInfo(i, Localization.WRD_EQUIPED());
                        }
                        else
                        {
                            itemlist.AddBtn(_itemPos[i].equipBtnPrefab, _itemPos[i].equipBtnName, _itemPos[i].itemBasePos, _itemPos[i].equipBtnOffset);
                            itemlist.AddBtn(_itemPos[i].removeItemBtnPrefab, _itemPos[i].removeItemBtnName, _itemPos[i].itemBasePos, _itemPos[i].removeItemBtnOffset);
                        }
                    }
                }
                else if (_itemList[itemListIndex].itemType == 1)
                {
                    if (_enchantView) { }
                    else
                    {
                        if (CheckEquipedSkill(_itemList[itemListIndex].prefabIndex))
                        {
                            SetItemStatusInfo(i, Localization.WRD_EQUIPED());
                        }
                        else
                        {
                            if (_itemList[itemListIndex].IsOwned)
                            {
                                itemlist.AddBtn(_itemPos[i].equipBtnPrefab, _itemPos[i].equipBtnName, _itemPos[i].itemBasePos, _itemPos[i].equipBtnOffset);
                                SetItemStatusInfo(i, Localization.WRD_OWNED());
                            }
                            else
                            {
                                AddBuyBtn(itemListIndex, i);
                                SetItemPriceInfo(i, GetItemPrice(_itemList[itemListIndex].UniqueID, true).ToString());
                            }
                        }
                    }
                }
                else if (_itemList[itemListIndex].itemType == 2)
                {
                    if (_enchantView) { }
                    else
                    {
                        if (CheckEquipedPotion(_itemList[itemListIndex].prefabIndex) || CheckSecondEquipedPotion(_itemList[itemListIndex].prefabIndex))
                        {
                            int count = DBManager.instance.GetOwnedItemCount(_itemList[itemListIndex].UniqueID);
                            SetItemStatusInfo(i, Localization.WRD_EQUIPED());
                            SetItemCountInfo(i, Localization.WRD_COUNT() + " (" + count.ToString() + ")");
                        }
                        else
                        {
                            itemlist.AddBtn(_itemPos[i].equipBtnPrefab, _itemPos[i].equipBtnName, _itemPos[i].itemBasePos, _itemPos[i].equipBtnOffset);
                            itemlist.AddBtn(_itemPos[i].removeItemBtnPrefab, _itemPos[i].removeItemBtnName, _itemPos[i].itemBasePos, _itemPos[i].removeItemBtnOffset);
                            int count = DBManager.instance.GetOwnedItemCount(_itemList[itemListIndex].UniqueID);
                            SetItemCountInfo(i, Localization.WRD_COUNT() + " (" + count.ToString() + ")");
                        }                        
                    }
                }
                else if (_itemList[itemListIndex].itemType == 7)
                {
                    if (_enchantView) { }
                    else
                    {
                        itemlist.AddBtn(_itemPos[i].removeItemBtnPrefab, _itemPos[i].removeItemBtnName, _itemPos[i].itemBasePos, _itemPos[i].removeItemBtnOffset);
                        itemlist.AddBtn(_itemPos[i].useBtnPrefab, _itemPos[i].useBtnName, _itemPos[i].itemBasePos, _itemPos[i].useBtnOffset);
                    }
                    int count = DBManager.instance.GetOwnedItemCount(_itemList[itemListIndex].UniqueID);
                    SetItemCountInfo(i, Localization.WRD_COUNT() + " (" + count.ToString() + ")");
                }
                else if (_itemList[itemListIndex].itemType == 11)    //Ap Potion
                {
                    if (_enchantView) { }
                    else
                    {
                        itemlist.AddBtn(_itemPos[i].removeItemBtnPrefab, _itemPos[i].removeItemBtnName, _itemPos[i].itemBasePos, _itemPos[i].removeItemBtnOffset);
                        itemlist.AddBtn(_itemPos[i].useBtnPrefab, _itemPos[i].useBtnName, _itemPos[i].itemBasePos, _itemPos[i].useBtnOffset);
                    }
                    int count = DBManager.instance.GetOwnedItemCount(_itemList[itemListIndex].UniqueID);
                    SetItemCountInfo(i, Localization.WRD_COUNT() + " (" + count.ToString() + ")");
                }
                else if (_itemList[itemListIndex].itemType == 13)    //Lucky Box
                {
                    if (_enchantView) { }
                    else
                    {
                        itemlist.AddBtn(_itemPos[i].removeItemBtnPrefab, _itemPos[i].removeItemBtnName, _itemPos[i].itemBasePos, _itemPos[i].removeItemBtnOffset);
                        itemlist.AddBtn(_itemPos[i].useBtnPrefab, _itemPos[i].useBtnName, _itemPos[i].itemBasePos, _itemPos[i].useBtnOffset);
                    }
                    int count = DBManager.instance.GetOwnedItemCount(_itemList[itemListIndex].UniqueID);
                    SetItemCountInfo(i, Localization.WRD_COUNT() + " (" + count.ToString() + ")");
                }
                string enchantString = string.Empty;
                if (ownedItemInfo.enchantLevel > 0)
                {
                    enchantString = " +" + ownedItemInfo.enchantLevel;
                }
                SetItemNameInfo(i, GetItemName(itemListIndex)+enchantString);
                SetItemLevelInfo(i, _itemList[itemListIndex].level.ToString(), _itemInfoScript.GetItemGradeName(itemListIndex));
                if (_itemList[itemListIndex].itemType == 0)   // Parts
                {
                    string atkData = string.Empty;
                    string defData = string.Empty;
                    float attack = GetItemInfo(ownedItemInfo.itemUID).attack;
                    float defense = GetItemInfo(ownedItemInfo.itemUID).defense;
                    if (attack > 0)
                    {
                        atkData = Localization.WRD_ATTACKPOWER() + " " + (GetItemInfo(ownedItemInfo.itemUID).attack + DBManager.instance.GetEnchantAttack(ownedItemInfo.enchantLevel)) + " ";
                    }
                    if (defense > 0)
                    {
                        defData = Localization.WRD_DEFENSE() + " " + (GetItemInfo(ownedItemInfo.itemUID).defense + DBManager.instance.GetEnchantDefense(ownedItemInfo.enchantLevel)) + " ";
                    }
                    SetItemOptionInfo(i, atkData + defData);
                }
                else
                {
                    SetItemOptionInfo(i, GetItemOption(itemListIndex));
                }
                SetItemOption2Info(i, _itemList[itemListIndex].option2);
                if (_itemList[itemListIndex].genderTexture.Length != 0)
                {
                    itemlist.AddBtn(_emptyItemBtnPrefab, _itemPos[i].iconBtnName, _itemPos[i].itemBasePos, _itemPos[i].iconBtnOffset, _itemList[itemListIndex].genderTexture[_gender - 1]);
                }
                else
                {
                    itemlist.AddBtn(_emptyItemBtnPrefab, _itemPos[i].iconBtnName, _itemPos[i].itemBasePos, _itemPos[i].iconBtnOffset, _itemList[itemListIndex].texture);
                }
            }
            else
            {
                itemlist.AddBtn(_emptyItemBtnPrefab, "empty", _itemPos[i].itemBasePos, _itemPos[i].iconBtnOffset);
            }
        }
        GameObject pageBG = GameObject.Find("page_bg");
        Transform trPage = pageBG.transform.FindChild("page_txt");
        trPage.guiText.text = _pageNumberOfInven + " / " + _totalPageOfInven;
    }

    private void SetItemList(int categoryType, int subCategory)
    {
        _listType = (int)eListType.SHOPITEM;
        RestShopItemList();

        ItemList itemlist = GetComponent("ItemList") as ItemList;
        SetMainCategoyBtn();
        SetSubCategoyBtn(categoryType);
        for (int i = 0; i < _itemPos.Length; i++)
        {
            int itemListIndex = SearchItemIndexFromItemList(categoryType, i, subCategory);
            if (itemListIndex != -1)
            {
                if (_itemList[itemListIndex].itemType == 0)
                {

                    if (CheckEquiped_ShopItem(_itemList[itemListIndex].prefabIndex, _itemList[itemListIndex].partsType))
                    {
                        SetItemStatusInfo(i, Localization.WRD_EQUIPED());
                    }
                    else
                    {                        
                        if (IsOwnedItem(_itemList[itemListIndex]))
                        {
                            SetItemStatusInfo(i, Localization.WRD_OWNED());
                        }
                        else
                        {
                            AddBuyBtn(itemListIndex, i);
                            SetItemPriceInfo(i, GetItemPrice(_itemList[itemListIndex].UniqueID).ToString());
                        }
                    }
                }
                else if (_itemList[itemListIndex].itemType == 3)
                {
                    if (CheckEquipedCostume(_itemList[itemListIndex].UniqueID, _itemList[itemListIndex].partsType))
                    {
                        itemlist.AddBtn(_itemPos[i].unequipBtnPrefab, _itemPos[i].unequipBtnName, _itemPos[i].itemBasePos, _itemPos[i].unequipBtnOffset);
                        SetItemStatusInfo(i, Localization.WRD_EQUIPED());
                    }
                    else
                    {
                        if (IsOwnedItem(_itemList[itemListIndex]))
                        {
                            SetItemStatusInfo(i, Localization.WRD_OWNED());
                        }
                        else
                        {
                            AddBuyBtn(itemListIndex, i);
                            SetItemPriceInfo(i, GetItemPrice(_itemList[itemListIndex].UniqueID).ToString());
                        }
                    }
                }
                else if (_itemList[itemListIndex].itemType == 1)
                {
                    if (CheckEquipedSkill(_itemList[itemListIndex].prefabIndex))
                    {
                        SetItemStatusInfo(i, Localization.WRD_EQUIPED());
                    }
                    else
                    {
                        if (_itemList[itemListIndex].IsOwned)
                        {
                            itemlist.AddBtn(_itemPos[i].equipBtnPrefab, _itemPos[i].equipBtnName, _itemPos[i].itemBasePos, _itemPos[i].equipBtnOffset);
                            SetItemStatusInfo(i, Localization.WRD_OWNED());
                        }
                        else
                        {
                            AddBuyBtn(itemListIndex, i);
                            SetItemPriceInfo(i, GetItemPrice(_itemList[itemListIndex].UniqueID, true).ToString());
                        }
                    }
                }
                else if (_itemList[itemListIndex].itemType == 2)
                {
                    if (CheckEquipedPotion(_itemList[itemListIndex].prefabIndex) || CheckSecondEquipedPotion(_itemList[itemListIndex].prefabIndex))
                    {
                        int count = DBManager.instance.GetOwnedItemCount(_itemList[itemListIndex].UniqueID);
                        SetItemStatusInfo(i, Localization.WRD_EQUIPED() + " (" + count.ToString() + ")");
                        AddBuyBtn(itemListIndex, i);
                        SetItemPriceInfo(i, GetItemPrice(_itemList[itemListIndex].UniqueID).ToString());
                    }
                    else if (IsOwnedItem(_itemList[itemListIndex]))
                    {
                        int count = DBManager.instance.GetOwnedItemCount(_itemList[itemListIndex].UniqueID);
                        AddBuyBtn(itemListIndex, i);
                        SetItemPriceInfo(i, GetItemPrice(_itemList[itemListIndex].UniqueID).ToString());
                        SetItemStatusInfo(i, Localization.WRD_OWNED() + " (" + count.ToString() + ")");
                    }
                    else
                    {
                        AddBuyBtn(itemListIndex, i);
                        SetItemPriceInfo(i, GetItemPrice(_itemList[itemListIndex].UniqueID).ToString());
                    }
                }
                else if (_itemList[itemListIndex].itemType == 4)   
                {
                    AddBuyBtn(itemListIndex, i);
                    SetItemPriceInfo(i, GetItemPrice(_itemList[itemListIndex].UniqueID).ToString());
                }
                else if (_itemList[itemListIndex].itemType == 5)   
                {
                    AddBuyBtn(itemListIndex, i);
                    SetItemPriceInfo(i, GetItemPrice(_itemList[itemListIndex].UniqueID).ToString());
                }
                else if (_itemList[itemListIndex].itemType == 6)    //Inven expansion
                {
                    AddBuyBtn(itemListIndex, i);
                    SetItemPriceInfo(i, GetItemPrice(_itemList[itemListIndex].UniqueID).ToString());                                        
                }
                else if (_itemList[itemListIndex].itemType == 8)    //Upgrade stone
                {
                    AddBuyBtn(itemListIndex, i);
                    SetItemPriceInfo(i, GetItemPrice(_itemList[itemListIndex].UniqueID).ToString());
                }
                else if (_itemList[itemListIndex].itemType == 12)    //Ap potion
                {
                    AddBuyBtn(itemListIndex, i);
                    SetItemPriceInfo(i, GetItemPrice(_itemList[itemListIndex].UniqueID).ToString());
                }
                else if (_itemList[itemListIndex].itemType == 14)    //Lucky coupon
                {
                    AddBuyBtn(itemListIndex, i);
                    SetItemPriceInfo(i, GetItemPrice(_itemList[itemListIndex].UniqueID).ToString());
                }
                else if (_itemList[itemListIndex].itemType == 9)    // Lucky box
                {
                    itemlist.AddBtn(_itemPos[i].luckyBoxViewBtnPrefab, _itemPos[i].luckyBoxVewBtnName, _itemPos[i].itemBasePos, _itemPos[i].luckyBoxVewBtnOffset);
                }
                else if (_itemList[itemListIndex].itemType == 10)   // gold
                {
                    AddBuyBtn(itemListIndex, i);
                    SetItemPriceInfo(i, GetItemPrice(_itemList[itemListIndex].UniqueID).ToString());
                }

                if (_itemList[itemListIndex].itemType == 2 && Version.LANGUAGE_ID == (int)Version.eLanguage.JAPAN)
                {
                    SetItemNameInfo(i, GetItemName(itemListIndex) + "x5");
                }
                else
                {
                    SetItemNameInfo(i, GetItemName(itemListIndex));
                }
                SetItemLevelInfo(i, _itemList[itemListIndex].level.ToString(), _itemInfoScript.GetItemGradeName(itemListIndex));

                if (_itemList[itemListIndex].itemType == 0)   // Parts
                {
                    string atkData = string.Empty;
                    string defData = string.Empty;
                    float attack = _itemList[itemListIndex].attack;
                    float defense = _itemList[itemListIndex].defense;
                    if (attack > 0)
                    {
                        atkData = Localization.WRD_ATTACKPOWER() + " : " + _itemList[itemListIndex].attack + " ";
                    }
                    if (defense > 0)
                    {
                        defData = Localization.WRD_DEFENSE() + " : " + _itemList[itemListIndex].defense + " ";
                    }
                    SetItemOptionInfo(i, atkData + defData);
                }
                else
                {
                    SetItemOptionInfo(i, GetItemOption(itemListIndex));
                }
                
                SetItemOption2Info(i, _itemList[itemListIndex].option2);
                if (_itemList[itemListIndex].genderTexture.Length != 0)
                {
                    itemlist.AddBtn(_emptyItemBtnPrefab, _itemPos[i].iconBtnName, _itemPos[i].itemBasePos, _itemPos[i].iconBtnOffset, _itemList[itemListIndex].genderTexture[_gender - 1]);
                }
                else
                {
                    itemlist.AddBtn(_emptyItemBtnPrefab, _itemPos[i].iconBtnName, _itemPos[i].itemBasePos, _itemPos[i].iconBtnOffset, _itemList[itemListIndex].texture);
                }

            }
            else
            {
                itemlist.AddBtn(_emptyItemBtnPrefab, "empty", _itemPos[i].itemBasePos, _itemPos[i].iconBtnOffset);
            }

        }
        int itemCount = GetItemCount(categoryType, subCategory);
        _totalPage = itemCount / _itemCountPerPage;
        if (itemCount % _itemCountPerPage > 0)
        {
            _totalPage++;
        }
        GameObject pageBG = GameObject.Find("page_bg");
        Transform trPage = pageBG.transform.FindChild("page_txt");
        trPage.guiText.text = _pageNumber + " / " + _totalPage;
    }

    private void OptionWindowGUI(string name)
    {
        if (IsButtonName(name, "btn_confirm_option"))
        {
            OptionWindowClose();
        }
        else if (IsButtonName(name, "btn_check_eff_sound"))
        {
            SoundCheck soundcheck = GetComponent("SoundCheck") as SoundCheck;
            soundcheck.SetEffSoundOption();

            GameObject optionWindow = GameObject.Find("OptionWindow");
            OptionWindow window = optionWindow.GetComponent("OptionWindow") as OptionWindow;
            window.SetEffSoundOptionBtn();
        }
        else if (IsButtonName(name, "btn_check_bgm"))
        {
            SoundCheck soundcheck = GetComponent("SoundCheck") as SoundCheck;
            soundcheck.SetSoundOption();

            GameObject optionWindow = GameObject.Find("OptionWindow");
            OptionWindow window = optionWindow.GetComponent("OptionWindow") as OptionWindow;
            window.SetSoundOptionBtn();
        }
        else if (IsButtonName(name, "btn_check_chat"))
        {
            ChatMiniWindow window = GameObject.Find("ChattingBar").GetComponent("ChatMiniWindow") as ChatMiniWindow;
            window.SetEnableOption();

            GameObject optionWindow = GameObject.Find("OptionWindow");
            OptionWindow optionWin = optionWindow.GetComponent("OptionWindow") as OptionWindow;
            optionWin.SetChatOptionBtn();
        }
    }

    private void LuckyBoxWindowGUI(string name)
    {
        if (IsButtonName(name, "btn_get_luckybox_item"))
        {
            int mode = 2;

            int itemUID = -1;
            int itemCount = 0;
            int currentGold = 0;
            int currentRuby = 0;
            string errorMsg = string.Empty;

            int lucycCnt = GetOwnedLuckyCouponCount();
            if (lucycCnt <= 0)         //무료 행운의 쿠폰도 없는 경우.
            {
                GameObject notice = GameObject.Find("NoticeConsole");
                NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
                console.ShowMsg(Localization.MSG_NOT_ENOUGH_LUCKYCOUPON());
                console.HideMsg(2.0f);
                LuckyBoxWindowClose();
                SetLuckyBoxMenu(2);
                return;
            }

            if (DBManager.instance.openLuckyBox(_characterUID, LuckyBoxWindow._boxID, mode, out itemUID, out itemCount, out currentGold, out currentRuby, out errorMsg))
            {
                LuckyBoxWindowClose();
                LuckBoxResultWindowOpen(itemUID, itemCount);
                SetPotionOfLuckyBox(itemUID, itemCount);
                SetCurrentGoldInfo(currentGold);
                SetCurrentRubyInfo(currentRuby);


                int remain_count = GetOwnedLuckyCouponCount() - 1;
                if (remain_count < 0)
                {
                    remain_count = 0;
                }
                SetOwnedLuckyCouponCount(remain_count);
                MyCouponeInfoBarEnable(true);

                if (_itemInfoScript.IsRare(itemUID))
                {
                    SendChat(Localization.WRD_CHAT_NOTICE() + " " + CharacterScene.currentCharacterName + " " + Localization.MSG_GET_RARE_LUCKYBOX());
                }
            }
            else
            {
                GameObject notice = GameObject.Find("NoticeConsole");
                NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
                console.ShowMsg(errorMsg);
                console.HideMsg(2.0f);
            }
        }
        else if (IsButtonName(name, "btn_get_luckybox_item_gold"))
        {
            int mode = 1;

            int itemUID = -1;
            int itemCount = 0;
            int currentGold = 0;
            int currentRuby = 0;
            string errorMsg = string.Empty;

            int idx = DBManager.instance.GetSelectedCharacterIndex();
            int gold = DBManager.instance.GetCurrentGold(idx);
            if (gold < LuckyBoxWindow._price)
            {
                //시스템 메세지 띄우기
                GameObject notice = GameObject.Find("NoticeConsole");
                NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
                console.ShowMsg(Localization.MSG_NOT_ENOUGH_GOLD());
                console.HideMsg(2.0f);
                LuckyBoxWindowClose();
                OpenGoldBuyCategory();
                return;
            }

            if (DBManager.instance.openLuckyBox(_characterUID, LuckyBoxWindow._boxID, mode, out itemUID, out itemCount, out currentGold, out currentRuby, out errorMsg))
            {
                LuckyBoxWindowClose();
                LuckBoxResultWindowOpen(itemUID, itemCount);
                SetPotionOfLuckyBox(itemUID, itemCount);
                SetCurrentGoldInfo(currentGold);
                SetCurrentRubyInfo(currentRuby);

                //행운의 상자 쿠폰 차감
                int remain_count = GetOwnedLuckyCouponCount() - 1;
                if (remain_count < 0)
                {
                    remain_count = 0;
                }
                SetOwnedLuckyCouponCount(remain_count);
                MyCouponeInfoBarEnable(true);

                if (_itemInfoScript.IsRare(itemUID))
                {
                    SendChat(Localization.WRD_CHAT_NOTICE() + " " + CharacterScene.currentCharacterName + " " + Localization.MSG_GET_RARE_LUCKYBOX());
                }
            }
            else
            {
                GameObject notice = GameObject.Find("NoticeConsole");
                NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
                console.ShowMsg(errorMsg);
                console.HideMsg(2.0f);
            }
        }
        else if (IsButtonName(name, "btn_close_luckybox_window"))
        {
            LuckyBoxWindowClose();
        }
        else if (IsButtonName(name, "btn_page_next_luckybox_win"))
        {
            LuckyBoxWindow window = GameObject.Find("LuckyBoxWindow").GetComponent("LuckyBoxWindow") as LuckyBoxWindow;
            window.SetPageNext();
        }
        else if (IsButtonName(name, "btn_page_prev_luckybox_win"))
        {
            LuckyBoxWindow window = GameObject.Find("LuckyBoxWindow").GetComponent("LuckyBoxWindow") as LuckyBoxWindow;
            window.SetPagePrev();
        }
    }

    private void SendChat(string data)
    {
        Packet.CS_Request_Send_Chat msg = new Packet.CS_Request_Send_Chat();
        msg.chatData = data;
        Singleton<ChattingNetworkClient>.GetInstance().SendPacket(msg);
    }

    private void OpenAPBuyCategory()
    {
        MyCouponeInfoBarEnable(false);
        GameObject.Find("title_inventory").guiTexture.enabled = false;
        GameObject.Find("title_upgrade").guiTexture.enabled = false;
        _pageNumber = 1;
        _categoryType = 3;
        _subCategory = 3;
        SetItemList(_categoryType, _subCategory);
    }

    private void OpenGoldBuyCategory()
    {
        MyCouponeInfoBarEnable(false);
        GameObject.Find("title_inventory").guiTexture.enabled = false;
        GameObject.Find("title_upgrade").guiTexture.enabled = false;
        _pageNumber = 1;
        _categoryType = 6;
        _subCategory = 4;
        SetItemList(_categoryType, _subCategory);
    }

    private void SetUpgradeMenu()
    {
        DBManager.instance.LoadOwnedItemList(_characterUID);
        _pageNumberOfEnchant = 1;
        _enchantView = true;
        SetEnchantList();

        MyCouponeInfoBarEnable(false);
        GameObject.Find("title_inventory").guiTexture.enabled = false;
        GameObject.Find("title_upgrade").guiTexture.enabled = true;
    }

    private void SetLuckyBoxMenu(int subCategory = 1)
    {
        GameObject.Find("title_inventory").guiTexture.enabled = false;
        GameObject.Find("title_upgrade").guiTexture.enabled = false;
        _pageNumber = 1;
        _categoryType = 7;
        _subCategory = subCategory;
        SetItemList(_categoryType, _subCategory);
        MyCouponeInfoBarEnable(true);
    }

    private void AddBuyBtn(int itemIndex, int itemPosIndex)
    {
        ItemList itemlist = GetComponent("ItemList") as ItemList;
        int i = itemPosIndex;
        if (_itemList[itemIndex].currencyType == 0)  //Gold
        {
            itemlist.AddBtn(_itemPos[i].buyBtnPrefab[0], _itemPos[i].buyBtnName, _itemPos[i].itemBasePos, _itemPos[i].buyBtnOffset);
        }
        else if (_itemList[itemIndex].currencyType == 1)    //Ruby
        {
            itemlist.AddBtn(_itemPos[i].buyBtnPrefab[1], _itemPos[i].buyBtnName, _itemPos[i].itemBasePos, _itemPos[i].buyBtnOffset);
        }
    }

    private void SetItemPriceInfo(int index, string price)
    {
        Transform tr = _itemPos[index].itemBGObject.transform.FindChild("GT_ItemPrice");
        tr.guiText.text = price;
    }

    private void SetItemStatusInfo(int index, string status)
    {
        Transform tr = _itemPos[index].itemBGObject.transform.FindChild("GT_ItemStatus");
        tr.guiText.text = status;
    }

    private void SetItemCountInfo(int index, string count)
    {
        Transform tr = _itemPos[index].itemBGObject.transform.FindChild("GT_ItemCount");
        tr.guiText.text = count;
    }
    
    private void SetItemNameInfo(int index, string name)
    {
        Transform tr = _itemPos[index].itemBGObject.transform.FindChild("GT_ItemName");
        tr.guiText.text = name;
    }

    private void SetItemLevelInfo(int index, string level, string grade)
    {
        Transform tr = _itemPos[index].itemBGObject.transform.FindChild("GT_ItemLevel");
        if (level == string.Empty)
        {
            tr.guiText.text = string.Empty;
        }
        else
        {
            tr.guiText.text = Localization.WRD_LEVEL() + " : " + level + " " + grade;
        }
    }

    private void SetItemOptionInfo(int index, string option)
    {
        Transform tr = _itemPos[index].itemBGObject.transform.FindChild("GT_ItemOption");
        tr.guiText.text = option;
    }

    private void SetItemOption2Info(int index, string option2)
    {
        Transform tr = _itemPos[index].itemBGObject.transform.FindChild("GT_ItemOption2");
        tr.guiText.text = option2;
    }

    private int SearchItemIndexFromInvenList(int index)
    {
        int offset = (_pageNumberOfInven - 1) * _itemCountPerPage;
        index += offset;
        if (index >= DBManager.instance.MyOwnedItemList.Count)
        {
            return -1;
        }
        return index;
    }

    private int SearchItemIndexFromEnchantList(int index)
    {
        int offset = (_pageNumberOfEnchant - 1) * _itemCountPerPage;
        index += offset;
        if (index >= _enchantItemList.Count)
        {
            return -1;
        }
        return index;
    }

    private int SearchOwnedUIDFromInvenList(int index)
    {
        int offset = (_pageNumberOfInven - 1) * _itemCountPerPage;
        index += offset;
        if (index >= DBManager.instance.MyOwnedItemList.Count)
        {
            return -1;
        }
        OwnedItemInfo ownedItemInfo = (OwnedItemInfo)DBManager.instance.MyOwnedItemList[index];
        return ownedItemInfo.uID;
    }

    private int SearchItemUIDFromInvenList(int index)
    {
        int offset = (_pageNumberOfInven - 1) * _itemCountPerPage;
        index += offset;
        if (index >= DBManager.instance.MyOwnedItemList.Count)
        {
            return -1;
        }
        OwnedItemInfo ownedItemInfo = (OwnedItemInfo)DBManager.instance.MyOwnedItemList[index];
        return ownedItemInfo.itemUID;
    }

    //Search item info to render from item list or inven list
    private int SearchItemIndex(int index)
    {
        if (_listType == (int)eListType.SHOPITEM)
        {
            return SearchItemIndexFromItemList(_categoryType, index, _subCategory);
        }
        else if (_listType == (int)eListType.INVENTORY)
        {
            int ownedItemIndex = SearchItemIndexFromInvenList(index);
            if (ownedItemIndex != -1)
            {
                OwnedItemInfo ownedItemInfo = (OwnedItemInfo)DBManager.instance.MyOwnedItemList[ownedItemIndex];
                return SearchItemInfoIndexByUID(ownedItemInfo.itemUID);
            }
        }
        return -1;
    }

    private int SearchItemInfoIndexByUID(int itemUID)
    {
        for (int i = 0; i < _itemList.Length; i++)
        {
            if (_itemList[i].UniqueID == itemUID)
            {
                return i;
            }
        }
        return -1;
    }

    //Search Item info index from item list with categoryType 1:weapon, 0:armor...
    private int SearchItemIndexFromItemList(int categoryType, int index, int subCategory)
    {
        if (subCategory == 0)
        {
            int offset = (_pageNumber - 1) * _itemCountPerPage;
            index += offset;
            int findCount = 0;
            for (int i = 0; i < _itemList.Length; i++)
            {
                int searchClass = -1;
                int searchGender = 0;
                if (_itemList[i].classID == searchClass || _itemList[i].classID == _currentClassID)
                {
                    if (_itemList[i].categoryType == categoryType)
                    {
                        if (_itemList[i].gender == searchGender || _itemList[i].gender == _gender)
                        {
                            if (index == findCount)
                            {
                                return i;
                            }
                            findCount++;
                        }
                    }
                }
            }
        }
        else
        {
            int offset = (_pageNumber - 1) * _itemCountPerPage;
            index += offset;
            int findCount = 0;
            for (int i = 0; i < _itemList.Length; i++)
            {
                int searchClass = -1;
                int searchGender = 0;
                if (_itemList[i].classID == searchClass || _itemList[i].classID == _currentClassID)
                {
                    if (_itemList[i].categoryType == categoryType)
                    {
                        if (_itemList[i].gender == searchGender || _itemList[i].gender == _gender)
                        {
                            if (_itemList[i].subCategory == subCategory)
                            {
                                if (index == findCount)
                                {
                                    return i;
                                }
                                findCount++;
                            }
                        }
                    }
                }
            }
        }
        return -1;
    }

    private int GetInvenItemCount()
    {
        return DBManager.instance.MyOwnedItemList.Count;
    }

    private int GetItemCount(int categoryType, int subCategory)
    {
        if (subCategory == 0)
        {
            int count = 0;
            for (int i = 0; i < _itemList.Length; i++)
            {
                int searchClass = -1;
                int searchGender = 0;
                if (_itemList[i].classID == searchClass || _itemList[i].classID == _currentClassID)
                {
                    if (_itemList[i].categoryType == categoryType)
                    {
                        if (_itemList[i].gender == searchGender || _itemList[i].gender == _gender)
                        {
                            count++;
                        }
                    }
                }
            }
            return count;
        }

        int subCategoryCount = 0;
        for (int i = 0; i < _itemList.Length; i++)
        {
            int searchClass = -1;
            int searchGender = 0;
            if (_itemList[i].classID == searchClass || _itemList[i].classID == _currentClassID)
            {
                if (_itemList[i].categoryType == categoryType)
                {
                    if (_itemList[i].gender == searchGender || _itemList[i].gender == _gender)
                    {
                        if (_itemList[i].subCategory == subCategory)
                        {
                            subCategoryCount++;
                        }
                    }
                }
            }
        }
        return subCategoryCount;
    }

    private string GetItemName(int item_index)
    {
        return _itemInfoScript.GetItemName(item_index);
    }

    private string GetItemOption(int item_index)
    {
        return _itemInfoScript.GetItemOption(item_index);
    }

    private bool IsOwnedItem(ITEM iteminfo)
    {
        for (int i = 0; i < DBManager.instance.MyOwnedItemList.Count; i++)
        {
            OwnedItemInfo ownedItemInfo = (OwnedItemInfo)DBManager.instance.MyOwnedItemList[i];
            if (ownedItemInfo.itemUID == iteminfo.UniqueID)
            {
                if (iteminfo.itemType == 0 || iteminfo.itemType == 3 || iteminfo.itemType == 2)
                {
                    return true;
                }
            }
        }
        return false;
    }
    private void SetCurrentGoldInfo(int current_gold)
    {
        if (current_gold < 0)
        {
            current_gold = 0;
        }

        TopInfoBar infoBar = GetComponent("TopInfoBar") as TopInfoBar;
        infoBar.SetGoldInfo(current_gold);
        int index = DBManager.instance.GetSelectedCharacterIndex();
        ((CharacterInfo)DBManager.instance.MyCharacterList[index]).gold = current_gold;
    }

    public void SetCurrentRubyInfo(int current_ruby)
    {
        if (current_ruby < 0)
        {
            current_ruby = 0;
        }
        TopInfoBar infoBar = GetComponent("TopInfoBar") as TopInfoBar;
        infoBar.SetCashInfo(current_ruby);
        int index = DBManager.instance.GetSelectedCharacterIndex();
        ((CharacterInfo)DBManager.instance.MyCharacterList[index]).cash = current_ruby;
    }

    private void SetMainCategoyBtn()
    {
        for (int i = 0; i < mainCategoryOfShopItem.Length; i++)
        {
            mainCategoryOfShopItem[i].guiTexture.enabled = true;
            MyGUIBtn btn = mainCategoryOfShopItem[i].transform.GetComponent("MyGUIBtn") as MyGUIBtn;
            btn.SetBtnEnable(true);
        }
    }

    private void InitMainCategoyBtn()
    {
        for (int i = 0; i < mainCategoryOfShopItem.Length; i++)
        {
            mainCategoryOfShopItem[i].guiTexture.enabled = false;
            MyGUIBtn btn = mainCategoryOfShopItem[i].transform.GetComponent("MyGUIBtn") as MyGUIBtn;
            btn.SetBtnEnable(false);
        }
    }

    private void SetSubCategoyBtn(int categoryType)
    {
        ResetSubCategoyBtn();
        if (categoryType == 1)          //weapon
        {
            for (int i = 0; i < subCategoryOfWeapon.Length; i++)
            {
                subCategoryOfWeapon[i].guiTexture.enabled = true;
                MyGUIBtn btn = subCategoryOfWeapon[i].transform.GetComponent("MyGUIBtn") as MyGUIBtn;
                btn.SetBtnEnable(true);
            }
        }
        else if (categoryType == 0)     //armor
        {
            for (int i = 0; i < subCategoryOfArmor.Length; i++)
            {
                subCategoryOfArmor[i].guiTexture.enabled = true;
                MyGUIBtn btn = subCategoryOfArmor[i].transform.GetComponent("MyGUIBtn") as MyGUIBtn;
                btn.SetBtnEnable(true);
            }
        }
        else if (categoryType == 2)     //skill
        {
            for (int i = 0; i < subCategoryOfSkill.Length; i++)
            {
                subCategoryOfSkill[i].guiTexture.enabled = true;
                MyGUIBtn btn = subCategoryOfSkill[i].transform.GetComponent("MyGUIBtn") as MyGUIBtn;
                btn.SetBtnEnable(true);
            }
        }
        else if (categoryType == 3)     //potion
        {
            for (int i = 0; i < subCategoryOfPotion.Length; i++)
            {
                subCategoryOfPotion[i].guiTexture.enabled = true;
                MyGUIBtn btn = subCategoryOfPotion[i].transform.GetComponent("MyGUIBtn") as MyGUIBtn;
                btn.SetBtnEnable(true);
            }
        }
        else if (categoryType == 5)     //costume
        {
            for (int i = 0; i < subCategoryOfCostume.Length; i++)
            {
                subCategoryOfCostume[i].guiTexture.enabled = true;
                MyGUIBtn btn = subCategoryOfCostume[i].transform.GetComponent("MyGUIBtn") as MyGUIBtn;
                btn.SetBtnEnable(true);
            }
        }
        else if (categoryType == 6)     //etc
        {
            for (int i = 0; i < subCategoryOfEtc.Length; i++)
            {
                subCategoryOfEtc[i].guiTexture.enabled = true;
                MyGUIBtn btn = subCategoryOfEtc[i].transform.GetComponent("MyGUIBtn") as MyGUIBtn;
                btn.SetBtnEnable(true);
            }
        }
        else if (categoryType == 7)     //lucky box
        {
            for (int i = 0; i < subCategoryOfLuckyBox.Length; i++)
            {
                subCategoryOfLuckyBox[i].guiTexture.enabled = true;
                MyGUIBtn btn = subCategoryOfLuckyBox[i].transform.GetComponent("MyGUIBtn") as MyGUIBtn;
                btn.SetBtnEnable(true);
            }

            MyCouponeInfoBarEnable(true);
        }
    }

    private void ResetSubCategoyBtn()
    {
        MyCouponeInfoBarEnable(false);
        for (int i = 0; i < subCategoryOfWeapon.Length; i++)
        {
            subCategoryOfWeapon[i].guiTexture.enabled = false;
            MyGUIBtn btn = subCategoryOfWeapon[i].transform.GetComponent("MyGUIBtn") as MyGUIBtn;
            btn.SetBtnEnable(false);
        }
        for (int i = 0; i < subCategoryOfArmor.Length; i++)
        {
            subCategoryOfArmor[i].guiTexture.enabled = false;
            MyGUIBtn btn = subCategoryOfArmor[i].transform.GetComponent("MyGUIBtn") as MyGUIBtn;
            btn.SetBtnEnable(false);
        }
        for (int i = 0; i < subCategoryOfSkill.Length; i++)
        {
            subCategoryOfSkill[i].guiTexture.enabled = false;
            MyGUIBtn btn = subCategoryOfSkill[i].transform.GetComponent("MyGUIBtn") as MyGUIBtn;
            btn.SetBtnEnable(false);
        }
        for (int i = 0; i < subCategoryOfPotion.Length; i++)
        {
            subCategoryOfPotion[i].guiTexture.enabled = false;
            MyGUIBtn btn = subCategoryOfPotion[i].transform.GetComponent("MyGUIBtn") as MyGUIBtn;
            btn.SetBtnEnable(false);
        }
        for (int i = 0; i < subCategoryOfCostume.Length; i++)
        {
            subCategoryOfCostume[i].guiTexture.enabled = false;
            MyGUIBtn btn = subCategoryOfCostume[i].transform.GetComponent("MyGUIBtn") as MyGUIBtn;
            btn.SetBtnEnable(false);
        }
        for (int i = 0; i < subCategoryOfEtc.Length; i++)
        {
            subCategoryOfEtc[i].guiTexture.enabled = false;
            MyGUIBtn btn = subCategoryOfEtc[i].transform.GetComponent("MyGUIBtn") as MyGUIBtn;
            btn.SetBtnEnable(false);
        }
        for (int i = 0; i < subCategoryOfLuckyBox.Length; i++)
        {
            subCategoryOfLuckyBox[i].guiTexture.enabled = false;
            MyGUIBtn btn = subCategoryOfLuckyBox[i].transform.GetComponent("MyGUIBtn") as MyGUIBtn;
            btn.SetBtnEnable(false);
        }
    }

    private int GetOwnedUpgradeStone()
    {
        for (int i = 0; i < DBManager.instance.MyOwnedItemList.Count; i++)
        {
            if (((OwnedItemInfo)DBManager.instance.MyOwnedItemList[i]).itemUID == 1300)
            {
                return ((OwnedItemInfo)DBManager.instance.MyOwnedItemList[i]).remainCount;
            }
        }
        return 0;
    }

    private int GetOwnedLuckyCouponCount()
    {
        for (int i = 0; i < DBManager.instance.MyOwnedItemList.Count; i++)
        {
            if (((OwnedItemInfo)DBManager.instance.MyOwnedItemList[i]).itemUID == 1260)
            {
                return ((OwnedItemInfo)DBManager.instance.MyOwnedItemList[i]).remainCount;
            }
        }
        return 0;
    }

    private void SetOwnedLuckyCouponCount(int remain_count)
    {
        for (int i = 0; i < DBManager.instance.MyOwnedItemList.Count; i++)
        {
            if (((OwnedItemInfo)DBManager.instance.MyOwnedItemList[i]).itemUID == 1260)
            {
                ((OwnedItemInfo)DBManager.instance.MyOwnedItemList[i]).remainCount = remain_count;
                break;
            }
        }
    }


    private void SetOwnedApPotionPotionCount(int remain_count)
    {
        for (int i = 0; i < DBManager.instance.MyOwnedItemList.Count; i++)
        {
            if (((OwnedItemInfo)DBManager.instance.MyOwnedItemList[i]).itemUID == 1250)
            {
                ((OwnedItemInfo)DBManager.instance.MyOwnedItemList[i]).remainCount = remain_count;
                break;
            }
        }
    }

    private int GetItemPrice(int uID, bool skill = false)
    {
        ShopItemList ctrl_list = GameObject.Find("ShopItemList").transform.GetComponent("ShopItemList") as ShopItemList;
        return ctrl_list.GetItemPrice(uID, skill);
    }

    private int GetItemCurrencyType(int uID)
    {
        ShopItemList ctrl_list = GameObject.Find("ShopItemList").transform.GetComponent("ShopItemList") as ShopItemList;
        return ctrl_list.GetItemCurrencyType(uID);
    }

    public void OnGoogleBillingSuccess(int currentCash)
    {
        GameObject notice = GameObject.Find("NoticeConsole");
        NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
        console.ShowMsg(Localization.MSG_BILLING_SUCCESS());
        console.HideMsg(2.0f);

        ShopScene ctrl = GameObject.Find("ShopScene").transform.GetComponent("ShopScene") as ShopScene;

        ctrl.SetCurrentRubyInfo(currentCash);
        ctrl.BuyRubyListWindowClose();
    }

    public void GoogleBilling_v2(string transactionID, string payload)
    {
        if (DBManager.instance.GoogleBilling(transactionID, TstoreTransaction.itemID, payload, out TstoreTransaction.currentCash, out TstoreTransaction.error))
        {
            GameObject notice = GameObject.Find("NoticeConsole");
            NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
            console.ShowMsg(Localization.MSG_BILLING_SUCCESS());
            console.HideMsg(2.0f);

            ShopScene ctrl = GameObject.Find("ShopScene").transform.GetComponent("ShopScene") as ShopScene;

            ctrl.SetCurrentRubyInfo(TstoreTransaction.currentCash);
            ctrl.BuyRubyListWindowClose();
        }
        else
        {
            GameObject notice = GameObject.Find("NoticeConsole");
            NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
            console.ShowMsg(TstoreTransaction.error);
            console.HideMsg(2.0f);
        }
    }

    public void GoogleBilling(string payload)
    {
        if (DBManager.instance.GoogleBilling(TstoreTransaction.transactionID, TstoreTransaction.itemID, payload, out TstoreTransaction.currentCash, out TstoreTransaction.error))
        {
            GameObject notice = GameObject.Find("NoticeConsole");
            NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
            console.ShowMsg(Localization.MSG_BILLING_SUCCESS());
            console.HideMsg(2.0f);

            ShopScene ctrl = GameObject.Find("ShopScene").transform.GetComponent("ShopScene") as ShopScene;

            ctrl.SetCurrentRubyInfo(TstoreTransaction.currentCash);
            ctrl.BuyRubyListWindowClose();
        }
        else
        {
            GameObject notice = GameObject.Find("NoticeConsole");
            NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
            console.ShowMsg(TstoreTransaction.error);
            console.HideMsg(2.0f);
        }
    }   

    public void TstoreBilling()
    {
        if (DBManager.instance.TstoreBilling(TstoreTransaction.transactionID, TstoreTransaction.itemID, out TstoreTransaction.currentCash, out TstoreTransaction.error))
        {
            GameObject notice = GameObject.Find("NoticeConsole");
            NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
            console.ShowMsg(Localization.MSG_BILLING_SUCCESS());
            console.HideMsg(2.0f);

            ShopScene ctrl = GameObject.Find("ShopScene").transform.GetComponent("ShopScene") as ShopScene;

            ctrl.SetCurrentRubyInfo(TstoreTransaction.currentCash);
            ctrl.BuyRubyListWindowClose();
        }
        else
        {
            GameObject notice = GameObject.Find("NoticeConsole");
            NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
            console.ShowMsg(TstoreTransaction.error);
            console.HideMsg(2.0f);
        }
    }

    private void MyCouponeInfoBarEnable(bool enable)
    {
        GameObject bg = GameObject.Find("MyCouponInfoBar");
        bg.transform.guiTexture.enabled = enable;
        bg.transform.FindChild("GT_CouponCount").guiText.enabled = enable;

        if (enable == true)
        {
            bg.transform.FindChild("GT_CouponCount").guiText.text = GetOwnedLuckyCouponCount().ToString();
        }
        
    }

    #region Window
    private void LuckyBoxWindowClose()
    {
        GameObject window = GameObject.Find("LuckyBoxWindow");
        LuckyBoxWindow ctrl_win = window.transform.GetComponent("LuckyBoxWindow") as LuckyBoxWindow;
        ctrl_win.Close();

        SetOnlyMsgToPopupWindow(false);
    }

    private void LuckyBoxWindowOpen(int boxID)
    {
        GameObject window = GameObject.Find("LuckyBoxWindow");
        LuckyBoxWindow ctrl_win = window.transform.GetComponent("LuckyBoxWindow") as LuckyBoxWindow;

        int mode = 0;

        if (GetOwnedLuckyCouponCount() > 0)
        {
            mode = 2;   //coupon
        }
        else
        {
            mode = 1;   //gold
        }

        if (ctrl_win.Open(boxID, mode))
        {
            SetOnlyMsgToPopupWindow(true, "LuckyBoxWindow");
        }
    }

    private void LuckBoxResultWindowOpen(int itemUID, int count)
    {
        AudioPlay(_enchantSuccess);
        GameObject window = GameObject.Find("LuckyBoxResultWindow");
        LuckyBoxResultWindow ctrl_win = window.transform.GetComponent("LuckyBoxResultWindow") as LuckyBoxResultWindow;
        ctrl_win.Open(itemUID, count);

        SetOnlyMsgToPopupWindow(true);
    }

    private void LuckBoxResultWindowClose()
    {
        GameObject window = GameObject.Find("LuckyBoxResultWindow");
        LuckyBoxResultWindow ctrl_win = window.transform.GetComponent("LuckyBoxResultWindow") as LuckyBoxResultWindow;
        ctrl_win.Close();

        SetOnlyMsgToPopupWindow(false);
    }

    private void EnchantWindowOpen(int ownedUID)
    {
        MyCouponeInfoBarEnable(false);
        GameObject window = GameObject.Find("EnchantWindow");
        EnchantWindow ctrl_win = window.transform.GetComponent("EnchantWindow") as EnchantWindow;
        ctrl_win.Open(ownedUID, GetOwnedUpgradeStone());

        SetOnlyMsgToPopupWindow(true);
    }
    private void EnchantWindowClose()
    {
        GameObject window = GameObject.Find("EnchantWindow");
        EnchantWindow ctrl_win = window.transform.GetComponent("EnchantWindow") as EnchantWindow;
        ctrl_win.Close();

        SetOnlyMsgToPopupWindow(false);
    }

    private void ChangeNameWindowOpen()
    {
        GameObject window = GameObject.Find("ChangeNameWindow");
        window.guiTexture.enabled = true;
        window.transform.FindChild("btn_change_confirm").guiTexture.enabled = true;
        MyGUIBtn btn = window.transform.FindChild("btn_change_confirm").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        btn.SetBtnEnable(true);
        window.transform.FindChild("btn_change_cancel").guiTexture.enabled = true;
        btn = window.transform.FindChild("btn_change_cancel").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        btn.SetBtnEnable(true);
        _enableInput = true;

        SetOnlyMsgToPopupWindow(true);
    }

    private void ChangeNameWindowClose()
    {
        GameObject window = GameObject.Find("ChangeNameWindow");
        window.guiTexture.enabled = false;
        window.transform.FindChild("btn_change_confirm").guiTexture.enabled = false;
        MyGUIBtn btn = window.transform.FindChild("btn_change_confirm").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        btn.SetBtnEnable(false);
        window.transform.FindChild("btn_change_cancel").guiTexture.enabled = false;
        btn = window.transform.FindChild("btn_change_cancel").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        btn.SetBtnEnable(false);
        stringToEdit = string.Empty;
        _enableInput = false;

        SetOnlyMsgToPopupWindow(false);
    }


    private void ConfirmMiniWindowOpen(string notice)
    {
        GameObject window = GameObject.Find("ConfirmMiniWindow");
        window.guiTexture.enabled = true;
        window.transform.FindChild("btn_confirm").guiTexture.enabled = true;
        MyGUIBtn btn = window.transform.FindChild("btn_confirm").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        btn.SetBtnEnable(true);

        window.transform.FindChild("GT_Notice").guiText.enabled = true;
        window.transform.FindChild("GT_Notice").guiText.text = notice;
        SetOnlyMsgToPopupWindow(true);
    }

    private void ConfirmMiniWindowClose()
    {
        GameObject window = GameObject.Find("ConfirmMiniWindow");
        window.guiTexture.enabled = false;
        window.transform.FindChild("btn_confirm").guiTexture.enabled = false;
        MyGUIBtn btn = window.transform.FindChild("btn_confirm").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        btn.SetBtnEnable(false);
        window.transform.FindChild("GT_Notice").guiText.enabled = false;
        window.transform.FindChild("GT_Notice").guiText.text = string.Empty;

        SetOnlyMsgToPopupWindow(false);
    }

    private void BuyRubyConfirmWindowOpen(string price)
    {
        GameObject window = GameObject.Find("BuyRubyConfirmWindow");
        window.guiTexture.enabled = true;
        window.transform.FindChild("btn_buy_confirm_cancel").guiTexture.enabled = true;
        MyGUIBtn btn = window.transform.FindChild("btn_buy_confirm_cancel").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        btn.SetBtnEnable(true);
        window.transform.FindChild("btn_buy_confirm_ruby").guiTexture.enabled = true;
        btn = window.transform.FindChild("btn_buy_confirm_ruby").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        btn.SetBtnEnable(true);

        window.transform.FindChild("GT_Price").guiText.enabled = true;
        window.transform.FindChild("GT_Price").guiText.text = Localization.GetMsg_RubyBuyConfirm(price);
        SetOnlyMsgToPopupWindow(true);
    }

    private void BuyRubyConfirmWindowClose()
    {
        GameObject window = GameObject.Find("BuyRubyConfirmWindow");
        window.guiTexture.enabled = false;
        window.transform.FindChild("btn_buy_confirm_cancel").guiTexture.enabled = false;
        MyGUIBtn btn = window.transform.FindChild("btn_buy_confirm_cancel").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        btn.SetBtnEnable(false);
        window.transform.FindChild("btn_buy_confirm_ruby").guiTexture.enabled = false;
        btn = window.transform.FindChild("btn_buy_confirm_ruby").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        btn.SetBtnEnable(false);

        window.transform.FindChild("GT_Price").guiText.enabled = false;
        window.transform.FindChild("GT_Price").guiText.text = string.Empty;
        SetOnlyMsgToPopupWindow(false);
    }

    private void NoticeWindowOpen(string windowName, string msg)
    {
        GameObject window = GameObject.Find(windowName);
        window.guiTexture.enabled = true;
        window.transform.FindChild("btn_no").guiTexture.enabled = true;
        MyGUIBtn btn = window.transform.FindChild("btn_no").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        btn.SetBtnEnable(true);
        window.transform.FindChild("btn_yes").guiTexture.enabled = true;
        MyGUIBtn btnYes = window.transform.FindChild("btn_yes").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        btnYes.SetBtnEnable(true);
        window.transform.FindChild("GT_Notice").guiText.text = msg;

        SetOnlyMsgToPopupWindow(true);
    }

    private void NoticeWindowClose(string windowName)
    {
        GameObject window = GameObject.Find(windowName);
        window.guiTexture.enabled = false;
        window.transform.FindChild("btn_no").guiTexture.enabled = false;
        MyGUIBtn btn = window.transform.FindChild("btn_no").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        btn.SetBtnEnable(false);
        window.transform.FindChild("btn_yes").guiTexture.enabled = false;
        MyGUIBtn btnYes = window.transform.FindChild("btn_yes").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        btnYes.SetBtnEnable(false);
        window.transform.FindChild("GT_Notice").guiText.text = string.Empty;

        SetOnlyMsgToPopupWindow(false);
    }

    private void BuyRubyListWindowOpen()
    {
        if (_currentLevel < 5 && Version.LANGUAGE_ID == 0)
        {
            GameObject notice = GameObject.Find("NoticeConsole");
            NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
            console.ShowMsg("Under lv.5 can't purchase rubies");
            console.HideMsg(3.0f);
            return;
        }

        GameObject noticeWindow = null;

        if (Version.LANGUAGE_ID == 1)
        {
            noticeWindow = GameObject.Find("BuyRubyListWindowKR");
        }
        else if (Version.LANGUAGE_ID == 2)
        {
            noticeWindow = GameObject.Find("BuyRubyListWindowJP");
        }
        else
        {
            noticeWindow = GameObject.Find("BuyRubyListWindowENG");
        }

        BuyRubyListWindow ctrl_win = noticeWindow.transform.GetComponent("BuyRubyListWindow") as BuyRubyListWindow;
        ctrl_win.Open();

        SetOnlyMsgToPopupWindow(true);
    }

    public void BuyRubyListWindowClose()
    {
        if (Version.PLATFORM == "MOBAGE")
        {
            MobageBalanceButton.update();
        }


        GameObject ctrl_win = null;
        if (Version.LANGUAGE_ID == 1)
        {
            ctrl_win = GameObject.Find("BuyRubyListWindowKR");
        }
        else if (Version.LANGUAGE_ID == 2)
        {
            ctrl_win = GameObject.Find("BuyRubyListWindowJP");
        }
        else
        {
            ctrl_win = GameObject.Find("BuyRubyListWindowENG");
        }

        BuyRubyListWindow ctrl_win1 = ctrl_win.transform.GetComponent("BuyRubyListWindow") as BuyRubyListWindow;
        ctrl_win1.Close();

        SetOnlyMsgToPopupWindow(false);
    }

    private void SelectSkillSlotWindowOpen(int skillIDToEquip)
    {
        _skillIDToEquip = skillIDToEquip;
        GameObject cw_Window = GameObject.Find("SelectSkillSlotWindow");
        cw_Window.guiTexture.enabled = true;
        cw_Window.transform.FindChild("btn_cancel").guiTexture.enabled = true;
        MyGUIBtn btn = cw_Window.transform.FindChild("btn_cancel").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        btn.SetBtnEnable(true);
        cw_Window.transform.FindChild("btn_confirm").guiTexture.enabled = true;
        btn = cw_Window.transform.FindChild("btn_confirm").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        btn.SetBtnEnable(true);

        cw_Window.transform.FindChild("btn_skill_slot0").guiTexture.enabled = true;
        btn = cw_Window.transform.FindChild("btn_skill_slot0").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        btn.SetBtnEnable(true);
        cw_Window.transform.FindChild("btn_skill_slot1").guiTexture.enabled = true;
        btn = cw_Window.transform.FindChild("btn_skill_slot1").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        btn.SetBtnEnable(true);
        cw_Window.transform.FindChild("btn_skill_slot2").guiTexture.enabled = true;
        btn = cw_Window.transform.FindChild("btn_skill_slot2").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        btn.SetBtnEnable(true);
        cw_Window.transform.FindChild("btn_skill_slot3").guiTexture.enabled = true;
        btn = cw_Window.transform.FindChild("btn_skill_slot3").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        btn.SetBtnEnable(true);

        //show current setted skill
        _tempSkillSlot[0] = DBManager.instance.GetEquipedSkillID(0);
        if (_tempSkillSlot[0] != -1)
        {
            cw_Window.transform.FindChild("btn_skill_slot0").guiTexture.texture = GetSkillIconTexture(_currentClassID, _tempSkillSlot[0]);
        }
        _tempSkillSlot[1] = DBManager.instance.GetEquipedSkillID(1);
        if (_tempSkillSlot[1] != -1)
        {
            cw_Window.transform.FindChild("btn_skill_slot1").guiTexture.texture = GetSkillIconTexture(_currentClassID, _tempSkillSlot[1]);
        }

        SetOnlyMsgToPopupWindow(true);
    }

    private void SelectSkillSlotWindowClose()
    {
        GameObject cw_Window = GameObject.Find("SelectSkillSlotWindow");
        cw_Window.guiTexture.enabled = false;
        cw_Window.transform.FindChild("btn_cancel").guiTexture.enabled = false;
        MyGUIBtn btn = cw_Window.transform.FindChild("btn_cancel").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        btn.SetBtnEnable(false);
        cw_Window.transform.FindChild("btn_confirm").guiTexture.enabled = false;
        btn = cw_Window.transform.FindChild("btn_confirm").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        btn.SetBtnEnable(false);

        cw_Window.transform.FindChild("btn_skill_slot0").guiTexture.enabled = false;
        btn = cw_Window.transform.FindChild("btn_skill_slot0").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        btn.SetBtnEnable(false);
        cw_Window.transform.FindChild("btn_skill_slot1").guiTexture.enabled = false;
        btn = cw_Window.transform.FindChild("btn_skill_slot1").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        btn.SetBtnEnable(false);
        cw_Window.transform.FindChild("btn_skill_slot2").guiTexture.enabled = false;
        btn = cw_Window.transform.FindChild("btn_skill_slot2").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        btn.SetBtnEnable(false);
        cw_Window.transform.FindChild("btn_skill_slot3").guiTexture.enabled = false;
        btn = cw_Window.transform.FindChild("btn_skill_slot3").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
        btn.SetBtnEnable(false);

        SetOnlyMsgToPopupWindow(false);
    }

    //Mobage memeber center
    private void openDocument(int type)
    {
        MobageKRService.openDocument(type, new DialogCompleteCallBackLib.onDismiss(onDialogComplete));

    }

    public void onDialogComplete()
    {
    }

    private void showBalanceDialog()
    {
        if (MobageBalanceButton.BalanceButtonStatus == true)
        {
            MobageBalanceButton.DismissWithFrame();
        }
        else
        {
            MobageBalanceButton.initWithFrame(new Rect(0, 300, 150, 50));
        }
    }

    public void onBillingCreateSuccess(MobageTransaction trans)
    {
        lastTrans = trans;
        OpenTransaction();
    }

    public void onBillingCreateError(MobageError error)
    {
        Debug.Log("Billing create error");
    }

    public void onBillingCreateCancel()
    {
    }

    private void showMessage(string message)
    {
        int width = Screen.width;
        int height = 40;

        GUI.Label(new Rect(10, Screen.height - height, width, height), message);
    }

    //Mobage Start Transaction
    private void CreateTransaction(int mobage_item_index)
    {
        MobageItemData itm = new MobageItemData();
        itm.id = _mobageItem[mobage_item_index].id;
        itm.name = _mobageItem[mobage_item_index].name;
        itm.price = _mobageItem[mobage_item_index].price;
        itm.description = _mobageItem[mobage_item_index].description;

        MobageBillingItem newItem = new MobageBillingItem();
        newItem.item = itm;
        newItem.quantity = 1;

        List<MobageBillingItem> lst = new List<MobageBillingItem>();
        lst.Add(newItem);
        MobageBankDebit.createTransaction(lst, "nothing", new BankTranDlgCmpCallBackLib.OnSuccess(onBillingCreateSuccess), new BankTranDlgCmpCallBackLib.OnError(onBillingCreateError), new BankTranDlgCmpCallBackLib.OnCancel(onBillingCreateCancel));

        GameObject notice = GameObject.Find("NoticeConsole");
        NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
        console.ShowMsg(Localization.MSG_BUYRUBY_ING());
        console.HideMsg(10.0f);
    }

    public void onBillingCloseSuccess(MobageTransaction trans)
    {
        int currentCash = 0;
        string errorMessage = string.Empty;
        if (DBManager.instance.MobageBilling(trans.id, _mobageItem[lastOrderItemIndex].id, out currentCash, out errorMessage))
        {
            SetCurrentRubyInfo(currentCash);
            lastTrans = trans;
            GameObject notice = GameObject.Find("NoticeConsole");
            NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
            console.ShowMsg(Localization.MSG_BUYRUBY_SUCCESSFULL());
            console.HideMsg(2.0f);
        }
        else
        {
            GameObject notice = GameObject.Find("NoticeConsole");
            NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
            console.ShowMsg(Localization.MSG_BUYRUBY_FAILED() + ":" + errorMessage);
            console.HideMsg(2.0f);
        }

        MobageBalanceButton.update();
    }

    public void onBillingCloseError(MobageError error)
    {
        Debug.Log("Billing close error");
    }

    public void onBillingOpenSuccess(MobageTransaction trans)
    {
        lastTrans = trans;

        MobageBankDebit.closeTransaction(trans.id, new BankTranCmpCallBackLib.OnSuccess(onBillingCloseSuccess), new BankTranCmpCallBackLib.OnError(onBillingCloseError));
    }

    public void onBillingOpenError(MobageError error)
    {
        Debug.Log("Billing open error");
    }

    private void OpenTransaction()
    {
        MobageBankDebit.openTransaction(lastTrans.id, new BankTranCmpCallBackLib.OnSuccess(onBillingOpenSuccess), new BankTranCmpCallBackLib.OnError(onBillingOpenError));
    }
    #endregion

    public class TestHandler : AndroidManager.Handler
    {
        public override void OnBillingSupported(string result)
        {
            DBManager.instance.TransactionError("BillingSupported:" + result + "/" + TstoreTransaction.transactionID);
        }

        public override void OnRequestPurchaseResponseSuccess(string developerPayload)
        {
            DBManager.instance.PrintDebugText("OnRequestPurchaseResponseSuccess");
            if (Version.LANGUAGE_ID == 0)
            {
                Packet.CG_ASK_CONFIRM_BILLING preq = new Packet.CG_ASK_CONFIRM_BILLING();
                preq.portalAccount = DBManager.instance.GetPlayerID();
                preq.loginKey = DBManager.instance.GetLoginKey();
                preq.payload = developerPayload;
                preq.itemID = TstoreTransaction.itemID;
                Singleton<ConnectToGameserverClient>.GetInstance().SendPacket(preq);
            }
            else
            {
                DBManager.instance.TransactionError("PayloadStart:" + TstoreTransaction.transactionID + "/" + developerPayload);
                ShopScene ctrl = GameObject.Find("ShopScene").transform.GetComponent("ShopScene") as ShopScene;
                ctrl.GoogleBilling(developerPayload);
                DBManager.instance.TransactionError("PayloadEnd:" + TstoreTransaction.transactionID + "/" + developerPayload);
            }
        }

        public override void OnRequestPurchaseResponseFailed(string reason)
        {
            GameObject notice = GameObject.Find("NoticeConsole");
            NoticeConsole console = notice.transform.GetComponent("NoticeConsole") as NoticeConsole;
            console.ShowMsg("IAP Failed:" + reason);
            console.HideMsg(2.0f);
            DBManager.instance.TransactionError("IAP Failed:" + reason + "/" + TstoreTransaction.transactionID);
        }

        public override void OnRequestPurchaseResponse(string payload)
        {
            DBManager.instance.TransactionError("OnRequestPurchaseResponse:" + payload);
        }

        public override void OnPurchaseStateChange(string payload)
        {
            DBManager.instance.TransactionError("OnPurchaseStateChange:" + payload);
        }

        public override void OnItemPurchaseComplete()
        {
            AndroidManager.GetInstance().sendItemUseWrapper(TstoreTransaction.itemID);

            ShopScene ctrl = GameObject.Find("ShopScene").transform.GetComponent("ShopScene") as ShopScene;
            ctrl.TstoreBilling();
        }

        public override void OnWholeQuery(string result)
        {
        }

        public override void OnItemUseQuery(string result)
        {
        }

        public override void OnItemAuthInfo(string result)
        {
        }

        public override void OnDlgError()
        {
        }

        public override void OnDlgPurchaseCancel()
        {
        }

        public override void OnPurchaseDismiss()
        {
        }

        public override void OnJoinDialogCancel()
        {
        }

        public override void OnDlgAutoPurchaseInfoCancel()
        {
        }

        public override void OnJuminNumberDlgCancel()
        {
        }

        public override void OnError(string errorType)
        {
        }
    }

    private const int _itemCountPerPage = 3;
    //Rotate model on touch drag
    private Vector2 TouchMoved;

    public static float _deltaTime = 0.0f;
    private int _currentClassID = 0;
    private int _characterUID = 0;
    private string _currentName = string.Empty;
    private int _currentLevel = 0;
    private int _gender = 0;    
    private int _subCategory = 0;

    private bool _enchantView = false;

    [HideInInspector]
    public GameObject _emptyItemBtnPrefab;
    public GameObject[] mainCategoryOfShopItem;
    public GameObject[] subCategoryOfWeapon;
    public GameObject[] subCategoryOfArmor;
    public GameObject[] subCategoryOfSkill;
    public GameObject[] subCategoryOfPotion;
    public GameObject[] subCategoryOfCostume;
    public GameObject[] subCategoryOfEtc;
    public GameObject[] subCategoryOfLuckyBox;

    private ITEM[] _itemList;


    [HideInInspector]
    public ItemPos[] _itemPos;      //Item position Template

    public MOBAGE_ITEM[] _mobageItem;

    public AudioClip _soundEqupied;
    public AudioClip _soundShopSell;
    public AudioClip _soundAbandon;
    public AudioClip _enchantSuccess;
    public AudioClip _enchantFailed;

    private int _totalPage = 0;
    private bool _loadedOwnedItem = false;

    public MobageTransaction lastTrans;
    public static bool isOpenBuyRubyListWindow = false;
    public static bool isOpenGoldBuyCategory = false;
    public static bool isOpenAPBuyCategory = false;
    public static bool isOpenLuckyBoxCategory = false;

    public AudioClip _buttonClick;

    private bool _costumeView = false;

    private bool _sceneDataLoaded = false;
    private float _accumTime = 0.0f;
    private float _balanceAccumTime = 0.0f;


    private int _ownedItemIndexSelected = 0;

    public GUIStyle _myInputStyle;
    public Vector3 _inputPos = new Vector3(0.1f, 0.45f, 0.1f);
    public Rect _inputBox = new Rect(20f, 5f, 100f, 20f);
    public int _inputStringCount;

    private float _pixelExpand = 1.0f;
    private bool _enableInput = false;

    public Texture2D[] _mobageRubyBuyBtn;
    public Texture2D[] _zendeviaRubyBuyBtn;
    public Texture2D[] _jpRubyBuyBtn;
    public Texture2D _disableRubyBuyBtn;
    public Texture2D[] _jpRubyAmount;

    private int _stoneIDtoBuy = 0;

    private int _goldItemIDtoBuy = 0;

    private int _couponIDtoBuy = 0;

    public Font _fontBigSize;

    private int _categoryType = 1;
    private int _pageNumber = 1;
    private int _totalPageOfInven = 20;
    private int _pageNumberOfInven = 1;
    private int _totalPageOfEnchant = 20;
    private int _pageNumberOfEnchant = 1;
    private float _loadingTimeOfOwnedItem = 1.0f;
    private int lastOrderItemIndex = -1;

    public ArrayList _enchantItemList = new ArrayList();
    private ShopScene.TestHandler _handler = new ShopScene.TestHandler();
}
