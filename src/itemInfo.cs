/*
 * Holds the item table as an array of ITEM records and answers lookups on it. Name and option text
 * are read by array position in the language given by Version.LANGUAGE_ID, with English as
 * fallback. Weapons get a localized grade label. The UID searches scan the array from the start
 * for a matching UniqueID.
 */
using UnityEngine;

public class ItemInfo : MonoBehaviour {
	
	/// <summary>
	/// Potion slots, as ITEM.partsType of a potion: the character's own and the party's.
	/// </summary>
	public enum ePotionPart
	{
		POTION_PART = -1,
		SECOND_POTION_PART = -2
	};
	
	/// <summary>
	/// An array position here is the item_index the name, option and grade getters take;
	/// SearchItemInfoIndexByUID turns a UniqueID into one.
	/// </summary>
	public ITEM[] _itemInfo;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public string GetItemName(int item_index)
	{
		if(Version.LANGUAGE_ID == (int)Version.eLanguage.KOREA){
			return _itemInfo[item_index].nameKR.ToString();
		}
		else if(Version.LANGUAGE_ID == (int)Version.eLanguage.JAPAN){
			return _itemInfo[item_index].nameJP.ToString();
		}
		else if(Version.LANGUAGE_ID == (int)Version.eLanguage.ENGLISH){
			return _itemInfo[item_index].nameENG.ToString();
		}
		else if(Version.LANGUAGE_ID == (int)Version.eLanguage.HK){
			return _itemInfo[item_index].nameHK.ToString();
		}
		// Any language not listed above falls back to the English name.
		return _itemInfo[item_index].nameENG.ToString();	
		
	}
	public string GetItemOption(int item_index)
	{
		if(Version.LANGUAGE_ID == (int)Version.eLanguage.KOREA){
			// Korean option text sits in the field with no language suffix.
			return _itemInfo[item_index].option.ToString();
		}
		else if(Version.LANGUAGE_ID == (int)Version.eLanguage.JAPAN){
			return _itemInfo[item_index].optionJP.ToString();
		}
		else if(Version.LANGUAGE_ID == (int)Version.eLanguage.ENGLISH){
			return _itemInfo[item_index].optionENG.ToString();
		}
		else if(Version.LANGUAGE_ID == (int)Version.eLanguage.HK){
			return _itemInfo[item_index].optionHK.ToString();
		}
		return _itemInfo[item_index].optionENG.ToString();
	}

	public string GetItemGradeName(int item_index)
	{
		// Non-weapons and unknown grades give an empty string, so callers can append the result
		// without a check.
		if (_itemInfo[item_index].itemType != (int)ITEM.ITEMTYPE.WEAPON)
		{
			return string.Empty;
		}

		int Grade = _itemInfo[item_index].grade;

		if (Grade == (int)ITEM.WEAPONGRADE.NORMAL)
		{
			return Localization.WRD_GRADE() + " : " + Localization.WRD_GRADE_NORMAL();
		}
		else if (Grade == (int)ITEM.WEAPONGRADE.CASH)
		{
			return Localization.WRD_GRADE() + " : " + Localization.WRD_GRADE_CASH();
		}
		else if (Grade == (int)ITEM.WEAPONGRADE.RARE)
		{
			return Localization.WRD_GRADE() + " : " + Localization.WRD_GRADE_RARE();
		}

		return string.Empty;
	}

	/// <summary>
	/// Gives -1 when no entry matches, which callers must check before indexing the array.
	/// </summary>
	public int SearchItemInfoIndexByUID(int itemUID)
	{
		for ( int i = 0 ; i < _itemInfo.Length ; i++ )
		{
			if ( _itemInfo[i].UniqueID == itemUID )
			{
				return i;
			}
		}
		return -1;
	}

	public Texture2D FindItemTexture(int itemUID)
	{
		if ( itemUID == 0 )
		{
			return null;
		}

		for ( int i = 0 ; i < _itemInfo.Length ; i++ )
		{
			if ( _itemInfo[i].UniqueID == itemUID )
			{
				return _itemInfo[i].texture;
			}
		}
		return null;
		
	}

	/// <summary>
	/// Only weapon entries with this UID count; the first such gives true if its grade is rare, and
	/// a UID of 0, no match or only non-weapon matches give false.
	/// </summary>
	public bool IsRare(int itemUID)
	{
		if ( itemUID == 0 )
		{
			return false;
		}
		
		for ( int i = 0 ; i < _itemInfo.Length ; i++ )
		{
			if ( _itemInfo[i].UniqueID == itemUID && _itemInfo[i].itemType == (int)ITEM.ITEMTYPE.WEAPON )
			{
				if (_itemInfo[i].grade == (int)ITEM.WEAPONGRADE.RARE)
					return true;
				else
					return false;
			}
		}

		return false;
	}

}
