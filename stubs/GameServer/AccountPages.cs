// Stand-in for the game's servers: the pages of accounts, logins, notices, events and billing.
// A page is a method named as the page; it throws to answer success="no" with the message.
using System;
using System.Security.Cryptography;
using System.Text;

public partial class GameServer
{
	/// <summary>The account the query's playerID and loginKey name.</summary>
	Account Auth(Request r)
	{
		Account a;
		if (!Accounts.TryGetValue(r.S("playerID"), out a) || a.loginKey == null || a.loginKey != r.S("loginKey"))
			throw new Exception("Please log in again");
		return a;
	}

	/// <summary>The account's character named by the query value (charUID by default).</summary>
	Character Char(Request r, string key = "charUID")
	{
		Account a = Auth(r);
		Character c;
		if (!Characters.TryGetValue(r.I(key), out c) || c.account != a)
			throw new Exception("No such character");
		a.character = c;
		return c;
	}

	Account NewAccount(string id, string platform)
	{
		Account a = new Account();
		a.id = id;
		a.platform = platform;
		a.accountCode = "AC" + (100000 + Accounts.Count);
		Accounts[id] = a;
		return a;
	}

	void GameServerIP(Request r)
	{
		string platform = r.S("platform").ToUpper();
		if (platform != "ZENDEVIA" && platform != "HS_MEMBER" && platform != "MOBAGE" && platform != "MEMORIKI")
			throw new Exception("Unknown platform");
		r.Set("IP", RootURL);
	}

	void LoginZendevia(Request r)		{ Login(r, "ZENDEVIA", false); }
	void LoginMobage_1_26(Request r)	{ Login(r, "MOBAGE", false); }
	void LoginMemoriki(Request r)		{ Login(r, "MEMORIKI", true); }

	// A platform's user unknown here gets an account, as the platforms do; "guest" a new one.
	void Login(Request r, string platform, bool memoriki)
	{
		string id = r.S("accountID");
		if (id == string.Empty)
			throw new Exception("No account ID");
		Account a;
		if (id == "guest")
		{
			a = NewAccount("guest" + (1000 + Accounts.Count), platform);
			r.Set("AccountID", a.id);
		}
		else if (!Accounts.TryGetValue(id, out a))
			a = NewAccount(id, platform);

		a.loginKey = Guid.NewGuid().ToString("N");
		r.Set("loginKey", a.loginKey);
		r.Set("newVersionEventReward", NewVersionEventReward);
		r.Set("bannerLinkURL", BannerLinkURL);
		r.Set("chatServerIP", "127.0.0.1");
		r.Set("chatServerPort", ChatPort);
		r.Set("billingServerIP", "127.0.0.1");
		r.Set("billingServerPort", BillingPort);
		r.Set("HireReward", a.hireReward);
		a.hireReward = string.Empty;
		r.Set("AccountCode", a.accountCode);
		if (memoriki)
			r.Set("RegAccountCodeCompleted", a.regAccountCodeCompleted ? "true" : "false");
		else
			r.Set("RegAccountCodeCompleted", a.regAccountCodeCompleted);
		r.Set("character", a.characters.Count);
	}

	void AccountRegister(Request r)
	{
		string id = r.S("id");
		if (id.IndexOf('@') < 1 || r.S("pwd").Length < 6)
			throw new Exception("Enter an e-mail address and a password of 6 letters or more");
		if (Accounts.ContainsKey(id))
			throw new Exception("This ID is already registered");
		NewAccount(id, "HS_MEMBER").password = r.S("pwd");
	}

	void AccountLogin(Request r)
	{
		Account a;
		if (!Accounts.TryGetValue(r.S("id"), out a) || a.password == null)
			throw new Exception("This ID is not registered");
		if (a.password != r.S("pwd"))
			throw new Exception("Wrong password");
		a.loginKey = Guid.NewGuid().ToString("N");
		r.Set("loginKey", a.loginKey);
	}

	// A code is another account's; each account registers one, for 10 ruby.
	void RegAccountCode(Request r)
	{
		Character c = Char(r);
		string code = r.S("code");
		if (c.account.regAccountCodeCompleted)
			throw new Exception("An account code is already registered");
		if (code == c.account.accountCode)
			throw new Exception("This is your own account code");
		bool found = false;
		foreach (Account other in Accounts.Values)
			found |= other.accountCode == code;
		if (!found)
			throw new Exception("No such account code");
		c.account.regAccountCodeCompleted = true;
		c.cash += 10;
		r.Set("cash", c.cash);
	}

	void GetNotice(Request r)
	{
		Char(r);
		if (NoticeText == string.Empty)
			throw new Exception("No notice");
		r.Set("title", NoticeTitle);
		r.Set("notice", NoticeText);
	}

	// Every 5 levels up to 50, once per character: the reward waits for ApplyEventLv.
	void IsValidEventLv(Request r)
	{
		Character c = Char(r);
		int level = r.I("level");
		if (level % 5 != 0 || level > MaxLevel || Level(c) < level || c.events.Contains(level))
			throw new Exception("No event");
		c.pendingEvent = level;
	}

	void ApplyEventLv(Request r)
	{
		Character c = Char(r);
		if (c.pendingEvent == 0)
			throw new Exception("No event");
		c.events.Add(c.pendingEvent);
		c.pendingEvent = 0;
		c.cash += 5;
	}

	void CreateBillingTransaction(Request r)
	{
		Character c = Char(r);
		string store = r.S("store");
		if (store != "google" && store != "tstore")
			throw new Exception("Unknown store");
		if (r.S("accountCode") != c.account.accountCode)
			throw new Exception("Wrong account code");
		string id = store + (nextUID++);
		BillingTransaction t = new BillingTransaction();
		t.store = store;
		t.character = c;
		BillingTransactions[id] = t;
		r.Set("transactionID", id);
	}

	void TstoreBilling(Request r)
	{
		Credit(r, StoreTransaction(r, "tstore"));
	}

	void GoogleBilling(Request r)
	{
		Character c = StoreTransaction(r, "google");
		if (r.S("payload") != MD5Hex(r.S("transactionID") + "YOUR_PAYLOAD_SALT" + c.account.id))
			throw new Exception("Wrong payload");
		Credit(r, c);
	}

	void MobageBilling(Request r)
	{
		Credit(r, Char(r));
	}

	Character StoreTransaction(Request r, string store)
	{
		Account a = Auth(r);
		BillingTransaction t;
		if (!BillingTransactions.TryGetValue(r.S("transactionID"), out t) || t.store != store || t.character.account != a)
			throw new Exception("No such transaction");
		return t.character;
	}

	// Ruby goes in only for a transaction the store reported paid, once.
	void Credit(Request r, Character c)
	{
		string id = r.S("transactionID");
		if (!PaidTransactions.Contains(id))
			throw new Exception("not paid");
		if (CreditedTransactions.Contains(id))
			throw new Exception("Already credited");
		LitJson.JsonData items = Field(table, "billingItems");
		if (items == null || !items.ContainsKey(r.S("itemID")))
			throw new Exception("Unknown item");
		CreditedTransactions.Add(id);
		c.cash += (int)items[r.S("itemID")];
		r.Set("cash", c.cash);
	}

	static string MD5Hex(string raw)
	{
		StringBuilder sb = new StringBuilder();
		foreach (byte b in MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(raw)))
			sb.Append(b.ToString("x2"));
		return sb.ToString();
	}
}
