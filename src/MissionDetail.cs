/*
 * A single mission button: it shows its number or "Locked" depending on progress and passes taps
 * on to MissionSelection's pop-up.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionDetail : MonoBehaviour {
    public int no;
    public Sprite bgSprite;
    public Image iconImage;
    public Text titleText;
    public string title;
    public bool isLocked;

    public MissionSelection missionSelection;

    void Start()
    {
        if(iconImage)
            iconImage.sprite = bgSprite;
    }

    public void SetMissionDetail(int unlockedMission)
    {
        // Missions up to and including unlockedMission are open; with 5 unlocked, mission 6 shows
        // "Locked".
        if (no <= unlockedMission)
        {
            if(titleText)
                titleText.text = "Mission :" + no;
            if (iconImage)
            {
            }

            isLocked = false;
        }
        else
        {
            isLocked = true;
            if (titleText)
            {
                titleText.text = "Locked";
            }
            if (iconImage)
			{
			}
        }
    }

    public void OpenMission()
    {
        // No pop-up is shown when no MissionSelection is assigned.
        if (!missionSelection)
            return;

        missionSelection.ShowPopUp(this);
    }
}
