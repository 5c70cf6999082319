using UnityEngine;
using UnityEngine.SceneManagement;

namespace FPSWeapons
{
    /// <summary>
    /// Gameplay hub: the mission being played and the scene's main parts.
    /// </summary>
    public class GameController : MonoBehaviour
    {
        private static GameController _instance;
        public static GameController Instance
        {
            get
            {
                if (!_instance)
                {
                    _instance = FindObjectOfType<GameController>();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Stored by MissionSelection before the gameplay scene loads.
        /// </summary>
        [HideInInspector]
        public int missionNo;

        public UIController uiController;
        public InventorySystem inventory;
        public MissionHandler currentMissionHandler;
        public PlayerController playerController;

        void Awake()
        {
            missionNo = PlayerPrefs.GetInt("CurrentMission", 1);
        }

        /// <summary>
        /// Replays the mission as MainMenuController loads it: gameplay scene 1, then map scene 2
        /// (missions 1–15) or 3 (above 15) added.
        /// </summary>
        public void OnLoadLevelAditive()
        {
            SceneManager.LoadScene(1);
            SceneManager.LoadScene(missionNo > 15 ? 3 : 2, LoadSceneMode.Additive);
        }
    }
}
