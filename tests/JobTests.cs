/*
 * Each test starts from the state Harness restores and drives one feature through scene loads,
 * timed waits and calls by object and component name. It then checks the result in scene objects,
 * static game fields, PlayerPrefs keys or the log. Most tests begin with Boot, and the fight tests
 * begin with Fight. Each wait is sized to land after a transition or timer has finished, so
 * shortening one can make an assertion run too early. The log collects all output since the test
 * object was built, so checks that a line is absent clear it first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each thing the game sets out to do, run through the host's scene table.</summary>
public class JobTests : Harness
{
	[Fact]
	public void BootRequestsAdStartsBillingAndAdsThenLoadsMenu()
	{
		Load("boot");
		// At 0.45 s the boot scene is still showing, so the launch counter, the ad request, the
		// billing inventory and the ads setup are all checked before the switch. Another 0.1 s,
		// 0.55 s in all, reaches NewMenu.
		Wait(0.45f);
		Assert.Equal("boot", Engine.CurrentScene);
		Assert.Equal(1, PlayerPrefs.GetInt("isFirstTimeLaunch"));
		Assert.Contains("AdMobAndroid.requestInterstital", log.ToString());
		Assert.Contains("total purchases: 0, total skus: 2", log.ToString());
		Assert.True(UnityEngine.Advertisements.Advertisement.isInitialized);
		Wait(0.1f);
		Assert.Equal("NewMenu", Engine.CurrentScene);
		NoErrors();
	}

	[Fact]
	public void UnlockSetterSeedsAndLoadsProgress_DelitUnlocksAll()
	{
		Boot();
		Assert.Equal("00000000000000000000", PlayerPrefs.GetString("unlockedStars"));
		Assert.Equal(1, StaticVariables.unlockedLevels);
		Assert.Equal("10000", StaticVariables.unlockedJackets);
		Assert.Equal("false", StaticVariables.tutoShown);
		Load("boot");
		// Delit is looked up only after boot loads again. Within 0.1 s unlockedLevls is 20, but
		// StaticVariables picks that up only on the next NewMenu load.
		Find("Delit").SetActive(true);
		Wait(0.1f);
		Assert.Equal(20, PlayerPrefs.GetInt("unlockedLevls"));
		Load("NewMenu");
		Assert.Equal(20, StaticVariables.unlockedLevels);
	}

	[Fact]
	public void DailyBonusShowsDayCardAndPaysOnce()
	{
		Boot();
		Assert.True(StaticVariables.isDailyBonusAvaliable);
		Assert.True(Active("_dailyBonus"));
		Assert.True(Active("_ButtonImg0"));
		Assert.True(Active("_HighLight1"));
		Assert.False(Active("_HighLight0"));
		// Claim runs twice for the same day, yet the total is 100 and the claimed count is 1, so
		// the second claim pays nothing.
		Call("DailyBonus", "DailyBonusUIHandler", "Claim", "1");
		Call("DailyBonus", "DailyBonusUIHandler", "Claim", "1");
		Assert.Equal(100, PlayerPrefs.GetInt("totalScore"));
		Assert.Equal(1, PlayerPrefs.GetInt(StaticVariables._dailyBonusClaimed));
		Assert.False(Active("_dailyBonus"));
	}

	[Fact]
	public void FirstLaunchIntroThenStoryThenMenu_LaterLaunchGoesStraightToMenu()
	{
		Boot();
		Assert.False(Active("MenuPage"));
		// Calling OnCompleteAnimation by hand plays the part of the intro animation's end event,
		// which slows time to 0.8.
		Call("Main Camera", "MenuManager", "OnCompleteAnimation");
		Assert.Equal(0.8f, Time.timeScale);
		Wait(3.3f);
		Call("Main Camera", "MenuManager", "HitParticles");
		Assert.NotNull(Find("HitParticle1(Clone)"));
		// After 8 s more the intro has finished and the story panel shows with time frozen. The
		// reload below then goes straight to MenuPage with no Enemy object.
		Wait(8f);
		Assert.True(StaticVariables.introShown);
		Assert.True(Active("storyUi"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("true", PlayerPrefs.GetString("IntroTextShown"));
		Call("Canvas", "Buttons", "OnStoryNextClicked");
		Assert.True(Active("MenuPage"));
		Assert.Equal(1f, Time.timeScale);
		Load("NewMenu");
		Assert.True(Active("MenuPage"));
		Assert.False(Active("Enemy"));
		NoErrors();
	}

	[Fact]
	public void MenuPagesFromPlayToLevelAndBackByKey()
	{
		Boot();
		// introShown makes the menu open on MenuPage rather than the intro, and 7 unlocked levels
		// leave the second theme unlocked.
		StaticVariables.introShown = true;
		PlayerPrefs.SetInt("unlockedLevls", 7);
		Load("NewMenu");
		Call("Canvas", "Buttons", "OnPlayClick");
		// Each page change is followed by 0.5 s, so its transition has finished before the page is
		// checked.
		Wait(0.5f);
		Assert.True(Active("ThemeSelectionPage"));
		Assert.False(Active("theme2LockTex"));
		Assert.Equal("Dock", Text("themeName"));
		Call("Canvas", "Buttons", "OnThemesBtn", "1");
		Wait(0.5f);
		Assert.True(Active("LevelSelectionPage"));
		Assert.Equal(6, StaticVariables.selectedLevel);
		Assert.Equal("2", Text("levelNo"));
		Assert.Equal("16", Text("_levelInfoTexts2"));
		Call("Canvas", "Buttons", "OnLevelPrevButton");
		Assert.Equal(5, StaticVariables.selectedLevel);
		Assert.Equal("14", Text("_levelInfoTexts2"));
		// Escape steps back one page at a time: level selection, then theme selection, then the
		// menu, and then the exit popup, which appears with no wait.
		Key(KeyCode.Escape);
		Wait(0.5f);
		Assert.True(Active("ThemeSelectionPage"));
		Key(KeyCode.Escape);
		Wait(0.5f);
		Assert.True(Active("MenuPage"));
		Key(KeyCode.Escape);
		Assert.True(Active("exitPopUp"));
		// The sound button mutes by setting AudioListener.volume to 0, and soundVal then reads
		// true.
		Call("Canvas", "Buttons", "OnSoundButtonClick");
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(StaticVariables.soundVal);
		NoErrors();
	}

	[Fact]
	public void StaticEntriesOpenLevelSelectionUpgradesOrStore()
	{
		Boot();
		StaticVariables.introShown = true;
		StaticVariables.unlockedLevels = 12;
		PlayerPrefs.SetInt("unlockedLevls", 12);
		StaticVariables.selectedLevel = 6;
		// gotoLevelSelction makes the menu open on level selection. With 12 levels unlocked and
		// selectedLevel 6, the level moves on to 7.
		MenuManager.gotoLevelSelction = true;
		Load("NewMenu");
		Wait(0.5f);
		Assert.Equal(7, StaticVariables.selectedLevel);
		Assert.True(Active("LevelSelectionPage"));
		// With selectedLevel 9 the same flag opens theme selection instead. Choosing theme 0 then
		// resets the level to 0, which is shown as 1.
		StaticVariables.selectedLevel = 9;
		MenuManager.gotoLevelSelction = true;
		Load("NewMenu");
		Wait(0.5f);
		Assert.True(Active("ThemeSelectionPage"));
		Call("Canvas", "Buttons", "OnThemesBtn", "0");
		Assert.Equal(0, StaticVariables.selectedLevel);
		Assert.Equal("1", Text("levelNo"));
		// gotostore and gotoUpgradePage are static flags set through Call, and each takes effect
		// on the next NewMenu load. gotostore is cleared once used, so it opens the store only
		// once.
		Call("Main Camera", "MenuManager", "gotostore", "true");
		Load("NewMenu");
		Wait(0.5f);
		Assert.True(Active("StorePage"));
		Assert.False(MenuManager.gotostore);
		Call("Main Camera", "MenuManager", "gotoUpgradePage", "true");
		Load("NewMenu");
		Wait(0.5f);
		Assert.True(Active("UpgradePage"));
		Assert.Equal(Pages.Upgrades, MenuManager._instance._currentPage);
	}

	[Fact]
	public void UpgradeCategoriesShowCostAndUpgradeOrEquip()
	{
		Boot();
		StaticVariables.introShown = true;
		Load("NewMenu");
		Call("Canvas", "Buttons", "OnUpgradePage");
		Wait(0.5f);
		Assert.True(Active("UpgradePage"));
		Assert.Equal(0.4f, Get<Image>("upgradeFill").fillAmount, 3);
		Assert.Equal("400", Text("upgradeCost"));
		// In the jacket category, slot 0 costs 0 and offers Equip instead of Upgrade, while slot 2
		// costs 900. Among gloves, slot 3 is unlocked through the connect button and slot 1 by
		// buying.
		Call("Canvas", "Buttons", "OnJacketSelction");
		Call("Canvas", "Buttons", "OnUpgradeSlection", "0");
		Assert.Equal("0", Text("upgradeCost"));
		Assert.True(Active("equipBtn"));
		Assert.False(Active("upgradeBtn"));
		Call("Canvas", "Buttons", "OnUpgradeSlection", "2");
		Assert.Equal("900", Text("upgradeCost"));
		Assert.True(Active("upgradeBtn"));
		Call("Canvas", "Buttons", "OnGlouseSelection");
		Call("Canvas", "Buttons", "OnUpgradeSlection", "3");
		Assert.Equal("f Connect To Unlock", Text("upgradeCost"));
		Assert.True(Active("FConnectBtn"));
		Call("Canvas", "Buttons", "OnUpgradeSlection", "1");
		Assert.True(Active("Btn_Buy"));
		Call("Canvas", "Buttons", "OnStrengthSelection");
		Assert.Equal("600", Text("upgradeCost"));
		NoErrors();
	}

	[Fact]
	public void FightButtonLoadsThemeSceneThroughLoading()
	{
		Boot();
		StaticVariables.selectedThemeNumber = 1;
		Call("Canvas", "Buttons", "OnStartFightButtonClick");
		// The Loading scene appears only after one more frame, and it hands over to the level
		// within 0.25 s.
		Assert.Equal("SS_Level2", LevelProgress.loadLevelName);
		Engine.Step();
		Assert.Equal("Loading", Engine.CurrentScene);
		Wait(0.05f);
		Assert.StartsWith("Loading ", Text("loadingText"));
		Wait(0.2f);
		Assert.Equal("SS_Level2", Engine.CurrentScene);
	}

	[Fact]
	public void SceneSelectionThemesLevelsAndLocks()
	{
		Load("ThemeSelection");
		// Before any unlock is saved, Theme2Sel leaves the scene unchanged. MenuPlay then writes 1
		// to TotalUnlockedLevels.
		Call("Canvas", "ButtonActions", "Theme2Sel");
		Assert.Equal("ThemeSelection", Engine.CurrentScene);
		Call("Canvas", "ButtonActions", "MenuPlay");
		Assert.Equal(1, PlayerPrefs.GetInt("TotalUnlockedLevels"));
		PlayerPrefs.SetInt("TotalUnlockedLevels", 7);
		Load("ThemeSelection");
		Wait(0.3f);
		Assert.False(Active("Theme2Lock"));
		Assert.True(Active("Theme3Lock"));
		// The theme strip starts at x = -1000 after the load, and ThemeSelNext slides it 1000
		// further, to -2000, within 0.7 s.
		Assert.Equal(-1000f, Find("Themes").transform.localPosition.x, 1);
		Call("Canvas", "ButtonActions", "ThemeSelNext");
		Wait(0.7f);
		Assert.Equal(-2000f, Find("Themes").transform.localPosition.x, 1);
		Call("Canvas", "ButtonActions", "Theme2Sel");
		Wait(0.3f);
		Assert.Equal("LevelSelection", Engine.CurrentScene);
		Assert.False(Active("Level2Lock"));
		Assert.True(Active("Level3Lock"));
		Call("Canvas", "ButtonActions", "Level3Sel");
		Assert.Equal("LevelSelection", Engine.CurrentScene);
		// Level3Sel is refused while Level3Lock shows. Level2Sel saves SelectedLevel as 7 and
		// loads SS_Level2 0.3 s later.
		Call("Canvas", "ButtonActions", "Level2Sel");
		Assert.Equal(7, PlayerPrefs.GetInt("SelectedLevel"));
		Wait(0.3f);
		Assert.Equal("SS_Level2", Engine.CurrentScene);
		NoErrors();
	}

	[Fact]
	public void FightScoresHitsKillsEnemiesAndCompletesLevel()
	{
		Fight(0);
		Assert.Equal(2, GameManager._instance.targetCount);
		Assert.Equal(10, GameManager._instance.targetHits);
		Assert.StartsWith("Target :", Text("target"));
		Get<CharacterControl>("Player").TakeInputSwipe(swipes.tapRight);
		Wait(0.1f);
		Contact("handCollider1", EnemyManager._instance.selectedEnemy.name);
		// A right tap followed by a hand-collider contact with the selected enemy scores 8. The
		// score popup appears only on the next frame, which is why Step comes before the check.
		Assert.Equal(8, GameManager._instance.currentScore);
		Engine.Step();
		Assert.Equal("8", Find("ScorePopUp(Clone)").GetComponent<TextMesh>().text);
		for (int enemy = 0; enemy < 2; enemy++)
		{
			// Each enemy is hit until its health reaches 0, with contacts spaced 0.6 s apart. The
			// 3 s wait comes before the next enemy is hit.
			while (EnemyManager._instance.selectedEnemy != null && EnemyManager._instance.selectedEnemy.healthVal > 0)
			{
				Wait(0.6f);
				Contact("handCollider1", EnemyManager._instance.selectedEnemy.name);
			}
			Wait(3f);
		}
		Wait(5f);
		Assert.Equal(gameState.levelCompleted, GameManager._instance._state);
		Assert.True(Get<Image>("stars2").enabled);
		// The saved score is 8 per hit plus 100. For example, 12 hits give 8 * 12 + 100 = 196 in
		// both totalScore and BestScore.
		int score = 8 * GameManager._instance.currentHits + 100;
		Assert.Equal(score, PlayerPrefs.GetInt("totalScore"));
		Assert.Equal(score, PlayerPrefs.GetInt("BestScore"));
		// Clearing level 0 raises unlockedLevls from the seeded 1 to 2.
		Assert.Equal(2, PlayerPrefs.GetInt("unlockedLevls"));
		Assert.Equal(GameManager._instance.currentHits.ToString(), Text("levelCompHits"));
		Assert.True(Active("LevelComplete"));
		Assert.True(Get<Image>("levelCompleteStars2").enabled);
		Assert.Contains("Ad here", log.ToString());
		NoErrors();
	}

	[Fact]
	public void EnemyHitsLowerHealthAndDeathFailsLevel()
	{
		Fight(0);
		Wait(3f);
		Assert.Contains(Engine.AllObjects, g => g.name == "EnemyHand1" && g.activeInHierarchy);
		Contact("EnemyHand1", "Player");
		// One enemy hit takes 0.2 off the player's health. Five hits therefore give 1.0 - 5 * 0.2
		// = 0 and end the fight, with the later four spaced 0.9 s apart.
		Assert.Equal(0.8f, Get<Image>("playerHealth").fillAmount, 3);
		for (int hit = 0; hit < 4; hit++)
		{
			Wait(0.9f);
			Contact("EnemyHand1", "Player");
		}
		Assert.Equal(gameState.levelFailed, GameManager._instance._state);
		Assert.Equal(1, GameManager.LevelFailCount1);
		// The play UI hides at once, while the LevelFail panel shows only after 2 s.
		Assert.False(Active("playAreaUi"));
		Wait(2f);
		Assert.True(Active("LevelFail"));
		Assert.Contains("Ad here", log.ToString());
		NoErrors();
	}

	[Fact]
	public void TutorialAcceptsPromptedMovesThenCompletes()
	{
		Boot();
		Load("SS_Level1");
		// tutoComplete is not set here, so SS_Level1 opens the tutorial, which is checked after
		// 4.5 s.
		Wait(4.5f);
		Assert.True(Active("Tutorial"));
		var player = Get<CharacterControl>("Player");
		Assert.Equal("Tap On Screen Right ToHit", Text("textTuto"));
		// A wrong move leaves the prompt unchanged. Each move is followed by 1.5 s so the prompt
		// has time to move on.
		player.TakeInputSwipe(swipes.left);
		Wait(1.5f);
		Assert.Equal("Tap On Screen Right ToHit", Text("textTuto"));
		player.TakeInputSwipe(swipes.tapRight);
		Wait(1.5f);
		Assert.Equal("Swipe Right", Text("textTuto"));
		player.TakeInputSwipe(swipes.right);
		Wait(1.5f);
		Assert.Equal("Swipe RightUp", Text("textTuto"));
		// For Swipe RightUp, a right swipe and an up swipe sent separately do not count. Only a
		// right swipe with upAlso set does.
		player.TakeInputSwipe(swipes.right);
		Wait(1.5f);
		player.TakeInputSwipe(swipes.up);
		Wait(1.5f);
		Assert.Equal("Swipe RightUp", Text("textTuto"));
		player.upAlso = true;
		player.TakeInputSwipe(swipes.right);
		Wait(1.5f);
		Assert.Equal("Tap On Screen Left ToHit", Text("textTuto"));
		player.TakeInputSwipe(swipes.tapLeft);
		Wait(1.5f);
		// The prompts after the left tap are not checked until Swipe Up appears.
		player.upAlso = false;
		player.TakeInputSwipe(swipes.left);
		Wait(1.5f);
		player.upAlso = true;
		player.TakeInputSwipe(swipes.left);
		Wait(1.5f);
		Assert.Equal("Swipe Up", Text("textTuto"));
		player.TakeInputSwipe(swipes.up);
		// 1.2 s after the last up swipe the tutorial has finished, and tutoComplete is saved.
		// Fight sets that same key by hand.
		Wait(1.2f);
		Assert.Equal("Training Completed", Text("textTuto"));
		Assert.Equal("true", PlayerPrefs.GetString("tutoComplete"));
		NoErrors();
	}

	[Fact]
	public void InGameControls()
	{
		Fight(0);
		float x = CharacterControl._instance.target.x;
		// Each move button press shifts the player's target x by 0.1, so one right and two lefts
		// leave it at x - 0.1.
		Call("GameManager", "Buttons", "OnMoveRightDown");
		Assert.Equal(x + 0.1f, CharacterControl._instance.target.x, 3);
		Call("GameManager", "Buttons", "OnMoveLeftDown");
		Call("GameManager", "Buttons", "OnMoveLeftDown");
		Assert.Equal(x - 0.1f, CharacterControl._instance.target.x, 3);
		Call("GameManager", "Buttons", "OnPauseClick");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Active("pauseUi"));
		// With the pause screen open, Escape closes it and restores time scale 1. With nothing
		// open, Escape shows the exit popup and freezes time instead.
		Key(KeyCode.Escape);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Active("pauseUi"));
		Call("GameManager", "Buttons", "OnPauseClick");
		Call("GameManager", "Buttons", "OnUnPause");
		Assert.False(Active("pauseUi"));
		Key(KeyCode.Escape);
		Assert.True(Active("exitUi"));
		Assert.Equal(0f, Time.timeScale);
		Call("GameManager", "Buttons", "OnCloseExitPopUp");
		Assert.Equal(1f, Time.timeScale);
		Call("GameManager", "Buttons", "OnSoundButtonClick");
		Assert.Equal(0f, AudioListener.volume);
		// storyUi is switched on by hand so that OnStoryNextClicked has a panel to hide.
		Find("storyUi").SetActive(true);
		Call("GameManager", "Buttons", "OnStoryNextClicked");
		Assert.False(Active("storyUi"));
		// After each scene change SS_Level1 is loaded again, so each button is tried from a fresh
		// level. Replay leads to LevelSelection, Next to ThemeSelection and Menu to NewMenu.
		Call("GameManager", "Buttons", "OnReplay");
		Wait(0.3f);
		Assert.Equal("LevelSelection", Engine.CurrentScene);
		Load("SS_Level1");
		Call("GameManager", "Buttons", "LevelCompleteNext");
		Wait(0.3f);
		Assert.Equal("ThemeSelection", Engine.CurrentScene);
		Load("SS_Level1");
		Call("GameManager", "Buttons", "OnMenuClick");
		Wait(0.3f);
		Assert.Equal("NewMenu", Engine.CurrentScene);
		NoErrors();
	}

	[Fact]
	public void AdsSkipFirstCallThenShowUntilNoAdsBought()
	{
		Boot();
		// Right after Boot, the first ShowAd shows nothing and raises isFirstTimeLaunch from 1 to
		// 2.
		GameConfigs.mee.ShowAd();
		Assert.DoesNotContain("Advertisement.Show", log.ToString());
		Assert.Equal(2, PlayerPrefs.GetInt("isFirstTimeLaunch"));
		StaticVariables.introShown = true;
		Load("NewMenu");
		// Within 1.6 s the menu asks for an ad on its own, and the log shows that none could be
		// served.
		Wait(1.6f);
		Assert.Contains("Advertisement.Show: no ad here", log.ToString());
		PlayerPrefs.SetInt("NoAdsBuy", 1);
		// The log is cleared first so the earlier Advertisement.Show line can't fail
		// DoesNotContain. With NoAdsBuy set to 1, ShowAd skips the ad.
		log.GetStringBuilder().Clear();
		GameConfigs.mee.ShowAd();
		Assert.DoesNotContain("Advertisement.Show", log.ToString());
	}

	[Fact]
	public void PurchasesStartAndStandInAnswersUnpaid()
	{
		Boot();
		Call("Canvas", "ButtonActions", "NoAds");
		Call("Canvas", "ButtonActions", "UnlockAllRings");
		string text = log.ToString();
		Assert.Contains("purchaseProduct com.real.robot.boxing.noads", text);
		Assert.Contains("purchaseProduct com.real.robot.boxing.unlocklevels", text);
		// Split gives one more piece than there are matches, so 4 pieces mean 3 inventory queries.
		Assert.Equal(3, text.Split("queryInventorySucceededEvent").Length - 1);
		// Neither purchase is paid, so no reward key is written.
		Assert.False(PlayerPrefs.HasKey("NoAdsBuy"));
		Assert.False(PlayerPrefs.HasKey("TotalUnlockedLevels"));
	}

	[Fact]
	public void MultiplayerHostsSyncsHitsAndLeaves()
	{
		Boot();
		Call("Canvas", "Buttons", "OnMultiPLayerClick");
		Engine.Step();
		Assert.Equal("MultiPlayer", Engine.CurrentScene);
		Assert.True(StaticVariables.multiPlayerGame);
		Wait(4.3f);
		Assert.Contains("Server Initialized", log.ToString());
		Assert.True(UIManagerMultiPlayer._instance.itisServer);
		var player = Get<CharacterControl>("Player0");
		Assert.True(player.isMineControl);
		Assert.Equal("Player0", Get<TextMesh>("NameLabel").text);
		Wait(3f);
		// Every NetworkView RPC is logged, so this line shows the swipe went out as an RPC.
		player.TakeInputSwipe(swipes.tapRight);
		Assert.Contains("RPC PlaySwipe", log.ToString());
		Wait(0.1f);
		// One punch on the Ring object takes 0.1 off serverHealth.
		Contact("handCollider1", "Ring");
		Assert.Equal(0.9f, Get<Image>("serverHealth").fillAmount, 3);
		Call("NetworkManager", "NetworkManager", "ServerPort", "7001");
		Call("NetworkManager", "NetworkManager", "MaxPlayers", "2");
		Assert.Equal("7001", Get<NetworkManager>("NetworkManager").advancedSettings.serverPort);
		// The private networkManager field is read by reflection to check that the server button
		// was given the manager.
		Assert.NotNull(typeof(ServerButtonHandler).GetField("networkManager", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Get<ServerButtonHandler>("ServerButton")));
		// Network.Disconnect broadcasts OnDisconnectedFromServer only while a server is running,
		// which it is here after the server start. The game then returns to NewMenu through
		// Loading.
		Call("NetworkManager", "NetworkManager", "Disconnect");
		Engine.Step();
		Assert.Equal("Loading", Engine.CurrentScene);
		Wait(0.3f);
		Assert.Equal("NewMenu", Engine.CurrentScene);
	}

	[Fact]
	public void TextureLoaderGivesTextureOrNull()
	{
		string file = System.IO.Path.GetTempFileName();
		System.IO.File.WriteAllBytes(file, System.Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg=="));
		Texture2D loaded = null;
		int calls = 0;
		WWWTextureLoader loader = WWWTextureLoader.Create();
		// OnLoad fires once per request: with the texture on success and with null for a missing
		// file. So calls goes from 1 to 2 and loaded ends null.
		loader.OnLoad += t => { loaded = t; calls++; };
		loader.LoadTexture("file://" + file);
		Wait(0.1f);
		Assert.Equal(1, calls);
		Assert.Equal(1, loaded.width);
		loader.LoadTexture("file://" + file + ".missing");
		Wait(0.1f);
		Assert.Equal(2, calls);
		Assert.Null(loaded);
	}

	[Fact]
	public void Effects()
	{
		Fight(0);
		Transform fan = Find("Helicopter").transform;
		Quaternion before = fan.rotation;
		Vector3 camera = Find("Main Camera").transform.position;
		// The player is moved 3 units right, so 1.2 s later the camera following it shows a larger
		// x.
		CharacterControl._instance.transform.position += new Vector3(3f, 0f, 0f);
		CharacterControl._instance.target = CharacterControl._instance.transform.position;
		// The hit particle and score popup are spawned here, so their lifetimes count from this
		// point. The popup is gone by 1.2 s, while the hit particle outlasts 1.2 s but is gone by
		// 5.2 s.
		var hit = Object.Instantiate(GameManager._instance._hitParticle1);
		var pop = Object.Instantiate(GameManager._instance.scorePopUpeffect);
		// Animation events are called by hand. OnPunch sets the camera distance to 0.5,
		// OnColliderOff retags the player Block, and OnColliderOn gives back the Player tag.
		Call("Model", "ForAnimationEvent", "OnPunch");
		Assert.Equal(0.5f, CameraEffect._instance.camDistanceVal, 2);
		Call("Model", "ForAnimationEvent", "OnColliderOff");
		Assert.Equal("Block", Find("Player").tag);
		Call("Model", "ForAnimationEvent", "OnColliderOn");
		Assert.Equal("Player", Find("Player").tag);
		Wait(1.2f);
		Assert.NotEqual(before, fan.rotation);
		Assert.True(Find("Main Camera").transform.position.x > camera.x);
		Assert.False(Engine.AllObjects.Contains(pop));
		Assert.True(Engine.AllObjects.Contains(hit));
		Wait(4f);
		Assert.False(Engine.AllObjects.Contains(hit));
		Wait(6f);
		// After a further 6 s, 11.2 s since those spawns, the Box renderer has begun to fade.
		Assert.True(Get<Renderer>("Box").material.color.a < 1f);
		Load("boot");
		Wait(0.6f);
		Assert.NotNull(Find("DontDestroy"));
		StaticVariables.introShown = true;
		Load("NewMenu");
		Call("Player", "MenuCharacter", "Onjump");
		Wait(0.6f);
		// Exact equality needs the jump to land exactly on its end point within 0.6 s.
		Assert.Equal(new Vector3(-2.29f, 30f, 16.5f), Find("Player").transform.position);
		Call("Canvas", "Buttons", "OnSettingsClick");
		// Opening settings puts the panel at half the screen width, and 0.6 s later it has slid to
		// 0.
		Assert.Equal(Screen.width / 2f, Get<RectTransform>("SettingsPanel").anchoredPosition.x, 1);
		Call("SettingsPage", "SettingsManager", "Sensitivity", "0.5");
		Call("SettingsPage", "SettingsManager", "InvertYAxis");
		Assert.True(Get<SettingsManager>("SettingsPage").invert);
		Wait(0.6f);
		Assert.Equal(0f, Get<RectTransform>("SettingsPanel").anchoredPosition.x, 1);
		NoErrors();
	}
}
