using UnityEngine;

/// <summary>
/// The shop's price table: one SHOPITEM row per item (skills in rows of their own), with the price
/// in each language's column.
/// </summary>
public class ShopItemList : MonoBehaviour {

	public SHOPITEM[] _shopItemList;

	/// <summary>
	/// Returns the row's price for Version.LANGUAGE_ID, or 0 when the item has no row; an item's price
	/// (skill false) asked for an id with no item row is the skill row's.
	/// </summary>
	public int GetItemPrice(int uID, bool skill)
	{
		for (int i = 0; i < _shopItemList.Length; i++)
		{
			if (_shopItemList[i].UniqueID == uID && _shopItemList[i].skill == skill)
			{
				if (Version.LANGUAGE_ID == (int)Version.eLanguage.ENGLISH)
					return _shopItemList[i].priceENG;
				else if (Version.LANGUAGE_ID == (int)Version.eLanguage.JAPAN)
					return _shopItemList[i].priceJP;
				else if (Version.LANGUAGE_ID == (int)Version.eLanguage.HK)
					return _shopItemList[i].priceHK;
				return _shopItemList[i].price;
			}
		}
		return skill ? 0 : GetItemPrice(uID, true);
	}

	/// <summary>
	/// 0 = gold, 1 = ruby; an item with no row is sold for gold.
	/// </summary>
	public int GetItemCurrencyType(int uID)
	{
		for (int i = 0; i < _shopItemList.Length; i++)
		{
			if (_shopItemList[i].UniqueID == uID)
				return _shopItemList[i].currencyType;
		}
		return (int)DBManager.eItemCurrencyType.ITEM_TYPE_GOLD;
	}
}
