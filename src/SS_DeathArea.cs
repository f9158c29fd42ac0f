/*
 * Toggles the pause menu each time Escape is released, and on collision with a Player-tagged
 * object calls that object's SS_Movement fall handler.
 */
using UnityEngine;

public class SS_DeathArea : MonoBehaviour
{
    [SerializeField]
    private GameObject menuPauseGUI;

    void Update ()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            menuPauseGUI.SetActive(!menuPauseGUI.activeSelf);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        //player fell
        if (collision.transform.tag == "Player") {
            collision.transform.GetComponent<SS_Movement>().MoveOnFall();
        }
        
    }
}
