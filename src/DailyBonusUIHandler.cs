/*
 * Shows the daily-bonus card for the current streak day and pays out its score reward when it is
 * claimed. Start reads the streak count and the claimed flag from PlayerPrefs, which
 * DailyBonusScript's Awake updates. When both objects are active at scene load, every Awake runs
 * before any Start, so those values are already current. Claim then works on the cached copies and
 * writes the claimed flag and the new total score back to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyBonusUIHandler : MonoBehaviour {
	
	/// <summary>
	/// Day cards, indexed by streak day minus one.
	/// </summary>
	public  Image[] _ButtonImg;
	/// <summary>
	/// Highlights are indexed by the clamped streak day itself, so a streak of five or more uses
	/// index 5 and the array needs at least six entries.
	/// </summary>
	public  Image[] _HighLight;
	public Image _dailyBonus;
	/// <summary>
	/// Cached once in Start; Claim checks these copies rather than reading PlayerPrefs again.
	/// </summary>
	int mi_dayCount;
	int mi_claimed;//claimed

	void Awake(){
	}


	// Use this for initialization
	void Start () {
		
		mi_dayCount = PlayerPrefs.GetInt(StaticVariables._dailyBonusDaysCount);
		mi_claimed = PlayerPrefs.GetInt(StaticVariables._dailyBonusClaimed);
		
		Debug.Log ("mi_claimed: " + mi_claimed);
		// The claim panel stays visible only while today's bonus is unclaimed (flag 0).
		if (mi_claimed == 0) {
			_dailyBonus.gameObject.SetActive(true);
		}
		else {
			_dailyBonus.gameObject.SetActive(false);
		}
		

		
		setDataBasedOnSelected ();
		
	}


	void setDataBasedOnSelected(){
		
		// Every card is first hidden and made non-clickable so that only today's card ends up
		// shown.
		for (int i = 0; i < _ButtonImg.Length; i++) {
			_ButtonImg[i].raycastTarget = false;
			_ButtonImg[i].gameObject.SetActive(false);
			
			
		}

		// Streaks longer than five keep showing the fifth card: a stored count of 7 is clamped to
		// 5, which shows _ButtonImg[4] and _HighLight[5].
		int continuousDayCount = PlayerPrefs.GetInt(StaticVariables._dailyBonusDaysCount);
		if (continuousDayCount > 5) {
			continuousDayCount = 5;
		}
		Debug.Log (" continuousDayCount : " + continuousDayCount);
		_ButtonImg [continuousDayCount-1].gameObject.SetActive (true);
		_HighLight [continuousDayCount].gameObject.SetActive (true);
		}
		

	/// <summary>
	/// Button argument must equal the stored streak day, or be 5 for the longer streaks that show
	/// the day-5 card, and the bonus must be unclaimed; any other press does nothing.
	/// </summary>
	public void Claim(int _claimBonus){
		// Each case hides the matching card and the panel and marks the bonus claimed, so a second
		// press in this session fails the check. It also adds the day's reward to the stored total
		// score: 100, 250, 250, 500, then 750 from day five onward.
		switch (_claimBonus) {
		case 1:
			if(mi_dayCount == 1 && mi_claimed == 0){
				
				_ButtonImg[0].gameObject.SetActive(false);
				_dailyBonus.gameObject.SetActive(false);
				mi_claimed = 1;
				PlayerPrefs.SetInt (StaticVariables._dailyBonusClaimed,mi_claimed);
				PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(), PlayerPrefs.GetInt(playerprefsStrings.totalScore.ToString()) + 100);
				
			}
			break;
		case 2:
			if(mi_dayCount == 2 && mi_claimed == 0){
				
				_ButtonImg[1].gameObject.SetActive(false);
				_dailyBonus.gameObject.SetActive(false);
				mi_claimed = 1;
				PlayerPrefs.SetInt (StaticVariables._dailyBonusClaimed,mi_claimed);
				PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(), PlayerPrefs.GetInt(playerprefsStrings.totalScore.ToString()) + 250);
				
			}
			break;
		case 3:
			if(mi_dayCount == 3 && mi_claimed == 0){
				
				_ButtonImg[2].gameObject.SetActive(false);
				_dailyBonus.gameObject.SetActive(false);
				mi_claimed = 1;
				PlayerPrefs.SetInt (StaticVariables._dailyBonusClaimed,mi_claimed);
				PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(), PlayerPrefs.GetInt(playerprefsStrings.totalScore.ToString()) + 250);
				
			}
			break;
		case 4:
			if(mi_dayCount == 4 && mi_claimed == 0){
				
				_ButtonImg[3].gameObject.SetActive(false);
				_dailyBonus.gameObject.SetActive(false);
				mi_claimed = 1;
				PlayerPrefs.SetInt (StaticVariables._dailyBonusClaimed,mi_claimed);
				PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(), PlayerPrefs.GetInt(playerprefsStrings.totalScore.ToString()) + 500);
				
			}
			break;
		case 5:
			// Uses >= so that a streak of 7 still earns the day-five reward of 750 when the button
			// passes 5.
			if(mi_dayCount >= 5 && mi_claimed == 0){
				
				_ButtonImg[4].gameObject.SetActive(false);
				_dailyBonus.gameObject.SetActive(false);
				mi_claimed = 1;
				PlayerPrefs.SetInt (StaticVariables._dailyBonusClaimed,mi_claimed);
				PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(), PlayerPrefs.GetInt(playerprefsStrings.totalScore.ToString()) + 750);
				
			}
			break;

		// Needs an exact stored count of 6; it hides _ButtonImg[5] and adds 1000.
		case 6:
			if(mi_dayCount == 6 && mi_claimed == 0){
				
				_ButtonImg[5].gameObject.SetActive(false);
				_dailyBonus.gameObject.SetActive(false);
				mi_claimed = 1;
				PlayerPrefs.SetInt (StaticVariables._dailyBonusClaimed,mi_claimed);
				PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(), PlayerPrefs.GetInt(playerprefsStrings.totalScore.ToString()) + 1000);
				
			}
			break;

		}
	}
}
