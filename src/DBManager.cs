/*
 * Keeps one shared client that calls the game's server pages and caches their replies for the UI.
 * Every server request goes through Call, which builds a query URL from the saved player ID, login
 * key and language plus name/value pairs, loads the XML reply, and returns the result element, or
 * null with an error text. Rows and Fill turn the elements after the result into objects by
 * matching attribute names to public fields. The loaders then replace the character, item, skill,
 * stage, mail and auction lists, or the fellow, with those objects. RequestLogin has to succeed
 * first, because it stores the login key that every later call sends.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

/// <summary>
/// The game's client of its server. Each server call loads one page under Version.URL_ROOT
/// synchronously, as the login scenes do, and keeps what the reply holds for the getters below.
/// A reply is &lt;root&gt;&lt;result success="yes|no" error="..." values.../&gt;rows...&lt;/root&gt;.
/// </summary>
public class DBManager
{
	/// <summary>
	/// The single shared instance, built when the class is first used; the constructor is private,
	/// so no other instance can be created here.
	/// </summary>
	public static DBManager instance = new DBManager();

	public enum eItemCurrencyType
	{
		ITEM_TYPE_GOLD = 0,
		ITEM_TYPE_RUBY = 1
	};

	public readonly string GAME_VERSION_STRING = Version.VERSION_STRING;
	public readonly int MAX_CHARACTER = 3;
	public readonly int MAX_LIMIT_LEVEL = 50;
	/// <summary>
	/// Set in the constructor to ExpOfLevel(50) = 50*50*49 = 122500.
	/// </summary>
	public readonly int MAX_LIMIT_EXP;
	public readonly int MAX_LIMIT_GOLD = 99999999;
	/// <summary>
	/// Used by GetScreenPixelExpandRate for the two widest screen bands.
	/// </summary>
	public readonly float pixelExpandLvl3 = 2.5f;
	public readonly float pixelExpandLvl4 = 4.0f;
	// 스테이지별 최대 획득 골드 (하드모드는 +50)
	public readonly int[] maxGold = new int[101];

	/// <summary>
	/// LoadCharacter fills MyCharacterList with the player's characters, but LoadRanking,
	/// LoadRanking_Week and LoadFriendList also overwrite it with other players' rows, and Row and
	/// the selected-character methods then read those rows.
	/// </summary>
	public ArrayList MyCharacterList = new ArrayList();
	public ArrayList MyOwnedItemList = new ArrayList();
	public ArrayList MyOwnedSkillList = new ArrayList();
	public ArrayList LuckyBox = new ArrayList();

	/// <summary>
	/// A failed load empties _mailList and _auctionList, while _stageList keeps its previous rows.
	/// </summary>
	ArrayList _stageList = new ArrayList();
	ArrayList _mailList = new ArrayList();
	ArrayList _auctionList = new ArrayList();
	/// <summary>
	/// Null when no fellow is loaded, in which case Fellow() reads the blank row; _fellowName and
	/// _fellowUseCount are set only when a fellow loads, so they keep the last loaded fellow's
	/// values.
	/// </summary>
	CharacterInfo _fellow = null;
	string _fellowName = string.Empty;
	int _fellowUseCount = 0;

	/// <summary>
	/// Index into MyCharacterList used by Selected, SelectedUID and every method that takes no
	/// character index; it is never checked against the list, because Row handles indexes that fall
	/// outside it.
	/// </summary>
	int _selectedIndex = 0;
	/// <summary>
	/// Zero until GetScreenPixelExpandRate computes it; every computed rate is at least 1.0, so
	/// zero means not yet computed.
	/// </summary>
	float _pixelExpandRate = 0.0f;

	// 인챈트 레벨별 추가 공격력/방어력 (레벨 0일때는 enchant[0]을 더해준다)
	float[] _enchantAttack = { 0, 3, 6, 10, 15, 21, 28, 36, 45, 55, 70 };
	/// <summary>
	/// Both tables have 11 entries, for levels 0 to 10, and the getters clamp the level into that
	/// range, so level 12 reads 70 and 50 and level -1 reads 0.
	/// </summary>
	float[] _enchantDefense = { 0, 2, 4, 7, 10, 14, 19, 25, 32, 40, 50 };

	/// <summary>
	/// Runs once, for instance. maxGold[i] = 1000 + 300*i, so stage 0 gets 1000, stage 10 gets 4000
	/// and stage 100 gets 31000.
	/// </summary>
	DBManager()
	{
		MAX_LIMIT_EXP = ExpOfLevel(MAX_LIMIT_LEVEL);
		for (int i = 0; i < maxGold.Length; i++)
		{
			maxGold[i] = 1000 + i * 300;
		}
	}

	/// <summary>
	/// Searches the scene by object name on every call and casts the component found by its type
	/// name; the as cast gives null if that component is not an ItemInfo.
	/// </summary>
	public static ItemInfo GetItemInfoTable()
	{
		return GameObject.Find("ItemInfo").GetComponent("ItemInfo") as ItemInfo;
	}

	//------------------------------------------------------------------------------------------
	// Server call

	/// <summary>
	/// Loads Page.asp with the player's ID, login key and language before the page's own values.
	/// Returns the result element when success="yes", else null with the server's error.
	/// </summary>
	XmlElement Call(string page, out string error, params object[] args)
	{
		// error stays empty only on success; the two failure paths set it to a fixed network text
		// or to the server's error attribute.
		error = string.Empty;
		// The ID and key are read from PlayerPrefs on every call, and PlayerPrefs.GetString gives
		// an empty string for a key that was never saved.
		string url = Version.URL_ROOT + page + ".asp"
			+ "?playerID=" + Uri.EscapeDataString(GetPlayerID())
			+ "&loginKey=" + Uri.EscapeDataString(GetLoginKey())
			+ "&language=" + Version.LANGUAGE_ID;
		// args are read as name/value pairs, so ("charUID", 7, "page", 2) appends
		// &charUID=7&page=2. A trailing name with no value is skipped, and values are escaped
		// while names are appended as they are.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			object v = args[i + 1];
			// Bools go out as 1 or 0, so hireList=true becomes &hireList=1; this matches Fill,
			// which reads "1" as true.
			if (v is bool)
				v = ((bool)v) ? 1 : 0;
			url += "&" + args[i] + "=" + Uri.EscapeDataString(v.ToString());
		}

		XmlElement e;
		try
		{
			XmlDocument xmlResponse = new XmlDocument();
			xmlResponse.XmlResolver = null;
			// Load blocks until the whole reply has arrived and been parsed, so every server
			// method in this class holds the calling thread for the full round trip.
			xmlResponse.Load(url);
			// The result element must be the root's first child. If that node is not an element,
			// the cast throws, and the catch below reports it as a network error.
			e = (XmlElement)xmlResponse.DocumentElement.FirstChild;
		}
		catch (Exception ex)
		{
			// Every exception lands here, whether it comes from the connection, from bad XML or
			// from the wrong first node; the caller gets only the fixed text, and the detail goes
			// to the log.
			Debug.Log(page + " : " + ex.Message);
			error = "Network Error";
			return null;
		}

		// Only the exact value yes counts as success; any other value, or no success attribute at
		// all, takes the failure path.
		if (e.GetAttribute("success") == "yes")
			return e;
		error = e.GetAttribute("error");
		return null;
	}

	/// <summary>
	/// Overload for callers that don't need the error text and only check for null.
	/// </summary>
	XmlElement Call(string page, params object[] args)
	{
		string error;
		return Call(page, out error, args);
	}

	/// <summary>
	/// Parses one attribute of the result; int.Parse throws FormatException when the attribute is
	/// absent or not a whole number.
	/// </summary>
	int Int(XmlElement e, string name)
	{
		return int.Parse(e.GetAttribute(name));
	}

	// 응답의 속성값을 같은 이름의 필드에 넣는다
	static void Fill(XmlElement e, object row)
	{
		// Visits the public fields of the row's type and sets only int, bool and string fields.
		// Attribute names must match field names exactly, including case, and a field with no
		// matching attribute keeps its value; for example exp="1200" sets the int field exp to
		// 1200.
		foreach (FieldInfo f in row.GetType().GetFields())
		{
			if (!e.HasAttribute(f.Name))
				continue;
			string v = e.GetAttribute(f.Name);
			// A bool field becomes true only for "1", the form in which Call sends bools.
			if (f.FieldType == typeof(int))
				f.SetValue(row, int.Parse(v));
			else if (f.FieldType == typeof(bool))
				f.SetValue(row, v == "1");
			else if (f.FieldType == typeof(string))
				f.SetValue(row, v);
		}
	}

	// 결과 다음의 행들을 읽는다
	static ArrayList Rows(XmlElement e, Type type)
	{
		ArrayList list = new ArrayList();
		// Walks every sibling after the result element, skipping text and comment nodes, and
		// builds one object per element with the type's parameterless constructor. A reply with no
		// rows gives an empty list, not null.
		for (XmlNode n = e.NextSibling; n != null; n = n.NextSibling)
		{
			if (n is XmlElement)
			{
				object row = Activator.CreateInstance(type);
				Fill((XmlElement)n, row);
				list.Add(row);
			}
		}
		return list;
	}

	//------------------------------------------------------------------------------------------
	// Local

	public float GetScreenPixelExpandRate()
	{
		// Computed once and cached, so a later change to Screen.width does not change the rate.
		if (_pixelExpandRate > 0.0f)
			return _pixelExpandRate;

		// The bands by width in pixels are 2048 and up → 4.0, 1280 and up → 2.5, 960 and up → 2.0,
		// 800 and up → 1.5, and 1.0 below that; a 1080-pixel-wide screen gets 2.0.
		if (Screen.width >= 2048)		//iPad 4 or later
			_pixelExpandRate = pixelExpandLvl4;
		else if (Screen.width >= 1280)	//XV720p or later
			_pixelExpandRate = pixelExpandLvl3;
		else if (Screen.width >= 960)	//480 * 800
			_pixelExpandRate = 2.0f;
		else if (Screen.width >= 800)	//320 * 480
			_pixelExpandRate = 1.5f;
		else
			_pixelExpandRate = 1.0f;
		return _pixelExpandRate;
	}

	/// <summary>
	/// Always logs the text, and also shows it on screen when an object named GT_Debug with a
	/// GUIText exists.
	/// </summary>
	public void PrintDebugText(string text)
	{
		Debug.Log(text);
		GameObject obj = GameObject.Find("GT_Debug");
		if (obj != null && obj.guiText != null)
			obj.guiText.text = text;
	}

	/// <summary>
	/// Only writes to the log; nothing is sent to the server or shown to the player.
	/// </summary>
	public void TransactionError(string log)
	{
		Debug.Log("Transaction : " + log);
	}

	/// <summary>
	/// Hashes the UTF-8 bytes of raw and returns 32 lowercase hex digits, two for each of the 16
	/// hash bytes.
	/// </summary>
	public string GetMD5Hash(string raw)
	{
		MD5 md5 = MD5.Create();
		byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(raw));
		StringBuilder sb = new StringBuilder();
		foreach (byte b in hash)
			sb.Append(b.ToString("x2"));
		return sb.ToString();
	}

	/// <summary>
	/// The loop accepts only ASCII 0-9, and TryParse then rejects values too large for an int:
	/// "123" passes, "-5" and "1 2" fail in the loop, and "9999999999" fails in TryParse.
	/// </summary>
	public bool CheckOnlyNumber(string text)
	{
		int value;
		if (text == null || text.Length == 0)
			return false;
		foreach (char c in text)
		{
			if (c < '0' || c > '9')
				return false;
		}
		return int.TryParse(text, out value);
	}

	// 이름은 2~12자, 글자/숫자/공백만
	public bool CheckValidName(string name)
	{
		// The length is judged after trimming edge spaces, so "  ab  " passes, but inner spaces
		// count toward the limit. char.IsLetterOrDigit accepts letters of any script, Hangul
		// included.
		string trimmed = name.Trim();
		if (trimmed.Length < 2 || trimmed.Length > 12)
			return false;
		foreach (char c in trimmed)
		{
			if (!char.IsLetterOrDigit(c) && c != ' ')
				return false;
		}
		return true;
	}

	public string GetPlayerID()
	{
		return PlayerPrefs.GetString("playerID");
	}

	/// <summary>
	/// Save writes the prefs to disk at once instead of waiting for the application to quit.
	/// </summary>
	public void SetPlayerID(string id)
	{
		PlayerPrefs.SetString("playerID", id);
		PlayerPrefs.Save();
	}

	public string GetPlayerPW()
	{
		return PlayerPrefs.GetString("playerPW");
	}

	public void SetPlayerPW(string pwd)
	{
		PlayerPrefs.SetString("playerPW", pwd);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Only RequestLogin sets this key, and it does not call PlayerPrefs.Save itself.
	/// </summary>
	public string GetLoginKey()
	{
		return PlayerPrefs.GetString("loginKey");
	}

	/// <summary>
	/// A fixed limit; nothing in this class checks IDs or passwords against these lengths.
	/// </summary>
	public int GetMaxLengthAccountID()
	{
		return 50;
	}

	public int GetMaxLengthAccountPW()
	{
		return 10;
	}

	//------------------------------------------------------------------------------------------
	// Account

	public bool RequestLogin(string id, string pwd, out string serverMsg)
	{
		// The login call sends whatever key is currently stored; on success, the key in the reply
		// replaces it for every later call.
		XmlElement e = Call("AccountLogin", out serverMsg, "id", id, "pwd", pwd);
		if (e == null)
			return false;
		PlayerPrefs.SetString("loginKey", e.GetAttribute("loginKey"));
		return true;
	}

	public bool AccountRegister(string id, string pwd, out string serverMsg)
	{
		return Call("AccountRegister", out serverMsg, "id", id, "pwd", pwd) != null;
	}

	public bool RegAccountCode(string code, out int cash, out string msg)
	{
		cash = 0;
		// Acts on the selected character and copies the reply's cash into its cached row, so
		// GetCurrentCash shows the new amount without a reload.
		XmlElement e = Call("RegAccountCode", out msg, "charUID", SelectedUID(), "code", code);
		if (e == null)
			return false;
		cash = Int(e, "cash");
		Selected().cash = cash;
		return true;
	}

	public bool GetNotice(int charUID, out string title, out string notice)
	{
		title = notice = string.Empty;
		XmlElement e = Call("GetNotice", "charUID", charUID);
		if (e == null)
			return false;
		title = e.GetAttribute("title");
		notice = e.GetAttribute("notice");
		return true;
	}

	public bool IsValidEvenLv5(int charUID, int level, out string eventMsg)
	{
		eventMsg = string.Empty;
		XmlElement e = Call("IsValidEventLv", "charUID", charUID, "level", level);
		if (e == null)
			return false;
		// The message text comes from Localization; the reply only decides whether the event
		// applies.
		eventMsg = Localization.EVENT_LV5();
		return true;
	}

	public bool ApplyEventLv5(int charUID)
	{
		return Call("ApplyEventLv", "charUID", charUID) != null;
	}

	//------------------------------------------------------------------------------------------
	// Characters

	public void LoadCharacter()
	{
		// A failed call leaves the old list and saved count in place. On success the count is also
		// saved, so GetCharacterCount can answer in a later session before any list has loaded.
		XmlElement e = Call("LoadCharacter");
		if (e == null)
			return;
		MyCharacterList = Rows(e, typeof(CharacterInfo));
		PlayerPrefs.SetInt("CharacterCount", MyCharacterList.Count);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Reads the saved count, which can differ from GetCharacterLoadedCount once a ranking or
	/// friend list has replaced MyCharacterList.
	/// </summary>
	public int GetCharacterCount()
	{
		return PlayerPrefs.GetInt("CharacterCount");
	}

	public int GetCharacterLoadedCount()
	{
		return MyCharacterList.Count;
	}

	public int GetSelectedCharacterIndex()
	{
		return _selectedIndex;
	}

	public void SetSelectedCharacterIndex(int index)
	{
		_selectedIndex = index;
	}

	/// <summary>
	/// Reloads the whole list after a successful create so that the new character appears with its
	/// server uID; _selectedIndex is left unchanged.
	/// </summary>
	public bool CreateCharacter(string name, int classID, int gender)
	{
		if (Call("CreateCharacter", "name", name, "classID", classID, "gender", gender) == null)
			return false;
		LoadCharacter();
		return true;
	}

	/// <summary>
	/// Removes the selected character, reloads the list, then selects index 0; if no characters
	/// remain, index 0 reads the blank row.
	/// </summary>
	public void RemoveCharacter()
	{
		if (Call("RemoveCharacter", "charUID", SelectedUID()) == null)
			return;
		LoadCharacter();
		_selectedIndex = 0;
	}

	// 목록 밖의 행은 빈 캐릭터로 읽는다
	CharacterInfo Row(int i)
	{
		if (i >= 0 && i < MyCharacterList.Count)
			return (CharacterInfo)MyCharacterList[i];
		// A new blank object is built on every miss, so anything written through it, as the
		// setters and the cash updates do, is thrown away. Its equipment and skill IDs are -1 and
		// its gender is 1.
		CharacterInfo empty = new CharacterInfo();
		empty.name = string.Empty;
		empty.gender = 1;
		empty.weaponID = empty.subWeaponID = empty.headID = empty.bodyID = empty.handID = empty.shoesID = -1;
		empty.equipedSkillID = empty.secondEquipedSkillID = empty.secondEquipedPotionID = -1;
		return empty;
	}

	CharacterInfo Selected()
	{
		return Row(_selectedIndex);
	}

	/// <summary>
	/// The uID of the selected row, or of the blank row when the index is out of range.
	/// </summary>
	int SelectedUID()
	{
		return Selected().uID;
	}

	/// <summary>
	/// All the index getters read through Row, so any index is accepted.
	/// </summary>
	public int GetCharacterUID(int i)				{ return Row(i).uID; }
	public string GetName(int i)					{ return Row(i).name; }
	public int GetClassID(int i)					{ return Row(i).classID; }
	public int GetGender(int i)						{ return Row(i).gender; }
	public int GetCurrentGold(int i)				{ return Row(i).gold; }
	public int GetCurrentCash(int i)				{ return Row(i).cash; }
	public int GetCharacterRank(int i)				{ return Row(i).rank; }
	public int GetInvenMaxCount(int i)				{ return Row(i).inven; }
	public int GetCostumeBodyUID(int i)				{ return Row(i).costumeBodyUID; }
	public int GetCostumeHeadUID(int i)				{ return Row(i).costumeHeadUID; }
	/// <summary>
	/// These read the same fields as the two costume getters above.
	/// </summary>
	public int GetCurrentCostumeBodyUID(int i)		{ return Row(i).costumeBodyUID; }
	public int GetCurrentCostumeHeadUID(int i)		{ return Row(i).costumeHeadUID; }
	public int GetCurrentWeaponID(int i)			{ return Row(i).weaponID; }
	public int GetCurrentSubWeaponID(int i)			{ return Row(i).subWeaponID; }
	public int GetCurrentHeadID(int i)				{ return Row(i).headID; }
	public int GetCurrentBodyID(int i)				{ return Row(i).bodyID; }
	public int GetCurrentHandID(int i)				{ return Row(i).handID; }
	public int GetCurrentShoesID(int i)				{ return Row(i).shoesID; }
	public int GetCurrentWeaponEnchant(int i)		{ return Row(i).weaponEnchant; }
	public int GetCurrentHeadEnchant(int i)			{ return Row(i).headEnchant; }
	public int GetCurrentBodyEnchant(int i)			{ return Row(i).bodyEnchant; }
	public int GetCurrentHandEnchant(int i)			{ return Row(i).handEnchant; }
	public int GetCurrentShoesEnchant(int i)		{ return Row(i).shoesEnchant; }

	/// <summary>
	/// Any ID other than the three listed classes gives an empty string.
	/// </summary>
	public string GetClassName(int classID)
	{
		if (classID == (int)CharacterBase.eClassType.KNIGHT)
			return Localization.WRD_CLASS_KNIGHT();
		if (classID == (int)CharacterBase.eClassType.PRIEST)
			return Localization.WRD_CLASS_PRIEST();
		if (classID == (int)CharacterBase.eClassType.ARCHER)
			return Localization.WRD_CLASS_ARCHER();
		return string.Empty;
	}

	// 레벨 L이 되는데 필요한 누적 경험치 (서버와 같은 표)
	int ExpOfLevel(int level)
	{
		// Cumulative exp is 50·L·(L−1): level 1 needs 0, level 2 needs 100, level 3 needs 300 and
		// level 10 needs 4500.
		return 50 * level * (level - 1);
	}

	int LevelOfExp(int exp)
	{
		int level = 1;
		// Steps up from level 1 while exp reaches the next level's total, stopping at 50. With exp
		// 350, 350 ≥ 300 reaches level 3, and 350 < 600 stops there; negative exp gives level 1.
		while (level < MAX_LIMIT_LEVEL && exp >= ExpOfLevel(level + 1))
			level++;
		return level;
	}

	public int GetLevel(int i)
	{
		return LevelOfExp(Row(i).exp);
	}

	public int GetLevelOfCurrentCharacter()
	{
		return GetLevel(_selectedIndex);
	}

	public int GetCompletedStageID()
	{
		return Selected().completedStageID;
	}

	public int GetCurrentExp()
	{
		return Selected().exp;
	}

	public int GetCurrentExpAfterLevelUp()
	{
		// Exp earned inside the current level: with exp 350, level 3 starts at 300, so this
		// returns 50.
		return Selected().exp - ExpOfLevel(GetLevelOfCurrentCharacter());
	}

	public int GetNextExpToLevelUp()
	{
		int level = GetLevelOfCurrentCharacter();
		// The width of the current level band, which is 100·L: level 3 gives 600−300 = 300, and
		// level 50 gives 127500−122500 = 5000, since ExpOfLevel itself has no cap.
		return ExpOfLevel(level + 1) - ExpOfLevel(level);
	}

	//------------------------------------------------------------------------------------------
	// Equipment of the selected character

	public int GetEquipedSkillID(int slot)
	{
		// Slot 0 reads the first skill, and any other slot value reads the second.
		return slot == 0 ? Selected().equipedSkillID : Selected().secondEquipedSkillID;
	}

	public void SetEquipedSkillID(int charIndex, int skillID)
	{
		// The cached row is changed first, and the server reply is not checked, so the local value
		// stays set whether or not the call succeeds.
		Row(charIndex).equipedSkillID = skillID;
		Call("SetSkillSlot", "charUID", Row(charIndex).uID, "slot", 0, "skillID", skillID);
	}

	public void SetSecondEquipedSkillID(int charIndex, int skillID)
	{
		// Same as SetEquipedSkillID, but for slot 1.
		Row(charIndex).secondEquipedSkillID = skillID;
		Call("SetSkillSlot", "charUID", Row(charIndex).uID, "slot", 1, "skillID", skillID);
	}

	public bool CheckEquipedSkill(int skillID, int slot)
	{
		return GetEquipedSkillID(slot) == skillID;
	}

	public int GetEquipedPotionID()				{ return Selected().equipedPotionID; }
	public int GetSecondEquipedPotionID()		{ return Selected().secondEquipedPotionID; }
	public int GetEquipedPotionCount()			{ return Selected().equipedPotionCount; }
	public int GetSecondEquipedPotionCount()	{ return Selected().secondEquipedPotionCount; }

	public void SetEquipedPotion(int charIndex, int potionID, int count)
	{
		// Caches the potion and count, then sends them for slot 0; as with the skill slots, the
		// reply is not checked.
		Row(charIndex).equipedPotionID = potionID;
		Row(charIndex).equipedPotionCount = count;
		Call("SetPotionSlot", "charUID", Row(charIndex).uID, "slot", 0, "potionID", potionID, "count", count);
	}

	public void SetSecondEquipedPotion(int charIndex, int potionID, int count)
	{
		// Same as SetEquipedPotion, but for slot 1.
		Row(charIndex).secondEquipedPotionID = potionID;
		Row(charIndex).secondEquipedPotionCount = count;
		Call("SetPotionSlot", "charUID", Row(charIndex).uID, "slot", 1, "potionID", potionID, "count", count);
	}

	/// <summary>
	/// These checks look only at the selected character, whatever character index the setters were
	/// given.
	/// </summary>
	public bool CheckEquipedPotion(int potionID)
	{
		return Selected().equipedPotionID == potionID;
	}

	public bool CheckSecondEquipedPotion(int potionID)
	{
		return Selected().secondEquipedPotionID == potionID;
	}

	// partsID 0:무기 1:보조무기 2:머리 3:몸 4:손 5:신발
	public void SetParts(int prefabIndex, int partsID)
	{
		// Changes only the cached selected row and makes no server call; an unknown partsID does
		// nothing.
		CharacterInfo c = Selected();
		switch (partsID)
		{
			case 0: c.weaponID = prefabIndex; break;
			case 1: c.subWeaponID = prefabIndex; break;
			case 2: c.headID = prefabIndex; break;
			case 3: c.bodyID = prefabIndex; break;
			case 4: c.handID = prefabIndex; break;
			case 5: c.shoesID = prefabIndex; break;
		}
	}

	/// <summary>
	/// Uses the same part mapping as SetParts; an unknown partsID gives false.
	/// </summary>
	public bool CheckEquiped(int prefabIndex, int partsID)
	{
		CharacterInfo c = Selected();
		switch (partsID)
		{
			case 0: return c.weaponID == prefabIndex;
			case 1: return c.subWeaponID == prefabIndex;
			case 2: return c.headID == prefabIndex;
			case 3: return c.bodyID == prefabIndex;
			case 4: return c.handID == prefabIndex;
			case 5: return c.shoesID == prefabIndex;
		}
		return false;
	}

	public void SetCurrentCostumeHeadUID(int uID)
	{
		// The costume setters change only the cached selected row.
		Selected().costumeHeadUID = uID;
	}

	public void SetCurrentCostumeBodyUID(int uID)
	{
		Selected().costumeBodyUID = uID;
	}

	/// <summary>
	/// Only part 2 (head) and part 3 (body) have costumes; any other part gives false.
	/// </summary>
	public bool CheckEquipedCostume(int uID, int partsID)
	{
		if (partsID == 2)
			return Selected().costumeHeadUID == uID;
		if (partsID == 3)
			return Selected().costumeBodyUID == uID;
		return false;
	}

	//------------------------------------------------------------------------------------------
	// Inventory and shop

	public bool LoadOwnedItemList(int charUID)
	{
		// A failed call keeps the previous item list.
		XmlElement e = Call("LoadOwnedItemList", "charUID", charUID);
		if (e == null)
			return false;
		MyOwnedItemList = Rows(e, typeof(OwnedItemInfo));
		return true;
	}

	// 장착 포션의 개수를 소유 아이템과 맞춘다
	public void CheckSyncOwnedInfo(int charUID)
	{
		// Fill copies only the attributes the result carries onto each loaded row with this uID;
		// if no loaded row has that uID, nothing is updated.
		XmlElement e = Call("SyncOwnedInfo", "charUID", charUID);
		if (e == null)
			return;
		foreach (CharacterInfo c in MyCharacterList)
		{
			if (c.uID == charUID)
				Fill(e, c);
		}
	}

	/// <summary>
	/// Adds up remainCount over every row of this item, since one item can sit in several rows; an
	/// item with no rows gives 0.
	/// </summary>
	public int GetOwnedItemCount(int itemUID)
	{
		int count = 0;
		foreach (OwnedItemInfo item in MyOwnedItemList)
		{
			if (item.itemUID == itemUID)
				count += item.remainCount;
		}
		return count;
	}

	public bool LoadOwnedSkillList(int charUID)
	{
		XmlElement e = Call("LoadOwnedSkillList", "charUID", charUID);
		if (e == null)
			return false;
		MyOwnedSkillList = Rows(e, typeof(SkillInfo));
		return true;
	}

	public int GetOwnedSkillUID(int i)
	{
		// The list is indexed directly with no blank fallback, so an out-of-range index throws
		// ArgumentOutOfRangeException.
		return ((SkillInfo)MyOwnedSkillList[i]).uID;
	}

	public float GetEnchantAttack(int lvl)
	{
		return _enchantAttack[Mathf.Clamp(lvl, 0, _enchantAttack.Length - 1)];
	}

	public float GetEnchantDefense(int lvl)
	{
		return _enchantDefense[Mathf.Clamp(lvl, 0, _enchantDefense.Length - 1)];
	}

	/// <summary>
	/// This purchase returns only success or failure and updates no cached list or money;
	/// PurchaseCostume and PurchaseSkill below do the same.
	/// </summary>
	public bool PurchaseItem(int charUID, int itemUID)
	{
		return Call("PurchaseItem", "charUID", charUID, "itemUID", itemUID) != null;
	}

	public bool PurchaseCostume(int charUID, int itemUID)
	{
		return Call("PurchaseCostume", "charUID", charUID, "itemUID", itemUID) != null;
	}

	public bool PurchaseSkill(int charUID, int itemUID)
	{
		return Call("PurchaseSkill", "charUID", charUID, "itemUID", itemUID) != null;
	}

	// 구입 후 소유한 포션 개수, 실패하면 -1. 소유 목록의 행을 그 개수로 맞추고, 행이 없으면 목록을 다시 읽는다
	public int PurchasePotion(int charUID, int itemUID)
	{
		XmlElement e = Call("PurchasePotion", "charUID", charUID, "itemUID", itemUID);
		if (e == null)
			return -1;
		int count = Int(e, "count");
		// Only the first row with this itemUID takes the new count.
		foreach (OwnedItemInfo item in MyOwnedItemList)
		{
			if (item.itemUID == itemUID)
			{
				item.remainCount = count;
				return count;
			}
		}
		// With no row yet, the list is reloaded so that the new potion appears; the count is
		// returned even if that reload fails.
		LoadOwnedItemList(charUID);
		return count;
	}

	public bool RequestEquip(int ownedUID)
	{
		// Acts on the selected character; the cached equipment IDs are not changed here.
		return Call("EquipItem", "charUID", SelectedUID(), "ownedUID", ownedUID) != null;
	}

	public bool RequestEquipCostume(int ownedUID)
	{
		return Call("EquipCostume", "charUID", SelectedUID(), "ownedUID", ownedUID) != null;
	}

	public bool RequestUnEquipCostume(int charUID, int partType)
	{
		return Call("UnEquipCostume", "charUID", charUID, "partType", partType) != null;
	}

	public bool RemoveItem(int charUID, int ownedUID)
	{
		return Call("RemoveItem", "charUID", charUID, "ownedUID", ownedUID) != null;
	}

	public bool RequestExpandInven(int charUID, out int ruby, out int newMax, out string msg)
	{
		ruby = newMax = 0;
		// The new cash goes into the selected row's cache, not into the row for charUID, and
		// newMax is only handed back to the caller.
		XmlElement e = Call("ExpandInven", out msg, "charUID", charUID);
		if (e == null)
			return false;
		ruby = Int(e, "cash");
		Selected().cash = ruby;
		newMax = Int(e, "inven");
		return true;
	}

	public bool RequestChangeName(int charUID, string oldName, string newName, out int ruby, out string msg)
	{
		ruby = 0;
		XmlElement e = Call("ChangeName", out msg, "charUID", charUID, "oldName", oldName, "newName", newName);
		if (e == null)
			return false;
		ruby = Int(e, "cash");
		// As in RequestExpandInven, the cash is written to the selected row rather than to the row
		// for charUID.
		Selected().cash = ruby;
		return true;
	}

	public bool RequestChangeGender(int charUID, out int ruby, out string msg)
	{
		ruby = 0;
		XmlElement e = Call("ChangeGender", out msg, "charUID", charUID);
		if (e == null)
			return false;
		ruby = Int(e, "cash");
		Selected().cash = ruby;
		return true;
	}

	public bool PurchaseGold(int charUID, int goldItemID, out int ruby, out int gold, out string msg)
	{
		ruby = gold = 0;
		// The gold and cash in the reply go only to the caller; no cached row changes.
		XmlElement e = Call("PurchaseGold", out msg, "charUID", charUID, "prefabIndex", goldItemID);
		if (e == null)
			return false;
		ruby = Int(e, "cash");
		gold = Int(e, "gold");
		return true;
	}

	public bool PurchaseUpgradeStone(int charUID, int stoneID, out int cash, out string msg)
	{
		cash = 0;
		// Only the reply's cash goes back to the caller; no cached row changes.
		XmlElement e = Call("PurchaseUpgradeStone", out msg, "charUID", charUID, "prefabIndex", stoneID);
		if (e == null)
			return false;
		cash = Int(e, "cash");
		return true;
	}

	public bool PurchaseApPotion(int charUID, out int cash, out string msg)
	{
		cash = 0;
		XmlElement e = Call("PurchaseApPotion", out msg, "charUID", charUID);
		if (e == null)
			return false;
		cash = Int(e, "cash");
		return true;
	}

	public bool UseApPotion(int charUID, out int remainCount, out string msg)
	{
		remainCount = 0;
		XmlElement e = Call("UseApPotion", out msg, "charUID", charUID);
		if (e == null)
			return false;
		// count is the remaining number reported by the reply.
		remainCount = Int(e, "count");
		return true;
	}

	public bool PurchaseLuckyCoupon(int charUID, int couponID, out int gold, out string msg)
	{
		gold = 0;
		XmlElement e = Call("PurchaseLuckyCoupon", out msg, "charUID", charUID, "prefabIndex", couponID);
		if (e == null)
			return false;
		gold = Int(e, "gold");
		return true;
	}

	// enchantResult 1 = 성공, 0 = 실패 (실패도 true를 돌려준다)
	public bool RequestEnChant(int ownedUID, out string msg, out int enchantResult)
	{
		enchantResult = 0;
		XmlElement e = Call("Enchant", out msg, "charUID", SelectedUID(), "ownedUID", ownedUID);
		if (e == null)
			return false;
		// A call that reaches the server sets enchantResult and replaces msg with the reply's msg
		// text. Only result 1 returns true, so a failed enchant and a failed call both return
		// false, and msg holds either the server's text or the error.
		enchantResult = Int(e, "result");
		msg = e.GetAttribute("msg");
		return enchantResult == 1;
	}

	public bool LoadLuckyBoxItemList(int boxID, out string msg)
	{
		// Cleared first, so a failed load leaves an empty list; a successful load with no rows
		// also returns false.
		LuckyBox.Clear();
		XmlElement e = Call("LoadLuckyBox", out msg, "boxID", boxID);
		if (e == null)
			return false;
		LuckyBox = Rows(e, typeof(LuckyBoxItemInfo));
		return LuckyBox.Count > 0;
	}

	// mode 1: 골드로 열기, mode 2: 쿠폰으로 열기
	public bool openLuckyBox(int charUID, int boxID, int mode, out int itemUID, out int itemCount, out int gold, out int ruby, out string msg)
	{
		itemUID = itemCount = gold = ruby = 0;
		// All four outputs come from the reply, and no cached gold or cash changes.
		XmlElement e = Call("OpenLuckyBox", out msg, "charUID", charUID, "boxID", boxID, "mode", mode);
		if (e == null)
			return false;
		itemUID = Int(e, "itemUID");
		itemCount = Int(e, "count");
		gold = Int(e, "gold");
		ruby = Int(e, "cash");
		return true;
	}

	//------------------------------------------------------------------------------------------
	// Billing

	public string GetTstoreTransactionID(string accountCode)
	{
		// Opens a server transaction for the selected character; an empty string means the call
		// failed.
		XmlElement e = Call("CreateBillingTransaction", "store", "tstore", "accountCode", accountCode, "charUID", SelectedUID());
		return e == null ? string.Empty : e.GetAttribute("transactionID");
	}

	public string GetGoogleTransactionID(string accountCode)
	{
		XmlElement e = Call("CreateBillingTransaction", "store", "google", "accountCode", accountCode, "charUID", SelectedUID());
		return e == null ? string.Empty : e.GetAttribute("transactionID");
	}

	public bool TstoreBilling(string transactionID, string itemID, out int currentCash, out string error)
	{
		currentCash = 0;
		XmlElement e = Call("TstoreBilling", out error, "transactionID", transactionID, "itemID", itemID);
		return Billed(e, ref currentCash);
	}

	public bool GoogleBilling(string transactionID, string itemID, string payload, out int currentCash, out string error)
	{
		currentCash = 0;
		XmlElement e = Call("GoogleBilling", out error, "transactionID", transactionID, "itemID", itemID, "payload", payload);
		return Billed(e, ref currentCash);
	}

	public bool MobageBilling(string transID, string itemID, out int currentCash, out string errorMessage)
	{
		currentCash = 0;
		XmlElement e = Call("MobageBilling", out errorMessage, "transactionID", transID, "itemID", itemID, "charUID", SelectedUID());
		return Billed(e, ref currentCash);
	}

	/// <summary>
	/// Shared ending of the three billing methods: a null reply returns false; otherwise the
	/// reply's cash goes into the selected row and out to the caller.
	/// </summary>
	bool Billed(XmlElement e, ref int currentCash)
	{
		if (e == null)
			return false;
		currentCash = Int(e, "cash");
		Selected().cash = currentCash;
		return true;
	}

	//------------------------------------------------------------------------------------------
	// Stage

	public bool LoadStageList(int charUID, out string msg)
	{
		// A failed call keeps the previous stage list.
		XmlElement e = Call("LoadStageList", out msg, "charUID", charUID);
		if (e == null)
			return false;
		_stageList = Rows(e, typeof(StageInfo));
		return true;
	}

	public int GetRankOfStage(int stageID)
	{
		// A stage with no row gives rank 0.
		foreach (StageInfo stage in _stageList)
		{
			if (stage.stageID == stageID)
				return stage.stageRank;
		}
		return 0;
	}

	public string createStageTransactionID()
	{
		XmlElement e = Call("CreateStageTransaction", "charUID", SelectedUID());
		// A failed call returns the literal text NULL, where the billing transaction methods
		// return an empty string.
		return e == null ? "NULL" : e.GetAttribute("transactionID");
	}

	public bool SaveStageResult(int gold, int exp, int stageID, int rank, int potionUID, int usedPotionCount, int secondPotionUID, int usedSecondPotionCount, string stageTransID, bool exp2times)
	{
		// exp2times goes out as 1 or 0 through Call's bool handling; the cached gold and exp of
		// the character are not changed here.
		return Call("SaveStageResult", "charUID", SelectedUID(), "gold", gold, "exp", exp, "stageID", stageID, "rank", rank,
			"potionUID", potionUID, "potionCount", usedPotionCount, "secondPotionUID", secondPotionUID, "secondPotionCount", usedSecondPotionCount,
			"transactionID", stageTransID, "exp2times", exp2times) != null;
	}

	// 보상 상자의 골드, 받지 못하면 0
	public int openRewardGoldBox(string stageTransID, int stageID, int rank, out int gold, out int itemUID, out string iconName, out string itemName)
	{
		int cash;
		// Opens box 0 and drops the cash from the reply.
		return openRewardCashBox(0, stageTransID, stageID, rank, out cash, out gold, out itemUID, out iconName, out itemName);
	}

	public int openRewardCashBox(int boxIndex, string stageTransID, int stageID, int rank, out int cash, out int gold, out int itemUID, out string iconName, out string itemName)
	{
		cash = gold = itemUID = 0;
		iconName = itemName = string.Empty;
		// Returns the reply's rewardGold, or 0 when the call fails, so a server value of 0 and a
		// failure look the same to the caller.
		XmlElement e = Call("OpenRewardBox", "charUID", SelectedUID(), "box", boxIndex, "transactionID", stageTransID, "stageID", stageID, "rank", rank);
		if (e == null)
			return 0;
		cash = Int(e, "cash");
		gold = Int(e, "gold");
		itemUID = Int(e, "itemUID");
		iconName = e.GetAttribute("iconName");
		itemName = e.GetAttribute("itemName");
		return Int(e, "rewardGold");
	}

	public int GetMaxEXP(int stageID)
	{
		// 400 plus 40 per stage, so stage 10 gives 800.
		return 400 + stageID * 40;
	}

	//------------------------------------------------------------------------------------------
	// Fellow

	public void LoadFellowCharacter(int charUID)
	{
		// _fellow is cleared before the call, so a failure or an empty reply leaves no fellow;
		// only the first row is used.
		_fellow = null;
		XmlElement e = Call("LoadFellow", "charUID", charUID);
		if (e == null)
			return;
		ArrayList rows = Rows(e, typeof(CharacterInfo));
		if (rows.Count == 0)
			return;
		_fellow = (CharacterInfo)rows[0];
		_fellowName = _fellow.name;
		// The use count comes from the result element itself, not from the fellow's row.
		_fellowUseCount = Int(e, "useCount");
	}

	public bool HasFellow()
	{
		return _fellow != null;
	}

	public bool HireFellow(int myCharUID, int fellowCharUID)
	{
		return Call("HireFellow", "charUID", myCharUID, "fellowUID", fellowCharUID) != null;
	}

	public bool DelFellow(int charUID)
	{
		if (Call("DelFellow", "charUID", charUID) == null)
			return false;
		// _fellow is cleared only on success; the cached name and use count keep their values.
		_fellow = null;
		return true;
	}

	CharacterInfo Fellow()
	{
		// Falls back to the blank row from Row(-1), so the fellow getters still work when no
		// fellow is loaded.
		return _fellow != null ? _fellow : Row(-1);
	}

	/// <summary>
	/// These two read the separate cached fields, not _fellow.
	/// </summary>
	public string GetFellowName()				{ return _fellowName; }
	public int GetFellowUseCount()				{ return _fellowUseCount; }
	public int GetFellowClassID()				{ return Fellow().classID; }
	public int GetFellowGender()				{ return Fellow().gender; }
	public int GetFellowLevel()					{ return LevelOfExp(Fellow().exp); }
	public int GetFellowCostumeBodyUID()		{ return Fellow().costumeBodyUID; }
	public int GetFellowCostumeHeadUID()		{ return Fellow().costumeHeadUID; }
	public int GetFellowWeaponID()				{ return Fellow().weaponID; }
	public int GetFellowSubWeaponID()			{ return Fellow().subWeaponID; }
	public int GetFellowHeadID()				{ return Fellow().headID; }
	public int GetFellowBodyID()				{ return Fellow().bodyID; }
	public int GetFellowHandID()				{ return Fellow().handID; }
	public int GetFellowShoesID()				{ return Fellow().shoesID; }
	public int GetFellowWeaponEnChant()			{ return Fellow().weaponEnchant; }
	public int GetFellowHeadEnChant()			{ return Fellow().headEnchant; }
	public int GetFellowBodyEnChant()			{ return Fellow().bodyEnchant; }
	public int GetFellowHandEnChant()			{ return Fellow().handEnchant; }
	public int GetFellowShoesEnChant()			{ return Fellow().shoesEnchant; }

	//------------------------------------------------------------------------------------------
	// Ranking and friends: the rows go to MyCharacterList (8 a page)

	public void LoadRanking(int page, int levelRange, int classID, bool hireList)
	{
		// Sends CharacterScene.currentCharacterUID rather than the selected row's uID; on success,
		// the own-character getters read ranking rows until LoadCharacter runs again.
		XmlElement e = Call("LoadRanking", "charUID", CharacterScene.currentCharacterUID, "page", page, "levelRange", levelRange, "classID", classID, "hireList", hireList);
		if (e != null)
			MyCharacterList = Rows(e, typeof(CharacterInfo));
	}

	public void LoadRanking_Week(int page)
	{
		// The weekly list sends no character uID.
		XmlElement e = Call("LoadRankingWeek", "page", page);
		if (e != null)
			MyCharacterList = Rows(e, typeof(CharacterInfo));
	}

	// listType 0:보낸 신청 1:받은 신청 2:친구 3:추천
	public void LoadFriendList(int charUID, int page, int listType)
	{
		// A failed call leaves whatever list MyCharacterList already held.
		XmlElement e = Call("LoadFriendList", "charUID", charUID, "page", page, "listType", listType);
		if (e != null)
			MyCharacterList = Rows(e, typeof(CharacterInfo));
	}

	public bool SetFriend(int myCharUID, string name)
	{
		return Call("SetFriend", "charUID", myCharUID, "name", name) != null;
	}

	/// <summary>
	/// The friend calls name the other character by name, not by uID.
	/// </summary>
	public bool RequestFriend(int myCharUID, string name, out string msg)
	{
		return Call("RequestFriend", out msg, "charUID", myCharUID, "name", name) != null;
	}

	public bool AllowFriend(int myCharUID, string name, out string msg)
	{
		return Call("AllowFriend", out msg, "charUID", myCharUID, "name", name) != null;
	}

	public bool DelFriend(int myCharUID, string name, out string msg)
	{
		return Call("DelFriend", out msg, "charUID", myCharUID, "name", name) != null;
	}

	//------------------------------------------------------------------------------------------
	// Mail (8 a page)

	public void LoadMailBox(int charUID, int page)
	{
		XmlElement e = Call("LoadMailBox", "charUID", charUID, "page", page);
		// A failed call empties the mail list, so GetMyMailBoxCount then gives 0.
		_mailList = e != null ? Rows(e, typeof(MailInfo)) : new ArrayList();
	}

	public int GetMyMailBoxCount()
	{
		return _mailList.Count;
	}

	MailInfo Mail(int i)
	{
		// The mail getters index the list directly, so valid indexes run from 0 to
		// GetMyMailBoxCount()−1.
		return (MailInfo)_mailList[i];
	}

	public string GetMailTitle(int i)		{ return Mail(i).title; }
	public string GetMailFromName(int i)	{ return Mail(i).fromName; }
	public string GetMailMessage(int i)		{ return Mail(i).message; }
	public int GetMailItemUID(int i)		{ return Mail(i).itemUID; }
	public int GetMailItemEnchant(int i)	{ return Mail(i).itemEnchant; }
	public int GetMailGold(int i)			{ return Mail(i).gold; }
	public int GetMailType(int i)			{ return Mail(i).mailType; }
	public int GetMailUID(int i)			{ return Mail(i).uID; }

	public bool SendMail(string toName, int fromCharUID, string title, string message, int mailType, int itemUID, int ownedItemUID, int gold)
	{
		// Sends both the item uID and the owned uID; no cached list changes.
		return Call("SendMail", "charUID", fromCharUID, "toName", toName, "title", title, "message", message,
			"mailType", mailType, "itemUID", itemUID, "ownedUID", ownedItemUID, "gold", gold) != null;
	}

	public bool DelMail(int charUID, int mailUID)
	{
		// The cached mail list keeps the deleted row until LoadMailBox runs again.
		return Call("DelMail", "charUID", charUID, "mailUID", mailUID) != null;
	}

	public bool GetMailItemAttached(int charUID, int mailUID, out string msg)
	{
		return Call("GetMailAttached", out msg, "charUID", charUID, "mailUID", mailUID) != null;
	}

	//------------------------------------------------------------------------------------------
	// Auction (8 a page)

	public void LoadAuction(int page, string itemName, string seller)
	{
		XmlElement e = Call("LoadAuction", "page", page, "itemName", itemName, "seller", seller);
		// As with mail, a failed call empties the auction list.
		_auctionList = e != null ? Rows(e, typeof(AuctionItemInfo)) : new ArrayList();
	}

	public int GetAuctionCount()
	{
		return _auctionList.Count;
	}

	AuctionItemInfo Auction(int i)
	{
		// Valid indexes run from 0 to GetAuctionCount()−1; any other index throws.
		return (AuctionItemInfo)_auctionList[i];
	}

	public int GetAuctionUID(int i)				{ return Auction(i).uID; }
	public string GetAuctionItemName(int i)		{ return Auction(i).itemName; }
	public int GetAuctionItemUID(int i)			{ return Auction(i).itemUID; }
	public int GetAuctionItemEnchant(int i)		{ return Auction(i).itemEnchant; }
	public int GetAuctionDday(int i)			{ return Auction(i).dday; }
	public int GetAuctionBuyPirce(int i)		{ return Auction(i).buyPrice; }
	public int GetAuctionMaxPirce(int i)		{ return Auction(i).maxPrice; }
	public string GetAuctionRegChar(int i)		{ return Auction(i).regChar; }

	public bool PurchaseAuctionItem(int auctionUID, int buyerCharUID, out int gold, out string msg)
	{
		gold = 0;
		XmlElement e = Call("PurchaseAuctionItem", out msg, "charUID", buyerCharUID, "auctionUID", auctionUID);
		if (e == null)
			return false;
		// gold comes from the reply; the cached auction list and rows are not changed.
		gold = Int(e, "gold");
		return true;
	}

	public bool CancelAuction(int auctionUID, int ownerCharUID, out string msg)
	{
		// Cancelling or registering leaves _auctionList unchanged until LoadAuction runs again.
		return Call("CancelAuction", out msg, "charUID", ownerCharUID, "auctionUID", auctionUID) != null;
	}

	public bool RegAuctionItem(int charUID, int ownedUID, int price, int days, out string msg)
	{
		return Call("RegAuctionItem", out msg, "charUID", charUID, "ownedUID", ownedUID, "price", price, "days", days) != null;
	}
}
