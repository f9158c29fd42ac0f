// Stand-in for the Michsky.LSS loading-screen asset: LoadScene loads the scene through SceneManager; the
// asset's own loading screen is not rebuilt.
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Michsky.LSS
{
    public class LoadingScreenManager : MonoBehaviour
    {
        public void LoadScene(string sceneName) => SceneManager.LoadScene(sceneName);
    }
}
