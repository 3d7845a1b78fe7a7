/*
 * Plays the game through a simulated phone, one player journey per test. Each test makes a fresh
 * user with NewPlayer, then taps, drags, presses keys and waits through Phone.Do steps while
 * checking the screen text, the scene name and the characters the GameServer keeps. The helpers
 * build on each other: Equip buys gear for a character NewPlayer made, EnterStage1 opens the first
 * stage from the lobby, and FightToTheEnd taps attack until both kills show. WinStage1 chains all
 * of them to leave a won stage at its result. Most tests end by asserting that Engine.Errors
 * stayed empty.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using UnityEngine;
using Xunit;

/// <summary>World map, stages and the fight, result and town, as a new user plays them.</summary>
public class BattleTests
{
	readonly GameServer server = Phone.Server;
	readonly DBManager db = DBManager.instance;
	/// <summary>
	/// Static, so the count keeps rising for as long as the class is loaded. Each NewPlayer
	/// increments it before use, so the first user ends in 1, the next in 2, and so on.
	/// </summary>
	static int next;

	/// A new phone and Mobage user: signs in, skips the prologue, makes a character and waits in
	/// its lobby; returns the character as the server keeps it.
	Character NewPlayer(string classButton = "priest_woman")
	{
		Phone.Start("Logo");
		// The user id is set before the scripted taps. Joined with next, it gives each call a user
		// id and a typed character name not used by an earlier call.
		PlayerPrefs.SetString("(mobage user)", "mbgbattle" + (++next));
		Phone.Do("wait 2", "click btn_skip", "wait 2", "click " + classButton, "type Fighter" + next, "click btn_accept", "wait 2", "click btn_close_reg_code");
		Assert.Equal("Character", Engine.SceneName);
		// The character is looked up in the server's own table, not copied. Tests can therefore
		// change gold, exp, cash or completedStageID on the returned object directly, as several
		// below do.
		return server.Characters[db.GetCharacterUID(0)];
	}

	/// Buys what the shop sells the class (a weapon, its two skills in the slots, two HP potions).
	void Equip(Character c, int weaponUID, int skillUID)
	{
		Assert.True(db.PurchaseItem(c.uID, weaponUID));
		Assert.True(db.PurchaseSkill(c.uID, skillUID + 1));	// the first comes with the character
		// The equipped slot takes the item's prefabIndex, not its UniqueID, so the item is first
		// found in the server's list; First throws if that UID is not sold.
		db.SetEquipedSkillID(0, server.Items.First(i => i.UniqueID == skillUID).prefabIndex);
		db.SetSecondEquipedSkillID(0, server.Items.First(i => i.UniqueID == skillUID + 1).prefabIndex);
		// Two potions of 1200 are bought, so the fight test expects one use to leave "count: 1".
		db.PurchasePotion(c.uID, 1200);
		db.PurchasePotion(c.uID, 1200);
	}

	string EnterStage1()
	{
		// The short final wait lets the stage scene run its setup before callers read Stage.
		return Phone.Do("click start", "wait 2", "click stage1", "click btn_stage_enter", "wait 0.2");
	}

	/// <summary>
	/// Throws when no GameScene exists, so it is only usable while a stage is loaded.
	/// </summary>
	static GameScene Stage { get { return Engine.FindAll<GameScene>().First(); } }

	/// Taps attack until the stage is won (or 40 taps); screen is what the stage has shown so far.
	string FightToTheEnd(string screen = "")
	{
		// Each tap's output is appended to the text passed in, so a kill line shown before the
		// first tap still counts. The 40-tap cap ends a stage that cannot be won, and the caller
		// then checks the kill text itself.
		for (int i = 0; i < 40 && !screen.Contains("GT_KillCount: 2 / 2"); i++)
			screen += Phone.Do("touch btn_attack", "wait 0.5");
		return screen;
	}

	[Fact]
	public void WorldMapShowsTheStagesAndEntersTheOpenOne()
	{
		Character c = NewPlayer();
		Phone.Do("click start", "wait 2");
		Assert.Equal(new[] { "stage1", "loacked" }, Engine.FindAll<SceneUI>().First()._myButtons.Cast<MyGUIButton>().Select(b => b.name));
		// Coordinates are screen pixels: the first point opens no stage panel, while the second
		// lands on stage1 and shows its number.
		Assert.DoesNotContain("GT_StageNo", Phone.Do("touch 384 672"));
		Assert.Contains("GT_StageNo: 1", Phone.Do("touch 192 480"));
		// Cancel closes the panel, so the following enter has no stage selected and the map stays
		// open.
		Phone.Do("click btn_stage_cancel", "click btn_stage_enter");
		Assert.Equal("WorldMap", Engine.SceneName);
		Assert.Contains("Scene: Stage1", Phone.Do("click stage1", "click btn_stage_enter"));
		// The stage transaction made on entry must belong to the character this test created.
		Assert.Same(c, server.StageTransactions[ResultScene.stageTransID].character);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void WorldMapRefusesALowLevelAndSwitchesToHardModeAtFifty()
	{
		Character c = NewPlayer();
		c.completedStageID = 1;
		Phone.Do("click start", "wait 2", "click stage2");
		Assert.Contains(Localization.MSG_NOT_ENOUGH_LEVEL(), Phone.Do("click btn_stage_enter"));
		Phone.Do("click btn_stage_cancel", "wait 0.1", "click btn_change_mode", "wait 0.1");
		Assert.Equal("WorldMap", Engine.SceneName);
		// 50 * 50 * 49 = 122500, the exp the test expects to reach level fifty. The escape to the
		// lobby and the return let the world map read the new level.
		c.exp = 50 * 50 * 49;
		Phone.Do("key escape", "wait 2", "click btn_lv5event_no", "click start", "wait 2", "click btn_change_mode");
		Assert.Equal("WorldMapHard", Engine.SceneName);
		Phone.Do("wait 2", "click btn_change_mode");
		Assert.Equal("WorldMap", Engine.SceneName);
		Phone.Do("wait 2", "click btn_change_mode", "wait 2", "click stage1", "click btn_stage_enter", "wait 0.2");
		// Stage 1 of the hard map is stage 51. Its monsters must come from the hard-mode prefab
		// list, each carrying Unity's "(Clone)" suffix.
		Assert.Equal(51, Stage.stageID);
		Assert.Equal(Stage._monsterPrefabHardMode.Select(p => p.name + "(Clone)"), Stage.MonsterObjectDic.Values.Select(m => m.name));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FireTheCompanion()
	{
		Character buddy = NewPlayer("btn_archer_man");
		Character c = NewPlayer();
		// The buddy is made first, so its character already exists on the server when the second
		// player hires it.
		Assert.True(db.HireFellow(c.uID, buddy.uID));
		Phone.Do("click start", "wait 2");
		Assert.Contains("GT_FellowName: " + buddy.name, Phone.Do("click stage1"));
		Assert.Contains(Localization.MSG_DELETED_FELLOW(), Phone.Do("click btn_delete_fellow", "click btn_fellow_del_yes"));
		Assert.Null(c.fellow);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData("knight_man", 100, 200, "btn_skill_2")]
	[InlineData("priest_woman", 110, 210, "btn_skill_0")]
	[InlineData("btn_archer_man", 120, 220, "btn_skill_0")]
	public void FightWithStickAttackSkillAndPotionUntilTheStageIsWon(string classButton, int weaponUID, int skillUID, string skillButton)
	{
		Character c = NewPlayer(classButton);
		Equip(c, weaponUID, skillUID);
		EnterStage1();
		GameObject player = Stage.playerObject;
		Assert.Single(Engine.FindAll<Weapon>(), w => w.transform.root == player.transform && w._attackPower > 0);
		// Dragging the stick up for half a second should carry the stage player forward along +z
		// past 1.
		Phone.Do("drag stick_base 76.8 250 0.5");
		Assert.True(player.transform.position.z > 1f);
		PlayerHPBar bar = player.GetComponent<PlayerHPBar>();
		// HP is set to 100 and the test expects one potion to bring it to 200, with the second
		// bought potion left over.
		bar.SetCurrentHP(100);
		Assert.Contains("count: 1", Phone.Do("touch btn_potion_hp"));
		Assert.Equal(200, bar.GetCurrentHP());
		float mana = bar.GetCurrentMP();
		// A second before the skill and a second after it give the cast time to spend mana.
		string screen = Phone.Do("wait 1", "touch " + skillButton, "wait 1");
		Assert.True(bar.GetCurrentMP() < mana);
		screen = FightToTheEnd(screen);
		Assert.Contains("GT_KillCount: 2 / 2", screen);
		// Up to 25 waits of 0.1 s, so at most 2.5 s, which stays inside the 3 s before the scene
		// ends.
		for (int i = 0; i < 25 && !Engine.FindAll<GUITexture>().Any(g => g.name.StartsWith("gold_digit")); i++)
			Phone.Do("wait 0.1");	// the last gold flies to the player; the scene ends 3 s after the win
		Assert.Contains(Engine.FindAll<GUITexture>(), g => g.name.StartsWith("gold_digit"));
		Assert.Contains("Scene: Result", Phone.Do("wait 3"));
		Assert.True(ResultScene.IsMissionComplete);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheCompanionFightsAndThePartyPotionHealsIt()
	{
		Character buddy = NewPlayer("btn_archer_man");
		Character c = NewPlayer();
		Assert.True(db.HireFellow(c.uID, buddy.uID));
		// Gold is set before the purchases, which here add the party potion 1210 on top of what
		// Equip buys.
		c.gold = 1000;
		Equip(c, 110, 210);
		db.PurchasePotion(c.uID, 1210);
		db.SetSecondEquipedPotion(0, 1, 1);
		EnterStage1();
		GameObject fellow = Stage.fellowObject;
		// The fellow spawns exactly one unit to the right of the player.
		Assert.Equal(Stage.playerObject.transform.position + Vector3.right, fellow.transform.position);
		PlayerHPBar bar = fellow.GetComponent<PlayerHPBar>();
		bar.SetCurrentHP(10);
		Phone.Do("touch btn_potion_party");
		// 10 HP plus the party potion's heal should give 110.
		Assert.Equal(110, bar.GetCurrentHP());
		Assert.Contains("GT_KillCount: 2 / 2", Phone.Do("wait 20"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DamageIsCutByDefenseToAtLeastOneAndKills()
	{
		NewPlayer();
		EnterStage1();
		GameObject player = Stage.playerObject, monster = Stage.MonsterObjectDic[0], hit = new GameObject("hit");
		CharacterWalk walk = player.GetComponent<CharacterWalk>();
		PlayerHPBar bar = player.GetComponent<PlayerHPBar>();
		float hp = bar.GetCurrentHP(), defense = walk.CalcDefense();
		// Damage is cut by defense: defense + 30 deals 30, and defense - 5 is raised to the
		// minimum of 1, so HP falls by 31 in all.
		walk.OnDamage(monster, defense + 30, hit, null);
		walk.OnDamage(monster, defense - 5, hit, null);
		Assert.Equal(hp - 31, bar.GetCurrentHP());
		MonsterWalk mw = monster.GetComponent<MonsterWalk>();
		HealthBarScript health = monster.GetComponent<HealthBarScript>();
		// Damage of defense + maxHealth - 1 takes all but 1 HP. The following zero-damage hit
		// still deals the minimum 1 and kills.
		mw.OnDamage(mw.defense + health.maxHealth - 1, hit, null, player);
		Assert.Equal(1, health._GetCurrentHP());
		mw.OnDamage(0, hit, null, player);
		Assert.True(mw.IsDead());
		Assert.Contains("GT_KillCount: 1 / 2", Phone.Screen);
		// An overwhelming hit puts the player in the die mode with HP held at 0, not below.
		walk.OnDamage(monster, 100000, hit, null);
		Assert.True(walk.IsMode_Die());
		Assert.Equal(0, bar.GetCurrentHP());
	}

	[Fact]
	public void ComboStepsHitWithTheirOwnPowerAndWhirlwindHitsEachMonsterAlike()
	{
		NewPlayer("knight_man");
		EnterStage1();
		GameObject player = Stage.playerObject;
		player.GetComponent<CharacterBase>()._critical = 0;	// no random critical triples a hit
		GameObject[] monsters = Stage.MonsterObjectDic.Values.ToArray();
		HealthBarScript[] bars = monsters.Select(m => m.GetComponent<HealthBarScript>()).ToArray();
		// Raising each monster to 1000 HP and resetting keeps them alive through the combo, so
		// each step's damage reads as 1000 minus the hits so far.
		foreach (HealthBarScript bar in bars) { bar.maxHealth = 1000; bar.Reset(); }
		Phone.Do("touch btn_attack");
		// After the first tap, every monster is moved onto the player's own weapon so the swing
		// connects.
		foreach (GameObject m in monsters) m.transform.position = Engine.FindAll<Weapon>().First(w => w.transform.root == player.transform).transform.position;
		Phone.Do("wait 0.1");
		// Expected step damage is the character's attack plus that combo step's own power, minus
		// the monster's defense.
		float hit = player.GetComponent<CharacterBase>().CalcAttackDamage() + player.GetComponent<AIBlade>().AttackSkill[0].attackPower - monsters[0].GetComponent<MonsterWalk>().defense;
		Assert.Equal(1000 - hit, bars[0]._GetCurrentHP());
		Phone.Do("touch btn_attack", "wait 1");	// the next step swings again at the monster still against the sword
		hit += player.GetComponent<CharacterBase>().CalcAttackDamage() + player.GetComponent<AIBlade>().AttackSkill[1].attackPower - monsters[0].GetComponent<MonsterWalk>().defense;
		Assert.Equal(1000 - hit, bars[0]._GetCurrentHP());
		// Both monsters are put two units right and held still, so the whirlwind skill reaches
		// them at the same spot and should leave equal HP.
		foreach (GameObject m in monsters) { m.transform.position = player.transform.position + 2 * Vector3.right; m.GetComponent<MonsterWalk>()._moveSpeed = 0; }
		Phone.Do("wait 1", "touch btn_skill_2", "wait 1");
		Assert.True(bars[0]._GetCurrentHP() < 1000 - hit);
		Assert.Equal(bars[0]._GetCurrentHP(), bars[1]._GetCurrentHP());
		float left = bars[0]._GetCurrentHP();
		Phone.Do("touch btn_attack", "wait 1");	// a basic attack after the skill hits with the sword alone
		Assert.Equal(left, bars[0]._GetCurrentHP());
	}

	[Fact]
	public void AnArcherStaggeredOrKilledInItsAttackLoosesNoShot()
	{
		Character c = NewPlayer();
		c.completedStageID = 1;
		// Completing stage 1 and holding 100 exp let the character enter stage 2.
		c.exp = 100;
		Phone.Do("click start", "wait 2", "click stage2", "click btn_stage_enter", "wait 0.2");
		// Single throws unless exactly one stage-2 monster has a skill of type 1.
		MonsterWalk archer = Stage.MonsterObjectDic.Values.Select(m => m.GetComponent<MonsterWalk>()).Single(m => m.skill.type == 1);
		// Zero damage staggers the archer and 100000 kills it. Each pass waits up to 400 × 0.05 s
		// = 20 s for the attack animation, then checks that no fireball was fired.
		foreach (float damage in new[] { 0f, 100000f })
		{
			for (int i = 0; i < 400 && !archer.animation.IsPlaying("attack"); i++) Phone.Do("wait 0.05");
			archer.OnDamage(damage, new GameObject("hit"), null, Stage.playerObject);
			Phone.Do("wait 0.3");
			Assert.Empty(Engine.FindAll<FireBallMove>());
		}
		Assert.True(archer.IsDead());
	}

	[Fact]
	public void LosingByDeathOrByTimeGoesToResultAfterThreeSeconds()
	{
		NewPlayer();
		EnterStage1();
		Stage.playerObject.GetComponent<CharacterWalk>().OnDamage(Stage.MonsterObjectDic[0], 100000, new GameObject("hit"), null);
		// At 2.9 s the stage must still be open; 0.2 s more crosses the 3 s delay into Result.
		Phone.Do("wait 2.9");
		Assert.Equal("Stage1", Engine.SceneName);
		Phone.Do("wait 0.2");
		Assert.Equal("Result", Engine.SceneName);
		Assert.False(ResultScene.IsMissionComplete);
		Assert.Equal(0, ResultScene.rank);
		// Leaves the result and returns to the lobby, so the same character can enter stage 1
		// again.
		Phone.Do("key escape", "click msg_btn_giveup_yes", "wait 2", "click btn_close_reg_code");
		EnterStage1();
		// With this defense each hit falls to the minimum damage, so HP drops but the player lives
		// until the stage's time runs out.
		Stage.playerObject.GetComponent<CharacterBase>()._defense = 100000;
		Phone.Do("wait 47.5");
		Assert.False(Stage.playerObject.GetComponent<CharacterWalk>().IsMode_Die());
		PlayerHPBar bar = Stage.playerObject.GetComponent<PlayerHPBar>();
		Assert.True(bar.GetCurrentHP() < bar.maxHealth);
		Assert.Contains("Scene: Result", Phone.Do("wait 3.6"));
		Assert.False(ResultScene.IsMissionComplete);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GiveUpLeavesForTheLobbyWithNoRewardOrResumes()
	{
		Character c = NewPlayer();
		EnterStage1();
		Phone.Do("key escape");
		// The give-up dialog freezes game time; declining it restores the normal scale.
		Assert.Equal(0f, Time.timeScale);
		Phone.Do("click msg_btn_giveup_no");
		Assert.Equal(1f, Time.timeScale);
		Phone.Do("key escape", "click msg_btn_giveup_yes");
		Assert.Equal("Character", Engine.SceneName);
		Assert.Equal(0, c.exp);
		// Giving up must leave the stage transaction unsaved and the character's exp at 0.
		Assert.False(server.StageTransactions[ResultScene.stageTransID].saved);
		Assert.Empty(Engine.Errors);
	}

	/// A won stage 1 (by a character with this ruby), left at its result.
	Character WinStage1(int ruby = 0)
	{
		Character c = NewPlayer();
		c.cash = ruby;
		Equip(c, 110, 210);
		EnterStage1();
		// The fight's output is not checked here; the 3.5 s wait covers the 3 s delay before
		// Result, which is asserted next.
		FightToTheEnd();
		Phone.Do("wait 3.5");
		Assert.Equal("Result", Engine.SceneName);
		return c;
	}

	[Fact]
	public void ResultOpensTheChestsOnceEachAndSavesIntoTheLobby()
	{
		Character c = WinStage1();
		int gold = c.gold, start = gold;
		Phone.Do("click treasure_box_slot0");
		Assert.True(c.gold > gold);
		gold = c.gold;
		Phone.Do("click treasure_box_slot0", "click treasure_box_slot1");
		Assert.True(c.gold > gold);
		// The shown gold total is the stage's obtained gold plus everything the chests added since
		// the result opened.
		Assert.Contains(Localization.WRD_GOLD() + " : " + (ResultScene.obtainedGold + c.gold - start) + " ", Phone.Screen);
		Assert.Contains(Localization.MSG301(), Phone.Do("click treasure_box_slot2"));
		gold = c.gold;
		Assert.Contains("Scene: Character", Phone.Do("click btn_confirm", "wait 1"));
		Assert.Equal(ResultScene.obtainedExp, c.exp);
		// The new character started with 0 exp, so after saving its exp equals the stage's
		// obtained exp, and its gold rises by the obtained gold on top of the chest gold.
		Assert.Equal(gold + ResultScene.obtainedGold, c.gold);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ExpDoubleCostsRubyAndEscapeGivesUpWithoutSaving()
	{
		Character c = WinStage1();
		// With no ruby, doubling only shows a message, and escaping then gives up without saving
		// exp.
		Assert.Contains(Localization.MSG302(), Phone.Do("click btn_exp_double"));
		Phone.Do("key escape", "click msg_btn_giveup_yes");
		Assert.Equal("Character", Engine.SceneName);
		Assert.Equal(0, c.exp);
		c = WinStage1(10);
		Phone.Do("click btn_exp_double", "click msg_btn_exp_double_yes", "wait 1");
		Assert.Equal("Character", Engine.SceneName);
		// With 10 ruby, doubling costs one ruby and saves twice the obtained exp.
		Assert.Equal(2 * ResultScene.obtainedExp, c.exp);
		Assert.Equal(9, c.cash);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ARefusedSaveIsToldOnTheNextConfirmWhichGoesToTheLobby()
	{
		WinStage1();
		// Marking the transaction as already saved makes the server refuse the save. The first
		// confirm stays in Result, and the second shows the failure and goes to the lobby.
		server.StageTransactions[ResultScene.stageTransID].saved = true;
		Phone.Do("click btn_confirm", "wait 1");
		Assert.Contains(Localization.MSG_SAVE_RESULT_FAILED(), Phone.Do("click btn_confirm"));
		Assert.Equal("Character", Engine.SceneName);
	}

	[Fact]
	public void ResultClampsGoldAndExpAboveTheStageMaximumBeforeSaving()
	{
		Character c = WinStage1();
		int gold = c.gold;
		// Both amounts are pushed far above stage 1's limit, and the saved result must come out
		// clamped to 10 each.
		ResultScene.obtainedGold = 100000;
		ResultScene.obtainedExp = 100000;
		Phone.Do("click btn_confirm", "wait 1");
		Assert.Equal(10, c.exp);
		Assert.Equal(gold + 10, c.gold);
	}

	[Fact]
	public void TownSpawnsThePlayerWhoWalksAndAttacks()
	{
		NewPlayer();
		Phone.Start("Town", true);
		GameObject player = Engine.FindAll<TownScene>().First().playerObject;
		Phone.Do("click btn_menu");
		Assert.True(GameObject.Find("popup_black_bg").guiTexture.enabled);
		// Dragging the stick to the right should move the town player along +x past 1.
		Phone.Do("click btn_menu_close", "drag stick_base 200 192 0.5");
		Assert.True(player.transform.position.x > 1f);
		Assert.Contains("GT_Debug: attack!", Phone.Do("touch btn_attack"));
		Assert.Contains("Scene: Character", Phone.Do("key escape"));
		Assert.Empty(Engine.Errors);
	}

	/// Finger 0 rests off the buttons while finger 1 drags the stick up and lifts: the player stops,
	/// in a stage and in the town.
	[Fact]
	public void ASecondFingerOnTheStickStopsThePlayerWhenItLifts()
	{
		NewPlayer();
		EnterStage1();
		Assert.False(SecondFingerRuns(Stage.playerObject));
		Phone.Start("Town", true);
		Assert.False(SecondFingerRuns(Engine.FindAll<TownScene>().First().playerObject));
		Assert.Empty(Engine.Errors);
	}

	static bool SecondFingerRuns(GameObject player)
	{
		// Finger 0 rests at (320, 700), away from the buttons, while finger 1 starts on the stick
		// at (76.8, 192) and drags up to 250.
		Touch rest = new Touch { phase = TouchPhase.Stationary, position = new Vector2(320, 700) };
		Engine.Touch(new Touch { phase = TouchPhase.Began, position = rest.position });
		Engine.Touch(rest, new Touch { phase = TouchPhase.Began, position = new Vector2(76.8f, 192) });
		Engine.Touch(rest, new Touch { phase = TouchPhase.Moved, position = new Vector2(76.8f, 250) });
		Assert.True(player.GetComponent<CharacterWalk>().IsMode_RunFront());
		Engine.Touch(rest, new Touch { phase = TouchPhase.Ended, position = new Vector2(76.8f, 250) });
		// This last frame has only the resting finger, after finger 1 has ended, so a player still
		// running here was never stopped.
		Engine.Touch(rest);
		return player.GetComponent<CharacterWalk>().IsMode_RunFront();
	}
}
