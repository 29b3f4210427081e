/*
 * Holds a serialized quality slider reference and a public quality level; Awake does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class QualityManager : MonoBehaviour
{
    [SerializeField]
    private Slider qualitySlider;

    public int qualityLevel;

    void Awake()
    {
    }
}
