/*
 * Runs one single-player level. Start loads the selected level's target, hits, reward and time and
 * derives strength and shield; Update tracks elapsed time and turns the hit ratio into a fill bar
 * and up to three stars. When the level ends, OnlevelComplete saves the score, unlocks the next
 * level and slows time, then OnDelayComplete shows the result panel with the earned stars and
 * schedules an ad. OnLevelFail uses two static fail counters to decide whether an unlock-all or
 * skip-level prompt is scheduled. Other scripts reach the running manager through the static
 * _instance field.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


public class GameManager : MonoBehaviour
{
#region Variables

/// <summary>
/// Set by the first manager to be enabled and cleared whenever any manager is disabled.
/// </summary>
public static GameManager _instance;
public GameObject _hitParticle;
public GameObject _hitParticle1;
public GameObject _legRightParticle;
public GameObject _legLeftParticle;
public GameObject particlePosForLeg;
public GameObject scorePopUpeffect;
public GameObject _specialHitEffect;
public UiManager _uiManager;
public Shader shader1;
public LevelsManager _levelManager;
	public int currentTargetCount;
	public int currentHits;
	public int currentScore;
	public int targetCount;
	public int targetHits;
	public int reward;
	public int targetTime;
	public int currentStrength;
	public int currentShield;
private float hitRatio;

	private float gameTime;
	private float startTimeofGame;
	private bool readTime;
	private int gotStars;
    public gameState _state;
    public TutorialManager _tutoManager;
   
    public GameObject SkipLevelPopUp;

    /// <summary>
    /// Static, so the counts carry over between attempts and scene reloads until a level is
    /// completed.
    /// </summary>
    public static int LevelFailCount1 = 0;
    public static int LevelFailCount2 = 0;
#endregion

#region Methods

	void OnEnable()
	{
		if(_instance == null)
			_instance = this;
	}
	void OnDisable()
	{
		if (_instance != null)
			_instance = null;
	}
	
	// Use this for initialization
	void Start () 
	{

        //resume currentbgmusic
        AudioManager._instance.ChangeSound(AudioManager._instance.playArea);
        
        _state = gameState.playing;
		currentHits = 0;
		_uiManager = GetComponent<UiManager>();
		StaticVariables.multiPlayerGame = false;
		// Without loaded level data, target, hits, reward and time keep whatever values the
		// inspector gave them.
		if( StaticVariables._levelsData !=null )
		{
			targetCount = StaticVariables._levelsData[ StaticVariables.selectedLevel].target;
			targetHits = StaticVariables._levelsData[ StaticVariables.selectedLevel].hits;
			reward = StaticVariables._levelsData[ StaticVariables.selectedLevel].reward;
			targetTime = StaticVariables._levelsData[ StaticVariables.selectedLevel].time;
		}
		currentTargetCount = targetCount;
		startTimeofGame = Time.time;
		readTime = true;
		// The halving is integer division, so currentglouse 4 and currentPower 5 give 4 + 2 = 6.
		currentStrength = StaticVariables.currentglouse + ( (StaticVariables.currentPower)/2 );
		currentShield =   StaticVariables.currentJacket;
		gotStars = 0;
		hitRatio = 0;
    }
		
	/// <summary>
	/// A leg hit scores 18 and any other hit scores 8, with ScoreParticle.val set to the same
	/// amount.
	/// </summary>
	public void IncreaseScore(bool fromLeg)
	{
        if (fromLeg)
        {
            ScoreParticle.val = 18;
            currentScore += 18;
        }
        else
        {
            ScoreParticle.val = 8;
            currentScore += 8;
        }
    }

    public void OnlevelComplete()
	{
        AudioManager._instance._camAudio.PlayOneShot(AudioManager._instance.levelCompleted);
        Buttons.myScript.Is_ExitCanShow = false;
		Vector3 mynewLoc=CameraEffect._instance.target.transform.localPosition;
		
		// Both branches set z to 2, so the camera target moves to z = 2 whichever way the
		// character faces.
		if( CharacterControl._instance.transform.rotation.y > 0 )
		{
			mynewLoc.z=2f;
		}
		else
		{
			mynewLoc.z=2f;
		}
		
	    CameraEffect._instance.target.transform.localPosition = mynewLoc;
		
		  _state = gameState.levelCompleted;
		_uiManager.playAreaUi.SetActive(false);
		// Save current Score

		int totalScore = PlayerPrefs.GetInt(playerprefsStrings.totalScore.ToString());
		// Adds this round's score and the level reward to the stored running total; for example,
		// 100 stored, score 26 and reward 50 give 176.
		totalScore = totalScore + currentScore + reward;
		PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(), totalScore);
		
		if(PlayerPrefs.GetInt(playerprefsStrings.BestScore.ToString()) < PlayerPrefs.GetInt(playerprefsStrings.totalScore.ToString())) 
		{
			PlayerPrefs.SetInt(playerprefsStrings.BestScore.ToString(), totalScore);
			print("Best : "+PlayerPrefs.GetInt(playerprefsStrings.BestScore.ToString()));
		}
		
		readTime = false;
        _uiManager.levelCompHits.text = string.Empty + currentHits.ToString();
        _uiManager.levelCompreward.text = string.Empty + reward.ToString();
        _uiManager.levlCompTime.text = string.Empty + ((int)gameTime).ToString();
        _uiManager.levlCompTarget.text = string.Empty + targetCount.ToString();
        _uiManager.totalScoreVal.text = totalScore.ToString();

        // Invoke runs on scaled time, so at 0.6 speed OnDelayComplete fires after about 2.5 real
        // seconds.
        Time.timeScale = 0.6f;
		Invoke("OnDelayComplete", 1.5f);
		// Reads the stars that Update lit; each later check overwrites the earlier one, so the
		// highest lit star sets the count.
		if(_uiManager.stars[0].enabled)
		{
			gotStars = 1;
		}
		if(_uiManager.stars[1].enabled)
		{
			gotStars = 2;
		}
		if(_uiManager.stars[2].enabled)
		{
			gotStars = 3;
		}
		
		// Unlocks the next level only when the played level is the highest unlocked, up to a cap
		// of 20; for example, unlockedLevels 5 and selectedLevel 4 give 5 <= 5, so the count
		// becomes 6.
		if(StaticVariables.unlockedLevels <= StaticVariables.selectedLevel + 1)
        {
            if(StaticVariables.unlockedLevels < 20)
		    StaticVariables.unlockedLevels++;
        }
        PlayerPrefs.SetInt(playerprefsStrings.unlockedLevls.ToString(), StaticVariables.unlockedLevels);

        LevelFailCount1 = 0;
        LevelFailCount2 = 0;

    }

	void CallRateAfterDelay()
	{
		if(!PlayerPrefs.HasKey(MyGamePrefs.Is_Rated))
		{
		}
	}

	public void OnDelayComplete()
	{
		CharacterControl._instance._self.SetTrigger("OnLevelComplete");
		_uiManager.levelComplete.gameObject.SetActive(true);
		_uiManager.levelComplete.PlayAnimations(false);

		// Each earned star scales up from zero, with the stars starting 0.1 s apart after a 2 s
		// delay.
		for(int i = 0;i< gotStars;i++)
		{
			_uiManager.levelCompleteStars[i].enabled = true;
			 iTween.ScaleFrom(_uiManager.levelCompleteStars[i].gameObject,iTween.Hash( "x",0,"y",0, "easetype", iTween.EaseType.easeOutBack, "time", 0.5f,"delay",i * 0.1f + 2f)); 
	    }
        Debug.Log("Lc here");

        // Uses its own PlayerPrefs keys, separate from the StaticVariables unlock count above, and
        // stores selectedLevel + 1 unless the stored total is already ahead.
        int selectedLevel = PlayerPrefs.GetInt("SelectedLevel");
        int totalUnlockedLevel = PlayerPrefs.GetInt("TotalUnlockedLevels");
        if (selectedLevel >= totalUnlockedLevel)
        {
            PlayerPrefs.SetInt("TotalUnlockedLevels", (selectedLevel + 1));
        }

        Invoke("DisplayAd", 1f);
    }

    /// <summary>
    /// Scheduled by both the completion and the fail paths.
    /// </summary>
    void DisplayAd()
    {
        Debug.Log("Ad here");
        
        GameConfigs.mee.ShowAd();
    }

	public void OnLevelFail()
	{
        Buttons.myScript.Is_ExitCanShow = false;
        AudioManager._instance._camAudio.PlayOneShot(AudioManager._instance.levelFial);
        // The two fail counters are separate and are both cleared on a win. Five fails takes
        // priority, so counter two is checked on the next call instead.
        LevelFailCount1++;
        LevelFailCount2++;
	 // Counter one is reset only when the prompt is scheduled, so with 20 levels unlocked it
	 // climbs past 5 and this branch stops matching until a win.
	 if(LevelFailCount1 == 5)
        {   
            if(PlayerPrefs.GetInt(playerprefsStrings.unlockedLevls.ToString()) < 20)
            {
            Invoke("ShowUnlockAllPopUp", 1.5f);
            LevelFailCount1 = 0;
            }
        }
        else if(LevelFailCount2 >= 3)
        {
            // The skip offer comes only on the highest unlocked level while fewer than 20 are
            // unlocked. The counter resets on every check either way.
            if(StaticVariables.unlockedLevels == StaticVariables.selectedLevel + 1)
            {
                if(StaticVariables.unlockedLevels < 20)
		        Invoke("ShowSkipLevelPopUp", 3f);
            }

            LevelFailCount2 = 0;
        }
        print(" Count : " + StaticVariables.unlockedLevels + " StaticVariables.selectedLevel :" +  StaticVariables.selectedLevel);
		_uiManager.playAreaUi.SetActive(false);
		_state =gameState.levelFailed;

        _uiManager.levelFail.gameObject.SetActive(true);
        _uiManager.levelFail.PlayAnimations(false);
        
		Invoke("DisplayAd", 1.2f);
    }

        public void ShowSkipLevelPopUp()
        {
            SkipLevelPopUp.gameObject.SetActive(true);
            print("Unlock this Level with some coins Here");
        }
	
      /// <summary>
      /// Shows the fail panel without the sound, counter changes or ad that OnLevelFail adds.
      /// </summary>
      public void ShowLfPage()
      {
         _state =gameState.levelFailed;
        _uiManager.levelFail.gameObject.SetActive(true);
        _uiManager.levelFail.PlayAnimations(false);

      }
        void ShowUnlockAllPopUp()
        {
            print("Unlock All Levels Here");
        }
	
	// Update is called once per frame
	void Update () {
		
		if(readTime)
		{
             // Frozen once OnlevelComplete clears readTime, so the completion panel shows the time
             // at the moment the level ended.
             gameTime = Time.time - startTimeofGame;
        }
		
		// Nothing is updated before the first hit; after that, 7 hits of a target of 10 give 0.7,
		// which lights stars one and two.
		if( currentHits !=0 )
		{
		hitRatio =((float)currentHits/targetHits);
        _uiManager.scoreBarDown.fillAmount = hitRatio;
			// Stars are only ever switched on, and the two higher thresholds are checked only
			// inside the 0.2 branch.
			if(hitRatio > 0.2f)
			{
				 if(!_uiManager.stars[0].enabled)
				{
					_uiManager.stars[0].enabled = true;
				}
				if( hitRatio> 0.6f)
				{
					if(!_uiManager.stars[1].enabled)
				    {
					   _uiManager.stars[1].enabled = true;
				   }
				}
				if(hitRatio > 0.9f)
				{
					if(!_uiManager.stars[2].enabled)
				   { 
					_uiManager.stars[2].enabled = true;
				   }
				}
			}
		}
	}
#endregion
}
