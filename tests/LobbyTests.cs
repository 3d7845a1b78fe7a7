/*
 * Plays the sign-in scenes and the lobby through the shared Phone driver. Each test starts a scene
 * with Phone.Start, sends player commands with Phone.Do, and checks the printed screen text,
 * Engine.SceneName, PlayerPrefs and the accounts on the GameServer. Phone.Server creates that
 * server once per run, so account ids and character names get a static counter to keep them apart
 * between tests. SignUp leaves the player in CreateCharacter, and Create must run from there and
 * ends in Character. A keepPrefs start reuses the prefs left by the previous start, so the calls
 * inside a test depend on their order.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The sign-in scenes and the lobby (CreateCharacter, Character), played as the player does.</summary>
public class LobbyTests
{
	/// <summary>
	/// The instance that Phone.Server creates lazily and starts on first access; settings changed
	/// on it carry over to later tests unless a test resets them.
	/// </summary>
	readonly GameServer server = Phone.Server;
	static int next;

	/// <summary>
	/// Tests that need a duplicate name reuse a value returned earlier rather than calling this
	/// again.
	/// </summary>
	static string NewName() { return "Lobby" + (++next); }

	/// A new HS_MEMBER user signs up and skips the prologue; the lobby sends them to CreateCharacter.
	static string SignUp()
	{
		// The id has an e-mail shape of allowed length; HSMemberRefusesBadInputAndStays shows that
		// ids without '@', short ids and repeated ids are refused.
		string id = "lobby" + (++next) + "@mail.example";
		Phone.Start("HSMemberIntro");
		// btn_check ticks the clause box before btn_signup_ok, without which sign-up is refused.
		// The password is typed twice for the confirm field, and btn_skip skips the prologue.
		Phone.Do("click btn_signup", "type " + id, "type secret1", "type secret1", "click btn_check", "click btn_signup_ok",
			"wait 0.1", "click btn_skip", "wait 1.5");
		// A new account has no character, so the lobby sends it here; callers must follow with
		// Create to reach Character.
		Assert.Equal("CreateCharacter", Engine.SceneName);
		return id;
	}

	/// Makes a character; the Character scene loads it and its account-code window is closed.
	static string Create()
	{
		string name = NewName();
		// Assumes the current scene is CreateCharacter. btn_close_reg_code closes the account-code
		// window that Character opens for a new character.
		Phone.Do("type " + name, "click btn_accept", "wait 1.5", "click btn_close_reg_code");
		Assert.Equal("Character", Engine.SceneName);
		return name;
	}

	// ---- sign-in (issue 5) ----

	[Fact]
	public void MobageSignsInAndShowsTheRewardMessagesBeforeThePrologue()
	{
		// finally clears the reward on the shared server, even when an assert fails, so later
		// tests see no leftover notice.
		server.NewVersionEventReward = "Event reward: 100 gold";
		try
		{
			Phone.Start("Logo");
			// The first 1.5 s covers sign-in and the reward notice, and leaves the game in
			// HelloMobage. After 3 s more it reaches Prologue, because PrologueComplete is still
			// unset.
			string seen = Phone.Do("wait 1.5");
			Assert.Contains("Mobage: signed in as " + MobagePlatform.UserID, seen);
			Assert.Contains("GT_Notice: Event reward: 100 gold", seen);
			Assert.Equal("HelloMobage", Engine.SceneName);
			Phone.Do("wait 3");
			Assert.Equal("Prologue", Engine.SceneName);
		}
		finally { server.NewVersionEventReward = string.Empty; }
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MobageGoesToCreateCharacterWithoutACharacterElseToCharacter()
	{
		Phone.Start("Logo");
		// Set after Start, because a Start without keepPrefs clears the prefs, and before the
		// wait, so the sign-in that follows skips the prologue.
		PlayerPrefs.SetInt("PrologueComplete", 1);
		Phone.Do("wait 1.5");
		Assert.Equal("CreateCharacter", Engine.SceneName);
		Create();
		// The account is keyed by the SDK user id, so the reward lands on the account just signed
		// in; the keepPrefs restart keeps PrologueComplete and now goes to Character.
		server.Accounts[MobagePlatform.UserID].hireReward = "Your companion earned 50 gold";
		Phone.Start("Logo", keepPrefs: true);
		Assert.Contains("GT_Notice: Your companion earned 50 gold", Phone.Do("wait 1.5"));
		Phone.Do("wait 3");
		Assert.Equal("Character", Engine.SceneName);
	}

	[Fact]
	public void ZendeviaSignsInThroughAuthManagerThenFromPrefs()
	{
		Phone.Start("ZendeviaIntro");
		Phone.Do("wait 0.2");
		Assert.Contains("Zendevia: signed in as account", Phone.Screen);
		Assert.Equal("Prologue", Engine.SceneName);
		string id = PlayerPrefs.GetString("playerID");
		// playerCheck is the MD5 of the saved id with a constant appended, and it must match for
		// the next start to skip the SDK sign-in.
		Assert.Equal(DBManager.instance.GetMD5Hash(id + "CHECKSUM_SALT_PLACEHOLDER"), PlayerPrefs.GetString("playerCheck"));

		Phone.Start("ZendeviaIntro", keepPrefs: true);
		Phone.Do("wait 0.2");
		Assert.DoesNotContain("Zendevia:", Phone.Screen);
		Assert.Equal("Prologue", Engine.SceneName);
		Assert.Equal(id, PlayerPrefs.GetString("playerID"));

		// Once the hash no longer matches the saved id, the intro signs in through the SDK again
		// instead of trusting the prefs.
		PlayerPrefs.SetString("playerCheck", "forged");
		Phone.Start("ZendeviaIntro", keepPrefs: true);
		Phone.Do("wait 0.2");
		Assert.Contains("Zendevia: signed in as account", Phone.Screen);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ZendeviaAuthErrorShowsItsCode()
	{
		// ZENDEVIA_SIGNIN picks the sign-in outcome. Code -7 is shown raw, while -2 maps to the
		// network-error message. The variable is cleared before the end so later tests get a
		// normal sign-in.
		Environment.SetEnvironmentVariable("ZENDEVIA_SIGNIN", "error -7");
		Phone.Start("ZendeviaIntro");
		Assert.Contains("GT_Notice: Error Code:-7", Phone.Do("wait 0.2"));
		Environment.SetEnvironmentVariable("ZENDEVIA_SIGNIN", "error -2");
		Phone.Start("ZendeviaIntro");
		Assert.Contains("GT_Notice: " + Localization.MSG_NETWORK_ERROR(), Phone.Do("wait 0.2"));
		Environment.SetEnvironmentVariable("ZENDEVIA_SIGNIN", null);
		Assert.Equal("ZendeviaIntro", Engine.SceneName);
	}

	[Fact]
	public void GuestSignsInWithTheAccountTheServerGives()
	{
		// In guest mode the warning appears first, and the start button then signs in with an id
		// the server issues, beginning with "guest".
		Environment.SetEnvironmentVariable("ZENDEVIA_SIGNIN", "guest");
		Phone.Start("ZendeviaIntro");
		Assert.Contains("GT_Notice: " + Localization.MSG_GUEST_LOGIN_WARNING(), Phone.Do("wait 0.2"));
		Environment.SetEnvironmentVariable("ZENDEVIA_SIGNIN", null);
		Phone.Do("click btn_gamestart_quest", "wait 0.2");
		Assert.Equal("Prologue", Engine.SceneName);
		Assert.StartsWith("guest", PlayerPrefs.GetString("playerID"));
		Assert.True(server.Accounts.ContainsKey(PlayerPrefs.GetString("playerID")));
	}

	[Fact]
	public void HSMemberSignsUpThenSignsIn()
	{
		string id = SignUp();
		Assert.True(server.Accounts.ContainsKey(id));
		Phone.Start("HSMemberIntro");
		Phone.Do("type " + id, "type secret1", "click btn_signin", "wait 0.2");
		Assert.Equal("Prologue", Engine.SceneName);
		Assert.Equal(id, PlayerPrefs.GetString("playerID"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void HSMemberRefusesBadInputAndStays()
	{
		string id = SignUp();
		Phone.Start("HSMemberIntro");
		// Refusals are checked in turn: wrong password, an id too short (ab@c), clause not ticked,
		// mismatched confirm, an id without '@', an id already registered. The 3.5 s waits
		// separate the attempts.
		Assert.Contains("GT_Notice: Wrong password", Phone.Do("type " + id, "type secret2", "click btn_signin"));
		Assert.Contains("GT_Notice: " + Localization.MSG_WRONG_ID_LENGTH(), Phone.Do("wait 3.5", "type ab@c", "type secret1", "click btn_signin"));
		Phone.Do("wait 3.5", "click btn_signup");
		Assert.Contains("GT_Notice: " + Localization.MSG_SHOULD_CHECK_CLAUSE(), Phone.Do("type new" + id, "type secret1", "type secret1", "click btn_signup_ok"));
		Phone.Do("wait 3.5", "click btn_check");
		Assert.Contains("GT_Notice: Wrong Password confirm", Phone.Do("type new" + id, "type secret1", "type secret2", "click btn_signup_ok"));
		Assert.Contains("GT_Notice: " + Localization.MSG_USE_EMAIL_FOR_ID(), Phone.Do("wait 3.5", "type nomailid", "type secret1", "type secret1", "click btn_signup_ok"));
		Assert.Contains("GT_Notice: This ID is already registered", Phone.Do("wait 3.5", "type " + id, "type secret1", "type secret1", "click btn_signup_ok"));
		// After all the refusals the scene still accepts correct credentials; PrologueComplete is
		// unset, so it goes to Prologue.
		Phone.Do("click btn_back", "type " + id, "type secret1", "click btn_signin", "wait 0.2");
		Assert.Equal("Prologue", Engine.SceneName);
	}

	[Fact]
	public void MemorikiSignsInThroughTheActivity()
	{
		Phone.Start("MemorikiIntro");
		Phone.Do("wait 0.2");
		Assert.Contains("Memoriki: signed in as", Phone.Screen);
		Assert.Equal("Prologue", Engine.SceneName);
		// keepPrefs carries the Memoriki sign-in into Shop, where the only check is that no engine
		// error was logged.
		Phone.Start("Shop", keepPrefs: true);	// in the build's language
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ProloguePagesThroughAndStoresItsEnd()
	{
		Version.LANGUAGE_ID = 0;
		Phone.Start("Prologue");
		Assert.Contains("GT_Chapter: " + Localization.PROLOGUE_TITLE_1(), Phone.Do("click btn_next"));
		Assert.Contains("GT_Comments: " + Localization.PROLOGUE_1_1(), Phone.Do("click btn_prev"));
		// From the page btn_prev returned to, 16 clicks stay in the prologue and the 17th leaves
		// it and stores PrologueComplete = 1.
		for (int i = 0; i < 16; i++) Phone.Do("click btn_next");
		Assert.Equal("Prologue", Engine.SceneName);
		Phone.Do("click btn_next");
		Assert.Equal("Character", Engine.SceneName);
		Assert.Equal(1, PlayerPrefs.GetInt("PrologueComplete"));

		Phone.Start("Prologue");
		// Escape leaves for Character without storing the end; the fresh Start had cleared the
		// prefs, so the key reads 0.
		Phone.Do("key escape");
		Assert.Equal("Character", Engine.SceneName);
		Assert.Equal(0, PlayerPrefs.GetInt("PrologueComplete"));
	}

	[Fact]
	public void AccountRegisterRegistersAndIntroSignsInWithTheSavedID()
	{
		Phone.Start("Login");
		Phone.Do("click btn_signup");
		Assert.Equal("AccountRegister", Engine.SceneName);
		string id = "legacy" + (++next) + "@mail.example";
		// A legacy sign-up goes through Intro to Character. The later sign-in from Login shows
		// that DBManager keeps the same id.
		Phone.Do("type " + id, "type secret1", "type secret1", "click btn_signup", "wait 0.1");
		Assert.True(server.Accounts.ContainsKey(id));
		Assert.Equal("Intro", Engine.SceneName);
		Phone.Do("wait 1.5");
		Assert.Equal("Character", Engine.SceneName);

		Phone.Start("Login", keepPrefs: true);
		Phone.Do("type " + id, "type secret1", "click btn_signin", "wait 1.5");
		Assert.Equal("Character", Engine.SceneName);
		Assert.Equal(id, DBManager.instance.GetPlayerID());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LoginAndAccountRegisterRefuseBadInput()
	{
		Phone.Start("Login");
		// Login checks the id format, then the password length, then whether the id is registered;
		// the scene stays Login after each refusal.
		Assert.Contains("GT_Notice: Error: Please use valid email address", Phone.Do("type bad id!", "type secret1", "click btn_signin"));
		Assert.Contains("GT_Notice: Error: Wrong Password length (6~10)", Phone.Do("type good@id.example", "type 123", "click btn_signin"));
		Assert.Contains("GT_Notice: This ID is not registered", Phone.Do("type nobody@id.example", "type secret1", "click btn_signin", "wait 1.5"));
		Assert.Equal("Login", Engine.SceneName);

		Phone.Do("click btn_signup");
		Assert.Contains("GT_Notice: Error: Wrong ID length (6~50)", Phone.Do("type a@b", "type secret1", "type secret1", "click btn_signup"));
		Assert.Contains("GT_Notice: Error: Wrong Password confirm", Phone.Do("type abc@def.example", "type secret1", "type secret2", "click btn_signup"));
		// Each escape goes one scene back, AccountRegister, then Login, then Intro. On Intro it
		// first shows the exit notice, and a further escape quits.
		Phone.Do("key escape");
		Assert.Equal("Login", Engine.SceneName);
		Phone.Do("key escape");
		Assert.Equal("Intro", Engine.SceneName);
		Phone.Do("wait 0.1");
		Assert.Contains("GT_Notice: " + Localization.MSG_EXIT_GAME(), Phone.Screen);
		Phone.Do("key escape");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void EscapeOnAnIntroSceneQuits()
	{
		foreach (string scene in new[] { "HSMemberIntro", "MemorikiIntro" })
		{
			Phone.Start(scene);
			Phone.Do("key escape");
			Assert.True(Engine.QuitRequested, scene);
		}
	}

	// ---- lobby (issue 6) ----

	[Fact]
	public void CreateCharacterMakesTheChosenClassAndRefusesBadNames()
	{
		SignUp();
		// Non-English and one-letter names each produce a notice, and an empty name leaves the
		// scene unchanged. The 2.5 s wait separates the two notices.
		Assert.Contains("GT_Notice: Please use only English name", Phone.Do("type Héros", "click btn_accept"));
		Assert.Contains("GT_Notice: " + Localization.MSG_NOT_VALID_NAME(), Phone.Do("wait 2.5", "type H", "click btn_accept"));
		Phone.Do("type", "click btn_accept");
		Assert.Equal("CreateCharacter", Engine.SceneName);
		Phone.Do("click btn_back");
		Assert.Equal("Intro", Engine.SceneName);

		// keepPrefs keeps the signed-up account, so this character belongs to it. priest_woman
		// gives class 1 and gender 2.
		Phone.Start("CreateCharacter", keepPrefs: true);
		string name = NewName();
		Phone.Do("click priest_woman", "type " + name, "click btn_accept", "wait 1.5");
		Assert.Contains("GT_Name: " + name, Phone.Screen);
		Assert.Contains("GT_Class: Class : " + DBManager.instance.GetClassName(1), Phone.Screen);
		Assert.Equal(2, DBManager.instance.GetGender(0));

		// Reusing the name just taken is refused and stays in CreateCharacter; escape returns to
		// Character.
		Phone.Do("click btn_close_reg_code", "click new", "type " + name, "click btn_accept");
		Assert.Equal("CreateCharacter", Engine.SceneName);
		Phone.Do("key escape");
		Assert.Equal("Character", Engine.SceneName);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CharacterSelectsCreatesDeletesAndStarts()
	{
		SignUp();
		string first = Create();
		Phone.Do("click new", "click btn_archer_man");
		string second = Create();
		Assert.Contains("GT_Name_slot1: " + second, Phone.Screen);
		Assert.Contains("GT_Name: " + first, Phone.Do("click character_slot0"));
		Assert.Equal(0, DBManager.instance.GetSelectedCharacterIndex());
		Assert.Contains("GT_HP: HP : ", Phone.Do("click character_slot1"));

		// "No" keeps both characters. "Yes" deletes the selected one (slot 1, selected last), so
		// the remaining first character is shown.
		Phone.Do("click del", "click msg_btn_char_del_no");
		Assert.Equal(2, DBManager.instance.GetCharacterCount());
		Assert.Contains("GT_Name: " + first, Phone.Do("click del", "click msg_btn_char_del_yes"));
		Assert.Equal(1, DBManager.instance.GetCharacterCount());

		Phone.Do("click new");
		Create();
		Phone.Do("click new");
		Create();
		// The account already holds three characters, so a fourth is refused and the count stays
		// 3.
		Phone.Do("click new", "type " + NewName(), "click btn_accept");
		Assert.Equal("CreateCharacter", Engine.SceneName);
		Assert.Equal(3, DBManager.instance.GetCharacterCount());

		// Exp 100 makes the third character level 2. After slot 0 is deleted it moves up to slot
		// 1, and selecting it must not show a level-up.
		server.Characters[DBManager.instance.GetCharacterUID(2)].exp = 100;	// the last one is level 2
		Phone.Do("key escape", "wait 5", "click character_slot1", "click character_slot0", "click del", "click msg_btn_char_del_yes");
		Assert.DoesNotContain(Localization.MSG_LEVELUP(), Phone.Do("click character_slot1"));	// the level 2 one moved up to slot 1: no level-up
		Phone.Do("click start");
		Assert.Equal("WorldMap", Engine.SceneName);
	}

	[Fact]
	public void RefittingAPartReplacesItsStatsAndArmourWithNoRowIsSkipped()
	{
		SignUp();
		Create();
		CharacterBase fitted = null;
		// Keeps the last CharacterBase the engine lists, as the shop refits the character it
		// shows.
		foreach (CharacterBase cb in Engine.FindAll<CharacterBase>()) fitted = cb;	// refitted as the shop refits the shown character
		float attack = fitted.CalcAttackDamage(), defense = fitted.CalcDefense();
		// Each refit below sets a part the character already wears, so the stats must come out
		// unchanged; the final SetParts(9, 5, false) names armour with no table row and must be
		// skipped.
		fitted.SetWeapon_Enchant(0, 3);
		fitted.SetParts(0, 0, false);
		fitted.SetHead_Enchant(0, 3);
		fitted.SetCostumeHead(new GameObject("costume head"));
		fitted.SetParts(0, 2, false);
		fitted.SetBody(0, 3);
		fitted.SetParts(0, 3, false);
		fitted.SetParts(0, 4, true);
		fitted.SetParts(9, 5, false);
		Assert.Equal(attack, fitted.CalcAttackDamage());
		Assert.Equal(defense, fitted.CalcDefense());
	}

	[Fact]
	public void AccountCodeRegistersAnotherAccountsCodeOnce()
	{
		SignUp();
		Create();
		// The first account's code is saved before the second sign-up replaces currentAccountCode.
		// Registering it from the second account pays 10 cash, after an empty code and an unknown
		// one are refused.
		string otherCode = CharacterScene.currentAccountCode;
		SignUp();
		Create();
		Assert.Contains("GT_STATIC_Code: My code : " + CharacterScene.currentAccountCode, Phone.Do("click btn_top_icon_info"));
		Phone.Do("click btn_code_enter");
		Assert.Contains("GT_Notice: " + Localization.MSG_NONE_ACCOUNT_CODE_ERROR(), Phone.Do("click btn_confirm_reg_code"));
		Assert.Contains("GT_Notice: No such account code", Phone.Do("type XX1", "click btn_confirm_reg_code"));
		string seen = Phone.Do("type " + otherCode, "click btn_confirm_reg_code");
		Assert.Contains("GT_Cash: 10", seen);
		Assert.Contains("GT_Notice: " + Localization.MSG_REG_ACCOUNT_CODE_SUCCESS(), seen);

		Assert.Contains("OpenURL: https://market.android.com/details?id=kr.co.galrizo.HS_IAP_ENG",
			Phone.Do("click btn_top_icon_info", "click btn_code_send"));
		Phone.Do("click btn_top_icon_info", "click btn_close_my_account_info", "click start");
		Assert.Equal("WorldMap", Engine.SceneName);
	}

	[Fact]
	public void NoticeShowsOnSignInAndTheLevelFiveEventPays()
	{
		string id = SignUp();
		Create();
		// finally clears NoticeText on the shared server even if an assert fails.
		server.NoticeTitle = "Notice";
		server.NoticeText = "Double gold this week";
		try
		{
			Phone.Start("HSMemberIntro", keepPrefs: true);
			Assert.Contains("GT_Notice: Double gold this week", Phone.Do("wait 1.5"));
			Phone.Do("click btn_eventnotice_confirm", "click btn_close_reg_code");

			// 50 * 5 * 4 = 1000 exp, the amount ChatBillingTests notes as level 5, which triggers
			// the level-5 event; accepting it pays 5 cash.
			server.Accounts[id].characters[0].exp = 50 * 5 * 4;
			Phone.Start("Character", keepPrefs: true);
			string seen = Phone.Do("wait 1.5");
			Assert.Contains("GT_Title: " + Localization.EVENT_LV5_TITLE(), seen);
			Assert.Contains("OpenURL: https://market.android.com/details?id=kr.co.galrizo.HS_IAP_ENG", Phone.Do("click btn_lv5event_yes"));
			Assert.Equal(5, server.Accounts[id].characters[0].cash);
		}
		finally { server.NoticeText = string.Empty; }
	}

	[Fact]
	public void OptionsAreKeptAcrossARestart()
	{
		SignUp();
		Create();
		// Each toggle starts on, and one click stores 0. After the restart, clicking chat alone
		// stores 1 before any confirm, while Sound keeps its 0.
		Phone.Do("click btn_menu", "click btn_menu_option", "click btn_check_bgm", "click btn_check_eff_sound", "click btn_check_chat", "click btn_confirm_option");
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.Equal(0, PlayerPrefs.GetInt("effSound"));
		Assert.Equal(0, PlayerPrefs.GetInt("chatEnable"));
		Phone.Start("Character", keepPrefs: true);
		Phone.Do("wait 1.5", "click btn_menu", "click btn_menu_option", "click btn_check_chat");
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.Equal(1, PlayerPrefs.GetInt("chatEnable"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MainMenuAndTopBarReachTheirScenes()
	{
		SignUp();
		Create();
		// Pairs of a button and the scene it must reach. Buttons named btn_menu… need the menu
		// opened first, and the shop buttons also set the static category flags checked after the
		// loop.
		string[] entries = { "btn_menu_shop", "Shop", "btn_menu_ranking", "Ranking", "btn_menu_friends", "FriendList",
			"btn_menu_stage", "WorldMap", "btn_menu_mailbox", "MailBox", "btn_menu_chat", "testChat",
			"btn_top_icon_shop", "Shop", "btn_shop_plus_gold", "Shop", "btn_shop_plus_ap", "Shop" };
		for (int i = 0; i < entries.Length; i += 2)
		{
			Phone.Start("Character", keepPrefs: true);
			Phone.Do("wait 1.5", "click btn_close_reg_code");
			if (entries[i].StartsWith("btn_menu")) Phone.Do("click btn_menu");
			Phone.Do("click " + entries[i]);
			Assert.Equal(entries[i + 1], Engine.SceneName);
		}
		Assert.True(ShopScene.isOpenGoldBuyCategory && ShopScene.isOpenAPBuyCategory);

		Phone.Start("Character", keepPrefs: true);
		Phone.Do("wait 1.5", "click btn_menu");
		Assert.Contains("GT_Notice: " + Localization.MSG_ITS_BETA(), Phone.Do("click btn_menu_guild"));
		// A new character is below level 5, so the auction house and ruby purchases are refused.
		// Escape opens the exit prompt, where "no" keeps the game running.
		Assert.Contains("GT_Notice: Under lv.5 can't enter auction house", Phone.Do("click btn_menu_auction"));
		Phone.Do("click btn_menu_main");
		Assert.Contains("GT_Notice: Under lv.5 can't purchase rubies", Phone.Do("click btn_shop_plus_ruby"));
		Phone.Do("wait 3", "key escape", "click msg_btn_exit_game_no");
		Assert.False(Engine.QuitRequested);
		Phone.Do("click btn_top_icon_exit", "click msg_btn_exit_game_yes");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void ActivePointsRefillWithTime()
	{
		SignUp();
		Create();
		// Saved 600 s ago, with 590 s left on the rest timer, the count goes from 38 to 39. The
		// restart right after must not count that time again, and within 10 s the count reaches
		// the 40 cap.
		PlayerPrefs.SetInt("ActivePoint", 38);
		PlayerPrefs.SetString("SavedTime", (DateTime.Now.Ticks / TimeSpan.TicksPerSecond - 600).ToString());
		PlayerPrefs.SetFloat("SavedRestTime", 590f);
		Phone.Start("Character", keepPrefs: true);
		Assert.Contains(" 39/40", Phone.Do("wait 1"));
		Phone.Start("Character", keepPrefs: true);	// a scene change: the time away is not counted again
		Assert.Contains(" 39/40", Phone.Do("wait 1"));
		Assert.Contains("GT_AP:  40/40", Phone.Do("wait 10"));
		PlayerPrefs.SetInt("ActivePoint", 7);
		// A saved time 60 s in the future stands for a clock set back, and it adds no points: 7
		// stays 7.
		PlayerPrefs.SetString("SavedTime", (DateTime.Now.Ticks / TimeSpan.TicksPerSecond + 60).ToString());	// a clock set back
		Phone.Start("Character", keepPrefs: true);
		Assert.Contains(" 7/40", Phone.Do("wait 1"));
	}

	[Fact]
	public void MobagePortalAndHelpOpenThroughTheSDK()
	{
		Phone.Start("Logo");
		PlayerPrefs.SetInt("PrologueComplete", 1);
		Phone.Do("wait 1.5");
		Create();
		// The help button and the menu's help each open document 1, so the text between the split
		// markers counts 2; the Split length minus one is that count.
		string seen = Phone.Do("click MobageCallback", "click btn_top_icon_help", "click btn_menu", "click btn_menu_help", "wait 0.1");
		Assert.Contains("Mobage: portal opened", seen);
		Assert.Contains("Mobage: portal closed", seen);
		Assert.Equal(2, seen.Split(new[] { "Mobage: document 1 opened" }, StringSplitOptions.None).Length - 1);

		SignUp();
		Create();
		// For an HS_MEMBER account the callback prints no Mobage output.
		Assert.DoesNotContain("Mobage:", Phone.Do("click MobageCallback"));
	}

	[Fact]
	public void TutorialAdvancesThroughCreateAndStart()
	{
		SignUp();
		Assert.Equal(0, PlayerPrefs.GetInt("current_tutorial_id"));
		// The tutorial id advances one step at each stage: class picked, name typed, character
		// made, game started, reaching 4.
		Phone.Do("click btn_knight_woman");
		Assert.Equal(1, PlayerPrefs.GetInt("current_tutorial_id"));
		Phone.Do("type " + NewName());
		Assert.Equal(2, PlayerPrefs.GetInt("current_tutorial_id"));
		Phone.Do("click btn_accept", "wait 1.5", "click btn_close_reg_code");
		Assert.Equal(3, PlayerPrefs.GetInt("current_tutorial_id"));
		Phone.Do("click start");
		Assert.Equal(4, PlayerPrefs.GetInt("current_tutorial_id"));
	}
}
