/*
 * Checks the game's rules end to end on top of the Harness base class. Each test seeds PlayerPrefs
 * and static fields, loads a scene, triggers UI handlers named by strings, advances time with Wait
 * or Engine.Step, and then asserts on prefs, statics, active objects and texts. The helpers write
 * stored state that a scene reads when it loads, so every value has to be set before Load.
 * Purchase events are fired by reading private static delegate fields of GoogleIABManager through
 * reflection and invoking them directly.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules the jobs rest on, related cases grouped.</summary>
public class RuleTests : Harness
{
	/// <summary>
	/// Stores the last bonus date as daysAgo days before today, plus the streak count and claimed
	/// flag. It clears isDailyBonusAvaliable, so after NewMenu loads the flag reflects only what
	/// the menu computed.
	/// </summary>
	static void MenuWithBonus(int daysAgo, int count, int claimed)
	{
		PlayerPrefs.SetString(StaticVariables._dailyBonusDate, DateTime.Today.AddDays(-daysAgo).ToString());
		PlayerPrefs.SetInt(StaticVariables._dailyBonusDaysCount, count);
		PlayerPrefs.SetInt(StaticVariables._dailyBonusClaimed, claimed);
		StaticVariables.isDailyBonusAvaliable = false;
		Load("NewMenu");
	}

	[Fact]
	public void DailyBonusStreakAndClaim()
	{
		Boot();
		// A visit one day after the last one extends the streak from 2 to 3, makes the bonus
		// available and shows the third day's button.
		MenuWithBonus(1, 2, 1);
		Assert.Equal(3, PlayerPrefs.GetInt(StaticVariables._dailyBonusDaysCount));
		Assert.True(StaticVariables.isDailyBonusAvaliable);
		Assert.True(Active("_ButtonImg2"));
		int score = PlayerPrefs.GetInt("totalScore");
		// Claiming a day other than the current streak day leaves the score unchanged. Claiming
		// day 3 adds 250.
		Call("DailyBonus", "DailyBonusUIHandler", "Claim", "2");
		Assert.Equal(score, PlayerPrefs.GetInt("totalScore"));
		Call("DailyBonus", "DailyBonusUIHandler", "Claim", "3");
		Assert.Equal(score + 250, PlayerPrefs.GetInt("totalScore"));

		// A second visit on the same day offers no bonus and leaves the count at 3.
		MenuWithBonus(0, 3, 1);
		Assert.False(StaticVariables.isDailyBonusAvaliable);
		Assert.False(Active("_dailyBonus"));
		Assert.Equal(3, PlayerPrefs.GetInt(StaticVariables._dailyBonusDaysCount));

		// A gap of three days resets the streak to 1 and clears the claimed flag.
		MenuWithBonus(3, 4, 1);
		Assert.Equal(1, PlayerPrefs.GetInt(StaticVariables._dailyBonusDaysCount));
		Assert.Equal(0, PlayerPrefs.GetInt(StaticVariables._dailyBonusClaimed));

		// With the count at 5 rising to 6, the expected buttons are _ButtonImg4 active and
		// _ButtonImg5 inactive. Claiming day 6 is worth 1000.
		MenuWithBonus(1, 5, 1);
		Assert.True(Active("_ButtonImg4"));
		Assert.False(Active("_ButtonImg5"));
		score = PlayerPrefs.GetInt("totalScore");
		Call("DailyBonus", "DailyBonusUIHandler", "Claim", "6");
		Assert.Equal(score + 1000, PlayerPrefs.GetInt("totalScore"));

		// score is not re-read here, so the expected 1750 is the earlier 1000 plus 750 for
		// claiming day 5.
		MenuWithBonus(1, 6, 1);
		Assert.True(Active("_ButtonImg4"));
		Call("DailyBonus", "DailyBonusUIHandler", "Claim", "5");
		Assert.Equal(score + 1750, PlayerPrefs.GetInt("totalScore"));
	}

	[Fact]
	public void SceneSelectionGates()
	{
		// With 10 levels unlocked, theme 3 is refused and the scene stays put, while theme 2
		// opens. Level 5 of theme 2 is stored as SelectedLevel 10 and loads SS_Level2.
		PlayerPrefs.SetInt("TotalUnlockedLevels", 10);
		Load("ThemeSelection");
		Call("Canvas", "ButtonActions", "Theme3Sel");
		Engine.Step();
		Assert.Equal("ThemeSelection", Engine.CurrentScene);
		Call("Canvas", "ButtonActions", "Theme2Sel");
		Wait(0.3f);
		Assert.Equal("LevelSelection", Engine.CurrentScene);
		Assert.False(Active("Level5Lock"));
		Call("Canvas", "ButtonActions", "Level5Sel");
		Assert.Equal(10, PlayerPrefs.GetInt("SelectedLevel"));
		Wait(0.3f);
		Assert.Equal("SS_Level2", Engine.CurrentScene);

		// With 9 levels unlocked, that level is locked and pressing it does nothing.
		PlayerPrefs.SetInt("TotalUnlockedLevels", 9);
		Load("LevelSelection");
		Assert.True(Active("Level5Lock"));
		Call("Canvas", "ButtonActions", "Level5Sel");
		Engine.Step();
		Assert.Equal("LevelSelection", Engine.CurrentScene);

		// Under theme 3 with 12 levels unlocked, level 2 is open and level 3 is locked.
		PlayerPrefs.SetInt("SelectedTheme", 3);
		PlayerPrefs.SetInt("TotalUnlockedLevels", 12);
		Load("LevelSelection");
		Assert.False(Active("Level2Lock"));
		Assert.True(Active("Level3Lock"));

		// With 16 levels unlocked, theme 4 is open and the Themes strip settles at x = -3000. With
		// 0 unlocked, it stays at 0 and theme 2 is locked.
		PlayerPrefs.SetInt("TotalUnlockedLevels", 16);
		Load("ThemeSelection");
		Wait(0.3f);
		Assert.False(Active("Theme4Lock"));
		Assert.Equal(-3000f, Find("Themes").transform.localPosition.x, 1);
		PlayerPrefs.SetInt("TotalUnlockedLevels", 0);
		Load("ThemeSelection");
		Wait(0.3f);
		Assert.True(Active("Theme2Lock"));
		Assert.Equal(0f, Find("Themes").transform.localPosition.x, 1);
	}

	[Fact]
	public void CompletingUnlocksNextOnlyFromHighestAndNeverPast20()
	{
		// Completing a level below the highest unlocked one keeps unlockedLevls at 3. With
		// selectedLevel 2 it rises to 4. At 20 it stays 20.
		Fight(0);
		StaticVariables.unlockedLevels = 3;
		GameManager._instance.OnlevelComplete();
		Assert.Equal(3, PlayerPrefs.GetInt("unlockedLevls"));
		StaticVariables.selectedLevel = 2;
		GameManager._instance.OnlevelComplete();
		Assert.Equal(4, PlayerPrefs.GetInt("unlockedLevls"));
		StaticVariables.unlockedLevels = 20;
		StaticVariables.selectedLevel = 19;
		GameManager._instance.OnlevelComplete();
		Assert.Equal(20, PlayerPrefs.GetInt("unlockedLevls"));
		// OnDelayComplete moves TotalUnlockedLevels from 7 to 8 when the selected level equals it.
		PlayerPrefs.SetInt("SelectedLevel", 7);
		PlayerPrefs.SetInt("TotalUnlockedLevels", 7);
		GameManager._instance.OnDelayComplete();
		Assert.Equal(8, PlayerPrefs.GetInt("TotalUnlockedLevels"));
	}

	/// <summary>
	/// Skips the intro, stores the unlocked count, opens the menu and presses play.
	/// </summary>
	static void Menu(int unlocked)
	{
		StaticVariables.introShown = true;
		PlayerPrefs.SetInt("unlockedLevls", unlocked);
		Load("NewMenu");
		Call("Canvas", "Buttons", "OnPlayClick");
	}

	[Fact]
	public void MenuLevelChoice()
	{
		Boot();
		// With 10 unlocked, theme button 1 selects 9 and Next is disabled and has no effect. With
		// 12, it selects 5, Prev is disabled, and Next moves to 6, shown as "2".
		Menu(10);
		Call("Canvas", "Buttons", "OnThemesBtn", "1");
		Assert.Equal(9, StaticVariables.selectedLevel);
		Assert.False(Get<Button>("nextLevel").interactable);
		Call("Canvas", "Buttons", "OnLevelNextButton");
		Assert.Equal(9, StaticVariables.selectedLevel);
		Menu(12);
		Call("Canvas", "Buttons", "OnThemesBtn", "1");
		Assert.Equal(5, StaticVariables.selectedLevel);
		Assert.False(Get<Button>("preLevel").interactable);
		Call("Canvas", "Buttons", "OnLevelPrevButton");
		Assert.Equal(5, StaticVariables.selectedLevel);
		Call("Canvas", "Buttons", "OnLevelNextButton");
		Assert.Equal(6, StaticVariables.selectedLevel);
		Assert.Equal("2", Text("levelNo"));
		// With 7 unlocked, level button "2" selects 6 and "0" selects 5. With 3 unlocked, the
		// level page does not open.
		Menu(7);
		Call("Canvas", "Buttons", "OnThemesBtn", "1");
		Call("Canvas", "Buttons", "OnLevlsBtn", "2");
		Assert.Equal(6, StaticVariables.selectedLevel);
		Call("Canvas", "Buttons", "OnLevlsBtn", "0");
		Assert.Equal(5, StaticVariables.selectedLevel);
		Menu(3);
		Call("Canvas", "Buttons", "OnThemesBtn", "1");
		Assert.False(Active("LevelSelectionPage"));
	}

	[Fact]
	public void BackKeyByPage()
	{
		Boot();
		Menu(1);
		// Each of the three pages must return to the menu on Escape without raising the exit
		// popup. The one-second wait before each open lets the previous transition finish.
		foreach (var (open, page) in new[] { ("OnSettingsClick", Pages.Settings), ("StoreClcik", Pages.Store), ("OnUpgradePage", Pages.Upgrades) })
		{
			Wait(1f);
			Call("Canvas", "Buttons", open);
			Wait(0.5f);
			Assert.Equal(page, MenuManager._instance._currentPage);
			Key(KeyCode.Escape);
			Wait(0.5f);
			Assert.True(Active("MenuPage"), open);
			Assert.Equal(Pages.Menu, MenuManager._instance._currentPage);
		}
		Assert.False(Active("exitPopUp"));
	}

	[Fact]
	public void LegHitsScore18AndStarsLightAboveThresholds()
	{
		Fight(0);
		var player = Get<CharacterControl>("Player");
		// A right swipe followed by a leg contact with the chosen enemy scores 18. The popup and
		// the score label both show it.
		player.TakeInputSwipe(swipes.right);
		Wait(0.1f);
		Contact("legCollider1", EnemyManager._instance.selectedEnemy.name);
		Wait(0.05f);
		Assert.Equal(18, GameManager._instance.currentScore);
		Assert.Equal("18", Find("ScorePopUp(Clone)").GetComponent<TextMesh>().text);
		Assert.Equal("18", Text("score"));

		var stars = GameManager._instance._uiManager.stars;
		// Stars are switched off before each step, so only the per-frame update can relight them.
		// The thresholds checked are one star from 3 hits, two from 7 and three from 10.
		foreach (var (hits, lit) in new[] { (2, 0), (3, 1), (6, 1), (7, 2), (9, 2), (10, 3) })
		{
			foreach (Image star in stars) star.enabled = false;
			GameManager._instance.currentHits = hits;
			Engine.Step();
			for (int i = 0; i < 3; i++) Assert.True(stars[i].enabled == i < lit, hits + " hits, star " + i);
		}
	}

	[Fact]
	public void ShieldDividesDamage()
	{
		Fight(0);
		// With shield 3, a single enemy hand contact after 3 seconds leaves player health at 0.94,
		// checked to three decimals.
		GameManager._instance.currentShield = 3;
		Wait(3f);
		Contact("EnemyHand1", "Player");
		Assert.Equal(0.94f, Get<Image>("playerHealth").fillAmount, 3);
	}

	[Fact]
	public void FailCountersOpenPopups()
	{
		Fight(0);
		// When LevelFailCount2 is at 2 and one level is unlocked, the next fail resets it to 0 and
		// shows the skip popup after about 3.2 seconds.
		StaticVariables.unlockedLevels = 1;
		GameManager.LevelFailCount2 = 2;
		GameManager._instance.OnLevelFail();
		Assert.Equal(0, GameManager.LevelFailCount2);
		Wait(3.2f);
		Assert.True(Active("SkipLevelPopUp"));

		Fight(0);
		// Reaching LevelFailCount1 of 4 resets it and logs the unlock-all offer instead, while
		// LevelFailCount2 climbs to 3 without a popup.
		GameManager.LevelFailCount1 = 4;
		GameManager.LevelFailCount2 = 2;
		GameManager._instance.OnLevelFail();
		Assert.Equal(0, GameManager.LevelFailCount1);
		Assert.Equal(3, GameManager.LevelFailCount2);
		Wait(3.2f);
		Assert.Contains("Unlock All Levels Here", log.ToString());
		Assert.False(Active("SkipLevelPopUp"));
		StaticVariables.unlockedLevels = 1;
		GameManager._instance.OnLevelFail();
		Assert.Equal(0, GameManager.LevelFailCount2);
		Wait(3.2f);
		Assert.True(Active("SkipLevelPopUp"));

		Fight(0);
		// With 2 levels unlocked, the skip popup is not offered.
		StaticVariables.unlockedLevels = 2;
		GameManager.LevelFailCount2 = 2;
		GameManager._instance.OnLevelFail();
		Wait(3.2f);
		Assert.False(Active("SkipLevelPopUp"));
	}

	static GooglePurchase Purchase(string sku)
	{
		// Builds the purchase through its non-public constructor and sets productId by reflection.
		var purchase = (GooglePurchase)Activator.CreateInstance(typeof(GooglePurchase), true);
		typeof(GooglePurchase).GetProperty("productId").SetValue(purchase, sku);
		return purchase;
	}

	static void RaisePurchase(string sku)
	{
		GooglePurchase purchase = Purchase(sku);
		// Reads the event's backing delegate and calls every subscriber. It relies on Boot having
		// subscribed, since a null field would throw here.
		var handler = (Action<GooglePurchase>)typeof(GoogleIABManager).GetField("purchaseSucceededEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		handler(purchase);
	}

	[Fact]
	public void PaidPurchasesAndRestoreSetTheirKeys_NoAdsStopsAdRequest()
	{
		Boot();
		RaisePurchase("com.real.robot.boxing.unlocklevels");
		Assert.Equal(20, PlayerPrefs.GetInt("TotalUnlockedLevels"));
		Assert.False(PlayerPrefs.HasKey("NoAdsBuy"));
		RaisePurchase("com.real.robot.boxing.noads");
		Assert.Equal(1, PlayerPrefs.GetInt("NoAdsBuy"));

		// Clearing the log first means the check below sees only what boot writes. Restoring the
		// no-ads SKU from inventory sets NoAdsBuy back to 1, and no interstitial request follows
		// within 0.6 seconds.
		PlayerPrefs.SetInt("NoAdsBuy", 0);
		log.GetStringBuilder().Clear();
		Load("boot");
		var query = (Action<List<GooglePurchase>, List<GoogleSkuInfo>>)typeof(GoogleIABManager).GetField("queryInventorySucceededEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		query(new List<GooglePurchase> { Purchase("com.real.robot.boxing.noads") }, new List<GoogleSkuInfo>());
		Assert.Equal(1, PlayerPrefs.GetInt("NoAdsBuy"));
		Wait(0.6f);
		Assert.DoesNotContain("requestInterstital", log.ToString());
	}

	[Fact]
	public void StartServerChecksItsSettings()
	{
		// Each entry spoils one field of the server settings. The scene is reloaded per entry, so
		// only one setting is invalid at a time.
		var bad = new Action<NetworkManager.ServerSettings>[]
		{
			s => s.serverPort = "0",
			s => s.serverPort = "65536",
			s => s.maxPlayers = "0",
			s => s.serverName = "",
		};
		foreach (var spoil in bad)
		{
			Load("MultiPlayer");
			spoil(Get<NetworkManager>("NetworkManager").advancedSettings);
			Wait(4.3f);
			Assert.DoesNotContain(Engine.AllObjects, g => g.name == "Player0");
		}
		// Valid settings with a password start the server, pass the password on, and spawn
		// Player0.
		Load("MultiPlayer");
		var settings = Get<NetworkManager>("NetworkManager").advancedSettings;
		settings.password = "secret";
		settings.passwordProtected = true;
		Wait(4.3f);
		Assert.Equal("secret", Network.incomingPassword);
		Assert.NotNull(Find("Player0"));
	}
}
