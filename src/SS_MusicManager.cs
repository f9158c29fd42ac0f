using UnityEngine;

/// <summary>
/// The level's layered music. All instruments play together from the start; only the first is heard
/// until each AddTrack trigger unmutes the next.
/// </summary>
public class SS_MusicManager : MonoBehaviour
{
    public static SS_MusicManager instance;
    public AudioSource[] instruments;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        for (int i = 0; i < instruments.Length; i++)
        {
            instruments[i].mute = i > 0;
            instruments[i].Play();
        }
    }

    public void AddNextInstrument()
    {
        // Does nothing once every instrument is heard.
        for (int i = 0; i < instruments.Length; i++)
        {
            if (instruments[i].mute)
            {
                instruments[i].mute = false;
                return;
            }
        }
    }

    public void PauseAll()
    {
        for (int i = 0; i < instruments.Length; i++)
        {
            instruments[i].Pause();
        }
    }

    public void ResumeAll()
    {
        for (int i = 0; i < instruments.Length; i++)
        {
            instruments[i].UnPause();
        }
    }
}
