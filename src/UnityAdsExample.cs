/*
 * Initializes Unity Ads on start with the Android game id, skipping the call when ads are
 * unsupported or already initialized.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsExample : MonoBehaviour
{
	[SerializeField] bool testMode = false;
	[SerializeField] string androidGameId = "YOUR_ANDROID_GAME_ID";
	[SerializeField] string iosGameId = "YOUR_IOS_GAME_ID";

	void Start() 
	{
		string gameId = androidGameId;
		if (Advertisement.isSupported && !Advertisement.isInitialized) 
		{
			Advertisement.Initialize(gameId, testMode);
		}
	}
}
