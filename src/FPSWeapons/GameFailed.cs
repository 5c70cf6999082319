/*
 * A failure screen that logs an analytics event with the mission number and pauses the game by
 * setting Time.timeScale to 0 each time it is enabled. The Home and Replay handlers set the time
 * scale back to 1, play a click, log the same event with one extra key, then load scene 0 or
 * reload the level additively. SetText stores and shows the failure message.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FPSWeapons {
    public class GameFailed : MonoBehaviour
    {
        [SerializeField]
        private string msg;
        [SerializeField]
        Text msgText;


        private void OnEnable()
        {

            AdsManager.Instance.SetEventWithParam("Mission Failed", new Dictionary<string, object>()
                {
                    { "Mission NO.", GameController.Instance.missionNo},
            
                });
            Time.timeScale = 0;

        }
        public void OnHomeButtonClick()
        {
            // Restored first so the pause set in OnEnable does not carry into the scene that loads
            // next.
            Time.timeScale = 1;
            AdsManager.Instance.OnHomeButton();
            SoundController.Instance.PlaySound(SoundController.SoundType.Click);
            AdsManager.Instance.SetEventWithParam("Mission Failed", new Dictionary<string, object>()
                {
                    { "Mission NO.", GameController.Instance.missionNo},
                    { "Home Button Click", 0}
                });
            GameController.Instance.uiController.LoadLevel(0);
        }

        public void OnReplayButtonClick()
        {
            Time.timeScale = 1;
            AdsManager.Instance.OnReplayButton();
            SoundController.Instance.PlaySound(SoundController.SoundType.Click);
            GameController.Instance.OnLoadLevelAditive();
            AdsManager.Instance.SetEventWithParam("Mission Failed", new Dictionary<string, object>()
                {
                    { "Mission NO.", GameController.Instance.missionNo},
                    { "Replay", 0}
                });
        }

        public void SetText(string _msg)
        {
            msg = _msg;
            msgText.text = msg;
        }

    }
}
