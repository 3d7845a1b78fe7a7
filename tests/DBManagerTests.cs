using System;
using System.IO;
using System.Net;
using System.Xml;
using UnityEngine;
using Xunit;

/// <summary>The game server's stand-in, started in-process on a free port; WebRequests go to it as their proxy.</summary>
public class ServerFixture : IDisposable
{
	public GameServer Server;

	public ServerFixture()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetTempFileName());
		Server = new GameServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "scenes.fixture.json"));
		Server.Start(0);
		WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Server.HttpPort);
	}

	public void Dispose()
	{
		Server.Stop();
	}
}

/// <summary>Each job through DBManager, seen in the server's state and in DBManager's next read.</summary>
public class DBManagerTests : IClassFixture<ServerFixture>
{
	readonly GameServer server;
	readonly DBManager db = DBManager.instance;
	static int next;

	public DBManagerTests(ServerFixture fixture)
	{
		server = fixture.Server;
		WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + server.HttpPort);
		Version.URL_ROOT = "http://game.example/mobile/";
		Version.LANGUAGE_ID = (int)Version.eLanguage.KOREA;
		db.SetSelectedCharacterIndex(0);
	}

	/// Signs in as a Zendevia build does; returns the reply (AccountCode, ...).
	XmlElement SignIn(string id)
	{
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.Load(Version.URL_ROOT + "LoginZendevia.asp?accountID=" + id + "&version=1.2&versionNumber=62&language=KR&pid=test");
		XmlElement e = (XmlElement)doc.DocumentElement.FirstChild;
		PlayerPrefs.SetString("playerID", id);
		PlayerPrefs.SetString("loginKey", e.GetAttribute("loginKey"));
		return e;
	}

	/// A new account with one character, selected; returns its UID.
	int NewCharacter(string name = null)
	{
		next++;
		SignIn("user" + next);
		Assert.True(db.CreateCharacter(name ?? "Hero" + next, 0, 1));
		db.SetSelectedCharacterIndex(0);
		return db.GetCharacterUID(0);
	}

	[Fact]
	public void SignUpThenSignIn()
	{
		string msg;
		Assert.True(db.AccountRegister("player@example.com", "secret1", out msg));
		Assert.False(db.AccountRegister("player@example.com", "secret2", out msg));
		Assert.False(db.RequestLogin("player@example.com", "wrong12", out msg));
		Assert.Equal("Wrong password", msg);
		Assert.True(db.RequestLogin("player@example.com", "secret1", out msg));
		Assert.Equal("HS_MEMBER", server.Accounts["player@example.com"].platform);
	}

	[Fact]
	public void CreateCharacterAndRefuseATakenName()
	{
		int uID = NewCharacter("Knight7");
		Assert.Equal("Knight7", db.GetName(0));
		Assert.Equal(1, db.GetCharacterCount());
		Assert.Equal("Knight7", server.Characters[uID].name);
		db.RemoveCharacter();
		Assert.Equal(0, db.GetCharacterCount());
		Assert.False(server.Characters.ContainsKey(uID));
		NewCharacter("Archer7");
		Assert.False(db.CreateCharacter("archer7", 1, 2));
	}

	[Fact]
	public void BuyEquipmentThenRefuseWithoutGold()
	{
		int uID = NewCharacter();
		Assert.True(db.PurchaseItem(uID, 100));
		db.LoadCharacter();
		Assert.Equal(500, db.GetCurrentGold(0));
		Assert.Equal(1, db.GetCurrentWeaponID(0));
		Assert.True(db.LoadOwnedItemList(uID));
		Assert.True(((OwnedItemInfo)db.MyOwnedItemList[0]).equiped);
		Assert.False(db.PurchaseItem(uID, 101));
		Assert.Equal(500, server.Characters[uID].gold);
	}

	[Fact]
	public void SkillAndPotionSlotsPersist()
	{
		int uID = NewCharacter();
		Assert.True(db.PurchaseSkill(uID, 200));
		Assert.False(db.PurchaseSkill(uID, 200));
		db.SetEquipedSkillID(0, 3);
		db.PurchasePotion(uID, 300);
		Assert.Equal(2, db.PurchasePotion(uID, 300));
		db.SetEquipedPotion(0, 0, 2);
		db.LoadCharacter();
		Assert.Equal(3, db.GetEquipedSkillID(0));
		Assert.Equal(2, db.GetEquipedPotionCount());
		Assert.True(db.LoadOwnedSkillList(uID));
		Assert.Equal(200, db.GetOwnedSkillUID(0));
	}

	[Fact]
	public void StageResultAndRewardBoxes()
	{
		int uID = NewCharacter();
		server.Characters[uID].cash = 1;
		string trans = db.createStageTransactionID();
		int gold, itemUID;
		string icon, name;
		int reward = db.openRewardGoldBox(trans, 1, 2, out gold, out itemUID, out icon, out name);
		Assert.True(reward > 0);
		Assert.Equal(0, db.openRewardGoldBox(trans, 1, 2, out gold, out itemUID, out icon, out name));
		Assert.True(db.SaveStageResult(100, 250, 1, 2, 300, 0, -1, 0, trans, true));
		Assert.False(db.SaveStageResult(100, 250, 1, 2, 300, 0, -1, 0, trans, false));
		db.LoadCharacter();
		Assert.Equal(1000 + reward + 100, db.GetCurrentGold(0));
		Assert.Equal(0, db.GetCurrentCash(0));
		Assert.Equal(500, db.GetCurrentExp());
		Assert.Equal(3, db.GetLevel(0));
		Assert.Equal(1, db.GetCompletedStageID());
		string msg;
		Assert.True(db.LoadStageList(uID, out msg));
		Assert.Equal(2, db.GetRankOfStage(1));
	}

	[Fact]
	public void MailCarriesGoldToItsRecipient()
	{
		int to = NewCharacter("Reader" + next);
		string toName = db.GetName(0);
		int from = NewCharacter();
		Assert.False(db.SendMail("Nobody", from, "hi", "hello", 1, 0, 0, 300));
		Assert.True(db.SendMail(toName, from, "hi", "hello there", 1, 0, 0, 300));
		Assert.Equal(700, server.Characters[from].gold);
		SignIn("user" + (next - 1));
		db.LoadMailBox(to, 1);
		Assert.Equal(1, db.GetMyMailBoxCount());
		Assert.Equal("hello there", db.GetMailMessage(0));
		string msg;
		Assert.True(db.GetMailItemAttached(to, db.GetMailUID(0), out msg));
		Assert.False(db.GetMailItemAttached(to, db.GetMailUID(0), out msg));
		Assert.Equal(1300, server.Characters[to].gold);
	}

	[Fact]
	public void AuctionSellsToAnotherCharacter()
	{
		int seller = NewCharacter();
		db.PurchaseItem(seller, 100);
		db.PurchaseItem(seller, 100);
		db.LoadOwnedItemList(seller);
		string msg;
		int owned = ((OwnedItemInfo)db.MyOwnedItemList[0]).uID;
		Assert.True(db.RegAuctionItem(seller, owned, 400, 10, out msg));
		string sellerName = db.GetName(0);
		int buyer = NewCharacter();
		db.LoadAuction(1, "", sellerName);
		Assert.Equal(1, db.GetAuctionCount());
		int gold;
		Assert.True(db.PurchaseAuctionItem(db.GetAuctionUID(0), buyer, out gold, out msg));
		Assert.Equal(600, gold);
		Assert.Equal(400, server.Characters[seller].gold);
		Assert.Equal(100, server.Characters[buyer].items[0].item.UniqueID);
	}

	[Fact]
	public void FriendRequestAllowedThenListed()
	{
		int a = NewCharacter();
		string aName = db.GetName(0);
		int b = NewCharacter();
		string bName = db.GetName(0);
		string msg;
		Assert.False(db.RequestFriend(b, "Nobody", out msg));
		Assert.True(db.RequestFriend(b, aName, out msg));
		SignIn("user" + (next - 1));
		Assert.True(db.AllowFriend(a, bName, out msg));
		db.LoadFriendList(a, 1, 2);
		Assert.Equal(bName, db.GetName(0));
		Assert.True(db.DelFriend(a, bName, out msg));
		Assert.Empty(server.Characters[b].friends);
	}

	[Fact]
	public void HireAFellowFromTheRanking()
	{
		int fellow = NewCharacter();
		int me = NewCharacter();
		db.LoadFellowCharacter(me);
		Assert.False(db.HasFellow());
		db.LoadRanking_Week(1);
		Assert.True(db.GetCharacterLoadedCount() > 1);
		Assert.True(db.HireFellow(me, fellow));
		Assert.False(db.HireFellow(me, fellow));
		db.LoadFellowCharacter(me);
		Assert.Equal(server.Characters[fellow].name, db.GetFellowName());
		Assert.Equal(10, db.GetFellowUseCount());
		Assert.Equal(0, server.Characters[me].gold);
		Assert.Equal(1100, server.Characters[fellow].gold);
		Assert.True(db.DelFellow(me));
	}

	[Fact]
	public void RubyOnlyForAPaidStoreTransaction()
	{
		NewCharacter();
		string code = SignIn("user" + next).GetAttribute("AccountCode");
		db.LoadCharacter();
		string tid = db.GetGoogleTransactionID(code);
		string payload = db.GetMD5Hash(tid + "YOUR_PAYLOAD_SALT" + db.GetPlayerID());
		int cash;
		string error;
		Assert.False(db.GoogleBilling(tid, "ruby150_eng", payload, out cash, out error));
		Assert.Equal("not paid", error);
		server.MarkPaid(tid);
		Assert.True(db.GoogleBilling(tid, "ruby150_eng", payload, out cash, out error));
		Assert.Equal(150, cash);
		Assert.False(db.GoogleBilling(tid, "ruby150_eng", payload, out cash, out error));
	}

	[Fact]
	public void RubyServicesAndUpgrade()
	{
		int uID = NewCharacter();
		server.Characters[uID].cash = 25;
		int ruby, gold, max;
		string msg;
		Assert.True(db.PurchaseGold(uID, 0, out ruby, out gold, out msg));
		Assert.Equal(11000, gold);
		Assert.True(db.RequestExpandInven(uID, out ruby, out max, out msg));
		Assert.Equal(45, max);
		Assert.False(db.RequestChangeName(uID, db.GetName(0), db.GetName(0), out ruby, out msg));
		Assert.True(db.PurchaseUpgradeStone(uID, 0, out ruby, out msg));
		Assert.False(db.PurchaseUpgradeStone(uID, 0, out ruby, out msg));
		Assert.Equal("Not enough ruby", msg);
		db.PurchaseItem(uID, 100);
		db.LoadOwnedItemList(uID);
		int result;
		db.RequestEnChant(((OwnedItemInfo)db.MyOwnedItemList[1]).uID, out msg, out result);
		Assert.Equal(1, result);
		Assert.DoesNotContain(server.Characters[uID].items, o => o.item.UniqueID == 1300);
	}

	[Fact]
	public void LuckyBoxPaysAPrize()
	{
		int uID = NewCharacter();
		string msg;
		Assert.True(db.LoadLuckyBoxItemList(1, out msg));
		Assert.Equal(2, db.LuckyBox.Count);
		int itemUID, count, gold, ruby;
		Assert.False(db.openLuckyBox(uID, 1, 1, out itemUID, out count, out gold, out ruby, out msg));
		server.Characters[uID].gold = 10000;
		Assert.True(db.openLuckyBox(uID, 1, 1, out itemUID, out count, out gold, out ruby, out msg));
		Assert.Equal(itemUID == 0 ? 5000 : 0, gold);
		Assert.Equal(itemUID == 0 ? 0 : 3, db.LoadOwnedItemList(uID) ? db.GetOwnedItemCount(300) : -1);
	}
}
