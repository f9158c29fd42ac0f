/*
 * Pauses the game while this object is active and resumes it when the object is deactivated.
 * Enabling it turns off player movement, stops time, frees the cursor and pauses music, wind, area
 * audio and the chronometer. Disabling it reverses each of these steps and resets the menu to its
 * main panel. The button handlers switch panels, reload scenes or quit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuPauseGUI : MonoBehaviour
{
    [SerializeField]private SS_Movement player;
    [SerializeField] CharacterMovement characterMovement;
    public SS_MusicManager musicPlayer;
    public AudioSource windSFX;
    public GameObject menuPauseGUI;
    public GameObject optiosMenu;
    public List<AudioSource> areas;
    // Start is called before the first frame update
    private void Start()
    {
        // OnEnable has already run by this point, so deactivating here triggers OnDisable, which
        // undoes that pause and leaves the menu hidden at startup.
        this.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        player.enabled = false;
        Time.timeScale = 0f;
        characterMovement.enabled = false;
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

        if (musicPlayer != null)
        {
            musicPlayer.PauseAll();
        }
        if(windSFX != null)
        {
            windSFX.Pause();
        }
        for (int i = 0; i < areas.Count; i++)
        {
            if(areas[i] != null)
            {
                areas[i].Pause();
            }
        }
        Chronometer.Pause();
    }
    private void OnDisable()
    {
        player.enabled = true;
        Time.timeScale = 1;
        // Restores the main panel so the next opening never starts on the options panel.
        menuPauseGUI.SetActive(true);
        optiosMenu.SetActive(false);
        characterMovement.enabled = true;

        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        if (musicPlayer != null)
        {
            musicPlayer.ResumeAll();
        }
        if (windSFX != null)
        {
            windSFX.UnPause();
        }
        for (int i = 0; i < areas.Count; i++)
        {
            if (areas[i] != null)
            {
                areas[i].UnPause();
            }
        }
        Chronometer.Resume();
    }

    public void Resume()
    {
        // Deactivating triggers OnDisable, which does all the resuming.
        this.gameObject.SetActive(false);
    }

    public void Menu()
    {
        // Time scale is global and persists across scene loads, so without this reset the loaded
        // scene would start frozen.
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }

    public void Restart()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void Exit()
    {
        Application.Quit();
    }

    public void Options()
    {
        menuPauseGUI.SetActive(false);
        optiosMenu.SetActive(true);
    }

    public void CloseOptions()
    {
        menuPauseGUI.SetActive(true);
        optiosMenu.SetActive(false);
    }
}
