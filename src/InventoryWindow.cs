/*
 * Shows a character's owned items three to a page, with a select button, icon, name, level, option
 * and stat text per slot. Awake takes the item table, Start hides everything through Close, and
 * Open reloads the owned list from DBManager, shows the widgets and calls SetItemInfo to fill the
 * slots. A slot number 0 to 2 becomes a position in DBManager.instance.MyOwnedItemList through the
 * shared pageNumber. The values shown come from linear searches of the item table for the entry
 * whose UniqueID equals the slot's itemUID.
 */
using UnityEngine;

public class InventoryWindow : MonoBehaviour
{
	/// <summary>
	/// Static, so every InventoryWindow shares one current page; it counts from 1 and Open sets it
	/// back to 1.
	/// </summary>
	static int pageNumber = 1;

	ItemInfo _itemInfoScript;

	public enum eMode
	{
		DEFAULT = 0,
		MAIL_ATTACH
	}

	/// <summary>
	/// Held as an int; only in MAIL_ATTACH mode do Close and Open also toggle btn_add_gold, so set
	/// it before either is called.
	/// </summary>
	public int _mode = (int)eMode.DEFAULT;

	// Use this for initialization
	void Awake()
	{
		// SetItemInfo and every Find helper below read this table.
		_itemInfoScript = DBManager.GetItemInfoTable();
	}

	void Start()
	{
		// The window starts hidden, with its labels cleared or set to placeholders.
		Close();
	}

	/// <summary>
	/// Hides the background and each child widget and disables their buttons; Option and Stat
	/// labels get placeholder text while the rest are emptied.
	/// </summary>
	public void	Close()
	{
		transform.guiTexture.enabled = false;

		transform.FindChild("btn_page_next").guiTexture.enabled = false;
		MyGUIBtn guiButton = (MyGUIBtn)transform.FindChild("btn_page_next").transform.GetComponent("MyGUIBtn");
		guiButton.SetBtnEnable(false);

		transform.FindChild("btn_page_prev").guiTexture.enabled = false;
		guiButton = (MyGUIBtn)transform.FindChild("btn_page_prev").transform.GetComponent("MyGUIBtn");
		guiButton.SetBtnEnable(false);

		if ((int)eMode.MAIL_ATTACH == _mode)
		{
			transform.FindChild("btn_add_gold").guiTexture.enabled = false;
			guiButton = (MyGUIBtn)transform.FindChild("btn_add_gold").transform.GetComponent("MyGUIBtn");
			guiButton.SetBtnEnable(false);
		}

		transform.FindChild("btn_close").guiTexture.enabled = false;
		guiButton = (MyGUIBtn)transform.FindChild("btn_close").transform.GetComponent("MyGUIBtn");
		guiButton.SetBtnEnable(false);
		// Three slots per page, the same count GetItemIndex and GetTotalPage divide by.
		for (int i = 0; i < 3; i++)
		{
			transform.FindChild("btn_select" + i).guiTexture.enabled = false;
			guiButton = (MyGUIBtn)transform.FindChild("btn_select" + i).transform.GetComponent("MyGUIBtn");
			guiButton.SetBtnEnable(false);

			transform.FindChild("icon" + i).guiTexture.enabled = false;
			transform.FindChild("item_info_bar" + i).guiTexture.enabled = false;

			transform.FindChild("GT_ItemName" + i).guiText.enabled = false;
			transform.FindChild("GT_ItemName" + i).guiText.text = string.Empty;

			transform.FindChild("GT_Status" + i).guiText.enabled = false;
			transform.FindChild("GT_Status" + i).guiText.text = string.Empty;

			transform.FindChild("GT_Level" + i).guiText.enabled = false;
			transform.FindChild("GT_Level" + i).guiText.text = string.Empty;

			transform.FindChild("GT_Option" + i).guiText.enabled = false;
			transform.FindChild("GT_Option" + i).guiText.text = "Option:";

			transform.FindChild("GT_Stat" + i).guiText.enabled = false;
			transform.FindChild("GT_Stat" + i).guiText.text = "Stat:";
		}
		
		transform.FindChild("GT_Page").guiText.enabled = false;
		transform.FindChild("GT_Page").guiText.text = string.Empty;
	}

	/// <summary>
	/// The page is reset before the load, so if LoadOwnedItemList returns false nothing is shown
	/// but the page is still back at 1.
	/// </summary>
	public void Open(int characterUID)
	{
		pageNumber = 1;

		if (DBManager.instance.LoadOwnedItemList(characterUID))
		{
			DBManager.instance.CheckSyncOwnedInfo(characterUID);

			transform.guiTexture.enabled = true;

			transform.FindChild("btn_page_next").guiTexture.enabled = true;
			MyGUIBtn guiButton = (MyGUIBtn)transform.FindChild("btn_page_next").transform.GetComponent("MyGUIBtn");
			guiButton.SetBtnEnable(true);

			transform.FindChild("btn_page_prev").guiTexture.enabled = true;
			guiButton = (MyGUIBtn)transform.FindChild("btn_page_prev").transform.GetComponent("MyGUIBtn");
			guiButton.SetBtnEnable(true);

			if ((int)eMode.MAIL_ATTACH == _mode)
			{
				transform.FindChild("btn_add_gold").guiTexture.enabled = true;
				guiButton = (MyGUIBtn)transform.FindChild("btn_add_gold").transform.GetComponent("MyGUIBtn");
				guiButton.SetBtnEnable(true);
			}

			transform.FindChild("btn_close").guiTexture.enabled = true;
			guiButton = (MyGUIBtn)transform.FindChild("btn_close").transform.GetComponent("MyGUIBtn");
			guiButton.SetBtnEnable(true);
			
			for (int i = 0; i < 3; i++)
			{
				transform.FindChild("btn_select" + i).guiTexture.enabled = true;
				guiButton = (MyGUIBtn)transform.FindChild("btn_select" + i).transform.GetComponent("MyGUIBtn");
				guiButton.SetBtnEnable(true);
				
				transform.FindChild("icon" + i).guiTexture.enabled = true;
				transform.FindChild("item_info_bar" + i).guiTexture.enabled = true;

				transform.FindChild("GT_ItemName" + i).guiText.enabled = true;
				transform.FindChild("GT_ItemName" + i).guiText.text = string.Empty;
			
				transform.FindChild("GT_Status" + i).guiText.enabled = true;
				transform.FindChild("GT_Status" + i).guiText.text = string.Empty;

				transform.FindChild("GT_Level" + i).guiText.enabled = true;
				// A placeholder that SetItemInfo overwrites for filled slots and clears for empty
				// ones.
				transform.FindChild("GT_Level" + i).guiText.text = "Level:1";

				transform.FindChild("GT_Option" + i).guiText.enabled = true;
				transform.FindChild("GT_Option" + i).guiText.text = "Option:";
			
				transform.FindChild("GT_Stat" + i).guiText.enabled = true;
				transform.FindChild("GT_Stat" + i).guiText.text = "Stat:";
			}
			
			transform.FindChild("GT_Page").guiText.enabled = true;
			transform.FindChild("GT_Page").guiText.text = string.Empty;

			// Runs after all select buttons are enabled, because SetItemInfo then turns off those
			// of empty or unselectable slots.
			SetItemInfo();
		}
	}
	
	/// <summary>
	/// Turns a slot number into a list position, e.g. page 2, slot 1 gives (2 - 1) * 3 + 1 = 4.
	/// </summary>
	int GetItemIndex(int index)
	{
		int start_index = (pageNumber - 1) * 3;
		index += start_index;

		return index;
	}
	
	/// <summary>
	/// Returns 0 for a slot past the end of the list, and the Find helpers below read 0 as no item.
	/// </summary>
	public int GetSelectedItemUID( int index )
	{
		index = GetItemIndex(index);
		if (index >= DBManager.instance.MyOwnedItemList.Count)
		{
			return 0;
		}

		// itemUID is the value matched against UniqueID in the item table; the owned record's own
		// uID is read by GetSelectedItemOwnedUID.
		return ((OwnedItemInfo)DBManager.instance.MyOwnedItemList[index]).itemUID;
	}

	public int GetSelectedItemEnchant( int index )
	{
		index = GetItemIndex(index);
		if (index >= DBManager.instance.MyOwnedItemList.Count)
		{
			return 0;
		}
		
		return ((OwnedItemInfo)DBManager.instance.MyOwnedItemList[index]).enchantLevel;
	}




	/// <summary>
	/// Stays put on the last page; with an empty list the total is 0, so the page stays at 1.
	/// </summary>
	public void SetPageNext()	
	{
		int total_page = GetTotalPage();
		if (pageNumber < total_page)
		{
			pageNumber++;
			SetItemInfo();
		}
	}

	/// <summary>
	/// Never goes below page 1.
	/// </summary>
	public void SetPagePrev()
	{
		if (pageNumber > 1)
		{
			pageNumber--;
			SetItemInfo();
		}
	}

	/// <summary>
	/// Gives the owned record's uID, not the table key itemUID, and 0 past the end of the list.
	/// </summary>
	public int GetSelectedItemOwnedUID(int index)
	{
		index = GetItemIndex(index);
		if (index >= DBManager.instance.MyOwnedItemList.Count)
		{
			return 0;
		}

		OwnedItemInfo info_item = (OwnedItemInfo) DBManager.instance.MyOwnedItemList[index];
		return info_item.uID;
	}

	/// <summary>
	/// Reads the same enchantLevel field as GetSelectedItemEnchant and GetEnchantLevel.
	/// </summary>
	public int GetSelectedItemEnchantLevel(int index)
	{
		index = GetItemIndex(index);
		if (index >= DBManager.instance.MyOwnedItemList.Count)
		{
			return 0;
		}
		
		OwnedItemInfo info_item = (OwnedItemInfo) DBManager.instance.MyOwnedItemList[index];
		
		return info_item.enchantLevel;
	}

	bool IsEquiped_SelectedItem(int index)
	{
		index = GetItemIndex(index);
		if (index >= DBManager.instance.MyOwnedItemList.Count)
		{
			return false;
		}
		OwnedItemInfo info_item = (OwnedItemInfo) DBManager.instance.MyOwnedItemList[index];

		return info_item.equiped;		
	}
	
	int GetEnchantLevel(int index)
	{
		index = GetItemIndex(index);
		if (index >= DBManager.instance.MyOwnedItemList.Count)
		{
			return 0;
		}
		OwnedItemInfo info_item = (OwnedItemInfo) DBManager.instance.MyOwnedItemList[index];
		
		return info_item.enchantLevel;		
	}

	/// <summary>
	/// Fills each of the three slots from the current page, then writes the page label as
	/// current/total, e.g. 7 items on page 3 gives "3/3".
	/// </summary>
	public void SetItemInfo()
	{
		for (int i = 0; i < 3; i++)
		{
			int itemIndex = GetItemIndex(i);

			if (itemIndex >= DBManager.instance.MyOwnedItemList.Count)
			{
				transform.FindChild("btn_select" + i).guiTexture.enabled = false;
				MyGUIBtn guiButton = (MyGUIBtn)transform.FindChild("btn_select" + i).transform.GetComponent("MyGUIBtn");
				guiButton.SetBtnEnable(false);

				transform.FindChild("GT_ItemName" + i).guiText.text = string.Empty;
				transform.FindChild("icon" + i).guiTexture.texture = FindItemTexture(-100);
				transform.FindChild("GT_Level" + i).guiText.text = string.Empty;
				transform.FindChild("GT_Option" + i).guiText.text = string.Empty;
				transform.FindChild("GT_Stat" + i).guiText.text = string.Empty;
				transform.FindChild("GT_Status" + i).guiText.text = string.Empty;
			}
			else
			{
				// Position of the slot's item in the item table, used for the checks that decide
				// if it can be selected.
				int index = FindItemListIndex(GetSelectedItemUID(i));
				// Only items not priced in gold, not potions or seals and not equipped get an
				// enabled select button; others get a disabled one, with the equipped word in the
				// status if equipped.
				if (_itemInfoScript._itemInfo[index].currencyType != (int)DBManager.eItemCurrencyType.ITEM_TYPE_GOLD &&
				    _itemInfoScript._itemInfo[index].itemType != (int)ITEM.ITEMTYPE.POTION &&
				    _itemInfoScript._itemInfo[index].itemType != (int)ITEM.ITEMTYPE.SEAL &&
				    false == IsEquiped_SelectedItem(i))
				{
					transform.FindChild("btn_select" + i).guiTexture.enabled = true;
					MyGUIBtn guiButton = (MyGUIBtn)transform.FindChild("btn_select" + i).transform.GetComponent("MyGUIBtn");
					guiButton.SetBtnEnable(true);
					
					transform.FindChild("GT_Status" + i).guiText.text = string.Empty;
				}
				else
				{
					transform.FindChild("btn_select" + i).guiTexture.enabled = false;
					MyGUIBtn guiButton = (MyGUIBtn)transform.FindChild("btn_select" + i).transform.GetComponent("MyGUIBtn");
					guiButton.SetBtnEnable(false);

					if (IsEquiped_SelectedItem(i))
					{
						transform.FindChild("GT_Status" + i).guiText.text = Localization.WRD_EQUIPED();
					}
					else
					{
						transform.FindChild("GT_Status" + i).guiText.text = string.Empty;
					}
				}
				
					int enchantLevel = GetEnchantLevel(i);
					string strEnchantLevel = string.Empty;
					// The suffix appears only for a positive level, e.g. level 3 shows the name
					// followed by " +3".
					if (enchantLevel > 0)
					{
						strEnchantLevel = " +" + enchantLevel.ToString();
					}

					int itemUID = GetSelectedItemUID(i);
					transform.FindChild("GT_ItemName" + i).guiText.text = FindItemName(itemUID) + strEnchantLevel;
					transform.FindChild("icon" + i).guiTexture.texture = FindItemTexture(itemUID);
					// Level text and grade are joined by a space; the grade is empty for
					// non-weapons.
					transform.FindChild("GT_Level" + i).guiText.text = FindItemLevel(itemUID) + " " + FindItemGrade(itemUID);
					// The enchant level is passed so weapon attack and defense include the enchant
					// bonus.
					transform.FindChild("GT_Option" + i).guiText.text = FindItemOption(itemUID, GetSelectedItemEnchant(i));
					transform.FindChild("GT_Stat" + i).guiText.text = FindItemStat(itemUID);
			}
		}

		int totalPage = GetTotalPage();
		transform.FindChild("GT_Page").guiText.text = pageNumber.ToString() + "/" + totalPage.ToString();
	}

	/// <summary>
	/// Rounds up: 7 items give 7 / 3 = 2 plus 1 for the remainder, so 3 pages; 6 give 2; an empty
	/// list gives 0, which makes the label read "1/0".
	/// </summary>
	int GetTotalPage()
	{
		int total_page = DBManager.instance.MyOwnedItemList.Count / 3;
		if (DBManager.instance.MyOwnedItemList.Count % 3 > 0)
		{
			total_page++;
		}

		return total_page;
	}

	/// <summary>
	/// A UID of 0 gives null; otherwise the texture of the first entry with that UniqueID, or null
	/// if none matches.
	/// </summary>
	Texture2D FindItemTexture(int itemUID)
	{
		if (itemUID == 0)
		{
			return null;
		}

		for (int i = 0; i < _itemInfoScript._itemInfo.Length; i++)
		{
			if (_itemInfoScript._itemInfo[i].UniqueID == itemUID)
			{
				return _itemInfoScript._itemInfo[i].texture;
			}
		}

		return null;
	}



	/// <summary>
	/// Gives the localized level word, a colon and the level, e.g. ":5" after the word for level 5;
	/// null for 0 or no match.
	/// </summary>
	string FindItemLevel(int itemUID)
	{
		if (itemUID == 0)
		{
			return null;
		}
		
		for (int i = 0; i < _itemInfoScript._itemInfo.Length; i++)
		{
			if (_itemInfoScript._itemInfo[i].UniqueID == itemUID)
			{
				return Localization.WRD_LEVEL() + ":" + _itemInfoScript._itemInfo[i].level.ToString();
			}
		}	

		return null;
	}

	string FindItemGrade(int itemUID)
	{
		if (itemUID == 0)
		{
			return null;
		}
		
		for (int i = 0; i < _itemInfoScript._itemInfo.Length; i++)
		{
			if (_itemInfoScript._itemInfo[i].UniqueID == itemUID)
			{
				return _itemInfoScript.GetItemGradeName(i);
			}
		}	

		return null;
	}

	/// <summary>
	/// Weapons list attack and defense, each only if its base value is above 0 and each followed by
	/// a space, e.g. base attack 10 with an enchant bonus of 2 shows 12; a weapon with both at 0
	/// gives an empty string. Other types take the table's localized option text, which ignores the
	/// enchant level.
	/// </summary>
	string FindItemOption(int itemUID, int enchantLevel)
	{
		if (itemUID == 0)
		{
			return null;
		}

		string option = string.Empty;

		for (int i = 0; i < _itemInfoScript._itemInfo.Length; i++)
		{
			if (_itemInfoScript._itemInfo[i].UniqueID == itemUID)
			{
				// 무기(AP, DF % 인챈트 프리티션)
				if(_itemInfoScript._itemInfo[i].itemType == (int)ITEM.ITEMTYPE.WEAPON)
				{
					if(_itemInfoScript._itemInfo[i].attack>0)
					{
						float atkPower = _itemInfoScript._itemInfo[i].attack + DBManager.instance.GetEnchantAttack(enchantLevel);
						option += Localization.WRD_ATTACKPOWER() + " " + atkPower.ToString() + " ";
					}
					if(_itemInfoScript._itemInfo[i].defense>0)
					{
						float defPower = _itemInfoScript._itemInfo[i].defense + DBManager.instance.GetEnchantDefense(enchantLevel);
						option += Localization.WRD_DEFENSE() + " " + defPower.ToString() + " ";
					}
				
					return option;
				}
				//나머지 심볼, 방어구
				else
				{
						return _itemInfoScript.GetItemOption(i);
				}
			}
		}	
		
		return null;
	}
	
	/// <summary>
	/// The stat text is the matching entry's option2; null for 0 or no match.
	/// </summary>
	string FindItemStat(int itemUID)
	{
		if (itemUID == 0)
		{
			return null;
		}
		
		for (int i = 0; i < _itemInfoScript._itemInfo.Length; i++)
		{
			if (_itemInfoScript._itemInfo[i].UniqueID == itemUID)
			{
				return _itemInfoScript._itemInfo[i].option2.ToString();
			}
		}	
		
		return null;                                   
	}

	/// <summary>
	/// A UID of 0 gives an empty string, but no match gives null.
	/// </summary>
	string FindItemName(int itemUID)
	{
		if (itemUID == 0)
		{
			return string.Empty;
		}
		
		for (int i = 0; i < _itemInfoScript._itemInfo.Length; i++)
		{
			if (_itemInfoScript._itemInfo[i].UniqueID == itemUID)
			{
				return _itemInfoScript.GetItemName(i);
			}
		}	
		
		return null;
	}

	/// <summary>
	/// Position of the first table entry with this UniqueID, or -1 for a UID of 0 or no match.
	/// </summary>
	int FindItemListIndex(int itemUID)
	{
		if (itemUID == 0)
		{
			return -1;
		}

		for (int i = 0; i < _itemInfoScript._itemInfo.Length; i++)
		{
			if (_itemInfoScript._itemInfo[i].UniqueID == itemUID)
			{
				return i;
			}
		}	

		return -1;
	}
	
}
