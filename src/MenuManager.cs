/*
 * Drives the main-menu scene: a one-time intro fight, a camera that trails whichever Transform is
 * in target, and the UI pages for themes, levels, upgrades, store and settings. Each page change
 * pairs PlayAnimations(true) on the page leaving with PlayAnimations(false) on the page arriving
 * (after activating it), and sets a new camera target that LateUpdate eases toward. Level state
 * lives in StaticVariables: levels are numbered from zero in groups of five, so level n belongs to
 * theme n / 5 and a theme's levels run from theme*5 to theme*5+4. Static flags read in Start let
 * the scene open straight on level selection, the upgrade page or the store. Upgrade items, costs
 * and level data come from the MenuUnlockElementCheck on the same object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour 
{
	/// <summary>
	/// Set by the first instance to be enabled and cleared whenever an instance is disabled, so
	/// other code sees null while this menu is off.
	/// </summary>
	public static MenuManager _instance;

	public Animator enemy;
	public Animator player;
	
	/// <summary>
	/// Transform the camera follows and looks at; page handlers only swap this reference, and
	/// LateUpdate does the movement once moveTosecond is true.
	/// </summary>
	public Transform target;
	public Transform defaultTarget;
	public Transform playBtnTarget;
	public Transform storeBtTargt;
    public Transform settingBtnTarget;
    public Transform upgradeTarget;
   
	/// <summary>
	/// smooth is the SmoothDampAngle time for the camera's yaw; distance is how far behind the
	/// target, along that yaw, the camera sits.
	/// </summary>
	public float smooth = 0.3f;
	public float distance = 5.0f;

	public GameObject _hitParticle1;
	public GameObject _hitParticle2;

	public Transform _partiPos;
	
	float yVelocity = 0.0f;
	/// <summary>
	/// Lerp rate used by LateUpdate; it grows by 0.2 per second up to 2, so from the 1.5 set in
	/// Start it reaches the cap after 2.5 seconds, and from the 0.5 set after the intro after 7.5
	/// seconds.
	/// </summary>
	float followSpeed = 0.0f;
	float tVelocity = 0.0f;
	
	/// <summary>
	/// Turns on script camera following; until it is set the camera is left to its own Animator
	/// during the intro.
	/// </summary>
	bool moveTosecond;
	/// <summary>
	/// Set when the intro hit finishes; from then Update eases Time.timeScale back toward 1 every
	/// frame while the story panel is hidden.
	/// </summary>
	bool increase;


	public ForMenuAnimations menuPage;
	public ForMenuAnimations themeSelctionPage;
	public ForMenuAnimations storePage;
	public ForMenuAnimations settingsPage;
    public ForMenuAnimations upgradePage;
	public ForMenuAnimations levelSelPage;

	public Image upgradeFill;
	public Image[] levelNumbers;

	/// <summary>
	/// Five slots shared by every upgrade category; the selection methods swap their sprites
	/// instead of using separate widgets.
	/// </summary>
	public Image[] upgradeElements;

	public Button playFromLevelSel;
	public Button nextTheme;
	public Button preTheme;

	public Button nextLevel;
	public Button preLevel;

	public GameObject playText;

	public Sprite[] tatooUpgrades;
	public Sprite[] glouseUpgrades;
	public Sprite[] jacketUpgrades;
	public Sprite[] bodyUpgrades;
    public upgradePageList _currentUpgradePage;

	public Image settignImage;
	public Text CreditText;

	public Text levelNo;
	public GameObject scrollVal;

	public Text[] _levelInfoTexts;
	
	bool creditClicked;

	public MenuUnlockElementCheck _menuUnlock;

	public Image[] stars;

	public bool onfromUpgradePage;

	public Text upgradeCost;
	public Text totalScore;
	public Text equipText;

	public GameObject upgradeBtn;
	public GameObject equipBtn;
	public GameObject levelInfoPlay;

	public Text themeName;

	public Text theme2LockText;
	public Text theme3LockText;
	public Text theme4LockText;

	public Image theme2LockTex;
	public Image theme3Tex;
	public Image theme4Tex;
	
	public Pages _currentPage;
	public GameObject exitPopUp;
	public GameObject storyUi;
	
	/// <summary>
	/// x position the theme strip is tweened to; each theme is 700 units wide, so theme 2 sits at
	/// -1400.
	/// </summary>
	float lastVal;
	/// <summary>
	/// Index of the theme centred in the strip, 0 to 3, which picks the name shown and which lock
	/// popup plays.
	/// </summary>
	int displayingTheme;

	/// <summary>
	/// Static so they survive a scene reload; Start reads them and clears gotoUpgradePage and
	/// gotostore itself, while OnTheme clears gotoLevelSelction once it has used it, or Start when
	/// it shows theme selection instead.
	/// </summary>
	public static bool gotoLevelSelction;
	public static bool gotoUpgradePage;
	public static bool gotostore;

	public Image soundTarget;
	public Sprite soundOff;
	public Sprite soundOn;

    public Text Text_GPlus;
    public Text[] Text_InApBtn;

    public GameObject Btn_UnlockAll;
    public GameObject FConnectBtn;
    public GameObject Btn_Buy;

	void OnEnable()
	{
		if (_instance == null)
		{
			_instance = this;
		}
	}
	void OnDisable()
	{
		if (_instance != null)
		{
			_instance = null;
		}
	}


	
	/// <summary>
	/// Sets up one of two entries: when StaticVariables.introShown is false the intro runs (player
	/// Jump trigger, camera under its Animator); otherwise the camera Animator is turned off, the
	/// player is placed at its idle spot, following starts and a page is chosen from the static
	/// flags.
	/// </summary>
	void Start ()
	{
        // Gives BestScore a default of 0 so later reads of the key find a stored value.
        if (!PlayerPrefs.HasKey(playerprefsStrings.BestScore.ToString()))
        {
            PlayerPrefs.SetInt(playerprefsStrings.BestScore.ToString(),0);
        }
		exitPopUp.SetActive (false);
		playFromLevelSel.interactable = false;
		playText.gameObject.SetActive (false);
		_menuUnlock = GetComponent<MenuUnlockElementCheck> ();
		followSpeed = 1.5f;
		if (StaticVariables.introShown)
		{
			GetComponent<Animator> ().enabled = false;
			player.transform.parent = null;
			player.transform.position = new Vector3(-2.29f, 30.0f, 16.5f);
			player.transform.rotation = Quaternion.Euler (new Vector3(0, 338.89f, 0));
            player.SetBool("Idle", true);
		
			moveTosecond = true;


			// Returning to level selection moves on one level if a later one is unlocked, then
			// opens that level's theme; a level that starts a theme (a multiple of five) shows
			// theme selection instead. With 12 unlocked levels, selectedLevel 6 becomes 7 and
			// opens theme 1, while 9 becomes 10 and shows theme selection.
			if (gotoLevelSelction)
			{
				if (StaticVariables.selectedLevel < StaticVariables.unlockedLevels)
				{
					StaticVariables.selectedLevel++;
				}
				DirectToLevelSel();

				// gotoLevelSelction is still true here, so OnTheme keeps this selectedLevel
				// instead of choosing one itself.
				if (StaticVariables.selectedLevel % 5 != 0)
				{
					if (StaticVariables.selectedLevel < 5)
					{
						OnTheme (0);
					}
					else if (StaticVariables.selectedLevel < 10)
					{
						OnTheme (1);
					}
					else if (StaticVariables.selectedLevel < 15)
					{
						OnTheme (2);
					}
					else if (StaticVariables.selectedLevel < 20)
					{
						OnTheme (3);
					}
				}
				else
				{
					gotoLevelSelction = false;
					OnPlayClick();
				}

			}
			else if (gotoUpgradePage)
			{
				// Opens the upgrade page directly on the tattoo category with item 1 selected.
				target = upgradeTarget;
				upgradePage.gameObject.SetActive (true);
				upgradePage.PlayAnimations (false);	
				levelSelPage.PlayAnimations (true);
				target = upgradeTarget;
				player.SetBool("GoStandIdle", true);
                OnTatooSelection();
                OnUpgradeClcik(1);
				gotoUpgradePage = false;
			}
			else if (gotostore)
			{
				OnStoreClick();
				gotostore = false;
			}
			else
			{
				menuPage.gameObject.SetActive (true);
				menuPage.PlayAnimations (false);
				target = defaultTarget;
			}

			enemy.gameObject.SetActive (false);
		}
		else
		{
			player.SetTrigger("Jump");
		}

		// soundVal true means muted: listener volume 0 with the soundOn sprite, the same pairing
		// OnSoundClick writes.
		if (StaticVariables.soundVal)
		{
			AudioListener.volume = 0;
			soundTarget.sprite = soundOn;
		}
		else
		{
			AudioListener.volume = 1;
			soundTarget.sprite = soundOff;
		}

		// Starts the upgrade slots on tattoos; upgradeElements and every upgrade sprite array need
		// at least five entries.
		for (int i = 0; i < 5; i++)
		{
			upgradeElements[i].sprite = tatooUpgrades[i];
		}
		_currentUpgradePage = upgradePageList.tattoos;
	}

    private void FirstTimeAuthentication()
    {
    }
	/// <summary>
	/// Prepares theme selection around the current selectedLevel: hides locks by level count,
	/// scrolls the strip to selectedLevel / 5, points the camera at the play button and sets the
	/// theme name and arrows. For selectedLevel 7 the strip goes to x -700 and theme 1 is shown.
	/// </summary>
	void DirectToLevelSel()
	{
		// A theme's lock is hidden once the unlocked count passes the earlier themes' levels:
		// above 5 for theme2, above 10 for theme3, above 15 for theme4.
		if (StaticVariables.unlockedLevels > 5)
		{
			theme2LockText.gameObject.SetActive (false);
			theme2LockTex.gameObject.SetActive(false);
		}
		if (StaticVariables.unlockedLevels > 10)
		{
			theme3LockText.gameObject.SetActive (false);
			theme3Tex.gameObject.SetActive(false);
		}
		if (StaticVariables.unlockedLevels > 15)
		{
			theme4LockText.gameObject.SetActive (false);
			theme4Tex.gameObject.SetActive(false);
		}

		displayingTheme = StaticVariables.selectedLevel / 5;
		
		scrollVal.GetComponent<RectTransform>().anchoredPosition = new Vector2((-displayingTheme * 700), 0);
		
		target = playBtnTarget;
		lastVal = -displayingTheme * 700;
		
		// Keeps the name lookup within the four theme names.
		if (displayingTheme < 0 || displayingTheme >= 4)
		{
			displayingTheme = 0;
		}
		
		print("displayingTheme : " + displayingTheme);
		themeName.text = _menuUnlock.themeNames[displayingTheme];
		
		if (displayingTheme == 0)
		{
			preTheme.interactable = false;
		}
		if (displayingTheme == 3)
		{
			nextTheme.interactable = false;
		}
	}

	/// <summary>
	/// Rereads the total score from PlayerPrefs every frame, so any value saved under that key
	/// shows without a separate refresh.
	/// </summary>
	void Update()
	{
		StaticVariables.totalScore = PlayerPrefs.GetInt (playerprefsStrings.totalScore.ToString ());
		totalScore.text = StaticVariables.totalScore.ToString();

		if (increase && !storyUi.activeInHierarchy)
		{
			// SmoothDamp with a one-second smooth time eases time from the intro's slow motion
			// back to normal speed.
			Time.timeScale = Mathf.SmoothDamp (Time.timeScale, 1.0f, ref tVelocity, 1);
		}

        if (PlayerPrefs.GetInt(playerprefsStrings.unlockedLevls.ToString()) >= 20 && Btn_UnlockAll.activeInHierarchy)
        {
        }
	}

	/// <summary>
	/// Runs after every Update so the camera uses this frame's target. The desired spot is the
	/// target's position plus (0, 0, -distance) turned by the damped yaw; with yaw 0 and distance 5
	/// that is 5 units behind on z. Each frame the camera lerps a deltaTime*followSpeed fraction of
	/// the way there, then faces the target.
	/// </summary>
	void LateUpdate() 
	{
		if (moveTosecond)
		{
			if (followSpeed <2.0f)
			{
				followSpeed+=Time.deltaTime*0.2f;
			}

			float yAngle = Mathf.SmoothDampAngle (transform.eulerAngles.y, target.eulerAngles.y, ref yVelocity, smooth);
			
			Vector3 position = target.transform.position;
			position += Quaternion.Euler(0, yAngle, 0) * new Vector3(0, 0, -distance);
			
			transform.position = Vector3.Lerp (transform.position, position, Time.deltaTime * followSpeed);
			transform.LookAt (target.transform);
		}
	}
	
	/// <summary>
	/// Intro step after the camera animation, skipped once introShown is set: hands the camera to
	/// script, slows time to 0.8 and tweens the running enemy toward the player over 3 seconds.
	/// After 0.8 s following starts and after 2.5 s the player's hit plays; both delays are Invoke
	/// calls, which run on scaled time.
	/// </summary>
	void OnCompleteAnimation()
	{
		if (StaticVariables.introShown)
		{
			return;
		}
		GetComponent<Animator> ().enabled = false;
		Time.timeScale = 0.8f;
		transform.LookAt (target.transform);
		enemy.SetBool ("Run", true);
		Invoke ("After", 0.8f);
		Invoke ("completeAnimRun", 2.5f);
		iTween.MoveTo (enemy.transform.parent.gameObject , iTween.Hash ("x", -3.65f, "y", 29.879f, "z", 18.077f, "easetype", "linear", "Time", 3));
	}

	void After ()
	{
		moveTosecond = true;
	}

	void completeAnimRun()
	{
		player.SetTrigger ("Hit");
		StartCoroutine ("OffRun");
	}


	/// <summary>
	/// Finishes the hit: the enemy stops running 0.4 s later and dies 0.3 s after that in 0.2 slow
	/// motion, and the camera returns to the default target at a slower follow speed. The story
	/// panel comes 1.8 s later only while IntroTextShown is not "true"; otherwise the menu opens at
	/// once. Setting increase starts Update's return to normal time.
	/// </summary>
	IEnumerator OffRun ()
	{
		yield return new WaitForSeconds (0.4f);
		enemy.SetBool ("Run", false);
		yield return new WaitForSeconds (0.3f);
		Time.timeScale = 0.2f;
		enemy.SetTrigger ("Dead");
		target = defaultTarget;
		followSpeed = 0.5f;
		
		if (PlayerPrefs.GetString("IntroTextShown") != "true")
		{
			Invoke ("AfterDelay", 1.8f);
		}
		else
		{
			OnStoryNextClick ();
		}
		
		StaticVariables.introShown = true;
		increase = true;
	}
	

	/// <summary>
	/// Freezes time for the story panel and records that it was shown so later runs skip it;
	/// OnStoryNextClick then brings in the menu.
	/// </summary>
	void AfterDelay ()
	{
		Time.timeScale = 0;
		storyUi.SetActive (true);
		PlayerPrefs.SetString ("IntroTextShown", "true");
	}


	public void OnStoryNextClick()
	{
		menuPage.gameObject.SetActive (true);
		menuPage.PlayAnimations (false);
	}

	/// <summary>
	/// number is a level's position within the selected theme (0 to 4), accepted only if that level
	/// is unlocked. With theme 1 and 7 unlocked levels only 0 and 1 pass, selecting levels 5 and 6.
	/// </summary>
	public void OnLevels(int number)
	{
		if (number < (StaticVariables.unlockedLevels - 5*StaticVariables.selectedThemeNumber))
		{
			StaticVariables.selectedLevel = number + 5*StaticVariables.selectedThemeNumber;
			SetLevelDetails(StaticVariables.selectedLevel);
		}
	}

	/// <summary>
	/// Every level of a theme uses the same scene, SS_Level plus theme + 1 (theme 0 gives
	/// SS_Level1), stored in LevelProgress.loadLevelName before the Loading scene is loaded.
	/// </summary>
	public void GamePlayButtonClick()
	{
		LevelProgress.loadLevelName = "SS_Level"+(StaticVariables.selectedThemeNumber+1);
		Application.LoadLevel ("Loading");
	}

	/// <summary>
	/// Pops up the lock text of the theme on show and shrinks it away 2 seconds later through the
	/// matching AfterTheme method; theme 0 has no lock.
	/// </summary>
	public void OnThemeLockClick()
	{
		if (displayingTheme == 1)
		{
			theme2LockText.transform.localScale = Vector3.one;
			iTween.ScaleFrom (theme2LockText.gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
			Invoke ("AfterTheme1", 2f);
		}
		if (displayingTheme == 2)
		{
			theme3LockText.transform.localScale = Vector3.one;
			iTween.ScaleFrom (theme3LockText.gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
			Invoke ("AfterTheme2", 2f);
		}
		if (displayingTheme == 3)
		{
			theme4LockText.transform.localScale = Vector3.one;
			iTween.ScaleFrom (theme4LockText.gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
			Invoke ("AfterTheme3", 2f);
		}
	}

	void AfterTheme1 ()
	{
		iTween.ScaleTo(theme2LockText.gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.2f, "easetype", iTween.EaseType.easeInBack));
	}
	void AfterTheme2 ()
	{
		iTween.ScaleTo(theme3LockText.gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.2f, "easetype", iTween.EaseType.easeInBack));
	}
	void AfterTheme3 ()
	{
		iTween.ScaleTo(theme4LockText.gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.2f, "easetype", iTween.EaseType.easeInBack));
	}

	/// <summary>
	/// Opens level selection for a theme unless its lock image is still active. Without
	/// gotoLevelSelction it picks a start level: when all five are unlocked, the last one if the
	/// unlocked count ends exactly there, else the first; otherwise the newest unlocked. For theme
	/// 1: 10 unlocked gives level 9, 12 gives 5, and 7 gives 6.
	/// </summary>
	public void OnTheme(int number)
	{
		AudioManager._instance.ChangeSound (AudioManager._instance.SelectionBg);
		Debug.Log (StaticVariables.unlockedLevels + "Levels are");
		if (number == 1 && theme2LockTex.gameObject.activeInHierarchy)
		{
			return;
		}
		if (number == 2 && theme3Tex.gameObject.activeInHierarchy)
		{
			return;
		}
		if (number == 3 && theme4Tex.gameObject.activeInHierarchy)
		{
			return;
		}
        
		StaticVariables.selectedThemeNumber = number;
		displayingTheme = number;
		themeSelctionPage.PlayAnimations (true);

		if (!gotoLevelSelction)
		{
			if (StaticVariables.unlockedLevels >= (StaticVariables.selectedThemeNumber+1)*5)
			{
				
					if (StaticVariables.unlockedLevels == (StaticVariables.selectedThemeNumber+1)*5)
					{
						StaticVariables.selectedLevel = StaticVariables.selectedThemeNumber*5+4;
					}
					else
					{
						StaticVariables.selectedLevel = StaticVariables.selectedThemeNumber*5;
					}
					
				
				
			}
			else
			{
				StaticVariables.selectedLevel = StaticVariables.unlockedLevels - 1 ;
			}
		}
		else
		{
			gotoLevelSelction = false;
		}
		levelSelPage.gameObject.SetActive (true);
		levelSelPage.PlayAnimations (false);
		SetLevelDetailsFromThemeSel ();
		
	}

	/// <summary>
	/// Returns from theme selection to the main menu and its music.
	/// </summary>
	public void OnThemeBack()
	{

		AudioManager._instance.ChangeSound (AudioManager._instance.MenuBg);
		themeSelctionPage.PlayAnimations (true);
		menuPage.gameObject.SetActive (true);
		menuPage.PlayAnimations (false);
		
		preLevel.enabled = true;
		nextLevel.enabled = true;
		
		target = defaultTarget;
	}

	/// <summary>
	/// Settings, store and their home buttons only swap which page animates out and in and where
	/// the camera looks.
	/// </summary>
	public void OnSettingsClick()
	{
		settingsPage.gameObject.SetActive (true);
		settingsPage.PlayAnimations (false);

		target = settingBtnTarget;
		menuPage.PlayAnimations (true);
	}

	public void OnSettingsHomeClick()
	{
		settingsPage.PlayAnimations (true);
		menuPage.gameObject.SetActive (true);
		menuPage.PlayAnimations (false);
		
		target = defaultTarget;
	}

	public void OnStoreClick()
	{
		menuPage.PlayAnimations (true);

		storePage.gameObject.SetActive (true);
		storePage.PlayAnimations (false);
		target = storeBtTargt;
	}

	public void OnStoreHomeClick()
	{
		storePage.PlayAnimations (true);
		menuPage.gameObject.SetActive (true);
		menuPage.PlayAnimations (false);
		
		target = defaultTarget;
	}

	/// <summary>
	/// Plays the enemy reaction and hit sounds together and spawns both hit effects at _partiPos.
	/// </summary>
	public void HitParticles ()
	{
		Debug.Log ("Called");
		AudioManager._instance._camAudio.PlayOneShot (AudioManager._instance.enemyReaction1);
		AudioManager._instance._camAudio.PlayOneShot (AudioManager._instance.flipHit);
		Instantiate (_hitParticle1, _partiPos.position, Quaternion.identity);
		Instantiate (_hitParticle2, _partiPos.position, Quaternion.identity);
	}

	/// <summary>
	/// Opens theme selection on the newest unlocked level's theme. With 12 unlocked levels,
	/// selectedLevel becomes 11, displayingTheme 2 and the strip moves to x -1400; the arrows are
	/// disabled at the ends, theme 0 and theme 3.
	/// </summary>
	public void OnPlayClick()
	{
		if (StaticVariables.unlockedLevels > 5)
		{
			theme2LockText.gameObject.SetActive (false);
			theme2LockTex.gameObject.SetActive(false);
		}
		if (StaticVariables.unlockedLevels > 10)
		{
			theme3LockText.gameObject.SetActive (false);
			theme3Tex.gameObject.SetActive(false);
		}
		if (StaticVariables.unlockedLevels > 15)
		{
			theme4LockText.gameObject.SetActive (false);
			theme4Tex.gameObject.SetActive(false);
		}
		
		StaticVariables.selectedLevel = StaticVariables.unlockedLevels - 1 ;
		
		displayingTheme = StaticVariables.selectedLevel / 5;
		
		menuPage.PlayAnimations (true);
		
		themeSelctionPage.gameObject.SetActive (true);
		
		scrollVal.GetComponent<RectTransform>().anchoredPosition = new Vector2((-displayingTheme * 700), 0);
		
		themeSelctionPage.PlayAnimations (false);
		
		target = playBtnTarget;
		
		lastVal = -displayingTheme * 700;
		
		if (displayingTheme < 0)
		{
			displayingTheme = 0;
		}
		
		
		themeName.text = _menuUnlock.themeNames[displayingTheme];
		
		if (displayingTheme == 0)
		{
			preTheme.interactable = false;
		}
		else
		{
			preTheme.interactable = true;
		}
		
		if (displayingTheme == 3)
		{
			nextTheme.interactable = false;
		}
		else
		{
			nextTheme.interactable = true;
		}
		
	}

	/// <summary>
	/// Back from level selection to theme selection, on the theme of the level that was selected.
	/// </summary>
	public void LevelSelBackClick()
	{
		levelSelPage.PlayAnimations (true);
		
		themeSelctionPage.gameObject.SetActive (true);
		themeSelctionPage.PlayAnimations (false);
		
		target = playBtnTarget;

		
		displayingTheme = StaticVariables.selectedLevel / 5;
		
		themeName.text = _menuUnlock.themeNames[displayingTheme];
		
		if (displayingTheme == 0)
		{
			preTheme.interactable = false;
		}
		else
		{
			preTheme.interactable = true;
		}
		
		if (displayingTheme == 3)
		{
			nextTheme.interactable = false;
		}
		else
		{
			nextTheme.interactable = true;
		}
}

	public void LevelSelHomeClick()
	{
		levelSelPage.PlayAnimations (true);

		menuPage.gameObject.SetActive (true);
		menuPage.PlayAnimations (false);
		
		target = defaultTarget;

	}
	/// <summary>
	/// Moves the strip 700 to the right, which reveals the previous theme, so displayingTheme goes
	/// down; the back arrow turns off when this lands on theme 0. PrevThemeClicked mirrors it,
	/// turning the forward arrow off on reaching theme 3.
	/// </summary>
	public void NextThemeClicked()
	{
		nextTheme.interactable = true;
		lastVal += 700;
		if (displayingTheme == 1)
		{
			preTheme.interactable = false;
		}
		if (displayingTheme > 0)
		displayingTheme--;

		themeName.text = _menuUnlock.themeNames[displayingTheme];

		iTween.MoveTo (scrollVal.gameObject, iTween.Hash ("x", lastVal, "easetype", iTween.EaseType.linear, "islocal", true, "time", 0.5f));
	}
	
	public void PrevThemeClicked()
	{
		preTheme.interactable = true;
		lastVal -= 700;
		if (displayingTheme == 2)
		{
			nextTheme.interactable = false;
		}

		if (displayingTheme < 3)
		displayingTheme++;
		themeName.text = _menuUnlock.themeNames[displayingTheme];
		iTween.MoveTo (scrollVal.gameObject, iTween.Hash("x",lastVal, "easetype", iTween.EaseType.linear, "islocal", true, "time", 0.5f));

	}

	/// <summary>
	/// Opens the upgrade page from level selection with item 1 of the current category selected;
	/// GoStandIdle switches the player's pose while the page is up.
	/// </summary>
	public void OnUpgradePageClick()
	{
		upgradePage.gameObject.SetActive (true);
		upgradePage.PlayAnimations (false);
		levelSelPage.PlayAnimations (true);
		target = upgradeTarget;
		player.SetBool("GoStandIdle", true);
		OnUpgradeClcik (1);
	}

	public void OnUpgradePageHomeClick()
	{
		player.SetBool("GoStandIdle", false);
		upgradePage.PlayAnimations (true);
		menuPage.gameObject.SetActive (true);
		menuPage.PlayAnimations (false);
		
		target = defaultTarget;
	}

	/// <summary>
	/// Store back goes to the upgrade page, reset to tattoos with item 1, when onfromUpgradePage is
	/// set, clearing the flag; otherwise to the main menu.
	/// </summary>
	public void OnStoreBack()
	{
		if (onfromUpgradePage)
		{
			target = upgradeTarget;
			upgradePage.gameObject.SetActive (true);
			upgradePage.PlayAnimations (false);	
			onfromUpgradePage = false;
			target = upgradeTarget;
			player.SetBool("GoStandIdle", true);
			OnTatooSelection ();
			OnUpgradeClcik (1);
			storePage.PlayAnimations(true);
		}
		else
		{
			OnStoreHomeClick ();
		}
	}
	
	/// <upgrade Selection>
	public void OnJacketSelection ()
	{
		// Each category switch ignores a repeat click; otherwise it pops the five slots in from
		// zero scale with that category's sprites and selects item 1 so cost and unlock state
		// refresh.
		if (_currentUpgradePage == upgradePageList.jackets)
		{
			return;
		}
		
		for (int i = 0; i < 5; i++)
		{
			upgradeElements [i].gameObject.transform.localScale = Vector3.zero;
			iTween.ScaleTo (upgradeElements [i].gameObject, iTween.Hash ("x", 1, "y", 1, "easetype", iTween.EaseType.easeOutBack, "time", 0.5f, "delay", 0));
			upgradeElements[i].sprite = jacketUpgrades[i];
		}
		
		_currentUpgradePage = upgradePageList.jackets;
		
		OnUpgradeClcik (1);
	}

	public void OnGlouseSelection ()
	{
		if (_currentUpgradePage == upgradePageList.glouses)
		{
			return;
		}
		
		for (int i = 0; i < 5; i++)
		{
			upgradeElements [i].gameObject.transform.localScale = Vector3.zero;
			iTween.ScaleTo (upgradeElements [i].gameObject, iTween.Hash ("x", 1, "y", 1, "easetype", iTween.EaseType.easeOutBack, "time", 0.5f, "delay", 0));
			upgradeElements[i].sprite = glouseUpgrades[i];
		}
		
		_currentUpgradePage = upgradePageList.glouses;
		
		OnUpgradeClcik (1);
	}

	public void OnTatooSelection ()
	{
		if (_currentUpgradePage == upgradePageList.tattoos)
		{
			return;
		}
		
		
		for (int i = 0; i < 5; i++)
		{
			upgradeElements [i].gameObject.transform.localScale = Vector3.zero;
			iTween.ScaleTo (upgradeElements [i].gameObject, iTween.Hash ("x", 1, "y", 1, "easetype", iTween.EaseType.easeOutBack, "time", 0.5f, "delay", 0));
			upgradeElements[i].sprite = tatooUpgrades[i];
		}
		
		_currentUpgradePage = upgradePageList.tattoos;
		
		OnUpgradeClcik (1);
	}

	public void OnStrengthSelection ()
	{
		if (_currentUpgradePage == upgradePageList.strength)
		{
			return;
		}
		for (int i = 0; i < 5; i++)
		{
			upgradeElements [i].gameObject.transform.localScale = Vector3.zero;
			iTween.ScaleTo (upgradeElements [i].gameObject, iTween.Hash ("x", 1, "y", 1, "easetype", iTween.EaseType.easeOutBack, "time", 0.5f, "delay", 0));
			upgradeElements[i].sprite = bodyUpgrades[i];
		}
		_currentUpgradePage = upgradePageList.strength;
		
		OnUpgradeClcik (1);
	}
	/// <upgrade Selection Over>
	
	void OnUpgradeClcik ()
	{
		SetUpgrades (1);
		_menuUnlock.selectedItem = 1;
		_menuUnlock.CheckUpdatesForCharacter ();
	}

	/// <summary>
	/// The fill shows the chosen item as 0.2 + 0.2 * number, so item 1 fills 0.4 and item 4 fills
	/// 1.0; then cost and buttons are set for the current category and MenuUnlockElementCheck is
	/// told which item to check.
	/// </summary>
	public void OnUpgradeClcik (int number)
	{
		upgradeFill.fillAmount = 0.2f + 0.2f* number;
		SetUpgrades (number);
		_menuUnlock.selectedItem = number;
		_menuUnlock.CheckUpdatesForCharacter ();
	}


	#region Settings
	/// <summary>
	/// Fades the settings image out and the credit text in over 0.5 s, then back after 1.5 s;
	/// creditClicked ignores clicks until tweenOver starts the fade back. FadeSettingPage receives
	/// the tweened 0 to 1 value through iTween's onupdate callback.
	/// </summary>
	public void OnCreditsClick ()
	{
	 	if (!creditClicked)
		{
			creditClicked = true;
			iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 1, "time", 0.5f,"Easetype", iTween.EaseType.linear, "ONUPDATE", "FadeSettingPage"));
		Invoke ("tweenOver", 1.5f);
		}

	}

	/// <summary>
	/// Toggles between muted and full volume, keeping StaticVariables.soundVal true while muted so
	/// Start restores the same state.
	/// </summary>
	public void OnSoundClick ()
	{
		if (AudioListener.volume == 0)
		{
			AudioListener.volume = 1;
			soundTarget.sprite = soundOff;
			StaticVariables.soundVal = false;
		}
		else
		{
			AudioListener.volume = 0;
			soundTarget.sprite = soundOn;
			StaticVariables.soundVal = true;
		}
	}

	void FadeSettingPage (float val)
	{
		settignImage.color = new Color (1f, 1f, 1f, (1 - val));
		CreditText.color = new Color (1f, 1f, 1f, (val));
	}

	void tweenOver ()
	{
		iTween.ValueTo (gameObject, iTween.Hash ("from", 1, "to", 0, "time", 0.5f,"Easetype", iTween.EaseType.linear, "ONUPDATE", "FadeSettingPage"));
		creditClicked = false;
	}

	#endregion

	/// <summary>
	/// Fills the level panel on entering a theme: the back arrow is off on a theme's first level,
	/// the forward arrow off on its last or on the newest unlocked level. The number shown is the
	/// position in the theme plus one, so level 7 in theme 1 reads 2.
	/// </summary>
	void SetLevelDetailsFromThemeSel ()
	{
		if (StaticVariables.selectedLevel % 5 == 0)
		{
			preLevel.interactable = false;
		}
		else
		{
			preLevel.interactable = true;
		}
		
		if (StaticVariables.selectedLevel % 5 == 4 || StaticVariables.selectedLevel + 1== StaticVariables.unlockedLevels)
		{
			nextLevel.interactable = false;
		}
		else
		{
			nextLevel.interactable = true;
		}
		
		for (int i = 0; i < 3; i++)
		{
			stars [i].enabled = false;
		}
		int levelInTheme = StaticVariables.selectedLevel - StaticVariables.selectedThemeNumber * 5;
		Debug.Log ("CameInside" + levelInTheme);

		levelNo.text = string.Empty + (levelInTheme + 1);
		// unlockedStars holds one digit per level; that digit is the star count and bounds the
		// loop over stars, which the clearing loop treats as three entries.
		int noOfStars = int.Parse (StaticVariables.unlockedStars [StaticVariables.selectedLevel].ToString ());
		
		for (int i = 0; i < noOfStars; i++)
		{
			stars [i].enabled = true;
			stars [i].gameObject.transform.localScale = Vector3.one;
			iTween.ScaleFrom (stars [i].gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.spring));
		}
		SetTextsForLevels (StaticVariables.selectedLevel);
		playFromLevelSel.interactable = true;
		playText.gameObject.SetActive (true);
	}

	/// <summary>
	/// Shows the level's target, time, hits and reward from MenuUnlockElementCheck.levels, indexed
	/// by absolute level number, and springs the panel and play button in.
	/// </summary>
	void SetTextsForLevels (int number)
	{
		_levelInfoTexts [0].text = string.Empty + _menuUnlock.levels [number].target;
		_levelInfoTexts [1].text = string.Empty + _menuUnlock.levels [number].time;
		_levelInfoTexts [2].text = string.Empty + _menuUnlock.levels [number].hits;
		_levelInfoTexts [3].text = string.Empty + _menuUnlock.levels [number].reward;
		
		_levelInfoTexts [0].transform.parent.gameObject.transform.localScale = Vector3.one;
		
		levelInfoPlay.gameObject.transform.localScale = Vector3.one;
		
		iTween.ScaleFrom (levelInfoPlay.gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.spring));
		iTween.ScaleFrom (_levelInfoTexts [0].transform.parent.gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.spring));
	}

	/// <summary>
	/// Sets cost text and buttons for the selected item. For gloves item 3, a stored unlockedGloues
	/// char of '0' shows the connect button and message instead of buy; any other char shows buy
	/// with no price.
	/// </summary>
	void SetUpgrades (int number)
	{
		switch (_currentUpgradePage)
		{
		case upgradePageList.glouses:
			if (number == 3)
			{
				if (StaticVariables.unlockedGloues[3] != '0')
				{
                    upgradeCost.text = "";
					FConnectBtn.gameObject.SetActive(false);
					Btn_Buy.gameObject.SetActive(true);
				}
				else
				{
                    upgradeCost.text = "f Connect To Unlock";
					FConnectBtn.gameObject.SetActive(true);
					Btn_Buy.gameObject.SetActive(false);
				}
			}
			else
			{
                
                upgradeCost.text = _menuUnlock.glousesCosts [number].ToString ();
                FConnectBtn.gameObject.SetActive(false);
				Btn_Buy.gameObject.SetActive(true);
			}
			break;

		case upgradePageList.jackets:
				Btn_Buy.gameObject.SetActive(true);
				FConnectBtn.gameObject.SetActive(false);
                upgradeCost.text = _menuUnlock.jacketCosts[number].ToString();
			
break;
		case upgradePageList.strength:
                FConnectBtn.gameObject.SetActive(false);
			Btn_Buy.gameObject.SetActive(true);
				upgradeCost.text = _menuUnlock.strengthCosts [number].ToString ();
			break;
		case upgradePageList.tattoos:
                FConnectBtn.gameObject.SetActive(false);
			Btn_Buy.gameObject.SetActive(true);
				upgradeCost.text = _menuUnlock.tatooCosts [number].ToString ();
			break;
		}
	}
	#region Levels
	/// <summary>
	/// Next and previous step selectedLevel by one within the unlocked range; SetLevelDetails then
	/// rejects a level before the theme's first.
	/// </summary>
	public void OnLevelNextButton ()
	{
		if ((StaticVariables.selectedLevel + 1) < StaticVariables.unlockedLevels)
		{
			SetLevelDetails (StaticVariables.selectedLevel + 1);
		}
	}
	
	public void OnLevelPrevButton ()
	{
		if (StaticVariables.selectedLevel > 0)
		{
			SetLevelDetails (StaticVariables.selectedLevel-1);
		}
	}
	
	/// <summary>
	/// Levels 4, 9 and 14 end themes 0 to 2, so the forward arrow goes off for them; otherwise the
	/// back arrow follows whether number starts a theme. The loop finds the slot for number's
	/// offset in the selected theme; if the offset is outside 0 to 4 (theme 1 with number 10 gives
	/// 5), nothing updates and selectedLevel keeps its old value.
	/// </summary>
	void SetLevelDetails (int number)
	{
		if (number < StaticVariables.selectedThemeNumber * 5)
		{
			return;
		}
		
		if (number != 4 && number != 9 && number !=14)
		{
			if (number % 5 == 0)
			{
				preLevel.interactable = false;
			}
			else
			{
				preLevel.interactable = true;
			}
		}
		else
		{
			nextLevel.interactable = false;
		}
		if ((number + 1)== StaticVariables.unlockedLevels)
		{
			nextLevel.interactable = false;
		}
		else if (number != 4 && number != 9 && number !=14)
		{
			nextLevel.interactable = true;
		}
		
		for (int i = 0; i < 5; i++)
		{
			if (i == (number - StaticVariables.selectedThemeNumber * 5))
			{
			
				levelNo.text = string.Empty + (i+1);
				StaticVariables.selectedLevel = number;
				levelNo.transform.parent.gameObject.transform.localScale = Vector3.one;
				iTween.ScaleFrom (levelNo.transform.parent.gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeInOutBounce));
				int noOfStars = int.Parse (StaticVariables.unlockedStars [number].ToString ());
				for (int k = 0; k < 3; k++)
				{
					stars [k].enabled = false;
				}
				for (int j = 0; j < noOfStars; j++)
				{
					stars [j].enabled = true;
					stars [j].gameObject.transform.localScale = Vector3.one;
					iTween.ScaleFrom (stars [j].gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.spring));
				}
				SetTextsForLevels (number);
				playFromLevelSel.interactable = true;
				playText.gameObject.SetActive (true);
			}
		}
		
		
	}
	
	
	#endregion
	/// <summary>
	/// Routes a back press to the current page's back or home handler, and on the main menu shows
	/// the exit popup. Pages without a case do nothing; this class only reads _currentPage.
	/// </summary>
	public void OnBackButton()
	{
		switch (_currentPage)
		{
		case Pages.Menu:
				exitPopUp.SetActive (true);
				menuPage.PlayAnimations (true);
			break;
		case Pages.LevlSelection:
			LevelSelBackClick();
			break;
		case Pages.Settings:
			OnSettingsHomeClick();
			break;
		case Pages.Store:
			OnStoreHomeClick();
			break;
		case Pages.ThemeSelection:
			OnThemeBack();
			break;
		case Pages.Upgrades:
			OnUpgradePageHomeClick();
			break;
		}
	}
}
