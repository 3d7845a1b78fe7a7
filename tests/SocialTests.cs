/*
 * Plays ranking, friends, mail and the auction house through tapped UI steps, using characters
 * made by NewPlayer on the shared server. Tests check the printed screen lines and the server's
 * Character, Mails and Auctions data. They also seed that data directly, such as a player's
 * requests or week experience. NewPlayer returns the server's own Character object, so Assert.Same
 * and direct field writes act on what the scenes read. SignIn both starts a new player and
 * switches the phone to an existing account's id.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Ranking, friends, mail and the auction house, played by two users as a new user plays them.</summary>
public class SocialTests
{
	readonly GameServer server = Phone.Server;
	/// <summary>
	/// Static because xUnit builds a new instance for each test. NewPlayer and GiveSuit both bump
	/// it, which keeps names, user keys and suit uIDs distinct.
	/// </summary>
	static int next;

	/// A Mobage user's phone signs in, skips the prologue and comes to the lobby (or to CreateCharacter).
	static void SignIn(string user)
	{
		Phone.Start("Logo");
		// The user key goes into PlayerPrefs after Phone.Start and before any wait, so it is in
		// place while the scenes run.
		PlayerPrefs.SetString("(mobage user)", user);
		Phone.Do("wait 2", "click btn_skip", "wait 2");
	}

	/// A new Mobage user makes a knight and waits in the lobby; returns it as the server keeps it.
	Character NewPlayer()
	{
		// The user key is "mbg" followed by the name, for example mbgSocial4 for Social4. A new
		// key leads to character creation.
		string name = "Social" + (++next);
		SignIn("mbg" + name);
		Phone.Do("type " + name, "click btn_accept", "wait 2", "click btn_close_reg_code");
		Assert.Equal("Character", Engine.SceneName);
		// Looks up the server's character map with the UID the client chose, and returns the
		// server's own object.
		return server.Characters[CharacterScene.currentCharacterUID];
	}

	/// A Knight Costume Suit in the character's bag (bought with rubies, so it may be mailed or sold).
	Owned GiveSuit(Character c)
	{
		// Calling this twice leaves the newer suit on row 0 and pushes the older one to row 1.
		Owned o = new Owned { uID = 900000 + (++next), remainCount = 1, item = server.Items.First(i => i.UniqueID == 2001) };
		c.items.Insert(0, o);	// before the starting gear, on the bag's first row
		return o;
	}

	static string Notice(string msg) { return "GT_Notice: " + msg; }

	// ---- ranking ----

	[Fact]
	public void RankingListsPagesPreviewsAsksAFriendAndHiresACompanion()
	{
		Character other = NewPlayer();
		// Huge week experience and hire count put this player first, both in the weekly list and
		// under btn_popular.
		other.weekExp = other.hireCount = 1000000 + next;
		Character me = NewPlayer();
		string seen = Phone.Do("click btn_menu", "click btn_menu_ranking", "wait 0.1");
		// The default tab has 50 pages; showing all classes gives 100.
		Assert.Contains("GT_Page: 1 / 50", seen);
		Assert.Contains("GT_Name: " + other.name, seen);
		Assert.Contains("GT_NameSelected: " + other.name, seen);
		Assert.Contains("GT_Page: 1 / 100", Phone.Do("click btn_class_sort_all"));
		Assert.Contains("GT_Page: 2 / 100", Phone.Do("click page_next"));
		Assert.Contains("GT_Page: 1 / 100", Phone.Do("click page_prev"));
		Phone.Do("click btn_invite_party");
		Assert.False(GameObject.Find("FellowWindow").guiTexture.enabled);	// the tab and pages changed: no row is selected
		// Paging 99 more times past the end must never show rank 0 from an empty row.
		Assert.DoesNotContain("GT_Rank: 0", Phone.Do(Enumerable.Repeat("click page_next", 99).ToArray()));	// short and empty pages
		Assert.Contains("GT_Name: " + other.name, Phone.Do("click btn_popular"));
		Phone.Do("click character_info1");
		Assert.Contains("GT_NameSelected: " + other.name, Phone.Do("click character_info0"));

		Assert.Contains(Notice(Localization.MSG_SENT_REQ_FRIEND()), Phone.Do("click btn_invite_friend", "click msg_btn_friend_add_yes"));
		Assert.Contains(other.uID, me.requested);
		// A level-1 hire costs 1000, exactly a new player's gold, so paying leaves 0 and moves to
		// WorldMap with this player as fellow.
		Assert.Contains("GT_Price: 1000", Phone.Do("click btn_invite_party"));
		Phone.Do("click btn_fellow_yes");
		Assert.Equal("WorldMap", Engine.SceneName);
		Assert.Same(other, me.fellow);
		Assert.Equal(0, me.gold);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RankingRefusesAHireAboveItsGoldAndARepeatedRequest()
	{
		Character other = NewPlayer();
		other.weekExp = 1000000 + next;
		other.exp = 100;	// level 2: 2000 gold
		Character me = NewPlayer();
		Phone.Do("click btn_menu", "click btn_menu_ranking", "wait 0.1");
		Assert.Contains("GT_Price: 2000", Phone.Do("click btn_invite_party"));
		// The refusal leaves fellow unset. No closes the window, and a second friend request is
		// answered "Already requested" without leaving Ranking.
		Assert.Contains(Notice(Localization.MSG_NOT_ENOUGH_GOLD()), Phone.Do("click btn_fellow_yes"));
		Assert.Null(me.fellow);
		Phone.Do("click btn_fellow_no", "click btn_invite_friend", "click msg_btn_friend_add_yes");
		Assert.Contains(Notice("Already requested"), Phone.Do("click btn_invite_friend", "click msg_btn_friend_add_yes"));
		Assert.Equal("Ranking", Engine.SceneName);
	}

	// ---- friends ----

	[Fact]
	public void FriendListAnswersRequestsAddsByNameHiresAndDeletes()
	{
		Character other = NewPlayer();
		Character me = NewPlayer();
		other.requested.Add(me.uID);	// the other player asks to be friends
		Phone.Do("click btn_menu", "click btn_menu_friends", "wait 0.1", "drag 300 500 400 500 0.2", "click btn_invite_party");
		Assert.False(GameObject.Find("FellowWindow").guiTexture.enabled);	// no row selected, no preview to turn
		Assert.Contains("GT_Name: " + other.name, Phone.Do("click tap_friend_received"));
		// Rejecting clears the request on the asker's side.
		Assert.Contains(Notice(Localization.MSG_REJECT_REQ_FRIEND()), Phone.Do("click btn_friend_reject0"));
		Assert.Empty(other.requested);

		Assert.Contains("GT_Page: 2 / 100", Phone.Do("click tap_friend_recommend", "click page_next"));
		Phone.Do("click page_prev");
		// This is the first recommended row's UID as the client holds it; after the request it
		// must appear in me.requested.
		int asked = DBManager.instance.GetCharacterUID(0);
		Assert.Contains(Notice(Localization.MSG_SENT_REQ_FRIEND()), Phone.Do("click btn_friend_request0"));
		Assert.Contains(asked, me.requested);
		Phone.Do("click tap_friend_sent");
		// Cancelling from the sent tab empties me.requested.
		Assert.Contains(Notice(Localization.MSG_CANCEL_REQ_FRIEND_SUCCESS()), Phone.Do("click btn_friend_cancel0"));
		Assert.Empty(me.requested);

		Assert.Contains(Notice("No such character"), Phone.Do("click btn_add", "type Nobody", "click btn_add_friend"));
		Assert.Contains(Notice(Localization.MSG_SENT_REQ_FRIEND()), Phone.Do("click btn_add", "type " + other.name, "click btn_add_friend"));
		Assert.Contains(other.uID, me.requested);

		// The other player asks again, and accepting from the received tab makes them friends.
		other.requested.Add(me.uID);
		Phone.Do("click tap_friend_received");
		Assert.Contains(Notice(Localization.MSG_ACCEPT_FRIEND()), Phone.Do("click btn_friend_accept0"));
		Assert.Contains(other.uID, me.friends);

		Assert.Contains("GT_NameSelected: " + other.name, Phone.Do("click tap_friend", "click character_info0"));
		Phone.Do("click btn_invite_party", "click btn_fellow_yes");
		Assert.Equal("WorldMap", Engine.SceneName);
		Assert.Same(other, me.fellow);

		// Deleting removes the friendship on both sides.
		Phone.Do("wait 1", "click btn_menu", "click btn_menu_friends", "wait 0.1", "click character_info0", "click btn_delete");
		Assert.Contains(Notice(Localization.MSG_DEL_FRIEND_SUCCESS()), Phone.Do("click msg_btn_friend_del_yes"));
		Assert.Empty(me.friends);
		Assert.Empty(other.friends);
		Assert.Empty(Engine.Errors);
	}

	// ---- mail ----

	[Fact]
	public void MailCarriesAnItemOrGoldToTheOtherAccount()
	{
		Character other = NewPlayer();
		Character me = NewPlayer();
		Owned suit = GiveSuit(me);
		Phone.Do("click btn_menu", "click btn_menu_mailbox", "wait 0.1");
		Assert.Contains("GT_ItemName0: Knight Costume Suit",
			Phone.Do("click btn_mail", "type Wear it well", "type A gift", "type " + other.name, "click btn_attach_write_window"));
		Assert.Contains("GT_Item: Knight Costume Suit", Phone.Do("click btn_select0"));
		Assert.Contains(Notice(Localization.MSG_MAIL_SEND_SUCCESS()), Phone.Do("click btn_send_write_window"));
		Assert.DoesNotContain(suit, me.items);

		Assert.Contains("GT_Item: 300 " + Localization.WRD_GOLD(), Phone.Do("click btn_mail", "type For the road", "type Gold",
			"type " + other.name, "click btn_attach_write_window", "click btn_add_gold", "type 300", "click btn_gold_attach_confirm"));
		Phone.Do("click btn_send_write_window");
		// After sending, the sender has 1000 − 300 = 700 gold.
		Assert.Equal(700, me.gold);

		// Switches the phone to the recipient's account; the newest mail, Gold, is listed first.
		SignIn(other.account.id);
		string seen = Phone.Do("click btn_close_reg_code", "click btn_menu", "click btn_menu_mailbox", "wait 0.1");
		Assert.Contains("GT_Title: Gold", seen);
		Assert.Contains("GT_Page_MailBox: 1 / 20", seen);
		seen = Phone.Do("click btn_read1");
		Assert.Contains("GT_Title: A gift", seen);
		Assert.Contains("GT_From: " + me.name, seen);
		Assert.Contains("GT_Comments: Wear it well", seen);
		Assert.Contains("GT_Item: Knight Costume Suit", seen);
		Assert.Contains(Notice(Localization.MSG_MAIL_GET_ITEM()), Phone.Do("click btn_get_item_read_window"));
		// The same Owned object moves into the recipient's bag.
		Assert.Contains(suit, other.items);
		// The read window prints 300Gold with no space.
		Assert.Contains("GT_Item: 300Gold", Phone.Do("click btn_read0"));
		Phone.Do("click btn_get_item_read_window");
		// Taking the gold gives the recipient 1000 + 300 = 1300.
		Assert.Equal(1300, other.gold);
		Assert.Contains(Notice(Localization.MSG_MAIL_DELETE_SUCCESS()), Phone.Do("click btn_read0", "click btn_delete_read_window"));
		// Deleting the gold mail leaves only the gift for the recipient.
		Assert.Single(server.Mails, m => m.to == other);

		Phone.Do("click btn_read0", "click btn_reply_read_window", "click page_next", "type Thanks", "type Re", "click btn_send_write_window", "click page_prev");
		Assert.Equal("Re", server.Mails.Single(m => m.to == me).title);	// the reply keeps its sender after paging
		// Paging after a reply tap reaches page 2 of 20, where GetMyMailBoxCount gives 0, and
		// paging back shows the gift again.
		Assert.Contains("GT_Page_MailBox: 2 / 20", Phone.Do("click btn_read0", "click page_next", "click btn_reply_read_window"));
		Assert.Equal(0, DBManager.instance.GetMyMailBoxCount());
		Assert.Contains("GT_Title: A gift", Phone.Do("click page_prev"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MailRefusesAnUnknownRecipientAndABodyOverTheLimit()
	{
		Character me = NewPlayer();
		Phone.Do("click btn_menu", "click btn_menu_mailbox", "wait 0.1");
		Assert.DoesNotContain(Localization.MSG_MAIL_SEND_SUCCESS(),
			Phone.Do("click btn_mail", "type Hello there", "type Hi", "type Nobody", "click btn_send_write_window"));
		Phone.Do("type This body is longer than the limit", "type Hi", "type " + me.name, "click btn_send_write_window");
		// The kept text, "This body is longer th", is 22 characters; this mail goes to the sender.
		Assert.Equal("This body is longer th", server.Mails.Single(m => m.fromName == me.name).message);	// the field takes 22
	}

	[Fact]
	public void MailBoxStartedWithNoCharacterChosenActsForTheSelectedOne()
	{
		Character me = NewPlayer();
		// -1 means no character is chosen; the mail's sender name and recipient both still come
		// out as this player.
		CharacterScene.currentCharacterUID = -1;
		Phone.Start("MailBox", keepPrefs: true);
		Phone.Do("wait 0.1", "click btn_mail", "type Hello me", "type Hi", "type " + me.name, "click btn_send_write_window");
		Assert.Equal(me, server.Mails.Single(m => m.fromName == me.name).to);
	}

	// ---- auction ----

	[Fact]
	public void AuctionSellsToAnotherPlayerWhoBuysResellsAndCancels()
	{
		Character seller = NewPlayer();
		GiveSuit(seller);
		// The second suit lands on row 0 and is the one sold at 500.
		Owned cheap = GiveSuit(seller);
		Phone.Do("click btn_menu", "click btn_menu_auction", "wait 0.1");
		Assert.Equal("Auction", Engine.SceneName);
		Assert.Contains("GT_ItemName: Knight Costume Suit", Phone.Do("click btn_registration", "click btn_select0"));
		Assert.Contains(Notice(Localization.MSG_REG_AUCTION_SUCCESS()), Phone.Do("type 500", "click btn_d10", "click btn_confirm"));
		// The typed price and the duration button set each listing. The second sale takes the
		// other suit, so no 2001 is left in the bag.
		Phone.Do("click btn_registration", "click btn_select0", "type 700", "click btn_d30", "click btn_confirm");
		Assert.Equal(new[] { 500, 700 }, server.Auctions.Where(a => a.seller == seller).Select(a => a.price));
		// The end time is checked by rounding the days left, which must give 30.
		Assert.Equal(30, (int)Math.Round((server.Auctions.Last(a => a.seller == seller).end - DateTime.Now).TotalDays));
		Assert.DoesNotContain(seller.items, o => o.item.UniqueID == 2001);
		GiveSuit(seller);
		Phone.Do("click btn_registration", "click btn_select0", "type 900", "click btn_confirm");	// 1 day, as checked

		Character buyer = NewPlayer();
		Phone.Do("click btn_menu", "click btn_menu_auction", "wait 0.1");
		Assert.Contains("GT_Page_Auction: 2 / 100", Phone.Do("click page_next"));
		Assert.Contains("GT_Page_Auction: 1 / 100", Phone.Do("click page_prev"));
		Assert.Contains("GT_Name: Knight Costume Suit", Phone.Do("click page_next", "click btn_search", "type", "type costume suit", "click btn_search_auction"));
		// The search has two fields, the seller name first and then the item name; an empty type
		// leaves one field blank.
		string seen = Phone.Do("click btn_search", "type " + seller.name, "type", "click btn_search_auction");
		Assert.Contains("GT_RegChar: " + seller.name, seen);
		Assert.Contains("GT_BuyPrice: 500", seen);
		Assert.Contains("GT_Dday: D-10", seen);
		// The newline after D-1 stops D-10 from matching the one-day listing.
		Assert.Contains("GT_Dday: D-1\n", seen);
		seen = Phone.Do("click btn_info0", "click btn_buy_now");
		Assert.Contains(Notice(Localization.MSG_BUY_AUCTION_SUCCESS()), seen);
		Assert.Contains("GT_CurrentGold: 500", seen);
		Assert.Contains(cheap, buyer.items);
		// Buying row 0 at 500 leaves the buyer 500 and gives the seller 1000 + 500 = 1500. The
		// next row asks 700 or 900, more than the 500 left.
		Assert.Equal(1500, seller.gold);
		Assert.Contains(Notice("Not enough gold"), Phone.Do("click btn_info0", "click btn_buy_now"));
		Assert.Equal(500, buyer.gold);

		// Two page taps in the inventory window reach the bought suit on row 0. 8OO contains
		// letters, so it is refused, and the same window then takes 800.
		Assert.Contains(Notice(Localization.MSG_INVALID_INPUT()), Phone.Do("click btn_registration", "click btn_page_next_inven_win", "click btn_page_next_inven_win", "click btn_select0", "type 8OO", "click btn_confirm"));
		Assert.Contains(Notice(Localization.MSG_REG_AUCTION_SUCCESS()), Phone.Do("type 800", "click btn_d20", "click btn_confirm"));
		Assert.DoesNotContain(cheap, buyer.items);
		Phone.Do("click btn_search", "type " + buyer.name, "type", "click btn_search_auction");
		// Cancelling the buyer's own listing gives the suit back and removes the auction.
		Assert.Contains(Notice(Localization.MSG_CANCEL_AUCTION_SUCCESS()), Phone.Do("click btn_cancel0", "click btn_cancel_auction"));
		Assert.Contains(cheap, buyer.items);
		Assert.DoesNotContain(server.Auctions, a => a.seller == buyer);
		Assert.Empty(Engine.Errors);
	}

	// ---- exits ----

	[Fact]
	public void SocialScenesGoBackWhereTheyCameFromAndEscapeToTheLobby()
	{
		NewPlayer();
		Phone.Do("click btn_menu", "click btn_menu_ranking", "click btn_menu", "click btn_menu_friends", "click btn_menu", "click btn_menu_mailbox");
		// Back walks the visited scenes in reverse: MailBox, FriendList, Ranking, then Character.
		foreach (string scene in new[] { "FriendList", "Ranking", "Character" })
		{
			Phone.Do("click btn_top_icon_back");
			Assert.Equal(scene, Engine.SceneName);
		}
		string[] menus = { "ranking", "Ranking", "friends", "FriendList", "mailbox", "MailBox" };
		for (int i = 0; i < menus.Length; i += 2)
		{
			// Escape with the menu open only closes the menu. The exit that follows is back for
			// FriendList and escape for the other two, and each returns to Character.
			Phone.Do("wait 1.5", "click btn_close_reg_code", "click btn_menu", "click btn_menu_" + menus[i], "click btn_menu", "key escape");
			Assert.Equal(menus[i + 1], Engine.SceneName);
			Phone.Do(i == 2 ? "click btn_top_icon_back" : "key escape");
			Assert.Equal("Character", Engine.SceneName);
		}
		for (int i = 0; i < menus.Length; i += 2)
		{
			// Opening the shop from each scene's menu stores that scene as ShopScene.prevScene.
			Phone.Start("Character", keepPrefs: true);
			Phone.Do("wait 1.5", "click btn_close_reg_code", "click btn_menu", "click btn_menu_" + menus[i], "click btn_menu", "click btn_menu_shop");
			Assert.Equal("Shop", Engine.SceneName);
			Assert.Equal(menus[i + 1], ShopScene.prevScene);
		}

		Phone.Start("Character", keepPrefs: true);
		// Both escape and back leave the auction for Character.
		Phone.Do("wait 1.5", "click btn_close_reg_code", "click btn_menu", "click btn_menu_auction", "key escape");
		Assert.Equal("Character", Engine.SceneName);
		Phone.Do("wait 1.5", "click btn_close_reg_code", "click btn_menu", "click btn_menu_auction", "click btn_back");
		Assert.Equal("Character", Engine.SceneName);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AuctionIsClosedUnderLevelFiveOnEnglish()
	{
		Phone.Start("HSMemberIntro");
		Phone.Do("click btn_signup", "type social" + (++next) + "@mail.example", "type secret1", "type secret1", "click btn_check",
			"click btn_signup_ok", "wait 0.1", "click btn_skip", "wait 1.5", "type English" + next, "click btn_accept", "wait 1.5",
			"click btn_close_reg_code", "click btn_menu", "click btn_menu_mailbox");
		// A new English email account starts below level 5, so the auction refuses entry and the
		// player stays in MailBox.
		Assert.Contains(Notice("Under lv.5 can't enter auction house"), Phone.Do("click btn_menu", "click btn_menu_auction"));
		Assert.Equal("MailBox", Engine.SceneName);
	}
}
