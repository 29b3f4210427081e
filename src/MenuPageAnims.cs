/*
 * Plays the main menu's entrance: the title grows from zero scale, then the Play and Store buttons
 * rise from 1000 units below at 1 and 1.5 seconds, and an ad is requested.
 */
using UnityEngine;

public class MenuPageAnims : MonoBehaviour {
	
	public GameObject Title,PlayBtn,StoreBtn;

	// Use this for initialization
	void Start () {
	
		iTween.ScaleFrom(Title,
		                 iTween.Hash("x",0,"y",0,
		            "time",0.8f,
		            "delay",0.1f,
		            "easetype",iTween.EaseType.easeOutBack));
		
		iTween.MoveFrom(PlayBtn,
		                iTween.Hash("y",-1000,
		            "time",0.8f,
		            "delay",1f,
		            "easetype",iTween.EaseType.easeOutBack));
		
		iTween.MoveFrom(StoreBtn,
		                iTween.Hash("y",-1000,
		            "time",0.8f,
		            "delay",1.5f,
		            "easetype",iTween.EaseType.easeOutBack));

		// Matches the Store button's delay.
		Invoke ("DisplayAd", 1.5f);


	}

	void DisplayAd()
	{
		Debug.Log ("Ad here");
		GameConfigs.mee.ShowAd();
	}
	
}
