/*
 * Shows an upgrade dialog for one owned item and records which item it is. Open finds the item in
 * DBManager's owned list by its owned uID and stores that uID and the item's enchant level in the
 * two statics. It then shows the background, both buttons, the icon, the name with its "+level"
 * and the stone count the caller passes in. Close hides the same parts, and SetButton switches a
 * button's texture and its MyGUIBtn together.
 */
using UnityEngine;

/// <summary>
/// Upgrade dialog for one owned item. Open keeps the item in the statics that the shop reads when
/// btn_upgrade_stone is pressed; Close hides the parts.
/// </summary>
public class EnchantWindow : MonoBehaviour {

	ItemInfo _itemInfoScript;

	public static int ownedUIDToEnchant;
	/// <summary>
	/// The item's enchant level before the upgrade.
	/// </summary>
	public static int enchantLevel;

	void Awake()
	{
		_itemInfoScript = DBManager.GetItemInfoTable();
		// Starts hidden. Each named child must exist, because for a missing one FindChild returns
		// null and the access that follows throws.
		Close();
	}

	public void Open(int ownedUID, int ownedStoneCount)
	{
		ownedUIDToEnchant = ownedUID;
		// An owned uID that is not in the list leaves level 0 and itemUID 0. The loop does not
		// stop at a match, so with duplicate uIDs the last one wins.
		enchantLevel = 0;
		int itemUID = 0;
		for (int i = 0; i < DBManager.instance.MyOwnedItemList.Count; i++)
		{
			OwnedItemInfo owned = (OwnedItemInfo)DBManager.instance.MyOwnedItemList[i];
			if (owned.uID == ownedUID)
			{
				enchantLevel = owned.enchantLevel;
				itemUID = owned.itemUID;
			}
		}

		transform.guiTexture.enabled = true;
		SetButton("btn_upgrade_stone", true);
		SetButton("btn_cancel_upgrade", true);

		int index = _itemInfoScript.SearchItemInfoIndexByUID(itemUID);
		transform.FindChild("icon").guiTexture.enabled = true;
		transform.FindChild("icon").guiTexture.texture = _itemInfoScript.FindItemTexture(itemUID);
		transform.FindChild("GT_ItemName").guiText.enabled = true;
		// With no table row the name part is empty, so an item at level 3 shows just " +3".
		transform.FindChild("GT_ItemName").guiText.text = (index == -1 ? string.Empty : _itemInfoScript.GetItemName(index)) + " +" + enchantLevel;
		transform.FindChild("GT_StoneCount").guiText.enabled = true;
		transform.FindChild("GT_StoneCount").guiText.text = Localization.WRD_UPGRADE() + " " + Localization.WRD_COUNT() + " " + ownedStoneCount + Localization.WRD_EA();
	}

	public void Close()
	{
		transform.guiTexture.enabled = false;
		SetButton("btn_upgrade_stone", false);
		SetButton("btn_cancel_upgrade", false);
		transform.FindChild("icon").guiTexture.enabled = false;
		transform.FindChild("GT_ItemName").guiText.enabled = false;
		transform.FindChild("GT_StoneCount").guiText.enabled = false;
	}

	private void SetButton(string name, bool enable)
	{
		transform.FindChild(name).guiTexture.enabled = enable;
		MyGUIBtn btn_script = (MyGUIBtn)transform.FindChild(name).transform.GetComponent("MyGUIBtn");
		btn_script.SetBtnEnable(enable);
	}
}
