/*
 * Unlocks level buttons on a five-level theme screen from saved progress, then slides the level
 * strip to the newest unlocked level. Both steps read TotalUnlockedLevels from PlayerPrefs, which
 * counts levels across all themes, five per theme.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelsLocksCheck : MonoBehaviour
{
	public GameObject Level2Lock;
	public GameObject Level3Lock;
	public GameObject Level4Lock;
	public GameObject Level5Lock;

	void Start()
	{
		// Missing keys read as 0, which matches no theme and no slide case, so every lock stays
		// shown and the strip stays still.
		int _theme = PlayerPrefs.GetInt("SelectedTheme");
		int currentTotalLevel = PlayerPrefs.GetInt("TotalUnlockedLevels");

		// Theme t covers overall levels 5(t-1)+1 to 5t, and its k-th lock hides once the total
		// reaches 5(t-1)+k; e.g. theme 2 with total 8 hides Level2Lock and Level3Lock. The first
		// level of a theme has no lock.
		if (_theme == 1)
		{
			if (currentTotalLevel >= 2)
			{
				Level2Lock.SetActive (false);
			}
			if (currentTotalLevel >= 3)
			{
				Level3Lock.SetActive (false);
			}
			if (currentTotalLevel >= 4)
			{
				Level4Lock.SetActive (false);
			}
			if (currentTotalLevel >= 5)
			{
				Level5Lock.SetActive (false);
			}

		} 
		else if (_theme == 2)
		{
			if (currentTotalLevel >= 7)
			{
				Level2Lock.SetActive (false);
			}
			if (currentTotalLevel >= 8)
			{
				Level3Lock.SetActive (false);
			}
			if (currentTotalLevel >= 9)
			{
				Level4Lock.SetActive (false);
			}
			if (currentTotalLevel >= 10)
			{
				Level5Lock.SetActive (false);
			}
		} 
		else if (_theme == 3)
		{
			if (currentTotalLevel >= 12)
			{
				Level2Lock.SetActive (false);
			}
			if (currentTotalLevel >= 13)
			{
				Level3Lock.SetActive (false);
			}
			if (currentTotalLevel >= 14)
			{
				Level4Lock.SetActive (false);
			}
			if (currentTotalLevel >= 15)
			{
				Level5Lock.SetActive (false);
			}
		}
		else if (_theme == 4)
		{
			if (currentTotalLevel >= 17)
			{
				Level2Lock.SetActive (false);
			}
			if (currentTotalLevel >= 18)
			{
				Level3Lock.SetActive (false);
			}
			if (currentTotalLevel >= 19)
			{
				Level4Lock.SetActive (false);
			}
			if (currentTotalLevel >= 20)
			{
				Level5Lock.SetActive (false);
			}
		}

		MoveLevels ();

	}

	void MoveLevels()
	{
		int currentTotalLevel = PlayerPrefs.GetInt("TotalUnlockedLevels");

	
		// Needs an object named Levels in the scene.
		GameObject levelSlider = GameObject.Find ("Levels");

		// The strip offset is -1000 times the newest level's place within its theme: total 13 is
		// third in theme 3, so x = -2000. Totals above 20 leave the strip where it is.
		if (currentTotalLevel == 1 || currentTotalLevel == 6 || currentTotalLevel == 11 || currentTotalLevel == 16 ) {
			iTween.MoveTo(levelSlider, iTween.Hash("x",0,"time",0.1f,"islocal",true,"easetype",iTween.EaseType.linear));
		
		}
		else if (currentTotalLevel == 2 || currentTotalLevel == 7 || currentTotalLevel == 12 || currentTotalLevel == 17) {
			iTween.MoveTo(levelSlider, iTween.Hash("x",-1000,"time",0.1f,"islocal",true,"easetype",iTween.EaseType.linear));

		}
		else if (currentTotalLevel == 3 || currentTotalLevel == 8 || currentTotalLevel == 13 || currentTotalLevel== 18) {
			iTween.MoveTo(levelSlider, iTween.Hash("x",-2000,"time",0.1f,"islocal",true,"easetype",iTween.EaseType.linear));

		}
		else if (currentTotalLevel == 4 || currentTotalLevel == 9 || currentTotalLevel == 14 || currentTotalLevel == 19) {
			iTween.MoveTo(levelSlider, iTween.Hash("x",-3000,"time",0.1f,"islocal",true,"easetype",iTween.EaseType.linear));
		}
		else if (currentTotalLevel == 5 || currentTotalLevel == 10 || currentTotalLevel == 15 || currentTotalLevel== 20) {
			iTween.MoveTo(levelSlider, iTween.Hash("x",-4000,"time",0.1f,"islocal",true,"easetype",iTween.EaseType.linear));

		}

	}
}
