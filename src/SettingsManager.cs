/*
 * Keeps a look sensitivity and a Y-axis inversion flag set by UI callbacks; resetting restores
 * sensitivity 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsManager : MonoBehaviour {

    public float sensitivity;
    public bool invert;

    public void Sensitivity(float sliderSens)
    {
        sensitivity = sliderSens;
    }

    public void ResetSensitivity()
    {
        sensitivity = 1f;
    }

    public void InvertYAxis()
    {
        invert = !invert;
    }
}
