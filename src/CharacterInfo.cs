/// <summary>
/// Seven plain data records with public fields and no behaviour: a character, an owned item, a
/// skill, a stage result, a mail, an auction listing and a lucky box entry. Nothing here checks
/// values or links the records to each other, so every ID field is only an integer that other code
/// has to resolve, and every string field may be null until something sets it.
/// </summary>
public class CharacterInfo
{
	public string name;
	public int uID;
	public int slotIndex;
	public int classID;
	public int gender;
	public int gold;
	public int exp;
	public int cash;

	public int completedStageID;
	
	public int weaponID;
	public int subWeaponID;
	public int headID;
	public int bodyID;
	public int handID;
	public int shoesID;
	
	public int equipedSkillID;
	public int secondEquipedSkillID;
	public int equipedPotionID;
	public int equipedPotionCount;
	public int secondEquipedPotionID;
	public int secondEquipedPotionCount;
	
	public int rank;

	public int costumeHeadUID;
	public int costumeBodyUID;
	public int inven;

	public int weaponEnchant;
	public int subWeaponEnchant;
	public int headEnchant;
	public int bodyEnchant;
	public int handEnchant;
	public int shoesEnchant;
}

public class OwnedItemInfo
{
	public int uID;
	public int itemUID;
	public int remainCount;
	public bool equiped;

	public string name;
	public string icon;
	public int prefabIndex;
	public int enchantLevel;
	public int whichParts;
}

public class SkillInfo
{
	public int uID;
	public int grade;
}

public class StageInfo
{
	public int stageID;
	public int stageRank;
}

public class MailInfo
{
	public int uID;
	public string title;
	public string message;
	public string sendDate;
	public string fromName;
	public int mailType;
	public int itemUID;
	public int itemEnchant;
	public int gold;
}

public class AuctionItemInfo
{
	public int uID;
	public string regChar;
	public string itemName;
	public int whichParts;
	public int buyPrice;
	public int maxPrice;
	public int itemUID;
	public int itemEnchant;
	public int dday;
}

public class LuckyBoxItemInfo
{
	public int itemUID;
	public int count;
}
