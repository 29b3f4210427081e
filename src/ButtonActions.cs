/*
 * Handles UI button presses across the menu, theme selection, level selection and store screens.
 * Every scene change takes one path: the destination scene name is stored in
 * LevelProgress.loadLevelName, and only the Loading scene is loaded directly. Progress lives in
 * PlayerPrefs. TotalUnlockedLevels gates themes and levels, and SelectedTheme is written by the
 * theme buttons, then read by the level buttons and GoToGamePlay, so a theme must be chosen before
 * a level. Two carousels page through panels by tweening their local x in steps of 1000.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Prime31;

public class ButtonActions : MonoBehaviour
{
    void Start() 
    {
    }

    /// <summary>
    /// Seeds TotalUnlockedLevels with 1 the first time, so level 1 of the first theme is reachable;
    /// an existing value is kept, so progress is not reset here.
    /// </summary>
    public void MenuPlay()
    {
        if (!PlayerPrefs.HasKey("TotalUnlockedLevels"))
        {
            PlayerPrefs.SetInt("TotalUnlockedLevels",1);
        }
        LevelProgress.loadLevelName = "ThemeSelection";
        SceneManager.LoadScene("Loading");
    }

    public void MoreGames()
    {
        // GameConfigs.mee is the instance assigned in GameConfigs.Awake, so a GameConfigs object
        // must already exist in the session.
        GameConfigs.mee.ShowMoreGames();
        
        Debug.Log("More games here");
    }

    public void Home()
    {
        LevelProgress.loadLevelName = "NewMenu";
        SceneManager.LoadScene("Loading");
    }

    public void Store()
    {
        LevelProgress.loadLevelName = "Store";
        SceneManager.LoadScene("Loading");
    }

    /// <summary>
    /// Pages the theme strip one panel left. The stops are x = 0, -1000, -2000 and -3000 (four
    /// pages); -3000 has no branch, so on the last page a press does nothing.
    /// </summary>
    public void ThemeSelNext()
    {
        GameObject target = GameObject.Find("Themes");
        // Exact float comparison means a press during a running tween, while x lies between stops,
        // matches no branch and is ignored.
        if(target.transform.localPosition.x == 0)
        {
            // Each move waits 0.1 s, then slides linearly over 0.5 s in local space, e.g. from 0
            // to -1000.
            iTween.MoveTo(target, iTween.Hash("x", -1000, "time", 0.5f, "delay", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
        }
        else if(target.transform.localPosition.x == -1000)
        {
            iTween.MoveTo(target, iTween.Hash("x", -2000, "time", 0.5f, "delay", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
        }
        else if (target.transform.localPosition.x == -2000)
        {
            iTween.MoveTo(target, iTween.Hash("x", -3000, "time", 0.5f, "delay", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// Mirror of ThemeSelNext: moves one page right, and on the first page (x = 0) nothing happens.
    /// </summary>
    public void ThemeSelPrev()
    {
        GameObject target = GameObject.Find("Themes");
        if (target.transform.localPosition.x == -1000)
        {
            iTween.MoveTo(target, iTween.Hash("x", 0,"time", 0.5f, "delay", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
        }
        else if (target.transform.localPosition.x == -2000)
        {
            iTween.MoveTo(target, iTween.Hash("x", -1000,"time", 0.5f, "delay", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
        }
        else if (target.transform.localPosition.x == -3000)
        {
            iTween.MoveTo(target, iTween.Hash("x", -2000,"time", 0.5f, "delay", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// Theme 1 has no unlock check. The choice goes both into PlayerPrefs, where the level buttons
    /// and GoToGamePlay read it, and into StaticVariables.selectedThemeNumber.
    /// </summary>
    public void Theme1Sel()
    {
        PlayerPrefs.SetInt("SelectedTheme", 1);
        StaticVariables.selectedThemeNumber = 1;
        LevelProgress.loadLevelName = "LevelSelection";
        SceneManager.LoadScene("Loading");
    }

    public void Theme2Sel()
    {
        // A theme opens once its first level is unlocked, at 5 × (theme − 1) + 1: theme 2 needs 6,
        // theme 3 needs 11 and theme 4 needs 16. Below that, the press saves nothing and loads
        // nothing.
        if(PlayerPrefs.GetInt("TotalUnlockedLevels") >= 6)
         {
            PlayerPrefs.SetInt("SelectedTheme", 2);
            StaticVariables.selectedThemeNumber = 2;
            LevelProgress.loadLevelName = "LevelSelection";
            SceneManager.LoadScene("Loading");
            
        }
        
    }

        public void Theme3Sel()
    {
        if(PlayerPrefs.GetInt("TotalUnlockedLevels") >= 11)
         {
            PlayerPrefs.SetInt("SelectedTheme", 3);
            StaticVariables.selectedThemeNumber = 3;
            LevelProgress.loadLevelName = "LevelSelection";
            SceneManager.LoadScene("Loading");
            
        }
        
    }

        public void Theme4Sel()
    {
        if(PlayerPrefs.GetInt("TotalUnlockedLevels") >= 16)
         {
            PlayerPrefs.SetInt("SelectedTheme", 4);
            StaticVariables.selectedThemeNumber = 4;
            LevelProgress.loadLevelName = "LevelSelection";
            SceneManager.LoadScene("Loading");
            
        }
        
    }

    /// <summary>
    /// Same paging as ThemeSelNext but with five stops, 0 through -4000, so -4000 is the last page.
    /// </summary>
    public void LvlSelNext()
    {
        GameObject target = GameObject.Find("Levels");
        if(target.transform.localPosition.x == 0)
        {
            iTween.MoveTo(target, iTween.Hash("x", -1000, "time", 0.5f, "delay", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
        }
        else if(target.transform.localPosition.x == -1000)
        {
            iTween.MoveTo(target, iTween.Hash("x", -2000, "time", 0.5f, "delay", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
        }
        else if (target.transform.localPosition.x == -2000)
        {
            iTween.MoveTo(target, iTween.Hash("x", -3000, "time", 0.5f, "delay", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
        }
        else if (target.transform.localPosition.x == -3000)
        {
            iTween.MoveTo(target, iTween.Hash("x", -4000, "time", 0.5f, "delay", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// Moves one page right; at x = 0 or mid-tween no branch matches.
    /// </summary>
    public void LvlSelPrev()
    {
        GameObject target = GameObject.Find("Levels");
        if (target.transform.localPosition.x == -1000)
        {
            iTween.MoveTo(target, iTween.Hash("x", 0,"time", 0.5f, "delay", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
        }
        else if (target.transform.localPosition.x == -2000)
        {
            iTween.MoveTo(target, iTween.Hash("x", -1000,"time", 0.5f, "delay", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
        }
        else if (target.transform.localPosition.x == -3000)
        {
            iTween.MoveTo(target, iTween.Hash("x", -2000,"time", 0.5f, "delay", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
        }
        else if (target.transform.localPosition.x == -4000)
        {
            iTween.MoveTo(target, iTween.Hash("x", -3000,"time", 0.5f, "delay", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// Each LevelNSel maps a slot on the level screen to a global level number, SelectedLevel = 5 ×
    /// (theme − 1) + N; e.g. slot 2 in theme 3 gives 12. The level is entered only if
    /// TotalUnlockedLevels has reached that number, otherwise no scene loads.
    /// </summary>
    public void Level1Sel()
    {
        // Slot 1 sets tutoShown to "false" while slots 2 to 5 set "true". Both StaticVariables are
        // written before the unlock check, so they change even when the level stays locked;
        // selectedLevel is the zero-based slot (N − 1), the same for every theme.
        StaticVariables.tutoShown = "false";
        StaticVariables.selectedLevel = 0;
        // With no SelectedTheme stored, GetInt returns 0 and no branch runs.
        if (PlayerPrefs.GetInt("SelectedTheme") == 1)
        {
                // Theme 1's first level is the one slot entered without an unlock check.
                PlayerPrefs.SetInt("SelectedLevel", 1);
                GoToGamePlay();            
        }
        else if (PlayerPrefs.GetInt("SelectedTheme") == 2)
        {
           if(PlayerPrefs.GetInt("TotalUnlockedLevels") >= 6)
            {
                PlayerPrefs.SetInt("SelectedLevel", 6);
                GoToGamePlay();
            }
        }
        else if (PlayerPrefs.GetInt("SelectedTheme") == 3)
        {
            if(PlayerPrefs.GetInt("TotalUnlockedLevels") >= 11)
            {
                PlayerPrefs.SetInt("SelectedLevel", 11);
                GoToGamePlay();
            }
        }
        else if (PlayerPrefs.GetInt("SelectedTheme") == 4)
        {
           if(PlayerPrefs.GetInt("TotalUnlockedLevels") >= 16)
            {
                PlayerPrefs.SetInt("SelectedLevel", 16);
                GoToGamePlay();
            }
        }

 

    }

    /// <summary>
    /// Thresholds for slot 2 are 2, 7, 12 and 17, one above slot 1's level in each theme.
    /// </summary>
    public void Level2Sel()
    {
        StaticVariables.tutoShown = "true";
        StaticVariables.selectedLevel = 1;
        if (PlayerPrefs.GetInt("SelectedTheme") == 1)
        {
            if(PlayerPrefs.GetInt("TotalUnlockedLevels") >= 2)
            {
                PlayerPrefs.SetInt("SelectedLevel", 2);
                GoToGamePlay();
            }
        }
        else if (PlayerPrefs.GetInt("SelectedTheme") == 2)
        {
           if(PlayerPrefs.GetInt("TotalUnlockedLevels") >= 7)
            {
                PlayerPrefs.SetInt("SelectedLevel", 7);
                GoToGamePlay();
            }
        }
        else if (PlayerPrefs.GetInt("SelectedTheme") == 3)
        {
            if(PlayerPrefs.GetInt("TotalUnlockedLevels") >= 12)
            {
                PlayerPrefs.SetInt("SelectedLevel", 12);
                GoToGamePlay();
            }
        }
        else if (PlayerPrefs.GetInt("SelectedTheme") == 4)
        {
            if(PlayerPrefs.GetInt("TotalUnlockedLevels") >= 17)
            {
                PlayerPrefs.SetInt("SelectedLevel", 17);
                GoToGamePlay();
            }
        }
    }

    /// <summary>
    /// Slot 3 maps to levels 3, 8, 13 and 18.
    /// </summary>
    public void Level3Sel()
    {
        StaticVariables.tutoShown = "true";
        StaticVariables.selectedLevel = 2;
        if (PlayerPrefs.GetInt("SelectedTheme") == 1)
        {
            if(PlayerPrefs.GetInt("TotalUnlockedLevels") >= 3)
            {
                PlayerPrefs.SetInt("SelectedLevel", 3);
                GoToGamePlay();
            }
        }
        else if (PlayerPrefs.GetInt("SelectedTheme") == 2)
        {
            if(PlayerPrefs.GetInt("TotalUnlockedLevels") >= 8)
            {
                PlayerPrefs.SetInt("SelectedLevel", 8);
                GoToGamePlay();
            }
        }
        else if (PlayerPrefs.GetInt("SelectedTheme") == 3)
        {
           if(PlayerPrefs.GetInt("TotalUnlockedLevels") >= 13)
            {
                PlayerPrefs.SetInt("SelectedLevel", 13);
                GoToGamePlay();
            }
        }
        else if (PlayerPrefs.GetInt("SelectedTheme") == 4)
        {
           if(PlayerPrefs.GetInt("TotalUnlockedLevels") >= 18)
            {
                PlayerPrefs.SetInt("SelectedLevel", 18);
                GoToGamePlay();
            }
        }
    }

    /// <summary>
    /// Slot 4 maps to levels 4, 9, 14 and 19.
    /// </summary>
    public void Level4Sel()
    {
        StaticVariables.tutoShown = "true";
        StaticVariables.selectedLevel = 3;
        if (PlayerPrefs.GetInt("SelectedTheme") == 1)
        {
            if(PlayerPrefs.GetInt("TotalUnlockedLevels") >= 4)
            {
                PlayerPrefs.SetInt("SelectedLevel", 4);
                GoToGamePlay();
            }
        }
        else if (PlayerPrefs.GetInt("SelectedTheme") == 2)
        {
            if(PlayerPrefs.GetInt("TotalUnlockedLevels") >= 9)
            {
                PlayerPrefs.SetInt("SelectedLevel", 9);
                GoToGamePlay();
            }
        }
        else if (PlayerPrefs.GetInt("SelectedTheme") == 3)
        {
           if(PlayerPrefs.GetInt("TotalUnlockedLevels") >= 14)
            {
                PlayerPrefs.SetInt("SelectedLevel", 14);
                GoToGamePlay();
            }
        }
        else if (PlayerPrefs.GetInt("SelectedTheme") == 4)
        {
            if(PlayerPrefs.GetInt("TotalUnlockedLevels") >= 19)
            {
                PlayerPrefs.SetInt("SelectedLevel", 19);
                GoToGamePlay();
            }
        }

    }

    /// <summary>
    /// Slot 5 maps to levels 5, 10, 15 and 20, the last level of each theme.
    /// </summary>
    public void Level5Sel()
    {
        StaticVariables.tutoShown = "true";
        StaticVariables.selectedLevel = 4;
        if (PlayerPrefs.GetInt("SelectedTheme") == 1)
        {
            if(PlayerPrefs.GetInt("TotalUnlockedLevels") >= 5)
            {
                PlayerPrefs.SetInt("SelectedLevel", 5);
                GoToGamePlay();
            }
        }
        else if (PlayerPrefs.GetInt("SelectedTheme") == 2)
        {
            if(PlayerPrefs.GetInt("TotalUnlockedLevels") >= 10)
            {
                PlayerPrefs.SetInt("SelectedLevel", 10);
                GoToGamePlay();
            }
        }
        else if (PlayerPrefs.GetInt("SelectedTheme") == 3)
        {
           if(PlayerPrefs.GetInt("TotalUnlockedLevels") >= 15)
            {
                PlayerPrefs.SetInt("SelectedLevel", 15);
                GoToGamePlay();
            }
        }
        else if (PlayerPrefs.GetInt("SelectedTheme") == 4)
        {
            if(PlayerPrefs.GetInt("TotalUnlockedLevels") >= 20)
            {
                PlayerPrefs.SetInt("SelectedLevel", 20);
                GoToGamePlay();
            }
        }
    }

    /// <summary>
    /// Picks the gameplay scene by theme alone (SS_Level1 to SS_Level4). The specific level travels
    /// separately in the SelectedLevel pref, which the callers write just before this call. A theme
    /// outside 1–4 loads nothing.
    /// </summary>
    void GoToGamePlay()
    {
        if(PlayerPrefs.GetInt("SelectedTheme") == 1)
        {
                LevelProgress.loadLevelName = "SS_Level1";
                SceneManager.LoadScene("Loading");
        }
        else if(PlayerPrefs.GetInt("SelectedTheme") == 2)
        {
                LevelProgress.loadLevelName = "SS_Level2";
                SceneManager.LoadScene("Loading");
        }
        else if(PlayerPrefs.GetInt("SelectedTheme") == 3)
        {
                LevelProgress.loadLevelName = "SS_Level3";
                SceneManager.LoadScene("Loading");
        }
        else if(PlayerPrefs.GetInt("SelectedTheme") == 4)
        {
                LevelProgress.loadLevelName = "SS_Level4";
                SceneManager.LoadScene("Loading");
        }
    }

    /// <summary>
    /// Starts a purchase through the Prime31 GoogleIAB plugin. The result is not handled here, and
    /// the NoAdsBuy pref that GameConfigs checks is not written by this method.
    /// </summary>
    public void NoAds()
    {
            GoogleIAB.purchaseProduct("com.real.robot.boxing.noads");
        Debug.Log("No Ads");
    }

    /// <summary>
    /// Same purchase call for the unlock product; TotalUnlockedLevels is not changed here.
    /// </summary>
    public void UnlockAllRings()
    {
            GoogleIAB.purchaseProduct("com.real.robot.boxing.unlocklevels");
        Debug.Log("unlock rings");
    }
}
