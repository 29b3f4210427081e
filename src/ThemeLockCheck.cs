/*
 * Unlocks theme pages and scrolls the theme strip from the saved count of unlocked levels. Start
 * hides each lock overlay whose threshold the count passes, then MoveThemes slides the object
 * named "Themes" to the latest unlocked page.
 */
using UnityEngine;

public class ThemeLockCheck : MonoBehaviour 
{

	public GameObject Theme2Lock;
	public GameObject Theme3Lock;
	public GameObject Theme4Lock;

	void Start () 
	{
		// GetInt returns 0 when the key is unset, so no lock is hidden.
		int currentTotalLevel = PlayerPrefs.GetInt("TotalUnlockedLevels");
		
		// Thresholds are exclusive: 6 levels open theme 2, 11 theme 3, 16 theme 4.
		if (currentTotalLevel > 5)
		{
			Theme2Lock.SetActive(false);
		}
		if (currentTotalLevel > 10)
		{
			Theme3Lock.SetActive(false);
		}
		if (currentTotalLevel > 15)
		{
			Theme4Lock.SetActive(false);
		}

		MoveThemes();
	}

	void MoveThemes()
	{
		int currentTotalLevel = PlayerPrefs.GetInt("TotalUnlockedLevels");
		GameObject themeSlider = GameObject.Find("Themes");

		// Each block of five levels is one page 1000 local units further left, e.g. 12 gives x =
		// -2000; counts outside 1 to 20 leave the strip unmoved.
		if (currentTotalLevel == 1 || currentTotalLevel == 2 || currentTotalLevel == 3 || currentTotalLevel == 4 || currentTotalLevel == 5)
		{
			iTween.MoveTo(themeSlider, iTween.Hash("x",0, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
		}
		else if (currentTotalLevel == 6 || currentTotalLevel == 7 || currentTotalLevel == 8 || currentTotalLevel == 9 || currentTotalLevel == 10)
		{
			iTween.MoveTo(themeSlider, iTween.Hash("x",-1000, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
		}
		else if (currentTotalLevel == 11 || currentTotalLevel == 12 || currentTotalLevel == 13 || currentTotalLevel == 14 || currentTotalLevel == 15)
		{
			iTween.MoveTo(themeSlider, iTween.Hash("x",-2000, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
		}
		else if (currentTotalLevel == 16 || currentTotalLevel == 17 || currentTotalLevel == 18 || currentTotalLevel == 19 || currentTotalLevel == 20)
		{
			iTween.MoveTo(themeSlider, iTween.Hash("x",-3000, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
		}
	}
}
