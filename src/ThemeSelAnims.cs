using UnityEngine;

public class ThemeSelAnims : MonoBehaviour {

    public GameObject HomeBtn;
    public GameObject moreBtn;
    // Use this for initialization
    void Start () {

            // Both buttons grow from zero scale to their editor size in 0.7 s, starting after 0.1
            // s.
            iTween.ScaleFrom(HomeBtn,iTween.Hash("x",0,"y",0,"time",0.7f,"delay",0.1f,"easetype",iTween.EaseType.easeOutElastic));
            iTween.ScaleFrom(moreBtn,iTween.Hash("x",0,"y",0,"time",0.7f,"delay",0.1f,"easetype",iTween.EaseType.easeOutElastic));

	}
	
	// Update is called once per frame
	void Update () {
	}
}
