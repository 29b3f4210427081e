/*
 * Keeps the attached object alive across scene loads, starting in Awake.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
	void Awake()
	{
	DontDestroyOnLoad(gameObject);
	}
	
}
