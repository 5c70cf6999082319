using UnityEngine;
using UnityEngine.SceneManagement;

namespace FPSWeapons
{
    /// <summary>
    /// Sits on the loading screen; Level loads a scene by build index.
    /// </summary>
    public class Loading : MonoBehaviour
    {
        public void Level(int index)
        {
            SceneManager.LoadScene(index);
        }
    }
}
