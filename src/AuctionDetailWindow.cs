/*
 * Shows and hides an auction item detail panel made of child objects under this transform. Open
 * turns on the panel texture, the action buttons chosen by mode, the close button and every text
 * field. It fills them from the item table that Awake loads from DBManager. Each field comes from
 * a helper that scans that table linearly for the matching UniqueID, and an itemUID of 0
 * short-circuits to null or 0. Close turns off every child element whatever mode was used, so it
 * undoes any Open.
 */
using UnityEngine;

public class AuctionDetailWindow : MonoBehaviour
{
	/// <summary>
	/// Values passed as the int mode argument of Open.
	/// </summary>
	public enum eMode
	{
		PURCHASE_MODE = 0,		// 구매 모드
		CANCEL_MODE,			// 등록 취소 모드
	}


	/// <summary>
	/// Item table fetched once in Awake. Every Find helper reads it, so Open requires Awake to have
	/// run.
	/// </summary>
	private ItemInfo _itemInfoScript;

	// Use this for initialization
	void Awake ()
	{
		_itemInfoScript = DBManager.GetItemInfoTable();
	}
	
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	public void Open(
			int mode,
			string itemName,
			int itemUID,
			int enchantLevel,
			int dDay,
			int	price,
			int maxPrice,
			string seller
		)
	{
		// Open only enables elements and never hides the buttons of the other mode. Switching
		// modes therefore relies on Close having run first. A mode matching neither value shows
		// only the close button and the texts.
		guiTexture.enabled = true;
		
		// BUY NOW / BID 버튼
		MyGUIBtn guiBtn = null;
		// 구매 모드일 경우
		if (mode == (int)eMode.PURCHASE_MODE)
		{
			transform.FindChild("btn_buy_now").guiTexture.enabled = true;
			guiBtn = transform.FindChild("btn_buy_now").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
			guiBtn.SetBtnEnable(true);
			transform.FindChild("btn_bid").guiTexture.enabled = true;
		}
		else if (mode == (int)eMode.CANCEL_MODE)// 등록 취소 모드일 경우
		{
			transform.FindChild("btn_cancel").guiTexture.enabled = true;
			guiBtn = transform.FindChild("btn_cancel").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
			guiBtn.SetBtnEnable(true);
		}
		
		// 닫기 버튼
		transform.FindChild("btn_close").guiTexture.enabled = true;
		guiBtn = transform.FindChild("btn_close").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		guiBtn.SetBtnEnable(true);
		
		//아이콘
		transform.FindChild("icon").guiTexture.enabled = true;
		transform.FindChild("icon").guiTexture.texture = FindItemTexture(itemUID);
		//아이템 이름
		transform.FindChild("GT_ItemName").guiText.enabled = true;
		transform.FindChild("GT_ItemName").guiText.text = itemName;
		//레벨 "[00][등급]"
		transform.FindChild("GT_Level").guiText.enabled = true;
		// For a zero or unknown UID both helpers return null, and the text becomes a single space.
		transform.FindChild("GT_Level").guiText.text = FindItemLevel(itemUID) + " " + FindItemGrade(itemUID);
		//옵션1(공격력,방어력)
		transform.FindChild("GT_Option1").guiText.enabled = true;
		transform.FindChild("GT_Option1").guiText.text = FindItemOption(itemUID, enchantLevel);
		//옵션2(HP,MP,크리티컬,매직,파이어...)
		transform.FindChild("GT_Option2").guiText.enabled = true;
		transform.FindChild("GT_Option2").guiText.text = FindItemStat(itemUID);
		//남은날짜 "경매 종료 : D - 7"
		transform.FindChild("GT_STATIC_EndDate").guiText.enabled = true;
		// dDay is shown exactly as given, so 7 appears as "D-7" after the label.
		transform.FindChild("GT_STATIC_EndDate").guiText.text = Localization.WRD_AUCTION_END_DATE() + " :\t\tD-" + dDay.ToString();
		//즉시 구매 가격 "즉시 구매 가격 : 000"
		transform.FindChild("GT_STATIC_Price").guiText.enabled = true;
		transform.FindChild("GT_STATIC_Price").guiText.text = Localization.WRD_AUCTION_BUY_NOW_PRICE() + " :\t\t" + price.ToString();
		//입찰가 "입찰가 : 000"
		transform.FindChild("GT_STATIC_MaxPrice").guiText.enabled = true;
		transform.FindChild("GT_STATIC_MaxPrice").guiText.text = Localization.WRD_AUCTION_MAX_PRICE() + " :\t\t" + maxPrice.ToString();
		//등록 캐릭 "등록 캐릭 : 로키"
		transform.FindChild("GT_STATIC_RegChar").guiText.enabled = true;
		transform.FindChild("GT_STATIC_RegChar").guiText.text = Localization.WRD_AUCTION_SELLER() + " :\t\t" + seller;
	}

	public void Close()
	{
		guiTexture.enabled = false;
		// BUY NOW / BID 버튼
		MyGUIBtn guiBtn = null;
		// All buttons are disabled regardless of which mode opened the panel, so the next Open
		// starts from a hidden state.
		transform.FindChild("btn_buy_now").guiTexture.enabled = false;
		guiBtn = transform.FindChild("btn_buy_now").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		guiBtn.SetBtnEnable(false);
		transform.FindChild("btn_bid").guiTexture.enabled = false;

		transform.FindChild("btn_cancel").guiTexture.enabled = false;
		guiBtn = transform.FindChild("btn_cancel").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		guiBtn.SetBtnEnable(false);

		transform.FindChild("btn_close").guiTexture.enabled = false;
		guiBtn = transform.FindChild("btn_close").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		guiBtn.SetBtnEnable(false);

		transform.FindChild("icon").guiTexture.enabled = false;
		transform.FindChild("GT_ItemName").guiText.enabled = false;
		transform.FindChild("GT_Level").guiText.enabled = false;
		transform.FindChild("GT_Option1").guiText.enabled = false;
		transform.FindChild("GT_Option2").guiText.enabled = false;
		transform.FindChild("GT_STATIC_EndDate").guiText.enabled = false;
		transform.FindChild("GT_STATIC_Price").guiText.enabled = false;
		transform.FindChild("GT_STATIC_MaxPrice").guiText.enabled = false;
		transform.FindChild("GT_STATIC_RegChar").guiText.enabled = false;
	}

	private int GetOwnedItemIndex(int ownedUID)
	{
		// Returns the list position of the owned item whose uID matches, or -1 when none does.
		for (int i=0; i<DBManager.instance.MyOwnedItemList.Count; ++i)
		{
			OwnedItemInfo item = (OwnedItemInfo)DBManager.instance.MyOwnedItemList[i];
			if (item.uID == ownedUID)
			{
				return i;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Only a positive base value gets the enchant bonus, so an item with no attack stays at 0.
	/// </summary>
	private float CalcAttack(float attack, int enchantLevel)
	{
		//강화 수치 만큼 더해준다. 레벨 0일때는 enchant[0]을 더해준다.
		if (attack > 0)
		{
			attack += DBManager.instance.GetEnchantAttack(enchantLevel);
		}
		
		return attack;
	}
	
	/// <summary>
	/// Same rule as CalcAttack: a zero or negative base defense is returned unchanged.
	/// </summary>
	private float CalcDefense(float defense, int enchantLevel)
	{
		if (defense > 0)
		{
			defense += DBManager.instance.GetEnchantDefense(enchantLevel);
		}
		
		return defense;
	}

	private Texture2D FindItemTexture(int itemUID)
	{
		if (itemUID == 0)
		{
			return null;
		}
		// The first matching row wins, and a UID missing from the table yields null.
		for (int i = 0; i < _itemInfoScript._itemInfo.Length; ++i)
		{
			if (_itemInfoScript._itemInfo[i].UniqueID == itemUID)
			{
				return _itemInfoScript._itemInfo[i].texture;
			}
		}
		
		return null;
	}

	private float FindItemAttack(int itemUID)
	{
		if (itemUID == 0)
		{
			return 0;
		}
		for (int i = 0; i < _itemInfoScript._itemInfo.Length; ++i)
		{
			if (_itemInfoScript._itemInfo[i].UniqueID == itemUID)
			{
				return _itemInfoScript._itemInfo[i].attack;
			}
		}
		
		return 0;
	}

	private float FindItemDefense(int itemUID)
	{
		if (itemUID == 0)
		{
			return 0;
		}
		for (int i = 0; i < _itemInfoScript._itemInfo.Length; ++i)
		{
			if (_itemInfoScript._itemInfo[i].UniqueID == itemUID)
			{
				return _itemInfoScript._itemInfo[i].defense;
			}
		}
		
		return 0;
	}

	private string FindItemLevel(int itemUID)
	{
		if (itemUID == 0)
		{
			return null;
		}
		for (int i = 0; i < _itemInfoScript._itemInfo.Length; ++i)
		{
			if (_itemInfoScript._itemInfo[i].UniqueID == itemUID)
			{
				// Builds the level label, a colon and the level number, for example the label
				// followed by ":12".
				return Localization.WRD_LEVEL() + ":" +_itemInfoScript._itemInfo[i].level.ToString();
			}
		}
		
		return null;
	}

	private string FindItemGrade(int itemUID)
	{
		if (itemUID == 0)
		{
			return null;
		}
		for (int i = 0; i < _itemInfoScript._itemInfo.Length; ++i)
		{
			if (_itemInfoScript._itemInfo[i].UniqueID == itemUID)
			{
				// The grade name is looked up by row index, not by UID.
				return _itemInfoScript.GetItemGradeName(i);
			}
		}
		
		return null;
	}

	private string FindItemOption(int itemUID, int enchantLevel)
	{
		if (itemUID == 0)
		{
			return null;
		}
		string itemOption = string.Empty;
		for (int i = 0; i < _itemInfoScript._itemInfo.Length; ++i)
		{
			if (_itemInfoScript._itemInfo[i].UniqueID == itemUID)
			{
				// Weapons list attack and defense with the enchant bonus added. A base attack of
				// 12 with a bonus of 3 from GetEnchantAttack produces the attack label followed by
				// "15 ". Each part needs a positive base value, so a weapon with neither returns
				// an empty string rather than null.
				if (_itemInfoScript._itemInfo[i].itemType == (int)ITEM.ITEMTYPE.WEAPON)
				{
					float attack;
					float defense;
					if (_itemInfoScript._itemInfo[i].attack > 0)
					{
						attack = (_itemInfoScript._itemInfo[i].attack + DBManager.instance.GetEnchantAttack(enchantLevel));
						itemOption += Localization.WRD_ATTACKPOWER() + " " + attack.ToString() + " ";
					}
					if (_itemInfoScript._itemInfo[i].defense > 0)
					{
						defense = (_itemInfoScript._itemInfo[i].defense + DBManager.instance.GetEnchantDefense(enchantLevel));
						itemOption += Localization.WRD_DEFENSE() + " " + defense.ToString() + " ";
					}
					return itemOption;
				}
				else
				{
					// Other item types use the table's own option text, which takes the row index
					// and ignores enchantLevel.
					return _itemInfoScript.GetItemOption(i);
				}
			}
		}
		
		return null;
	}

	private string FindItemStat(int itemUID)
	{
		if (itemUID == 0)
		{
			return null;
		}
		for (int i = 0; i < _itemInfoScript._itemInfo.Length; ++i)
		{
			if (_itemInfoScript._itemInfo[i].UniqueID == itemUID)
			{
				// Shows option2 in its default numeric string form, with no label in front.
				return _itemInfoScript._itemInfo[i].option2.ToString();
			}
		}
		
		return null;
	}
}
