using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Hides the lock overlays on levels 2 to 5 of the selected theme, then scrolls the level strip.
/// </summary>
public class LevelsLocksCheck : MonoBehaviour
{
	public GameObject Level2Lock;
	public GameObject Level3Lock;
	public GameObject Level4Lock;
	public GameObject Level5Lock;

	void Start()
	{
		int _theme = PlayerPrefs.GetInt("SelectedTheme");
		int _val = PlayerPrefs.GetInt("TotalUnlockedLevels");

		// Themes share one global count in blocks of five, so slot n of theme t opens at
		// (t-1)*5+n. For example, theme 3 slot 2 needs a total of 12.
		if (_theme == 1)
		{
			if (_val >= 2)
			{
				Level2Lock.SetActive (false);
			}
			if (_val >= 3)
			{
				Level3Lock.SetActive (false);
			}
			if (_val >= 4)
			{
				Level4Lock.SetActive (false);
			}
			if (_val >= 5)
			{
				Level5Lock.SetActive (false);
			}

		} 
		else if (_theme == 2)
		{
			if (_val >= 7)
			{
				Level2Lock.SetActive (false);
			}
			if (_val >= 8)
			{
				Level3Lock.SetActive (false);
			}
			if (_val >= 9)
			{
				Level4Lock.SetActive (false);
			}
			if (_val >= 10)
			{
				Level5Lock.SetActive (false);
			}
		} 
		else if (_theme == 3)
		{
			if (_val >= 12)
			{
				Level2Lock.SetActive (false);
			}
			if (_val >= 13)
			{
				Level3Lock.SetActive (false);
			}
			if (_val >= 14)
			{
				Level4Lock.SetActive (false);
			}
			if (_val >= 15)
			{
				Level5Lock.SetActive (false);
			}
		}
		else if (_theme == 4)
		{
			if (_val >= 17)
			{
				Level2Lock.SetActive (false);
			}
			if (_val >= 18)
			{
				Level3Lock.SetActive (false);
			}
			if (_val >= 19)
			{
				Level4Lock.SetActive (false);
			}
			if (_val >= 20)
			{
				Level5Lock.SetActive (false);
			}
		}

		MoveLevels ();

	}

	void MoveLevels()
	{
		int _val = PlayerPrefs.GetInt("TotalUnlockedLevels");

	
		GameObject _obj = GameObject.Find ("Levels");

		// The offset uses the total's place in its own block of five, whatever theme is selected.
		// Each step is -1000, so 13 gives -2000. Totals outside 1 to 20 leave the strip where it
		// is.
		if (_val == 1 || _val == 6 || _val == 11 || _val == 16 ) {
			iTween.MoveTo(_obj, iTween.Hash("x",0,"time",0.1f,"islocal",true,"easetype",iTween.EaseType.linear));
		
		}
		else if (_val == 2 || _val == 7 || _val == 12 || _val == 17) {
			iTween.MoveTo(_obj, iTween.Hash("x",-1000,"time",0.1f,"islocal",true,"easetype",iTween.EaseType.linear));

		}
		else if (_val == 3 || _val == 8 || _val == 13 || _val== 18) {
			iTween.MoveTo(_obj, iTween.Hash("x",-2000,"time",0.1f,"islocal",true,"easetype",iTween.EaseType.linear));

		}
		else if (_val == 4 || _val == 9 || _val == 14 || _val == 19) {
			iTween.MoveTo(_obj, iTween.Hash("x",-3000,"time",0.1f,"islocal",true,"easetype",iTween.EaseType.linear));
		}
		else if (_val == 5 || _val == 10 || _val == 15 || _val== 20) {
			iTween.MoveTo(_obj, iTween.Hash("x",-4000,"time",0.1f,"islocal",true,"easetype",iTween.EaseType.linear));

		}

	}
}
