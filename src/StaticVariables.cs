/*
 * Static game state shared by every script and kept across scene loads for the life of the
 * process: game mode flags, level and theme choice, score, selected cosmetic items and powers,
 * enemy kill counts and unlocked-item strings.
 */
using UnityEngine;

public static class StaticVariables
{
    public static bool forMobile = false;

    // Multiplayer
    public static bool multiPlayerGame = false;
    
    //intro
    public static bool introShown = false;

    //sound
    public static bool soundVal;

	public static int selectedLevel;
    public static int selectedThemeNumber= 0;

    public static int totalScore;
    public static int unlockedLevels;
    
    public static int currentJacket;
    public static int currenttattoo;
    public static int currentglouse;
    public static int currentPower;
    public static int currentNormalEnemyDead;
    public static int currentFatEnemyDead;
    

    public static levelsData[] _levelsData;

    public static string unlockedStars;
    public static string unlockedGloues;
    public static string unlockedStrength;
    public static string unlockedtattoos;
    public static string unlockedJackets;
    /// <summary>
    /// Kept as a string; NetworkManager sets it to "true" when online play starts.
    /// </summary>
    public static string tutoShown;

    /// <summary>
    /// These three hold fixed key strings for daily-bonus data, not the bonus values.
    /// </summary>
    public static string _dailyBonusDaysCount = "DailyBonusDaysCount";
    public static string _dailyBonusDate = "DailyBonusDate";
    public static string _dailyBonusClaimed = "DailyBonusClaimed";

    public static bool isDailyBonusAvaliable;
}
