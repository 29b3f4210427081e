/*
 * When enabled, the UI element jumps half a screen width and/or height away from its anchored
 * position, then iTween slides it back with the configured ease, delay and time.
 */
using UnityEngine;

public class ButtonMovement : MonoBehaviour {
	public bool xDir;
	public bool fromLeft;
	public bool yDir;
	public bool fromTop;
	public bool alphaTexture;
	public float delay;
	public float time;
	public iTween.EaseType  _easeType;
	private float AddVal;
	private float xval;
	private float yval;
	private RectTransform _thisRECT;

	void OnEnable () {
		_thisRECT = transform.GetComponent<RectTransform>();
		Vector2 _tempPos = _thisRECT.anchoredPosition;
		if (xDir) {
			if(fromLeft)
			{
				_tempPos.x -= Screen.width/2;
			}
			else {
				_tempPos.x += Screen.width/2;
			}
		}
		if (yDir) {
			if(fromTop)
			{
				_tempPos.y -= Screen.height/2;
			}
			else {
				_tempPos.y += Screen.height/2;
			}
		}

		Vector2 _pivotval = _thisRECT.pivot;
		// With a pivot x of 1 the tween ends at half the screen width instead of the original x; a
		// width of 800 gives 400.
		if (_pivotval.x == 1)
			xval = Screen.width / 2;
		else
			xval = _thisRECT.anchoredPosition.x;
		if (_pivotval.y == 1)
			yval = Screen.height / 2;
		else
			yval = _thisRECT.anchoredPosition.y;
		// Applied only after xval and yval are read, so they hold the original position rather
		// than the offset one.
		_thisRECT.anchoredPosition = _tempPos;

		iTween.MoveTo(gameObject, iTween.Hash("x", xval, "y", yval,    "easetype", _easeType ,"delay", delay, "time", time, "islocal", true));


	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
