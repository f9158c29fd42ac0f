using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Runs before default-order scripts, so saved volumes are on the mixer before other objects start.
/// </summary>
[DefaultExecutionOrder(-1)]
public class SS_MixerController : MonoBehaviour
{
    public AudioMixer audioMixer;

    private void Awake()
    {
        // Only keys already saved are applied. A missing key leaves that mixer value as authored.
        if (PlayerPrefs.HasKey("GeneralVolume")) {
            SetMasterVolume(PlayerPrefs.GetFloat("GeneralVolume"));
        }
        if (PlayerPrefs.HasKey("MusicVolume")) {
            SetMusicVolume(PlayerPrefs.GetFloat("MusicVolume"));
        }
        if (PlayerPrefs.HasKey("SFXVolume")) {
            SetSFXVolume(PlayerPrefs.GetFloat("SFXVolume"));
        }

        if (PlayerPrefs.HasKey("WindVolume")) {
            SetWindVolume(PlayerPrefs.GetFloat("WindVolume"));
        }
        if (PlayerPrefs.HasKey("StepsVolume")) {
            SetStepsVolume(PlayerPrefs.GetFloat("StepsVolume"));
        }
        if (PlayerPrefs.HasKey("CrystalVolume")) {
            SetCrystalVolume(PlayerPrefs.GetFloat("CrystalVolume"));
        }
    }

    /// <summary>
    /// Each setter writes an exposed mixer parameter by name. If the name is not exposed, SetFloat
    /// returns false and nothing changes.
    /// </summary>
    public void SetMasterVolume (float sliderVolume)
    {
        Debug.Log("SetMasterVolume " + sliderVolume.ToString());
        // Examples: 1 gives 0 dB, 0.5 about -6 dB and 0.1 gives -20 dB. A value of 0 gives
        // negative infinity.
        audioMixer.SetFloat("Master", Mathf.Log10(sliderVolume) * 20.0f); //passa de escala linear para logaritmica pq queremos controlar os dB
    }

    public void SetMusicVolume (float sliderVolume)
    {
        audioMixer.SetFloat("Music", Mathf.Log10(sliderVolume) * 20.0f); //passa de escala linear para logaritmica pq queremos controlar os dB
    }

    public void SetSFXVolume (float sliderVolume)
    {
        audioMixer.SetFloat("SFX", Mathf.Log10(sliderVolume) * 20.0f); //passa de escala linear para logaritmica pq queremos controlar os dB
    }

    public void SetWindVolume(float sliderVolume) {
        audioMixer.SetFloat("Wind", Mathf.Log10(sliderVolume) * 20.0f); //passa de escala linear para logaritmica pq queremos controlar os dB
    }

    public void SetCrystalVolume(float sliderVolume) {
        audioMixer.SetFloat("Crystals", Mathf.Log10(sliderVolume) * 20.0f); //passa de escala linear para logaritmica pq queremos controlar os dB
    }

    public void SetStepsVolume(float sliderVolume) {
        audioMixer.SetFloat("Steps", Mathf.Log10(sliderVolume) * 20.0f); //passa de escala linear para logaritmica pq queremos controlar os dB
    }
}
