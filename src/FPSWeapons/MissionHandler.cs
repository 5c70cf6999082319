/*
 * Steps through an ordered list of objectives. Awake selects the first, and each NextMission call
 * moves currentObjective and currentMissionType on by one. The call after the last objective marks
 * the mission complete, raises the saved UnlockedMission to the mission after
 * GameController.Instance.missionNo, and reports completion to AdsManager.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FPSWeapons
{
    /// <summary>
    /// Walks the mission's objectives in order; finishing the last completes the mission.
    /// </summary>
    public class MissionHandler : MonoBehaviour
    {
        public enum MissionType
        {
            PickHealth,
            PickShield,
            PickWeapon
        }

        public List<MissionType> objectives;

        [HideInInspector]
        public MissionType currentMissionType;

        int currentObjective;
        bool isComplete;

        void Awake()
        {
            if (objectives.Count > 0)
            {
                currentMissionType = objectives[0];
            }
        }

        public void NextMission()
        {
            // Once complete, further calls return here, so OnGameComplete fires once per mission.
            if (isComplete)
            {
                return;
            }
            currentObjective++;
            if (currentObjective < objectives.Count)
            {
                currentMissionType = objectives[currentObjective];
                return;
            }
            isComplete = true;
            // Replaying an older mission never lowers the progress.
            int next = GameController.Instance.missionNo + 1;
            // Example: finishing mission 5 stores 6 only if UnlockedMission, which defaults to 1,
            // is below 6.
            if (next > PlayerPrefs.GetInt("UnlockedMission", 1))
            {
                PlayerPrefs.SetInt("UnlockedMission", next);
            }
            AdsManager.Instance.OnGameComplete();
        }
    }
}
