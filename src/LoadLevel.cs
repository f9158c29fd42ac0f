/*
 * On start, has this object's loading screen manager load the scene named in
 * NextLevelManager.name.
 */
using Michsky.LSS;
using UnityEngine;

public class LoadLevel : MonoBehaviour
{

    public void Start()
    {
        gameObject.GetComponent<LoadingScreenManager>().LoadScene(NextLevelManager.name);
    }
}
