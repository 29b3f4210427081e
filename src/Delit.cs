using UnityEngine;

public class Delit : MonoBehaviour {
    public static Delit myScript;
    // Use this for initialization
    void Awake()
    {
        myScript = this;
    }
    void Start () {
        // Every start sets the unlocked level count to 20.
        PlayerPrefs.SetInt(playerprefsStrings.unlockedLevls.ToString(), 20);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
