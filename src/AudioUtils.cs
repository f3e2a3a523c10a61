/*
 * Ties one UI slider to one exposed mixer volume, chosen by the slider's GameObject name. Start
 * restores the slider to its saved value, or 0.5 when none is saved. SetVolume converts each new
 * value to decibels, sets it on the mixer and saves it. A slider with any other name does nothing.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class AudioUtils : MonoBehaviour
{
    public AudioMixer mixer;
    public Slider slider;
    private const string MUSIC_EXPOSED = "MusicVol";
    private const string SFX_EXPOSED = "SFXVol";
    private const string MUSIC_KEY = "music";
    private const string SFX_KEY = "sfx";

    // Set up the current slider value
    public void Start()
    {
        switch(slider.name)
        {
            case "Music Slider":
                slider.value = PlayerPrefs.GetFloat(MUSIC_KEY, 0.5f);
                break;
            case "SFX Slider":
                slider.value = PlayerPrefs.GetFloat(SFX_KEY, 0.5f);
                break;
        }
    }

    // Set levels appropriately per the slider
    public void SetVolume(float volume)
    {
        switch(slider.name)
        {
            case "Music Slider":
                // 20·log10 maps 1 to 0 dB and 0.5 to about -6 dB; music sits 10 dB lower, so 1
                // gives -10 dB.
                mixer.SetFloat(MUSIC_EXPOSED, Mathf.Log10(volume) * 20f - 10f);
                PlayerPrefs.SetFloat(MUSIC_KEY, volume);
                break;
            case "SFX Slider":
                mixer.SetFloat(SFX_EXPOSED, Mathf.Log10(volume) * 20f);
                PlayerPrefs.SetFloat(SFX_KEY, volume);
                break;
        }
        PlayerPrefs.Save();
    }
}
