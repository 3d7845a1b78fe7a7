// Stand-in for the game's servers: their state, kept in memory for the run (no accounts at start),
// and the game's tables read from the scene table (src/scenes.json).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using LitJson;

public class Account
{
	public string id, password, platform, loginKey, accountCode;
	public bool regAccountCodeCompleted;
	public string hireReward = string.Empty;
	public List<Character> characters = new List<Character>();
	public Character character;	// the one its last page named (the billing server's packets name none)
}

public class Character
{
	public int uID;
	public string name;
	public Account account;
	public int classID, gender, gold, cash, exp, completedStageID, inven = 30;
	public int equipedSkillID = -1, secondEquipedSkillID = -1;
	public int equipedPotionID, equipedPotionCount, secondEquipedPotionID = -1, secondEquipedPotionCount;
	public List<Owned> items = new List<Owned>();
	public List<int> skills = new List<int>();
	public Dictionary<int, int> stageRanks = new Dictionary<int, int>();
	public Character fellow;
	public int fellowUseCount, hireCount, weekExp;
	public HashSet<int> friends = new HashSet<int>();
	public HashSet<int> requested = new HashSet<int>();
	public HashSet<int> events = new HashSet<int>();
	public int pendingEvent;
}

public class Owned
{
	public int uID, remainCount, enchantLevel;
	public bool equiped;
	public Item item;
}

public class Mail
{
	public int uID, mailType, gold;
	public Character to;
	public string fromName, title, message, sendDate;
	public Owned item;
}

public class Auction
{
	public int uID, price;
	public Character seller;
	public Owned item;
	public DateTime end;
}

public class StageTransaction
{
	public Character character;
	public bool saved;
	public bool[] boxOpened = new bool[3];
}

public class BillingTransaction
{
	public string store;
	public Character character;
}

/// <summary>An item table row (the fields of the game's ITEM that the server uses).</summary>
public class Item
{
	public string name = "", nameKR = "", nameJP = "", nameENG = "", nameHK = "";
	public int UniqueID, prefabIndex, currencyType, price, level, itemType, partsType, classID, gender;
	public float stat1;
	public bool upgrade;
}

/// <summary>A shop price row (the game's SHOPITEM).</summary>
public class ShopItem
{
	public bool skill;
	public int UniqueID, currencyType, price, priceENG, priceJP, priceHK;
}

public partial class GameServer
{
	public Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
	public Dictionary<int, Character> Characters = new Dictionary<int, Character>();
	public List<Mail> Mails = new List<Mail>();
	public List<Auction> Auctions = new List<Auction>();
	public Dictionary<string, StageTransaction> StageTransactions = new Dictionary<string, StageTransaction>();
	public Dictionary<string, BillingTransaction> BillingTransactions = new Dictionary<string, BillingTransaction>();
	public HashSet<string> PaidTransactions = new HashSet<string>();
	public HashSet<string> CreditedTransactions = new HashSet<string>();
	public Random Random = new Random();
	int nextUID = 1;

	public List<Item> Items = new List<Item>();
	public List<ShopItem> ShopItems = new List<ShopItem>();
	JsonData table;

	/// <summary>The store reported this transaction paid: only a test calls this.</summary>
	public void MarkPaid(string transactionID)
	{
		lock (this)
			PaidTransactions.Add(transactionID);
	}

	void LoadTables(string path)
	{
		JsonReader reader = new JsonReader(File.ReadAllText(path));
		reader.AllowComments = true;
		table = JsonMapper.ToObject(reader);
		JsonData rows = Field(table, "_itemInfo");
		for (int i = 0; rows != null && i < rows.Count; i++)
			Items.Add(Read<Item>(rows[i]));
		rows = Field(table, "_shopItemList");
		for (int i = 0; rows != null && i < rows.Count; i++)
			ShopItems.Add(Read<ShopItem>(rows[i]));
	}

	/// <summary>The first value of that key anywhere in the table, or null.</summary>
	static JsonData Field(JsonData d, string key)
	{
		if (d == null || !d.IsObject)
			return null;
		if (d.ContainsKey(key))
			return d[key];
		foreach (string k in d.Keys)
		{
			JsonData found = Field(d[k], key);
			if (found != null)
				return found;
		}
		return null;
	}

	static T Read<T>(JsonData d) where T : new()
	{
		T row = new T();
		foreach (FieldInfo f in typeof(T).GetFields())
		{
			if (!d.ContainsKey(f.Name) || d[f.Name] == null)
				continue;
			JsonData v = d[f.Name];
			if (f.FieldType == typeof(string))
				f.SetValue(row, (string)v);
			else if (f.FieldType == typeof(bool))
				f.SetValue(row, (bool)v);
			else
				f.SetValue(row, Convert.ChangeType(double.Parse(v.ToString(), CultureInfo.InvariantCulture), f.FieldType));
		}
		return row;
	}

	// The level table the game uses: exp needed to reach a level, up to level 50.
	public const int MaxLevel = 50;

	static int ExpOfLevel(int level)
	{
		return 50 * level * (level - 1);
	}

	public static int Level(Character c)
	{
		int level = 1;
		while (level < MaxLevel && c.exp >= ExpOfLevel(level + 1))
			level++;
		return level;
	}
}
