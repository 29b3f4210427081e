/*
 * Runs the in-game HUD. Start hides the result panels and stars, empties the score bar and applies
 * the saved sound setting. Update copies GameManager's score, hit and target counts into the texts
 * every frame. OnSoundClick switches AudioListener.volume between 0 and 1 and stores the choice in
 * StaticVariables.soundVal.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiManager : MonoBehaviour {
	public Image playerHealth;
	public Image scoreBarDown;
	public ForMenuAnimations levelComplete;
	public ForMenuAnimations levelFail;
	public Text score;
	public Text hits;
	public Text target;
	public Image[] stars;
	public Image[] levelCompleteStars;
	public GameObject playAreaUi;
	public GameObject pauseUi;
	public GameObject exitUi; 
	public GameObject storyUi;
	public Text levlCompTarget;
	public Text levlCompTime;
	public Text levelCompHits;
	public Text levelCompreward;
	
	public GameObject[] levelsStartText;
	public Text targetTextforLevelstart;
	public Text totalScoreVal;
	public Image [] _allImages;
	public Image soundTarget;
	public Sprite soundOff;
	public Sprite soundOn;
	void Start () {
		levelComplete.gameObject.SetActive(false);
		levelFail.gameObject.SetActive(false);
		playAreaUi.gameObject.SetActive(true);
		// Both loops assume each star array holds at least three images.
		for(int i = 0;i<3;i++)
		{
			stars[i].enabled = false;
		}
		for(int i = 0;i<3;i++)
		{
			levelCompleteStars[i].enabled = false;
		}
		scoreBarDown.fillAmount = 0;
		if(StaticVariables.selectedLevel % 5 == 0)
		{
			storyUi.SetActive(false);
		}
		else
		{
			storyUi.SetActive(false);
		}
		// soundVal true means muted: volume 0 with the soundOn sprite. False gives volume 1 with
		// the soundOff sprite.
		if(!StaticVariables.soundVal)
		{
			AudioListener.volume = 1;
			soundTarget.sprite = soundOff;
		}
		else
		{
			AudioListener.volume = 0;
			soundTarget.sprite = soundOn;
		}
	}
	public void OnSoundClick()
	{
		// The toggle tests the listener's current volume, not soundVal, and then writes soundVal
		// to match.
		if(AudioListener.volume == 0)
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
	void Update ()
	{
		// The texts are rebuilt every frame from GameManager._instance, so that instance must
		// exist for as long as this HUD is active.
		score.text = GameManager._instance.currentScore.ToString();
		hits.text = "Hits :  "+ GameManager._instance.currentHits.ToString();
		target.text ="Target :  "+GameManager._instance.currentTargetCount.ToString();
	}
}
