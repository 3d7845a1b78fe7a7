// Stand-in for the game's servers: the pages of stages, their results and reward boxes, and fellows.
using System;
using LitJson;

public partial class GameServer
{
	void LoadStageList(Request r)
	{
		foreach (var stage in Char(r).stageRanks)
			r.Row("stage", "stageID", stage.Key, "stageRank", stage.Value);
	}

	void CreateStageTransaction(Request r)
	{
		StageTransaction t = new StageTransaction();
		t.character = Char(r);
		string id = "ST" + (nextUID++);
		StageTransactions[id] = t;
		r.Set("transactionID", id);
	}

	StageTransaction OpenStage(Request r, Character c)
	{
		StageTransaction t;
		if (!StageTransactions.TryGetValue(r.S("transactionID"), out t) || t.character != c || t.saved)
			throw new Exception("No such stage");
		return t;
	}

	// stageID 0 is a failed stage; hard mode stages are +50 and leave completedStageID alone.
	void SaveStageResult(Request r)
	{
		Character c = Char(r);
		StageTransaction t = OpenStage(r, c);
		int stageID = r.I("stageID"), exp = r.I("exp"), gold = r.I("gold");
		if (r.I("exp2times") == 1 && stageID > 0)
		{
			int language = r.I("language");
			bool byGold = language == 0 || language == 4 || language == 5;
			JsonData prices = Field(table, byGold ? "stageGoldForExp2times" : "stageRubyForExp2times");
			if (prices == null || prices.Count < stageID)
				throw new Exception("No price for this stage");
			int price = (int)prices[stageID - 1];
			if ((byGold ? c.gold : c.cash) < price)
				throw new Exception(byGold ? "Not enough gold" : "Not enough ruby");
			if (byGold)
				c.gold -= price;
			else
				c.cash -= price;
			exp *= 2;
		}
		c.gold = Math.Min(c.gold + gold, 99999999);
		c.exp = Math.Min(c.exp + exp, ExpOfLevel(MaxLevel));
		c.weekExp += exp;
		if (stageID > 0)
		{
			if (stageID == c.completedStageID + 1 && stageID <= 50)
				c.completedStageID = stageID;
			int rank;
			c.stageRanks.TryGetValue(stageID, out rank);
			c.stageRanks[stageID] = Math.Max(rank, r.I("rank"));
		}
		Take(c, r.I("potionUID"), r.I("potionCount"));
		Take(c, r.I("secondPotionUID"), r.I("secondPotionCount"));
		SyncPotions(c);
		if (c.fellow != null && --c.fellowUseCount <= 0)
			c.fellow = null;
		t.saved = true;
	}

	// Box 0 is free, box 1 needs some gold, box 2 costs ruby (2 in the English, Thai and
	// Philippine builds, else 5); each gives gold by stage and rank, the paid ones maybe a potion.
	void OpenRewardBox(Request r)
	{
		Character c = Char(r);
		StageTransaction t = OpenStage(r, c);
		int box = r.I("box"), stageID = r.I("stageID"), language = r.I("language");
		if (box < 0 || box > 2 || t.boxOpened[box])
			throw new Exception("This box is already open");
		int price = language == 0 || language == 4 || language == 5 ? 2 : 5;
		if (box == 1 && c.gold < 1)
			throw new Exception("Not enough gold");
		if (box == 2 && c.cash < price)
			throw new Exception("Not enough ruby");
		if (box == 2)
			c.cash -= price;
		t.boxOpened[box] = true;

		int rewardGold = (10 + stageID * 5 * (r.I("rank") + 1) + Random.Next(11)) * (box == 0 ? 1 : 2);
		c.gold += rewardGold;
		Item prize = null;
		if (box == 2 || (box == 1 && Random.Next(3) == 0))
		{
			foreach (Item it in Items)
			{
				if (it.itemType == 2 && (prize == null || Random.Next(2) == 0))
					prize = it;
			}
		}
		if (prize != null && c.items.Count < c.inven)
		{
			Give(c, prize, 1);
			SyncPotions(c);
			r.Set("itemUID", prize.UniqueID);
			r.Set("iconName", prize.name);
			r.Set("itemName", ItemName(prize, language));
		}
		else
			r.Set("itemUID", 0);
		r.Set("rewardGold", rewardGold);
		r.Set("gold", c.gold);
		r.Set("cash", c.cash);
	}

	void LoadFellow(Request r)
	{
		Character c = Char(r);
		if (c.fellow != null && !Characters.ContainsKey(c.fellow.uID))
			c.fellow = null;
		r.Set("useCount", c.fellowUseCount);
		if (c.fellow != null)
			CharacterRow(r, c.fellow, 0);
	}

	// A fellow costs its level x 1000 gold and joins 10 stages; its owner gets a tenth and a
	// message at the next login.
	void HireFellow(Request r)
	{
		Character c = Char(r);
		Character fellow;
		if (!Characters.TryGetValue(r.I("fellowUID"), out fellow) || fellow.account == c.account)
			throw new Exception("No such character to hire");
		if (c.fellow != null)
			throw new Exception("A fellow is already hired");
		int price = Level(fellow) * 1000;
		if (c.gold < price)
			throw new Exception("Not enough gold");
		c.gold -= price;
		c.fellow = fellow;
		c.fellowUseCount = 10;
		fellow.hireCount++;
		fellow.gold = Math.Min(fellow.gold + price / 10, 99999999);
		fellow.account.hireReward = fellow.name + " was hired by " + c.name + ": +" + (price / 10) + " gold";
	}

	void DelFellow(Request r)
	{
		Character c = Char(r);
		if (c.fellow == null)
			throw new Exception("No fellow is hired");
		c.fellow = null;
	}
}
