/*
 * Downloads an image from a URL on a new GameObject and reports it through OnLoad, passing the
 * texture on success or null on any error, then disposes the request.
 */
using UnityEngine;
using System.Collections;
using System;

public class WWWTextureLoader : MonoBehaviour {
	private string _url;

	public event Action<UnityEngine.Texture2D> OnLoad = delegate {};

	public static WWWTextureLoader Create()
	{
		var gameObject = new GameObject("WWWTextureLoader");
		return gameObject.AddComponent<WWWTextureLoader>();
	}

	public void LoadTexture(string url)
	{
		_url = url;
		StartCoroutine(this.LoadCoroutine());
	}

	IEnumerator LoadCoroutine() {
		var www = new WWW(_url);
		yield return www;
		if (www.error == null) {
			OnLoad(www.texture);
		}
		else
		{
			OnLoad(null);
		}
		www.Dispose();
	}
}
