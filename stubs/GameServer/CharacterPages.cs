// Stand-in for the game's servers: the pages of characters, their items, the shop and lucky boxes.
using System;
using System.Collections.Generic;
using LitJson;

public partial class GameServer
{
	// Owned item UIDs the game's code names: AP potion, lucky coupon, upgrade stone.
	const int AP_POTION = 1250, LUCKY_COUPON = 1260, UPGRADE_STONE = 1300;

	void CharacterRow(Request r, Character c, int rank)
	{
		r.Row("character", "uID", c.uID, "name", c.name, "classID", c.classID, "gender", c.gender,
			"gold", c.gold, "cash", c.cash, "exp", c.exp, "completedStageID", c.completedStageID, "rank", rank, "inven", c.inven,
			"weaponID", PartID(c, 0), "subWeaponID", PartID(c, 1), "headID", PartID(c, 2),
			"bodyID", PartID(c, 3), "handID", PartID(c, 4), "shoesID", PartID(c, 5),
			"weaponEnchant", Enchant(c, 0), "subWeaponEnchant", Enchant(c, 1), "headEnchant", Enchant(c, 2),
			"bodyEnchant", Enchant(c, 3), "handEnchant", Enchant(c, 4), "shoesEnchant", Enchant(c, 5),
			"costumeHeadUID", Equiped(c, 3, 2) != null ? Equiped(c, 3, 2).item.UniqueID : 0,
			"costumeBodyUID", Equiped(c, 3, 3) != null ? Equiped(c, 3, 3).item.UniqueID : 0,
			"equipedSkillID", c.equipedSkillID, "secondEquipedSkillID", c.secondEquipedSkillID,
			"equipedPotionID", c.equipedPotionID, "equipedPotionCount", c.equipedPotionCount,
			"secondEquipedPotionID", c.secondEquipedPotionID, "secondEquipedPotionCount", c.secondEquipedPotionCount);
	}

	Owned Equiped(Character c, int itemType, int partsType)
	{
		foreach (Owned o in c.items)
		{
			if (o.equiped && o.item.itemType == itemType && o.item.partsType == partsType)
				return o;
		}
		return null;
	}

	int PartID(Character c, int partsType)
	{
		Owned o = Equiped(c, 0, partsType);
		return o != null ? o.item.prefabIndex : -1;
	}

	int Enchant(Character c, int partsType)
	{
		Owned o = Equiped(c, 0, partsType);
		return o != null ? o.enchantLevel : 0;
	}

	Item ItemByUID(int uID, int itemType)
	{
		foreach (Item it in Items)
		{
			if (it.UniqueID == uID && (itemType < 0 || it.itemType == itemType))
				return it;
		}
		throw new Exception("No such item");
	}

	// prefabIndex -1: the first row of that type (the shop's single service items)
	Item ItemByPrefab(int itemType, int prefabIndex)
	{
		foreach (Item it in Items)
		{
			if (it.itemType == itemType && (prefabIndex < 0 || it.prefabIndex == prefabIndex))
				return it;
		}
		throw new Exception("No such item");
	}

	static string ItemName(Item it, int language)
	{
		if (language == 1) return it.nameKR;
		if (language == 2) return it.nameJP;
		if (language == 3) return it.nameHK;
		return it.nameENG;
	}

	// Prices as the shop's price table gives them: one column per language, 0 without a row.
	ShopItem ShopRow(Item it)
	{
		foreach (ShopItem s in ShopItems)
		{
			if (s.UniqueID == it.UniqueID && s.skill == (it.itemType == 1))
				return s;
		}
		return null;
	}

	void Pay(Request r, Character c, Item it, bool take)
	{
		ShopItem s = ShopRow(it);
		int language = r.I("language");
		int price = s == null ? 0 : language == 0 ? s.priceENG : language == 2 ? s.priceJP : language == 3 ? s.priceHK : s.price;
		bool ruby = s != null && s.currencyType == 1;
		if ((ruby ? c.cash : c.gold) < price)
			throw new Exception(ruby ? "Not enough ruby" : "Not enough gold");
		if (!take)
			return;
		if (ruby)
			c.cash -= price;
		else
			c.gold -= price;
	}

	// Equipment and costumes take a slot each; everything else stacks.
	Owned Give(Character c, Item it, int count)
	{
		if (it.itemType != 0 && it.itemType != 3)
		{
			foreach (Owned o in c.items)
			{
				if (o.item == it)
				{
					o.remainCount += count;
					return o;
				}
			}
		}
		if (c.items.Count >= c.inven)
			throw new Exception("The inventory is full");
		Owned owned = new Owned();
		owned.uID = nextUID++;
		owned.item = it;
		owned.remainCount = count;
		c.items.Add(owned);
		return owned;
	}

	Owned Buy(Request r, Character c, Item it, int count)
	{
		Pay(r, c, it, false);
		Owned o = Give(c, it, count);
		Pay(r, c, it, true);
		return o;
	}

	void CheckUse(Character c, Item it)
	{
		if (Level(c) < it.level)
			throw new Exception("Not enough level");
		if (it.classID != -1 && it.classID != c.classID && it.itemType != 3)
			throw new Exception("Not for this class");
		if (it.gender != 0 && it.gender != c.gender)
			throw new Exception("Not for this gender");
	}

	void Equip(Character c, Owned o)
	{
		CheckUse(c, o.item);
		foreach (Owned other in c.items)
		{
			if (other.item.itemType == o.item.itemType && other.item.partsType == o.item.partsType)
				other.equiped = false;
		}
		o.equiped = true;
	}

	Owned OwnedOf(Character c, int ownedUID)
	{
		foreach (Owned o in c.items)
		{
			if (o.uID == ownedUID)
				return o;
		}
		throw new Exception("No such item");
	}

	int Count(Character c, int itemUID)
	{
		int count = 0;
		foreach (Owned o in c.items)
		{
			if (o.item.UniqueID == itemUID)
				count += o.remainCount;
		}
		return count;
	}

	void Take(Character c, int itemUID, int count)
	{
		foreach (Owned o in c.items.ToArray())
		{
			if (o.item.UniqueID != itemUID || count <= 0)
				continue;
			int used = Math.Min(count, o.remainCount);
			o.remainCount -= used;
			count -= used;
			if (o.remainCount <= 0)
				c.items.Remove(o);
		}
	}

	// A potion slot holds as many as the character owns of that potion.
	void SyncPotions(Character c)
	{
		c.equipedPotionCount = PotionCount(c, c.equipedPotionID, -1);
		c.secondEquipedPotionCount = PotionCount(c, c.secondEquipedPotionID, -2);
	}

	int PotionCount(Character c, int prefabIndex, int partsType)
	{
		foreach (Item it in Items)
		{
			if (it.itemType == 2 && it.partsType == partsType && it.prefabIndex == prefabIndex)
				return Count(c, it.UniqueID);
		}
		return 0;
	}

	bool ValidName(string name)
	{
		if (name.Length < 2 || name.Length > 12 || name.Trim() != name)
			return false;
		foreach (char ch in name)
		{
			if (!char.IsLetterOrDigit(ch) && ch != ' ')
				return false;
		}
		return true;
	}

	Character ByName(string name)
	{
		foreach (Character c in Characters.Values)
		{
			if (string.Compare(c.name, name, true) == 0)
				return c;
		}
		return null;
	}

	//------------------------------------------------------------------------------------------

	void LoadCharacter(Request r)
	{
		foreach (Character c in Auth(r).characters)
			CharacterRow(r, c, 0);
	}

	void CreateCharacter(Request r)
	{
		Account a = Auth(r);
		string name = r.S("name");
		int classID = r.I("classID"), gender = r.I("gender");
		if (a.characters.Count >= 3)
			throw new Exception("No more characters can be made");
		if (!ValidName(name) || classID < 0 || classID > 2 || gender < 1 || gender > 2)
			throw new Exception("Not valid name");
		if (ByName(name) != null)
			throw new Exception("This name is already in use");
		Character c = new Character();
		c.uID = nextUID++;
		c.name = name;
		c.account = a;
		c.classID = classID;
		c.gender = gender;
		c.gold = 1000;
		// A new character wears its class's first set (prefab 0 of each part, as the create
		// screen shows it) and knows its class's first skill, in the first slot.
		foreach (Item it in Items)
		{
			if (it.classID != classID)
				continue;
			if (it.itemType == 0 && it.prefabIndex == 0)
				Give(c, it, 1).equiped = true;
			else if (it.itemType == 1 && c.skills.Count == 0)
			{
				c.skills.Add(it.UniqueID);
				c.equipedSkillID = it.prefabIndex;
			}
		}
		a.characters.Add(c);
		Characters[c.uID] = c;
	}

	void RemoveCharacter(Request r)
	{
		Character c = Char(r);
		c.account.characters.Remove(c);
		Characters.Remove(c.uID);
		Auctions.RemoveAll(delegate(Auction x) { return x.seller == c; });
		Mails.RemoveAll(delegate(Mail m) { return m.to == c; });
	}

	void SetSkillSlot(Request r)
	{
		Character c = Char(r);
		int skillID = r.I("skillID");
		bool owned = skillID == -1;
		foreach (int uID in c.skills)
			owned |= ItemByUID(uID, 1).prefabIndex == skillID;
		if (!owned)
			throw new Exception("This skill is not owned");
		if (r.I("slot") == 0)
			c.equipedSkillID = skillID;
		else
			c.secondEquipedSkillID = skillID;
	}

	void SetPotionSlot(Request r)
	{
		Character c = Char(r);
		int slot = r.I("slot"), potionID = r.I("potionID");
		if (potionID != -1 && r.I("count") > PotionCount(c, potionID, slot == 0 ? -1 : -2))
			throw new Exception("Not enough potions");
		if (slot == 0)
			c.equipedPotionID = potionID;
		else
			c.secondEquipedPotionID = potionID;
		SyncPotions(c);
	}

	void LoadOwnedItemList(Request r)
	{
		foreach (Owned o in Char(r).items)
			r.Row("item", "uID", o.uID, "itemUID", o.item.UniqueID, "remainCount", o.remainCount, "equiped", o.equiped,
				"enchantLevel", o.enchantLevel, "whichParts", o.item.partsType, "prefabIndex", o.item.prefabIndex, "name", o.item.name);
	}

	void SyncOwnedInfo(Request r)
	{
		Character c = Char(r);
		SyncPotions(c);
		r.Set("equipedPotionCount", c.equipedPotionCount);
		r.Set("secondEquipedPotionCount", c.secondEquipedPotionCount);
	}

	void LoadOwnedSkillList(Request r)
	{
		foreach (int uID in Char(r).skills)
			r.Row("skill", "uID", uID);
	}

	void PurchaseItem(Request r)
	{
		Character c = Char(r);
		Item it = ItemByUID(r.I("itemUID"), 0);
		CheckUse(c, it);
		Equip(c, Buy(r, c, it, 1));
	}

	void PurchaseCostume(Request r)
	{
		Character c = Char(r);
		Item it = ItemByUID(r.I("itemUID"), 3);
		CheckUse(c, it);
		Equip(c, Buy(r, c, it, 1));
	}

	void PurchaseSkill(Request r)
	{
		Character c = Char(r);
		Item it = ItemByUID(r.I("itemUID"), 1);
		if (c.skills.Contains(it.UniqueID))
			throw new Exception("This skill is already owned");
		CheckUse(c, it);
		Pay(r, c, it, true);
		c.skills.Add(it.UniqueID);
	}

	void PurchasePotion(Request r)
	{
		Character c = Char(r);
		Item it = ItemByUID(r.I("itemUID"), 2);
		r.Set("count", Buy(r, c, it, 1).remainCount);
		SyncPotions(c);
	}

	void EquipItem(Request r)
	{
		Character c = Char(r);
		Owned o = OwnedOf(c, r.I("ownedUID"));
		if (o.item.itemType != 0)
			throw new Exception("Not equipment");
		Equip(c, o);
	}

	void EquipCostume(Request r)
	{
		Character c = Char(r);
		Owned o = OwnedOf(c, r.I("ownedUID"));
		if (o.item.itemType != 3)
			throw new Exception("Not a costume");
		Equip(c, o);
	}

	void UnEquipCostume(Request r)
	{
		Owned o = Equiped(Char(r), 3, r.I("partType"));
		if (o == null)
			throw new Exception("No costume is worn there");
		o.equiped = false;
	}

	void RemoveItem(Request r)
	{
		Character c = Char(r);
		c.items.Remove(OwnedOf(c, r.I("ownedUID")));
		SyncPotions(c);
	}

	void ExpandInven(Request r)
	{
		Character c = Char(r);
		if (c.inven >= 90)
			throw new Exception("The inventory cannot grow more");
		Pay(r, c, ItemByPrefab(6, -1), true);
		c.inven += 15;
		r.Set("cash", c.cash);
		r.Set("inven", c.inven);
	}

	void ChangeName(Request r)
	{
		Character c = Char(r);
		string name = r.S("newName");
		if (c.name != r.S("oldName"))
			throw new Exception("Wrong name");
		if (!ValidName(name))
			throw new Exception("Not valid name");
		if (ByName(name) != null)
			throw new Exception("This name is already in use");
		Pay(r, c, ItemByPrefab(4, -1), true);
		c.name = name;
		r.Set("cash", c.cash);
	}

	// Costumes made for the other gender come off.
	void ChangeGender(Request r)
	{
		Character c = Char(r);
		Pay(r, c, ItemByPrefab(5, -1), true);
		c.gender = 3 - c.gender;
		foreach (Owned o in c.items)
		{
			if (o.item.itemType == 3 && o.item.gender != 0 && o.item.gender != c.gender)
				o.equiped = false;
		}
		r.Set("cash", c.cash);
	}

	// Gold, upgrade stones, AP potions and lucky coupons: a purchase gives stat1 of them.
	void PurchaseGold(Request r)
	{
		Character c = Char(r);
		Item it = ItemByPrefab(10, r.I("prefabIndex"));
		Pay(r, c, it, true);
		c.gold += (int)it.stat1;
		r.Set("cash", c.cash);
		r.Set("gold", c.gold);
	}

	void PurchaseUpgradeStone(Request r)
	{
		Character c = Char(r);
		BuyStack(r, c, ItemByPrefab(8, r.I("prefabIndex")), UPGRADE_STONE);
	}

	void PurchaseApPotion(Request r)
	{
		Character c = Char(r);
		BuyStack(r, c, ItemByPrefab(12, -1), AP_POTION);
	}

	void PurchaseLuckyCoupon(Request r)
	{
		Character c = Char(r);
		BuyStack(r, c, ItemByPrefab(14, r.I("prefabIndex")), LUCKY_COUPON);
	}

	void BuyStack(Request r, Character c, Item shopItem, int ownedUID)
	{
		Pay(r, c, shopItem, false);
		Give(c, ItemByUID(ownedUID, -1), (int)shopItem.stat1);
		Pay(r, c, shopItem, true);
		r.Set("cash", c.cash);
		r.Set("gold", c.gold);
	}

	void UseApPotion(Request r)
	{
		Character c = Char(r);
		if (Count(c, AP_POTION) <= 0)
			throw new Exception("No AP potion");
		Take(c, AP_POTION, 1);
		r.Set("count", Count(c, AP_POTION));
	}

	// One upgrade stone a try; the chance falls 10% a level, to +10.
	void Enchant(Request r)
	{
		Character c = Char(r);
		Owned o = OwnedOf(c, r.I("ownedUID"));
		if (o.item.itemType != 0 || !o.item.upgrade)
			throw new Exception("This item cannot be upgraded");
		if (o.enchantLevel >= 10)
			throw new Exception("This item is at its highest level");
		if (Count(c, UPGRADE_STONE) <= 0)
			throw new Exception("No upgrade stone");
		Take(c, UPGRADE_STONE, 1);
		bool success = Random.Next(100) < 100 - o.enchantLevel * 10;
		if (success)
			o.enchantLevel++;
		r.Set("result", success ? 1 : 0);
		r.Set("msg", success ? "Upgrade succeeded: +" + o.enchantLevel : "Upgrade failed");
	}

	JsonData LuckyBoxPrizes(Request r)
	{
		JsonData boxes = Field(table, "luckyBoxes");
		string id = r.I("boxID").ToString();
		if (boxes == null || !boxes.ContainsKey(id) || boxes[id].Count == 0)
			throw new Exception("This lucky box is empty");
		return boxes[id];
	}

	void LoadLuckyBox(Request r)
	{
		Auth(r);
		JsonData prizes = LuckyBoxPrizes(r);
		for (int i = 0; i < prizes.Count; i++)
			r.Row("prize", "itemUID", (int)prizes[i]["itemUID"], "count", (int)prizes[i]["count"]);
	}

	// mode 1 pays gold (5000 in Japanese, else 10000), mode 2 a lucky coupon; itemUID 0 is gold.
	void OpenLuckyBox(Request r)
	{
		Character c = Char(r);
		JsonData prizes = LuckyBoxPrizes(r);
		JsonData prize = prizes[Random.Next(prizes.Count)];
		int itemUID = (int)prize["itemUID"], count = (int)prize["count"];
		int price = r.I("language") == 2 ? 5000 : 10000;
		bool byGold = r.I("mode") == 1;
		if (byGold && c.gold < price)
			throw new Exception("Not enough gold");
		if (!byGold && (r.I("mode") != 2 || Count(c, LUCKY_COUPON) <= 0))
			throw new Exception("No lucky coupon");
		if (itemUID == 0)
			c.gold += count;
		else
			Give(c, ItemByUID(itemUID, -1), count);
		if (byGold)
			c.gold -= price;
		else
			Take(c, LUCKY_COUPON, 1);
		SyncPotions(c);
		r.Set("itemUID", itemUID);
		r.Set("count", count);
		r.Set("gold", c.gold);
		r.Set("cash", c.cash);
	}
}
