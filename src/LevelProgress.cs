/*
 * Shows a loading screen with a random background sprite and one random text object, then
 * asynchronously loads the scene named by the static loadLevelName, defaulting to NewMenu, while
 * Update mirrors the load's progress in the bar and the percentage label.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelProgress : MonoBehaviour
{
	public Text loadingText;
	public Image ProgressBar;
	public Image loadingBG;

	private AsyncOperation async;

	public static string loadLevelName;
	public GameObject[] textDisplay;

	public Sprite[] _images;

	// Use this for initialization
	void Start ()
	{
		loadingBG.sprite = _images [Random.Range (0, _images.Length)];
		textDisplay [Random.Range (0, textDisplay.Length)].SetActive (true);

		Time.timeScale = 1;
		if (loadLevelName == null) {
			loadLevelName = "NewMenu";	
		}
		ProgressBar.fillAmount = 0;
		StartCoroutine (LoadLevel (loadLevelName));
	}
	
	IEnumerator LoadLevel(string Level) {
		async = Application.LoadLevelAsync (Level);
		yield return async;
	}

	void Update() {
		if (async != null) {
			// From 0.8 on, multiplying by ten pushes the fill past one, so the bar reads full; for
			// example, 0.85 gives 8.5, shown as a full bar and 100%.
			if(async.progress >= 0.8f)
				ProgressBar.fillAmount = async.progress * 10;
			else
				ProgressBar.fillAmount = async.progress;

			loadingText.text = "Loading " + (int)(ProgressBar.fillAmount * 100) + "%";
		}
	}


}
