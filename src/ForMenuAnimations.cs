using UnityEngine;

/// <summary>
/// On each menu page and result panel. PlayAnimations(true) shrinks the page away and then
/// deactivates it; PlayAnimations(false) grows it in and, in the menu scene, makes it the
/// current page that the back key works from.
/// </summary>
public class ForMenuAnimations : MonoBehaviour {

	public Pages page;

	public void PlayAnimations(bool leaving)
	{
		if (leaving)
		{
			iTween.ScaleTo(gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "AfterLeave"));
		}
		else
		{
			if (MenuManager._instance != null)
			{
				MenuManager._instance._currentPage = page;
			}
			transform.localScale = Vector3.one;
			iTween.ScaleFrom(gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack));
		}
	}

	void AfterLeave()
	{
		gameObject.SetActive(false);
		transform.localScale = Vector3.one;
	}
}
