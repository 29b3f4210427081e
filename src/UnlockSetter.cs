/*
 * Loads saved progress into StaticVariables each time the object is enabled. On first run it seeds
 * defaults for every progress key. Because this runs in OnEnable, the statics are filled before
 * Start runs on objects loaded alongside it.
 */
using UnityEngine;

public class UnlockSetter : MonoBehaviour {

	// Use this for initialization

	void OnEnable()
	{
		// PlayerPrefs.GetString returns an empty string for a missing key, so an empty
		// unlockedStars value is taken as first run. Only this key is checked, so other missing
		// keys are not seeded while it exists.
		if(PlayerPrefs.GetString(playerprefsStrings.unlockedStars.ToString())==string.Empty)
		{
			Debug.Log("Called Inside");
			// The default strings and numbers are written as they are and read back as they are
			// below; other code depends on their length and contents.
			PlayerPrefs.SetString(playerprefsStrings.unlockedStars.ToString(),"00000000000000000000");
			PlayerPrefs.SetInt(playerprefsStrings.unlockedLevls.ToString(),1);
			PlayerPrefs.SetString(playerprefsStrings.unlockedJackets.ToString(),"10000");
			PlayerPrefs.SetString(playerprefsStrings.unlockedGlouses.ToString(),"00000");
			PlayerPrefs.SetString(playerprefsStrings.unlockedStrength.ToString(),"00000");
			PlayerPrefs.SetString(playerprefsStrings.unlockedTatoos.ToString(),"00000");
			PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(),0);
			PlayerPrefs.SetInt(playerprefsStrings.currentSelectedGlouse.ToString(),0);
			PlayerPrefs.SetInt(playerprefsStrings.currentSelectedJacket.ToString(),0);
			PlayerPrefs.SetInt(playerprefsStrings.currentSelectedTatoo.ToString(),5);
			PlayerPrefs.SetInt(playerprefsStrings.currentSelectedPower.ToString(),0);
			//for Tutorial 
			PlayerPrefs.SetString(playerprefsStrings.tutoComplete.ToString(),"false");
			// This flag uses a literal key rather than a playerprefsStrings name.
			PlayerPrefs.SetString("IntroTextShown","false");
			PlayerPrefs.SetInt(playerprefsStrings.normalEnemyDeadCount.ToString(),0);
			PlayerPrefs.SetInt(playerprefsStrings.FatEnemyDeadCount.ToString(),0);

		}
		//Set All the static variables
		StaticVariables.unlockedStars = PlayerPrefs.GetString(playerprefsStrings.unlockedStars.ToString());
		// Loading runs on every enable, whether or not defaults were just written; GetInt returns
		// 0 for any key that is still missing.
		StaticVariables.unlockedLevels = PlayerPrefs.GetInt(playerprefsStrings.unlockedLevls.ToString());
		StaticVariables.unlockedJackets = PlayerPrefs.GetString(playerprefsStrings.unlockedJackets.ToString());
		StaticVariables.unlockedGloues = PlayerPrefs.GetString(playerprefsStrings.unlockedGlouses.ToString());
		StaticVariables.unlockedStrength = PlayerPrefs.GetString(playerprefsStrings.unlockedStrength.ToString());
		StaticVariables.unlockedtattoos = PlayerPrefs.GetString(playerprefsStrings.unlockedTatoos.ToString());
		StaticVariables.totalScore = PlayerPrefs.GetInt(playerprefsStrings.totalScore.ToString());
		StaticVariables.currentJacket = PlayerPrefs.GetInt(playerprefsStrings.currentSelectedJacket.ToString());
		StaticVariables.currenttattoo = PlayerPrefs.GetInt(playerprefsStrings.currentSelectedTatoo.ToString());
		StaticVariables.currentglouse = PlayerPrefs.GetInt(playerprefsStrings.currentSelectedGlouse.ToString());
		StaticVariables.currentPower = PlayerPrefs.GetInt(playerprefsStrings.currentSelectedPower.ToString());
		StaticVariables.tutoShown = PlayerPrefs.GetString(playerprefsStrings.tutoComplete.ToString());
		StaticVariables.currentNormalEnemyDead = PlayerPrefs.GetInt(playerprefsStrings.normalEnemyDeadCount.ToString());
		StaticVariables.currentFatEnemyDead = PlayerPrefs.GetInt(playerprefsStrings.FatEnemyDeadCount.ToString());
	}
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
