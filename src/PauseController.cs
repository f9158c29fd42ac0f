using UnityEngine;

/// <summary>
/// Toggles the pause menu on Escape and gives it the audio sources it controls.
/// </summary>
public class PauseController : MonoBehaviour
{
    public GameObject menuPauseGUI;
    public GameObject timer;
    private MenuPauseGUI menuPauseGUIComponent;

    public void Awake()
    {
        menuPauseGUIComponent = menuPauseGUI.GetComponent<MenuPauseGUI>();
        // A missing "Wind" or "MusicManager" tagged object throws here, because GetComponent is
        // called on null.
        menuPauseGUIComponent.windSFX = GameObject.FindGameObjectWithTag("Wind").GetComponent<AudioSource>();
        menuPauseGUIComponent.musicPlayer = GameObject.FindGameObjectWithTag("MusicManager").GetComponent<SS_MusicManager>();
        foreach (var areaSound in GameObject.FindGameObjectsWithTag("AreaSound")) {
            menuPauseGUIComponent.areas.Add(areaSound.GetComponent<AudioSource>());
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape)) {
            menuPauseGUI.SetActive(!menuPauseGUI.activeSelf);
        }
        // The timer follows the menu only when "UseTimer" is 1, so it hides while the menu is
        // open, however the menu was closed.
        if (PlayerPrefs.HasKey("UseTimer") && PlayerPrefs.GetInt("UseTimer") == 1) {
            timer.SetActive(!menuPauseGUI.activeSelf);
        }
    }
}
