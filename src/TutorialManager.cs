/*
 * Steps the player through a fixed series of tap and swipe prompts. Start registers with
 * GameManager and calls ShowTuto after 2 s. Each ShowTuto call casts the counter number to
 * direcctionForTuto, sets _direction, the arrow and the text, clears tutoDone, and advances
 * number. ClearTextAndImage, called from elsewhere when a prompt is done, sets tutoDone, hides the
 * prompt and calls ShowTuto again after 1 s. When number reaches 7, completion is saved and the
 * After coroutine shows two closing messages before EnemyManager.SetNext.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour {

	public direcctionForTuto _direction;
	int number;
	public Image _arrow;
	public Image _textBoard;
	public string [] texts;
	public Text textTuto;
	public GameObject perfectBoard;
	/// <summary>
	/// Static so that other scripts can read it; it is true only between a finished prompt and the
	/// next one.
	/// </summary>
	public static bool tutoDone;
	void Start () {
		GameManager._instance._tutoManager = this;
		Invoke("ShowTuto",2);
	}
	/// <summary>
	/// Each closing message stays up for 1 s before the next fight is started.
	/// </summary>
	IEnumerator After()
	{

		textTuto.text = "Training Completed";
		_textBoard.enabled = true;
		yield return new WaitForSeconds(1);
		textTuto.text = "Lets Start Fight!!! ";
		_textBoard.enabled = true;
		yield return new WaitForSeconds(1);
		textTuto.text = string.Empty;
		_textBoard.enabled = false;
		EnemyManager._instance.SetNext();
	}
	public void ShowTuto()
	{
		Debug.Log(number);
		// Counters 0 to 6 are cast straight to the enum, so the enum's order sets the prompt order
		// and 7 ends the tutorial.
		if(number == 7)
		{
			StaticVariables.tutoShown ="true";
			// Written both to StaticVariables and to PlayerPrefs under tutoComplete, the key
			// UnlockSetter reads back into tutoShown.
			PlayerPrefs.SetString(playerprefsStrings.tutoComplete.ToString(),"true");
			StartCoroutine("After");
			_arrow.enabled = false;
			return;
		}
		switch(((direcctionForTuto)number))
		{
		case direcctionForTuto.tap:
			_direction = direcctionForTuto.tap;
			_arrow.enabled = false;
			tutoDone = false;
			textTuto.text = "Tap On Screen Right ToHit";
			_textBoard.enabled = true;
			break;
		case direcctionForTuto.left:
			_direction = direcctionForTuto.left;
			
			_arrow.enabled = true;
			// Right is shown by flipping the arrow around y, while the other directions rotate it
			// around z.
			_arrow.transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
			textTuto.text = "Swipe Left";
			tutoDone = false;
			_textBoard.enabled = true;
			break;
		case direcctionForTuto.leftUp:
			_direction = direcctionForTuto.leftUp;
			_arrow.enabled = true;
			_arrow.transform.rotation = Quaternion.Euler(new Vector3(0,0,-45));
			textTuto.text = "Swipe LeftUp";
			tutoDone = false;
			_textBoard.enabled = true;
			break;
		case direcctionForTuto.right:
			_direction = direcctionForTuto.right;
			_arrow.enabled = true;
			_arrow.transform.rotation = Quaternion.Euler(new Vector3(0,180,0));
			textTuto.text = "Swipe Right";
			tutoDone = false;
			_textBoard.enabled = true;
			break;
		case direcctionForTuto.rightUp:
			_direction = direcctionForTuto.rightUp;
			_arrow.enabled = true;
			_arrow.transform.rotation = Quaternion.Euler(new Vector3(0,0,-125));
			textTuto.text = "Swipe RightUp";
			tutoDone = false;
			_textBoard.enabled = true;
			break;
		case direcctionForTuto.up:
			_direction = direcctionForTuto.up;
			_arrow.enabled = true;
			_arrow.transform.rotation = Quaternion.Euler(new Vector3(0,0,-90));
			textTuto.text = "Swipe Up";
			tutoDone = false;
			_textBoard.enabled = true;
			break;
		case direcctionForTuto.tapLeft:
			_direction = direcctionForTuto.tapLeft;
			_arrow.enabled = false;
			tutoDone = false;
			textTuto.text = "Tap On Screen Left ToHit";
			_textBoard.enabled = true;
			// The left-tap step also has EnemyManager bring in the next tutorial enemy.
			EnemyManager._instance.SetNextTuto();
			break;
		}
		number++;
	}
	public void ClearTextAndImage()
	{
		tutoDone = true;
		_arrow.enabled = false;
		textTuto.text = string.Empty;
		_textBoard.enabled = false;
		Invoke("ShowTuto",1);
	}
}
