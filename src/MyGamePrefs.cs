/*
 * Holds a static script reference and a static key string, Is_Rated.
 */
using UnityEngine;

public class MyGamePrefs : MonoBehaviour
{
	public static MyGamePrefs myScript;
	public static string Is_Rated = "Is_RatedA";
}
