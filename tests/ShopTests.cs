/*
 * Drives the Shop scene with scripted taps through Phone.Do against the shared server from
 * Phone.Server. It then checks two things: the text lines the scenes print, and the server's own
 * Character records. Each test first makes a new account and knight with Shopper, which writes
 * gold and ruby straight into the server's record. Tests that change that record behind the UI
 * restart the Shop scene with prefs kept. Draw puts fixed dice into server.Random for enchant and
 * lucky box results, and Dispose puts a fresh Random back after each test. Every test ends by
 * requiring Engine.Errors to be empty.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>The Shop scene (issue 7), played as the player does, on the game server's stand-in.</summary>
public class ShopTests : IDisposable
{
	/// <summary>
	/// All tests use this one server, so anything a test leaves in it, such as fixed dice, stays
	/// there until Dispose replaces it.
	/// </summary>
	readonly GameServer server = Phone.Server;
	/// <summary>
	/// Static because xUnit builds a new instance for each test; the counter keeps every sign-up's
	/// email and knight name distinct.
	/// </summary>
	static int next;

	/// The server's dice, fixed: the enchant and lucky box come out as the test needs.
	class Draw : System.Random
	{
		readonly int n;
		public Draw(int n) { this.n = n; }
		/// <summary>
		/// Only the one-argument Next is overridden, and it returns n modulo the bound:
		/// Draw(99).Next(100) is 99 and Draw(4).Next(3) is 1.
		/// </summary>
		public override int Next(int max) { return n % max; }
	}

	/// <summary>
	/// xUnit calls Dispose after each test, so a Draw set by one test does not decide the next
	/// test's draws.
	/// </summary>
	public void Dispose()
	{
		server.Random = new System.Random();
	}

	/// A new HS_MEMBER user (English) makes a knight with this gold and ruby and opens the shop from the lobby.
	Character Shopper(int gold, int ruby)
	{
		string id = "shop" + (++next) + "@mail.example";
		Phone.Start("HSMemberIntro");
		// The steps are: sign up with the email and the password typed twice, skip the prologue,
		// name the knight, and close the registration-code window.
		Phone.Do("click btn_signup", "type " + id, "type secret1", "type secret1", "click btn_check", "click btn_signup_ok",
			"wait 0.1", "click btn_skip", "wait 1.5", "type Shopper" + next, "click btn_accept", "wait 1.5", "click btn_close_reg_code");
		// This is the server's own record, so the writes below and every later assertion act on
		// the object the scenes read.
		Character c = server.Accounts[id].characters[0];
		c.gold = gold;
		// Ruby is held in cash. Both values are set before the shop icon is tapped; tests that
		// change them later restart Shop to show the new values.
		c.cash = ruby;
		Phone.Do("click btn_top_icon_shop", "wait 2.5");
		Assert.Equal("Shop", Engine.SceneName);
		return c;
	}

	static string Notice(string msg) { return "GT_Notice: " + msg; }

	/// <summary>
	/// Returns item kinds in bag order, one entry per owned row, so two rows of the same item
	/// appear twice.
	/// </summary>
	int[] Bag(Character c) { return c.items.Select(o => o.item.UniqueID).ToArray(); }

	/// True once the chat server has the line; the chat client's thread sends it in real time (5 s at most).
	bool Told(string line)
	{
		// Makes up to 50 checks 100 ms apart, about 5 s in all. Each read is taken under the
		// server lock because another thread adds the lines. The sleep also runs after the last
		// miss before false is returned.
		for (int i = 0; i < 50; i++, Thread.Sleep(100))
			lock (server)
				if (server.ChatLines.Contains(line))
					return true;
		return false;
	}

	/// Opens the inventory at the page of the item's row; returns the row's place on the page.
	int Inventory(Character c, int itemUID)
	{
		// Rows are counted three to a page from the page the inventory opens on. An item at index
		// 7 takes two next-page taps and sits in row 1. An item not in the bag gives index -1, no
		// paging, and -1 as the row.
		int at = c.items.FindIndex(o => o.item.UniqueID == itemUID);
		Phone.Do("click btn_left_menu_inven");
		for (int page = 0; page < at / 3; page++)
			Phone.Do("click btn_next_item_list");
		return at % 3;
	}

	[Fact]
	public void BrowseShowsTheClassRowsWithTheLanguagesPriceByCategoryPageAndMenu()
	{
		// The knight sees only knight rows, priced from the English column.
		Shopper(1000, 0);
		string seen = Phone.Do("click btn_weapon");
		Assert.Contains("GT_ItemName: Knight Rare Sword", seen);
		Assert.Contains("GT_ItemPrice: 4500", seen);		// ShopItemList's English column
		Assert.DoesNotContain("Priest", seen);
		Assert.Contains("page_txt: 1 / 2", Phone.Do("click btn_equip"));
		seen = Phone.Do("click btn_next_item_list");
		Assert.Contains("GT_ItemName: Knight Boots", seen);
		Assert.Contains("page_txt: 2 / 2", seen);
		// From page 2, next and then prev must end on page 1.
		Assert.Contains("page_txt: 1 / 2", Phone.Do("click btn_next_item_list", "click btn_prev_item_list"));
		seen = Phone.Do("click btn_sub_head");
		Assert.Contains("GT_ItemName: Knight Helmet", seen);
		Assert.Contains("page_txt: 1 / 1", seen);
		Assert.Contains("GT_ItemName: Party Potion", Phone.Do("click btn_potion", "click btn_sub_party"));
		Assert.Contains("GT_ItemName: Knight Costume Helmet", Phone.Do("click btn_costume"));
		// With nothing upgradable, the upgrade menu shows only a notice; the lucky box list shows
		// the coupon count, which starts at 0.
		Assert.Contains("page_txt: 1 / 10", Phone.Do("click btn_left_menu_inven"));
		Assert.Contains(Notice(Localization.MSG_HAVE_NO_UPGRADE_ITEM()), Phone.Do("click btn_left_menu_upgrade"));
		seen = Phone.Do("click btn_left_menu_luckybox");
		Assert.Contains("GT_ItemName: Lucky Box", seen);
		Assert.Contains("GT_CouponCount: 0", seen);
		Assert.Contains("GT_ItemName: Knight Sword", Phone.Do("click btn_left_menu_shop"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GoldBuysAnItemACostumeASkillAndAPotion()
	{
		// The gold runs out exactly: 5200 − 4500 (rare sword) − 400 (costume) − 200 (skill) − 50 −
		// 50 (two potions) = 0. Each step is read from the GT_Gold line.
		Character c = Shopper(5200, 0);
		Assert.Contains("GT_Gold: 700", Phone.Do("click btn_weapon", "click btn_item_buy1"));
		Assert.Contains("GT_Gold: 300", Phone.Do("click btn_costume", "click btn_item_buy0"));
		Assert.Contains("GT_Gold: 100", Phone.Do("click btn_skill", "click btn_item_buy1"));
		// Buying a skill opens the slot picker, which is cancelled before the potion tab is used.
		Assert.True(GameObject.Find("SelectSkillSlotWindow").guiTexture.enabled);
		string seen = Phone.Do("click btn_cancel_select_skillslot", "click btn_potion", "click btn_item_buy0");
		Assert.Contains("GT_Gold: 50", seen);
		// A bought potion goes straight into the potion slot, and the count in brackets rises with
		// the second purchase.
		Assert.Contains("GT_ItemStatus: " + Localization.WRD_EQUIPED() + " (1)", seen);
		Assert.Contains("GT_ItemStatus: " + Localization.WRD_EQUIPED() + " (2)", Phone.Do("click btn_item_buy0"));
		Assert.Equal(0, c.gold);
		// Bought gear is worn at once: the rare sword (101) and the costume (2000). The potion
		// (1200) sits in the bag and skill 201 is learned.
		Assert.True(c.items.Find(o => o.item.UniqueID == 101).equiped);
		Assert.True(c.items.Find(o => o.item.UniqueID == 2000).equiped);
		Assert.Contains(1200, Bag(c));
		Assert.Contains(201, c.skills);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GoldPurchasesAreRefusedWithoutGoldOrRoom()
	{
		Character c = Shopper(1000, 0);
		// With 1000 gold the 4500 sword is refused, and the screen moves to Gold Pack, the listing
		// that sells gold for ruby.
		string seen = Phone.Do("click btn_weapon", "click btn_item_buy1");
		Assert.Contains(Notice(Localization.MSG_NOT_ENOUGH_GOLD()), seen);
		Assert.Contains("GT_ItemName: Gold Pack", seen);
		seen = Phone.Do("wait 2.5", "click btn_left_menu_luckybox", "click btn_item_luckybox0", "click btn_get_luckybox_item_gold");
		Assert.Contains(Notice(Localization.MSG_NOT_ENOUGH_GOLD()), seen);
		// Setting capacity to the current row count fills the bag. The costume purchase then
		// prints no gold line, and the gold and bag stay unchanged.
		c.inven = c.items.Count;
		Assert.DoesNotContain("GT_Gold", Phone.Do("click btn_costume", "click btn_item_buy0"));
		Assert.Equal(1000, c.gold);
		Assert.DoesNotContain(2000, Bag(c));
		c.gold = 100;		// below the skill's 200
		// Gold was changed behind the UI, so Shop restarts with prefs kept in order to read the
		// new 100.
		Phone.Start("Shop", keepPrefs: true);
		Assert.Contains(Notice(Localization.MSG_NOT_ENOUGH_GOLD()), Phone.Do("wait 2.5", "click btn_skill", "click btn_item_buy1"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RubyBuysThroughItsConfirmWindows()
	{
		// This first shopper only exists to hold a name that the rename must refuse.
		string taken = Shopper(0, 0).name;
		Character c = Shopper(1000, 100);
		string name = "Renamed" + (++next);
		// The rename costs 10 ruby (100 → 90). The two refused renames below cost nothing, so the
		// 5-ruby bag expansion leaves 85.
		string seen = Phone.Do("click btn_etc", "click btn_item_buy0", "type " + name, "click btn_change_name_confirm");
		Assert.Contains(Notice(Localization.MSG_CHANGED_NAME_SUCCESS()), seen);
		Assert.Contains("GT_Cash: 90", seen);
		Assert.Equal(name, c.name);
		Assert.Contains(Notice("This name is already in use"), Phone.Do("click btn_item_buy0", "type " + taken, "click btn_change_name_confirm"));
		Assert.Contains(Notice(Localization.MSG_NOT_VALID_NAME()), Phone.Do("click btn_item_buy0", "type X", "click btn_change_name_confirm"));
		Assert.Contains("GT_Cash: 85", Phone.Do("click btn_item_buy2", "click msg_btn_expand_inven_yes"));
		Assert.Equal(45, c.inven);
		// Answering no to the stone's confirm window charges nothing; answering yes charges 3 (85
		// → 82).
		Assert.DoesNotContain("GT_Cash", Phone.Do("click btn_sub_upgrade_stone", "click btn_item_buy0", "click msg_btn_buy_upgrade_stone_no"));
		Assert.Contains("GT_Cash: 82", Phone.Do("click btn_item_buy0", "click msg_btn_buy_upgrade_stone_yes"));
		// 5 ruby buys 1000 gold (82 → 77, 1000 → 2000). Then the AP potion costs 2 ruby, and the
		// coupon costs 500 gold, not ruby (2000 → 1500).
		seen = Phone.Do("click btn_sub_gold", "click btn_item_buy0", "click msg_btn_buy_gold_yes");
		Assert.Contains("GT_Gold: 2000", seen);
		Assert.Contains("GT_Cash: 77", seen);
		Assert.Contains("GT_Cash: 75", Phone.Do("click btn_sub_ap_potion", "click btn_item_buy0", "click msg_btn_buy_ap_potion_yes"));
		seen = Phone.Do("click btn_sub_luckybox_coupon", "click btn_item_buy0", "click msg_btn_buy_lucky_coupon_yes");
		Assert.Contains("GT_Gold: 1500", seen);
		Assert.Contains("GT_CouponCount: 1", seen);
		// Intersect keeps Bag's order, so this also checks that the stone, the AP potion and the
		// coupon were added in the order they were bought.
		Assert.Equal(new[] { 1300, 1250, 1260 }, Bag(c).Intersect(new[] { 1300, 1250, 1260 }));
		// The gender change costs 10 ruby (75 → 65) and moves the player to the Character scene.
		Phone.Do("click btn_etc", "click btn_item_buy1", "click msg_btn_change_gender_yes", "wait 0.1");
		Assert.Equal("Character", Engine.SceneName);
		Assert.Equal(2, c.gender);
		Assert.Equal(65, c.cash);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void WithoutRubyTheShopOffersRubiesFromLevelFive()
	{
		Character c = Shopper(1000, 15);
		Phone.Do("click btn_etc", "click btn_item_buy0", "type Spent" + (++next), "click btn_change_name_confirm");	// 5 ruby left
		// A 10-ruby gender change with only 5 ruby offers rubies instead, and below level 5 that
		// offer is refused.
		Assert.Contains(Notice(Localization.WIN_BUY_RUBY()), Phone.Do("click btn_item_buy1"));
		Assert.Contains(Notice("Under lv.5 can't purchase rubies"), Phone.Do("click msg_btn_buy_ruby_yes"));
		Phone.Do("click btn_item_buy2", "click msg_btn_expand_inven_yes");	// none left
		Assert.Contains(Notice(Localization.WIN_BUY_RUBY()), Phone.Do("click btn_sub_gold", "click btn_item_buy0"));
		// Experience of 50 * 5 * 4 = 1000 passes the level check on the restarted scene, and yes
		// now opens the English ruby list. Gender and gold stay unchanged because nothing was
		// paid.
		c.exp = 50 * 5 * 4;
		Phone.Start("Shop", keepPrefs: true);
		Phone.Do("wait 2.5", "click btn_etc", "click btn_item_buy1", "click msg_btn_buy_ruby_yes");
		Assert.True(GameObject.Find("BuyRubyListWindowENG").guiTexture.enabled);
		Assert.Equal(1, c.gender);
		Assert.Equal(1000, c.gold);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void InventoryEquipsWearsSlotsRemovesAndUsesAnAPPotion()
	{
		Character c = Shopper(5000, 10);
		// Buys the rare sword and the costume with gold, and one AP potion with ruby.
		Phone.Do("click btn_weapon", "click btn_item_buy1", "click btn_costume", "click btn_item_buy0",
			"click btn_sub_ap_potion", "click btn_item_buy0", "click msg_btn_buy_ap_potion_yes");
		c.items.Add(new Owned { uID = 900000 + (++next), remainCount = 3, item = server.Items.First(i => i.UniqueID == 1200) });
		c.equipedPotionID = -1;		// three potions found, the slot empty
		// Sets five AP saved at the present second (ticks divided by ticks per second). The
		// restart below reads these values, so the potion's refill to 40/40 shows on screen.
		PlayerPrefs.SetInt("ActivePoint", 5);
		PlayerPrefs.SetString("SavedTime", (DateTime.Now.Ticks / TimeSpan.TicksPerSecond).ToString());
		Phone.Start("Shop", keepPrefs: true);
		Phone.Do("wait 2.5");

		int row = Inventory(c, 1200);
		// Equipping the found potions fills the slot with their count of 3.
		Assert.Contains("GT_ItemCount: " + Localization.WRD_COUNT() + " (3)", Phone.Do("click btn_item_equip" + row));
		Assert.Equal(new[] { 0, 3 }, new[] { c.equipedPotionID, c.equipedPotionCount });
		// Equipping the starting sword (100) takes the rare sword (101) off.
		Phone.Do("click btn_item_equip" + Inventory(c, 100));
		Assert.Equal(new[] { true, false }, new[] { 100, 101 }.Select(u => c.items.Find(o => o.item.UniqueID == u).equiped));
		row = Inventory(c, 101);
		// The row is worked out once and reused: answering no leaves the bag unchanged, so the
		// same row still points at 101 for the yes.
		Phone.Do("click btn_item_remove" + row, "click msg_btn_removeItem_no");
		Assert.Contains(101, Bag(c));
		Assert.Contains(Notice(Localization.MSG_ITEM_REMOVED()), Phone.Do("click btn_item_remove" + row, "click msg_btn_removeItem_yes"));
		Assert.DoesNotContain(101, Bag(c));
		row = Inventory(c, 2000);
		Phone.Do("click btn_item_unequip" + row);
		Assert.False(c.items.Find(o => o.item.UniqueID == 2000).equiped);
		Phone.Do("click btn_item_equip" + row);
		Assert.True(c.items.Find(o => o.item.UniqueID == 2000).equiped);

		// The AP potion asks for confirmation; yes uses the only potion row and fills AP.
		string seen = Phone.Do("click btn_item_use" + Inventory(c, 1250), "click msg_btn_use_ap_potion_yes");
		Assert.Contains(Notice(Localization.MSG_USE_AP_POTION_SUCCESS()), seen);
		Assert.Contains("GT_AP:  40/40", seen);
		Assert.DoesNotContain(1250, Bag(c));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SkillSlotsAreKeptOnTheServerAndReadAgain()
	{
		Character c = Shopper(1000, 0);
		// Picking slot 1 and then cancelling leaves the first slot at 2 and the second at -1.
		Phone.Do("click btn_skill", "click btn_item_buy1", "click btn_slot1_skillslot_window", "click btn_cancel_select_skillslot");
		Assert.Equal(new[] { 2, -1 }, new[] { c.equipedSkillID, c.secondEquipedSkillID });
		Phone.Do("click btn_item_equip1", "click btn_slot1_skillslot_window", "click btn_confirm_select_skillslot");
		Assert.Equal(new[] { 2, 3 }, new[] { c.equipedSkillID, c.secondEquipedSkillID });

		// After a restart, both the skill tab and DBManager read 2 and 3 back from the server.
		Phone.Start("Shop", keepPrefs: true);
		Assert.Contains("GT_ItemStatus: " + Localization.WRD_EQUIPED(), Phone.Do("wait 2.5", "click btn_skill"));
		Assert.Equal(new[] { 2, 3 }, new[] { DBManager.instance.GetEquipedSkillID(0), DBManager.instance.GetEquipedSkillID(1) });
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EnchantUsesAStoneAndTellsThePlusFourOnTheChat()
	{
		Character c = Shopper(5000, 10);
		// Two upgrade stones at 3 ruby each leave 4 of the 10 ruby.
		Phone.Do("click btn_weapon", "click btn_item_buy1",
			"click btn_sub_upgrade_stone", "click btn_item_buy0", "click msg_btn_buy_upgrade_stone_yes", "click btn_item_buy0", "click msg_btn_buy_upgrade_stone_yes");
		Phone.Do("click btn_item_equip" + Inventory(c, 100));	// the rare sword comes off
		Owned rare = c.items.First(o => o.item.UniqueID == 101);
		rare.enchantLevel = 3;
		// Using a stone opens the enchant picker, and the stone row keeps its count of 2 on
		// screen.
		string seen = Phone.Do("click btn_item_use" + Inventory(c, 1300), "click btn_item_icon0", "click btn_item_enchant0");
		Assert.Contains("GT_ItemCount: " + Localization.WRD_COUNT() + " (2)", Phone.Screen);
		Assert.Contains("GT_ItemName: Knight Rare Sword +3", seen);
		Assert.Contains("GT_StoneCount: " + Localization.WRD_UPGRADE() + " " + Localization.WRD_COUNT() + " 2" + Localization.WRD_EA(), seen);
		// Draw(0) makes every one-argument draw 0, which gives success and +4. The chat line joins
		// the notice word, the name and the +4 message with no spaces added.
		server.Random = new Draw(0);
		seen = Phone.Do("click btn_upgrade_stone");
		Assert.Contains(Notice("Upgrade succeeded: +4"), seen);
		Assert.Contains("GT_ItemName: Knight Rare Sword +4", seen);
		Assert.True(Told(Localization.WRD_CHAT_NOTICE() + c.name + Localization.GetMsg_UpgradeSuccessful(string.Empty, 4)));

		// Cancelling spends nothing, so one stone is left after the success. Draw(99) then gives a
		// failure that keeps +4 but still uses the last stone, so 1300 leaves the bag.
		Phone.Do("wait 2.5", "click btn_item_enchant0", "click btn_cancel_upgrade");
		Assert.Equal(1, c.items.First(o => o.item.UniqueID == 1300).remainCount);
		server.Random = new Draw(99);
		Assert.Contains(Notice("Upgrade failed"), Phone.Do("click btn_item_enchant0", "click btn_upgrade_stone"));
		Assert.Equal(4, rare.enchantLevel);
		Assert.DoesNotContain(1300, Bag(c));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LuckyBoxListsItsPrizesAndDrawsForGoldAndForACoupon()
	{
		// The 11000 gold pays for the 10000 box. Draw(1) wins the 20000 gold prize: 11000 − 10000
		// + 20000 = 21000.
		Character c = Shopper(11000, 0);
		string seen = Phone.Do("click btn_left_menu_luckybox", "click btn_item_luckybox0");
		Assert.Contains("GT_LB_Price: 10000", seen);
		Assert.Contains("GT_LB_ItemName2: HP Potion", seen);
		Assert.Contains("GT_LB_Page: 1/3", seen);
		Assert.Contains("GT_LB_Page: 2/3", Phone.Do("click btn_page_next_luckybox_win"));
		Assert.Contains("GT_LB_Page: 1/3", Phone.Do("click btn_page_prev_luckybox_win"));
		server.Random = new Draw(1);
		seen = Phone.Do("click btn_get_luckybox_item_gold");
		Assert.Contains("GT_LBR_Result: " + Localization.WRD_GOLD() + " 20000", seen);
		Assert.Contains("GT_Gold: 21000", seen);

		// A coupon costs 500 gold (21000 → 20500), and opening the box with the coupon costs no
		// gold.
		Phone.Do("click btn_lbr_confirm", "click btn_sub_luckybox_coupon", "click btn_item_buy0", "click msg_btn_buy_lucky_coupon_yes");
		server.Random = new Draw(4);
		// Draw(4) gives the rare sword: 101 enters the bag, the coupon is used up, and chat is
		// told. This chat line has spaces around the name, unlike the enchant line.
		seen = Phone.Do("click btn_item_use" + Inventory(c, 1260), "click btn_item_luckybox0", "click btn_get_luckybox_item");
		Assert.Contains("GT_ItemCount: " + Localization.WRD_COUNT() + " (1)", Phone.Screen);
		Assert.Contains("GT_LBR_Result: Knight Rare Sword 1" + Localization.WRD_EA(), seen);
		Assert.Contains("GT_CouponCount: 0", seen);
		Assert.True(Told(Localization.WRD_CHAT_NOTICE() + " " + c.name + " " + Localization.MSG_GET_RARE_LUCKYBOX()));
		Assert.Contains(101, Bag(c));
		Assert.Equal(20500, c.gold);
		// Reopening the box after confirming starts again on page 1.
		Assert.Contains("GT_LB_Page: 1/3", Phone.Do("click btn_lbr_confirm", "click btn_item_luckybox0"));
		Phone.Do("click btn_close_luckybox_window");
		Assert.False(GameObject.Find("LuckyBoxWindow").guiTexture.enabled);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ExitsGoBackToTheSceneBeforeOrWhereTheySay()
	{
		Shopper(0, 0);
		Phone.Do("click btn_top_icon_stage");
		Assert.Equal("WorldMap", Engine.SceneName);
		foreach (string exit in new[] { "click btn_back", "click btn_top_icon_back", "key escape" })
		{
			// Each exit is tried on a new visit. Escape with the menu open only closes the menu,
			// so the scene is still Shop before the exit under test.
			Phone.Do("wait 1.5", "click btn_top_icon_shop", "wait 2.5", "click btn_menu", "key escape");
			Assert.Equal("Shop", Engine.SceneName);
			Phone.Do(exit);
			Assert.Equal("WorldMap", Engine.SceneName);
		}
		// The main menu leads to Character, and a shop opened from Character goes back there.
		Phone.Do("wait 1.5", "click btn_top_icon_shop", "wait 2.5", "click btn_menu", "click btn_menu_main");
		Assert.Equal("Character", Engine.SceneName);
		Phone.Do("wait 1.5", "click btn_top_icon_shop", "wait 2.5", "click btn_back");
		Assert.Equal("Character", Engine.SceneName);
		Assert.Empty(Engine.Errors);
	}
}
