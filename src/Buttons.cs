/*
 * Routes UI button and Escape-key events from the menu and gameplay scenes to MenuManager,
 * GameManager's UI manager, CharacterControl or a scene load. Most handlers call CallInAllButtons,
 * which sets a shared click flag for 0.8 seconds. Only some handlers also return early while that
 * flag is set. Scene changes load the "Loading" scene after setting LevelProgress.loadLevelName to
 * the target. Pause, story and exit popups freeze or restore Time.timeScale.
 */
using UnityEngine;

public class Buttons : MonoBehaviour {
	
	/// <summary>
	/// Static handle to the instance whose Start ran most recently; null until then.
	/// </summary>
	public static Buttons myScript;
	/// <summary>
	/// Update opens the exit popup only while this is true; Start sets it true.
	/// </summary>
	public bool Is_ExitCanShow;
	void Start ()
	{
		Is_ExitCanShow = true;
		myScript = this;
	}
	
	/// <summary>
	/// Set by CallInAllButtons and cleared 0.8 seconds later; handlers that test it drop clicks
	/// while it is set.
	/// </summary>
	bool alreadyClicked;
	
	void AfterClick ()
	{
		alreadyClicked = false;
	}
	void CallInAllButtons ()
	{
		alreadyClicked = true;
		// Invoke runs on scaled time, so while Time.timeScale is 0 the flag stays set until time
		// resumes.
		Invoke ("AfterClick", 0.8f);
	}
	public void OnPlayClick ()
	{
		if(alreadyClicked)return; CallInAllButtons();
		MenuManager._instance.OnPlayClick();
	}
	public void OnMultiPLayerClick ()
	{
		if(alreadyClicked)return; CallInAllButtons();
		Application.LoadLevel("MultiPlayer");
	}
	public void OnMenuClick ()
	{
		if(alreadyClicked)return; CallInAllButtons();
		// The target name is set before loading the Loading scene, the same order used by
		// LevelCompleteNext and OnReplay.
		LevelProgress.loadLevelName = "NewMenu";
		Application.LoadLevel ("Loading");
		
	}
	public void OnSettingsClick ()
	{
		if(alreadyClicked)return; CallInAllButtons();
		MenuManager._instance.OnSettingsClick();
	}
	public void OnSettingsHomeClick ()
	{
		if(alreadyClicked)return; CallInAllButtons();
		MenuManager._instance.OnSettingsHomeClick();
	}
	

	
	public void StoreClcik ()
	{
		if(alreadyClicked)return; CallInAllButtons();
		MenuManager._instance.OnStoreClick();
	}
	public void StoreHomeClcik ()
	{
		CallInAllButtons();
		MenuManager._instance.OnStoreHomeClick();
	}
	
	
	public void noads ()
	{
		Debug.Log ("Noads..");
	}
	
	public void restore()
	{
		Debug.Log ("restore..");
	}
	
	
	public void OnThemeSelHome ()
	{
		CallInAllButtons();
		MenuManager._instance.OnThemeBack();
	}
	
	
	public void OnThemesBtn (int number)
	{
		CallInAllButtons();
		MenuManager._instance.OnTheme(number);
	}
	
	public void OnLevlsBtn (int number)
	{
		CallInAllButtons();
		MenuManager._instance.OnLevels(number);
	}
	
	
	
	public void OnMoveRightDown ()
	{
		CallInAllButtons();
		// Each press moves the target 0.1 units along x, and only when isMineControl is true.
		if(CharacterControl._instance.isMineControl)CharacterControl._instance.target.x += 0.1f;
	}
	
	public void OnMoveLeftDown ()
	{
		CallInAllButtons();
		if(CharacterControl._instance.isMineControl)CharacterControl._instance.target.x -= 0.1f;
	}
	public void LevelCompleteNext ()
	{
		LevelProgress.loadLevelName = "ThemeSelection";
		Application.LoadLevel("Loading");
	}
	
	public void LevelsSelctionHome()
	{
		CallInAllButtons();
		MenuManager._instance.LevelSelHomeClick();
	}
	
	public void LevelSelBack()
	{
		CallInAllButtons();
		MenuManager._instance.LevelSelBackClick();
	}
	public void OnMoveRightUp ()
	{
		
	}
	
	public void OnPauseClick ()
	{
		// A time scale of 0 halts scaled-time updates and pending Invoke calls until OnUnPause
		// sets it back to 1.
		Time.timeScale = 0.0f;
		GameManager._instance._uiManager.pauseUi.SetActive(true);
	}
	
	public void OnUnPause()
	{
		Time.timeScale = 1;
		GameManager._instance._uiManager.pauseUi.SetActive(false);
	}
	
	public void OnStartFightButtonClick()
	{
		CallInAllButtons();
		MenuManager._instance.GamePlayButtonClick();
	}
	
	public void OnMoveLeftUp ()
	{
	}
	
	public void OnUpgradePage ()
	{
		CallInAllButtons();
		MenuManager._instance.OnUpgradePageClick();
	}
	
	public void OnUpgradePageHome ()
	{
		CallInAllButtons();
		MenuManager._instance.OnUpgradePageHomeClick();
	}
	
	public void OnJacketSelction ()
	{
		CallInAllButtons();
		MenuManager._instance.OnJacketSelection();
	}
	
	public void OnGlouseSelection()
	{
		CallInAllButtons();
		MenuManager._instance.OnGlouseSelection();
	}
	
	public void OnStrengthSelection ()
	{
		CallInAllButtons();
		MenuManager._instance.OnStrengthSelection();
	}
	
	
	public void OnTatooSelection ()
	{
		CallInAllButtons();
		MenuManager._instance.OnTatooSelection();
	}
	
	
	public void OnUpgradeSlection (int number)
	{
		
		MenuManager._instance.OnUpgradeClcik(number);
	}
	
	public void OnCreditsClick ()
	{
		CallInAllButtons();
		MenuManager._instance.OnCreditsClick();
	}
	
	public void OnReplay ()
	{
		LevelProgress.loadLevelName = "LevelSelection";
		Application.LoadLevel("Loading");
	}
	
	public void NextThemeClicked ()
	{
		CallInAllButtons();
		MenuManager._instance.NextThemeClicked();
	}
	
	public void PrevThemeClicked ()
	{
		CallInAllButtons();
		MenuManager._instance.PrevThemeClicked();
	}


	public void OnLevelNextButton()
	{
		CallInAllButtons();
		MenuManager._instance.OnLevelNextButton();
	}

	public void OnLevelPrevButton()
	{
		CallInAllButtons();
		MenuManager._instance.OnLevelPrevButton();
	}
	
	
	
	void Update ()
	{
		if(	Input.GetKeyDown(KeyCode.Escape))
		{
			CallInAllButtons();
			// A scene can have MenuManager, GameManager or both, and each branch checks for null,
			// so Escape works in either.
			if(MenuManager._instance != null)
			{
				MenuManager._instance.OnBackButton();
			}
			
			if(GameManager._instance != null)
			{
				// An open pause menu takes priority: Escape resumes the game instead of opening
				// the exit popup.
				if(GameManager._instance._uiManager.pauseUi.activeInHierarchy)
				{
					Time.timeScale = 1.0f;
					GameManager._instance._uiManager.pauseUi.SetActive(false);
				}
				else
					if(PlayerPrefs.GetString(playerprefsStrings.tutoComplete.ToString()) == "true" && Is_ExitCanShow)
					{
						// The exit popup appears only once the tutoComplete preference holds the
						// string "true", and it freezes time; OnCloseExitPopUp restores it.
						Time.timeScale = 0.0f;
						
						GameManager._instance._uiManager.exitUi.SetActive(true);
						print ("Exit Popup Here");
					}
			}
			
		}
	}
	
	

	public void OnCloseExitPopUp ()
	{
		Time.timeScale = 1.0f;
	}
	
	
	public void OnStoryNextClicked ()
	{
		// If a MenuManager is present, this is the menu scene; otherwise the story popup belongs
		// to the gameplay UI manager.
		if(MenuManager._instance != null)
		{
			MenuManager._instance.storyUi.SetActive(false);
			MenuManager._instance.OnStoryNextClick();
		}
		else
		{
			GameManager._instance._uiManager.storyUi.SetActive(false);
		}
		
		// Time is set back to normal speed in both branches.
		Time.timeScale = 1.0f;
	}
	
	public void OnThemeLockClick()
	{
		MenuManager._instance.OnThemeLockClick();
	}
	
	public void OnBackOfStore()
	{
		MenuManager._instance.OnStoreBack();
	}
	
	public void OnSoundButtonClick()
	{
		if(MenuManager._instance != null)
		{
			MenuManager._instance.OnSoundClick();
		}
		else
		{
			GameManager._instance._uiManager.OnSoundClick();
		}
	}
	
}
