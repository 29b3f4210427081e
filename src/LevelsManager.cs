/*
 * On start, registers itself with GameManager and moves the camera and player to the selected
 * level's positions. It then activates that level immediately when the tutorial is pending, or
 * after three seconds otherwise.
 */
using UnityEngine;

public class LevelsManager : MonoBehaviour {
	
	public GameObject[] levls;
	public GameObject[] startPos;
	public GameObject[] camPos;
	public GameObject tutoreialObj;
	public int[] nextEnemyCount;
	public int selectedCam;

	void OnEnable () {
	
	}
	// Use this for initialization
	void Start () {


		GameManager._instance._levelManager = this;

		// The camera is parented to the chosen anchor only to copy its pose, then detached below.
		CameraEffect._instance.transform.parent = camPos[selectedCam].transform;
		CameraEffect._instance.transform.localPosition = Vector3.zero;
		CameraEffect._instance.transform.localRotation = Quaternion.Euler (Vector3.zero);

		// Levels cycle through five slots, so level 7 uses index 2.
		CharacterControl._instance.transform.position = startPos[StaticVariables.selectedLevel % 5].transform.position;
		CharacterControl._instance.target = startPos[StaticVariables.selectedLevel % 5].transform.position;

		CameraEffect._instance.transform.parent = null;
		if (StaticVariables.tutoShown == "false") {
			levls [StaticVariables.selectedLevel % 5].SetActive (true);
		} else {
			Invoke ("After", 3f);
		}

		if (StaticVariables.tutoShown == "false"){
			tutoreialObj.gameObject.SetActive(true);
		}
	}

	void After(){
		levls [StaticVariables.selectedLevel % 5].SetActive (true);
	}

	
}
