/*
 * Puts the inspector's level name in NextLevelManager.name for LoadLevel to read, then loads the
 * PlayWait scene.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
public class LevelToLoad : MonoBehaviour
{
    [SerializeField] private string levelName;

    public void LoadLevel(){
        NextLevelManager.name = levelName;
        SceneManager.LoadScene("PlayWait");
    }
}
