/*
 * Shows or hides the walk and energy UI objects, sets the energy slider value, and starts or stops
 * the energy spend particle system.
 */
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;

public class PlayerUI : MonoBehaviour
{
    [Header("Walk")]
    [SerializeField] private GameObject walkUI;

    [SerializeField] private Slider energySlider;
    [SerializeField] private GameObject EnergyUI;
    [SerializeField] private ParticleSystem energySpendParticle;
    public void UpdateEnergySliderValue(float value)
    {
        energySlider.value = value;
    }

    public void ShowEnergySlider()
    {
        EnergyUI.SetActive(true);
    }

    public void UnShowEnergySlider()
    {
        EnergyUI.SetActive(false);
    }

    public void ActivateEnergySpendParticle()
    {
        // Checking isPlaying first means repeated calls, such as one per frame, do not restart the
        // particle effect.
        if (!energySpendParticle.isPlaying)
        {
            energySpendParticle.Play();
        }
    }

    public void DisableEnergySpendParticle()
    {
        // Stop is only called while the effect is playing, so calling this when idle does nothing.
        if (energySpendParticle.isPlaying)
        {
            energySpendParticle.Stop();
        }
    }

    public void ShowWalkUI()
    {
        walkUI.SetActive(true);
    }

    public void UnShowWalkUI()
    {
        walkUI.SetActive(false);
    }
}
