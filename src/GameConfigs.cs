/*
 * Persistent ad and launch controller. Awake keeps the object across scene loads and publishes it
 * as the static mee, and Start schedules an interstitial request at 0.2 s and the NewMenu scene at
 * 0.5 s.
 */
using UnityEngine;
using Prime31;
using UnityEngine.Advertisements;

public class GameConfigs : MonoBehaviour
{
    public static bool LoadedNextScene = false;

    private bool needMenuAd;
    int ourad;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        mee = this;
    }

    public static GameConfigs mee = null;

    // Use this for initialization
    void Start()
    {

        Invoke("RequestAdmob",0.2f);
        Invoke("LoadMenu", 0.5f);
        if(!PlayerPrefs.HasKey("isFirstTimeLaunch"))
        {
            PlayerPrefs.SetInt("isFirstTimeLaunch",1);
        }
       
    }

    public void ShowMoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }

    void LoadMenu()
    {
        Application.LoadLevel("NewMenu");
    }
    
    void RequestAdmob()
    {
        
        if (PlayerPrefs.GetInt("NoAdsBuy",0) !=1)
        {
            AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
        }
    }
    public void ShowAd()
    {
        Debug.Log("in  Show ad...");
        
        // Ads are skipped while isFirstTimeLaunch is 1 or NoAdsBuy is 1. The flag becomes 2
        // afterwards either way, so the first call after install shows nothing and later calls may
        // show an ad.
        if(PlayerPrefs.GetInt("isFirstTimeLaunch") !=1 && PlayerPrefs.GetInt("NoAdsBuy") !=1 )
        {

            if (AdMobAndroid.isInterstitalReady())
            {
                AdMobAndroid.displayInterstital();
                // A shown interstitial is followed by a fresh request 120 s later.
                Invoke("RequestAdmob", 120);
            }
            else
            { 
                Advertisement.Show();
            }

        }
        PlayerPrefs.SetInt("isFirstTimeLaunch",2);
    }
}
