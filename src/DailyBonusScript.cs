using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Runs in Awake so the streak and claimed flag are settled before DailyBonusUIHandler.Start reads
/// them.
/// </summary>
public class DailyBonusScript : MonoBehaviour {
	// Use this for initialization

	void Awake () {
		if (!PlayerPrefs.HasKey (StaticVariables._dailyBonusDate)) { //when it is 1st time
			StaticVariables.isDailyBonusAvaliable=true;
			PlayerPrefs.SetString(StaticVariables._dailyBonusDate,DateTime.Today.ToString());
			PlayerPrefs.SetInt(StaticVariables._dailyBonusDaysCount,1);
			PlayerPrefs.SetInt(StaticVariables._dailyBonusClaimed,0); //_dailyBonusClaimed 1 means claimed,0 means not claimed
			

		}
		else{
			
			DateTime cur_date = DateTime.Today;
			// The stored date is always midnight from DateTime.Today, so the difference is a whole
			// number of days.
			DateTime last_date = DateTime.Parse(PlayerPrefs.GetString(StaticVariables._dailyBonusDate));
			
			// Get duration
			TimeSpan dayDif = cur_date - last_date;
			
			int current_Daycount=PlayerPrefs.GetInt(StaticVariables._dailyBonusDaysCount);
			
			// Exactly one day later extends the streak, e.g. count 2 on Monday becomes 3 on
			// Tuesday.
			if(dayDif.TotalDays ==1)//when it is next day
			{
				current_Daycount=current_Daycount+1;
				StaticVariables.isDailyBonusAvaliable=true;
				PlayerPrefs.SetInt(StaticVariables._dailyBonusClaimed,0);//reset claimed flag
				
			}
			else if(dayDif.TotalDays <= 0) //when it is same day
			{
				if(PlayerPrefs.GetInt(StaticVariables._dailyBonusClaimed)==0)
				{
					StaticVariables.isDailyBonusAvaliable=true;
				}
				else
				{
					StaticVariables.isDailyBonusAvaliable=false;
				}
				
			}
			else //when game not opened in between days
			{
				
				PlayerPrefs.SetInt(StaticVariables._dailyBonusClaimed,0);
				current_Daycount=1;
				StaticVariables.isDailyBonusAvaliable=true;
			}
			
			// Saving today every launch means the next comparison is against the most recent open,
			// not the last claim.
			PlayerPrefs.SetString(StaticVariables._dailyBonusDate,cur_date.ToString());
			PlayerPrefs.SetInt(StaticVariables._dailyBonusDaysCount,current_Daycount);
		}
	}
}
