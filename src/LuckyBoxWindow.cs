/*
 * Browses the items a lucky box can give, three per page, and lets the player buy from it with
 * gold or with an item ticket. Open asks DBManager to load the box's item list; on success it
 * shows the controls, sets the static _price by purchase type and fills the first page through
 * SetItemInfo, and on failure it shows the returned message in the notice console. Paging changes
 * the static pageNumber and refills the three slots from DBManager.instance.LuckyBox. Item id 0
 * means gold throughout; other ids are found by linear search in the item info table.
 */
using UnityEngine;

public class LuckyBoxWindow : MonoBehaviour
{
	public Texture2D _goldTexture;
	/// <summary>
	/// Static, so the price and box id set by Open are shared across instances and readable from
	/// other scripts; Close resets _boxID to 0 but leaves _price.
	/// </summary>
	public static int _price;
	public static int _boxID;
	private ItemInfo _itemInfoScript;
	/// <summary>
	/// Static page index, starting at 1; Open resets it to 1 on every call.
	/// </summary>
	private static int pageNumber = 1;

	void Awake()
	{
		_itemInfoScript 	= DBManager.GetItemInfoTable();
		Close();
	}
	void Start()
	{

	}

	/// <summary>
	/// Besides hiding every child, Close resets the Option and Stat labels to their placeholder
	/// prefixes and blanks the rest.
	/// </summary>
	public void Close()
	{
		_boxID = 0;
		transform.guiTexture.enabled = false;

		transform.FindChild("btn_lb_page_next").guiTexture.enabled = false;
		MyGUIBtn btnScript = transform.FindChild("btn_lb_page_next").transform.GetComponent("MyGUIBtn")as MyGUIBtn;
		btnScript.SetBtnEnable(false);

		transform.FindChild("btn_lb_page_prev").guiTexture.enabled = false;
		btnScript = transform.FindChild("btn_lb_page_prev").transform.GetComponent("MyGUIBtn")as MyGUIBtn;
		btnScript.SetBtnEnable(false);

		transform.FindChild("btn_lb_get_item").guiTexture.enabled = false;
		btnScript = transform.FindChild("btn_lb_get_item").transform.GetComponent("MyGUIBtn")as MyGUIBtn;
		btnScript.SetBtnEnable(false);

		transform.FindChild("btn_lb_get_item_gold").guiTexture.enabled = false;
		btnScript = transform.FindChild("btn_lb_get_item_gold").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btnScript.SetBtnEnable(false);

		transform.FindChild("btn_lb_close").guiTexture.enabled = false;
		btnScript = transform.FindChild("btn_lb_close").transform.GetComponent("MyGUIBtn")as MyGUIBtn;
		btnScript.SetBtnEnable(false);

		for(int i=0;i<3;i++)
		{
			transform.FindChild("lb_icon"+i.ToString()).guiTexture.enabled = false;
			transform.FindChild("lb_item_info_bar"+i.ToString()).guiTexture.enabled = false;
			transform.FindChild("GT_LB_ItemName"+i.ToString()).guiText.enabled = false;
			transform.FindChild("GT_LB_ItemName"+i.ToString()).guiText.text = string.Empty;
			transform.FindChild("GT_LB_Status"+i.ToString()).guiText.enabled = false;
			transform.FindChild("GT_LB_Status"+i.ToString()).guiText.text = string.Empty;

			transform.FindChild("GT_LB_Level"+i.ToString()).guiText.enabled = false;
			transform.FindChild("GT_LB_Level"+i.ToString()).guiText.text = string.Empty;
			transform.FindChild("GT_LB_Option"+i.ToString()).guiText.enabled = false;
			transform.FindChild("GT_LB_Option"+i.ToString()).guiText.text = "Option:";
			transform.FindChild("GT_LB_Stat"+i.ToString()).guiText.enabled = false;
			transform.FindChild("GT_LB_Stat"+i.ToString()).guiText.text = "Stat:";
		}

		transform.FindChild("GT_LB_Page").guiText.enabled = false;
		transform.FindChild("GT_LB_Page").guiText.text = string.Empty;

		transform.FindChild("GT_LB_Price").guiText.enabled = false;
		transform.FindChild("GT_LB_Price").guiText.text = string.Empty;
	}

	/// <summary>
	/// Returns true only when the item list loads. type 1 enables the gold purchase button and type
	/// 2 the ticket button; for any other value neither button is enabled and the price text is not
	/// written.
	/// </summary>
	public bool Open(int boxID, int type)
	{
		pageNumber = 1;
		_boxID = boxID;
		string msg = string.Empty;

		// check "is empty lucky box item list"
		if(DBManager.instance.LoadLuckyBoxItemList(boxID, out msg) == true)
		{
			transform.guiTexture.enabled = true;

			transform.FindChild("btn_lb_page_next").guiTexture.enabled = true;
			MyGUIBtn btnScript = transform.FindChild("btn_lb_page_next").transform.GetComponent("MyGUIBtn")as MyGUIBtn;
			btnScript.SetBtnEnable(true);

			transform.FindChild("btn_lb_page_prev").guiTexture.enabled = true;
			btnScript = transform.FindChild("btn_lb_page_prev").transform.GetComponent("MyGUIBtn")as MyGUIBtn;
			btnScript.SetBtnEnable(true);

			// The gold price depends on the language build: 5000 for Japan, 10000 otherwise.
			if(type == 1) // buy gold item
			{
				if(Version.LANGUAGE_ID == (int)Version.eLanguage.JAPAN)
				{
					_price = 5000;
				}else{
					_price = 10000;
				}
				
				transform.FindChild("btn_lb_get_item_gold").guiTexture.enabled = true;
				btnScript = transform.FindChild("btn_lb_get_item_gold").transform.GetComponent("MyGUIBtn")as MyGUIBtn;
				btnScript.SetBtnEnable(true);
			}
			else if(type == 2) // buy item with item ticket
			{
				// A ticket purchase costs one, and no price is shown for it.
				_price = 1;
				transform.FindChild("btn_lb_get_item").guiTexture.enabled = true;
				btnScript = transform.FindChild("btn_lb_get_item").transform.GetComponent("MyGUIBtn")as MyGUIBtn;
				btnScript.SetBtnEnable(true);
			}

			transform.FindChild("btn_lb_close").guiTexture.enabled = true;
			btnScript = transform.FindChild("btn_lb_close").transform.GetComponent("MyGUIBtn")as MyGUIBtn;
			btnScript.SetBtnEnable(true);

			for(int i=0;i<3;i++)
			{
				transform.FindChild("lb_icon"+i.ToString()).guiTexture.enabled = true;
				transform.FindChild("lb_item_info_bar"+i.ToString()).guiTexture.enabled = true;
				transform.FindChild("GT_LB_ItemName"+i.ToString()).guiText.enabled = true;
				transform.FindChild("GT_LB_ItemName"+i.ToString()).guiText.text = string.Empty;
				transform.FindChild("GT_LB_Status"+i.ToString()).guiText.enabled = true;
				transform.FindChild("GT_LB_Status"+i.ToString()).guiText.text = string.Empty;
				transform.FindChild("GT_LB_Level"+i.ToString()).guiText.enabled = true;
				transform.FindChild("GT_LB_Level"+i.ToString()).guiText.text = "Level:1";
				transform.FindChild("GT_LB_Option"+i.ToString()).guiText.enabled = true;
				transform.FindChild("GT_LB_Option"+i.ToString()).guiText.text = "Option:";
				transform.FindChild("GT_LB_Stat"+i.ToString()).guiText.enabled = true;
				transform.FindChild("GT_LB_Stat"+i.ToString()).guiText.text = "Stat:";
			}

			transform.FindChild("GT_LB_Page").guiText.enabled = true;
			transform.FindChild("GT_LB_Page").guiText.text = string.Empty;
			
			transform.FindChild("GT_LB_Price").guiText.enabled = true;
			
			if(type == 2)
				transform.FindChild("GT_LB_Price").guiText.text = string.Empty;
			else if(type == 1)
				transform.FindChild("GT_LB_Price").guiText.text = _price.ToString();


			// Must run after the list has loaded, since it reads DBManager.instance.LuckyBox and
			// the page count.
			SetItemInfo();
			return true;
		}
		else	// no item in lucky box item list
		{
			// Clearing the box id means a failed open leaves no box selected.
			_boxID = 0;

			// Needs a scene object named "NoticeConsole"; the message is hidden again after 2
			// seconds.
			GameObject noticeConsole = GameObject.Find("NoticeConsole");
			NoticeConsole noticeConsoleScript = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
			noticeConsoleScript.ShowMsg(msg);
			noticeConsoleScript.HideMsg(2.0f);
		}
		return false;
	}


	
	/// <summary>
	/// Maps a slot 0..2 on the current page to a list index, e.g. page 2, slot 1 gives (2-1)*3 + 1
	/// = 4.
	/// </summary>
	private int GetItemIndex(int index)
	{
		int startIndex = (pageNumber-1)*3;
		index += startIndex;
		return index;
	}

	/// <summary>
	/// Returns 0 for a slot past the end of the list, which is the same id used for gold.
	/// </summary>
	public int GetSelectedItemUID(int index)
	{
		int i = GetItemIndex(index);
		if(i >= DBManager.instance.LuckyBox.Count)
			return 0;
		return ((LuckyBoxItemInfo)(DBManager.instance.LuckyBox[i])).itemUID;
	}


	/// <summary>
	/// With an empty list GetTotalPage is 0, so the page never advances.
	/// </summary>
	public void SetPageNext()
	{
		if(pageNumber < GetTotalPage())
		{
			pageNumber++;
			SetItemInfo();
		}
	}


	public void SetPagePrev()
	{
		if(pageNumber>1)
		{
			pageNumber--;
			SetItemInfo();
		}
	}

	/// <summary>
	/// Slots past the end of the list are blanked. Filled slots show count, name, icon, level and
	/// grade, option text at enchant level 0, and stat, each looked up from the slot's item id.
	/// </summary>
	public void SetItemInfo()
	{
		for(int i=0;i<3;i++)
		{
			int index = GetItemIndex(i);
			if(index >= DBManager.instance.LuckyBox.Count)
			{
				transform.FindChild("GT_LB_Status"+i.ToString()).guiText.text = string.Empty;
				transform.FindChild("GT_LB_ItemName"+i.ToString()).guiText.text = string.Empty;
				
				// A nonzero id skips the gold texture, so the icon becomes null unless the table
				// holds that id.
				transform.FindChild("lb_icon"+i.ToString()).guiTexture.texture = FindItemTexture(-100);
				
				transform.FindChild("GT_LB_Level"+i.ToString()).guiText.text = string.Empty;
				transform.FindChild("GT_LB_Option"+i.ToString()).guiText.text = string.Empty;
				transform.FindChild("GT_LB_Stat"+i.ToString()).guiText.text = string.Empty;
				

			}else{
				string count = ((LuckyBoxItemInfo)(DBManager.instance.LuckyBox[index])).count.ToString() + " " + Localization.WRD_EA();
				transform.FindChild("GT_LB_Status"+i.ToString()).guiText.text = count;
				transform.FindChild("GT_LB_ItemName"+i.ToString()).guiText.text = FindItemName(GetSelectedItemUID(i));
				
				transform.FindChild("lb_icon"+i.ToString()).guiTexture.texture = FindItemTexture(GetSelectedItemUID(i));
				
				// FindItemLevel and FindItemGrade return null for gold, which concatenates as
				// empty, leaving just a space.
				transform.FindChild("GT_LB_Level"+i.ToString()).guiText.text = FindItemLevel(GetSelectedItemUID(i)) + " " + FindItemGrade(GetSelectedItemUID(i));
				transform.FindChild("GT_LB_Option"+i.ToString()).guiText.text = FindItemOption(GetSelectedItemUID(i),0);
				transform.FindChild("GT_LB_Stat"+i.ToString()).guiText.text = FindItemStat(GetSelectedItemUID(i));
				
			}
		}
		
		// Shown as "current/total", e.g. page 3 of 7 items reads "3/3".
		int totalPage = GetTotalPage();
		transform.FindChild("GT_LB_Page").guiText.text = pageNumber.ToString() + "/" + totalPage.ToString();
	}

	private int GetTotalPage()
	{
		// Ceiling division by the page size: 7 items give 7 / 3 = 2 plus 1 for the remainder, so 3
		// pages.
		int totalPage = DBManager.instance.LuckyBox.Count / 3;
		if(DBManager.instance.LuckyBox.Count % 3 > 0)
			totalPage++;
		
		return totalPage;
	}


	
	private Texture2D FindItemTexture(int itemUID)
	{

		if(itemUID == 0)
			return _goldTexture;


		for(int i=0;i<_itemInfoScript._itemInfo.Length;i++)
		{
			if(_itemInfoScript._itemInfo[i].UniqueID == itemUID)
			{

				return _itemInfoScript._itemInfo[i].texture;	
			}
			
		}
		return null;
		
	}
	
	/// <summary>
	/// Gives the localized level word, a colon and the level number, or null for gold or an unknown
	/// id.
	/// </summary>
	private string FindItemLevel(int itemUID)
	{
		if(itemUID == 0)
			return null;

		for(int i=0;i<_itemInfoScript._itemInfo.Length;i++)
		{
			if(_itemInfoScript._itemInfo[i].UniqueID == itemUID)
			{
				return Localization.WRD_LEVEL() +":" + _itemInfoScript._itemInfo[i].level.ToString();
			}
		}
		return null;
		
	}


	private string FindItemGrade(int itemUID)
	{
		if(itemUID == 0)
			return null;

		for(int i=0;i<_itemInfoScript._itemInfo.Length;i++)
		{
			if(_itemInfoScript._itemInfo[i].UniqueID == itemUID)
			{
				return _itemInfoScript.GetItemGradeName(i);
			}
		}
		return null;
		
	}

	/// <summary>
	/// For weapons it builds text from attack and defense, each added only if above zero, plus the
	/// enchant bonus for the given level, each part followed by a space. Other item types use the
	/// table's option text. Gold returns the jackpot word, and an unknown id returns null.
	/// </summary>
	private string FindItemOption(int itemUID, int enchantLevel)
	{

		if(itemUID == 0)
			return Localization.WRD_GOLD_JACKPOT();

		string itemOption = string.Empty;
		for(int i=0;i<_itemInfoScript._itemInfo.Length;i++)
		{
			if(_itemInfoScript._itemInfo[i].UniqueID == itemUID)
			{
				if(_itemInfoScript._itemInfo[i].itemType == (int)ITEM.ITEMTYPE.WEAPON)
				{
					if(_itemInfoScript._itemInfo[i].attack > 0)
					{	
						float attackPoint = _itemInfoScript._itemInfo[i].attack + DBManager.instance.GetEnchantAttack(enchantLevel);
						itemOption += Localization.WRD_ATTACKPOWER() + " " + attackPoint.ToString() + " ";
					}

					if(_itemInfoScript._itemInfo[i].defense > 0)
					{
						float defensePoint = _itemInfoScript._itemInfo[i].defense + DBManager.instance.GetEnchantDefense(enchantLevel);
						itemOption += Localization.WRD_DEFENSE() + " " + defensePoint.ToString() + " ";
					}

					return itemOption;
				}
				else
				{
					itemOption = _itemInfoScript.GetItemOption(i);
					return itemOption;
				}
			}
		}
		return null;
		
	}
	
	/// <summary>
	/// Returns the entry's option2 value as text, or null for gold or an unknown id.
	/// </summary>
	private string FindItemStat(int itemUID)
	{
		if(itemUID == 0)
			return null;

		for(int i=0;i<_itemInfoScript._itemInfo.Length;i++)
		{
			if(_itemInfoScript._itemInfo[i].UniqueID == itemUID)
			{
				return _itemInfoScript._itemInfo[i].option2.ToString();
			}
		}
		return null;
		
	}
	

	
	private string FindItemName(int itemUID)
	{

		if(itemUID == 0)
			return Localization.WRD_GOLD();

		for(int i=0;i<_itemInfoScript._itemInfo.Length;i++)
		{
			if(_itemInfoScript._itemInfo[i].UniqueID == itemUID)
			{

				return _itemInfoScript.GetItemName(i);	
			}
			
		}
		return null;
		
	}
	
	
	/// <summary>
	/// Returns the item's position in the info table, or -1 for gold or an id not in the table.
	/// </summary>
	private int FindItemListIndex(int itemUID)
	{
		
		
		if(itemUID == 0)
			return -1;

		for(int i=0;i<_itemInfoScript._itemInfo.Length;i++)
		{
			if(_itemInfoScript._itemInfo[i].UniqueID == itemUID)
			{

				return i;	
			}
			
		}
		return -1;
		
	}
}
