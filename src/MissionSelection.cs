/*
 * Builds the mission list from stored progress and shows a detail pop-up for a tapped mission.
 * Start reads CurrentMission and UnlockedMission from PlayerPrefs, registers with
 * MainMenuController, updates each MissionDetail and fills the two group counters. ShowPopUp fills
 * the pop-up and asks PopupHandler to grow it from the tapped button to its placed position. The
 * play button saves the chosen mission and hands loading to MainMenuController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionSelection : MonoBehaviour {
    public List<MissionDetail> missions;

    [System.Serializable]
    public class MissionPopUp
    {
        public GameObject PopUp;
        public Text titleText;
        public Text cashText;
        public Text goldText;
        public Text timeText;
        public Image bgImage;
        public GameObject playButton;

        /// <summary>
        /// Set in Start and ShowPopUp rather than in the inspector.
        /// </summary>
        [HideInInspector]
        public Vector3 startPosition;
        [HideInInspector]
        public Vector3 endPosition;
        [HideInInspector]
        public Vector3 startScale;

		[Header("Animation")]
		[Range(1,10)]
		public float speed = 1;
    }
    public MissionPopUp missionPopUp;
    public PopupHandler popupHandler;
    public int currentMission;
    public int unlockedMission;

    [SerializeField]
    private Text missionOneText;
    [SerializeField]
    private Text missionTwoText;
    [SerializeField]
    private GameObject missionOneObj;
    [SerializeField]
    private GameObject missionTwoObj;
    [SerializeField]
    private GameObject missionMode;


    void Start()
    {
        // Needs a MainMenuController in the scene, since Instance returns null otherwise.
        MainMenuController.Instance.missionSelection = this;
		currentMission = PlayerPrefs.GetInt ("CurrentMission",1);
		unlockedMission = PlayerPrefs.GetInt ("UnlockedMission",1);

        //set Missions
		for (int i = 0; i < missions.Count; i++)
        {
            if (missions[i])
            {
                missions[i].SetMissionDetail(unlockedMission);
            }
        }

        // Taken once from where the pop-up sits in the scene, so every pop-up animation ends
        // there.
        missionPopUp.endPosition = missionPopUp.PopUp.transform.position;

		// Missions are counted as two groups of 15. With 18 unlocked, the first shows 15/15 and
		// the second 03/15; with 7 unlocked, the first shows 07/15 and the second "Locked". Values
		// below 10 get a leading zero.
		if(unlockedMission > 15)
		{
			missionOneText.text = "15/15";
			missionTwoText.text = unlockedMission - 15 < 10 ? "0" + (unlockedMission - 15) + "/15" : (unlockedMission - 15) + "/15";
		}
		else
		{
			missionTwoText.text = "Locked";
			missionOneText.text = unlockedMission < 10 ? "0" + unlockedMission + "/15" : unlockedMission + "/15";
		}
    }

    /// <summary>
    /// Each time the screen opens, the pop-up and both mission lists are hidden and the mode choice
    /// is shown.
    /// </summary>
    void OnEnable()
    {
        // hide popUp and levels..
        missionPopUp.PopUp.SetActive(false);
        missionOneObj.SetActive(false);
        missionTwoObj.SetActive(false);
        missionMode.SetActive(true);
    }

    public void OnPlayButtonClick()
    {
		PlayerPrefs.SetInt ("CurrentMission", currentMission);
		MainMenuController.Instance.OnLoadLevel ();
    }

    public void ShowPopUp(MissionDetail detail)
    {
        // Stored even for a locked mission; only the hidden play button keeps it from being
        // played.
        currentMission = detail.no;
        if (detail.isLocked)
        {
            missionPopUp.playButton.SetActive(false);
            missionPopUp.titleText.text = "LOCKED";
        }
        else
        {
            missionPopUp.playButton.SetActive(true);
            missionPopUp.titleText.text = "MISSION :" + currentMission;
        }

        // Reward and time values are random on each opening and are not taken from the mission.
        missionPopUp.cashText.text = "$ " + Random.Range(300, 1000);
        missionPopUp.goldText.text = "" + Random.Range(1, 20);
        missionPopUp.timeText.text = "" + Random.Range(120,300) + " sec";

        missionPopUp.PopUp.SetActive(true);
        missionPopUp.bgImage.sprite = detail.bgSprite;
        // A zero start scale and the button's position make the pop-up grow out of the tapped
        // mission.
        missionPopUp.startScale = Vector3.zero;
        missionPopUp.startPosition = detail.transform.position;
		lerpTime = 0;
		popupHandler.PlayPopUpAnimation (missionPopUp.speed, missionPopUp.PopUp.transform.position, missionPopUp.startPosition, missionPopUp.endPosition, missionPopUp.PopUp.transform.localScale, missionPopUp.startScale);
    }

	private float lerpTime;

    /// <summary>
    /// Steps once per frame by restarting itself until the pop-up reaches endPosition; Lerp clamps
    /// t at 1, which makes that final position exact.
    /// </summary>
    void PlayPopUpAnimation()
    {
        //scale pop up from zero to 1 to bg sprite is from detail..
        StopCoroutine("_PlayPopUpAnimation");
        StartCoroutine(_PlayPopUpAnimation());
    }

    IEnumerator _PlayPopUpAnimation()
    {
		lerpTime += Time.deltaTime * missionPopUp.speed;
		missionPopUp.PopUp.transform.position = Vector3.Lerp(missionPopUp.startPosition, missionPopUp.endPosition, lerpTime);
		missionPopUp.PopUp.transform.localScale = Vector3.Lerp(missionPopUp.startScale, Vector3.one, lerpTime);
        yield return null;
        if (!missionPopUp.PopUp.transform.position.Equals(missionPopUp.endPosition))
        {
            StopCoroutine("_PlayPopUpAnimation");
            StartCoroutine(_PlayPopUpAnimation());
        }
        else
            StopCoroutine("_PlayPopUpAnimation");
    }
}
