/*
 * Links two volume sliders to AppManager: SetVolumes copies the stored volumes into the sliders,
 * muting sets both sliders to zero, and only SaveVolumes writes the slider values back.
 */
using UnityEngine;

public class SettingsController : MonoBehaviour {

	public UISlider musicVolumeSlider;
    public UISlider soundVolumeSlider;

    public void MuteButton_OnClick()
    {
        musicVolumeSlider.value = 0.0f;
        soundVolumeSlider.value = 0.0f;
    }

    public void SetVolumes()
    {
        musicVolumeSlider.value = AppManager.Instance.MusicVolume;
        soundVolumeSlider.value = AppManager.Instance.SoundVolume;
    }

    public void SaveVolumes()
    {
        AppManager.Instance.SaveSettings(musicVolumeSlider.value, soundVolumeSlider.value);
    }
}
