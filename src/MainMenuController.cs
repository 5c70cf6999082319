/*
 * Drives the main menu. It keeps a list of screen objects and switches them on and off, and it
 * stores cash, gold and mission progress in PlayerPrefs. It passes audio, ad and purchase calls to
 * the SoundController and AdsManager singletons. Screens change in two ways: OpenScreen moves the
 * currentIndex/previousIndex pair, while OnLoadUnloadScreen fades, waits one second, swaps an
 * explicit pair and sets currentMenu, which OnBackButtonClick then reads to choose the way back.
 * Other scripts reach it through the lazily found Instance, and MissionSelection registers itself
 * here from its own Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuController : MonoBehaviour {

    /// <summary>
    /// Filled on the first Instance read and reused after that; a destroyed object tests false, so
    /// the scene is searched again.
    /// </summary>
    private static MainMenuController _instance;

    /// <summary>
    /// Returns null when no MainMenuController exists in the loaded scenes, so callers such as
    /// MissionSelection.Start need one to be present.
    /// </summary>
    public static MainMenuController Instance
    {
        get
        {
            //check if the instance is null
            if (!_instance)
            {
                _instance = FindObjectOfType<MainMenuController>();
            }

            if (_instance == null)
            {
                return null;
            }
            //returns the public instance
            return _instance;
        }
    }

	[HideInInspector]
	public MissionSelection missionSelection;

	[Header(" -- Reset All Values -- ")]
	public bool isResetAll;

	[Header ("Unlock All")]
	public bool unlockAll;

    /// <summary>
    /// Indexed by number in the calls below: 0 exit, 1 main, 2 mode, 3 store, 4 loading, 5 more
    /// games, 6 settings, 7 and 8 the two mission lists, and 9 is turned off on leaving the store.
    /// </summary>
    public List<GameObject> screens;
    /// <summary>
    /// Only OpenScreen changes this pair; OnLoadUnloadScreen swaps screens without touching it, so
    /// after such a swap the pair may not name the visible screen.
    /// </summary>
    [SerializeField] 
	private int currentIndex = 1; //Start the game with Screen 1
	[SerializeField] 
	private int previousIndex;
	private Coroutine screenRoutine;

    /// <summary>
    /// Name of the menu last entered through OnLoadUnloadScreen; OnBackButtonClick switches on it,
    /// so it must match one of the case strings there or a back press does nothing.
    /// </summary>
    [SerializeField]
    private string currentMenu;

    /*
     * Audio Controll..
     * */
    public Slider soundSlider;
    public Slider musicSlider;
    public Slider sensitivitySlider;

	/*
	 * Store Controll..
	 * */
	public Text cashText;
	public Text goldText;

    void Start()
    {
        currentMenu = "Main";
        //Reset Sound List
        FPSWeapons.SoundController.Instance.ClearSoundList();
        soundSlider.value = FPSWeapons.SoundController.Instance.soundVolume;
        musicSlider.value = FPSWeapons.SoundController.Instance.musicVolume;
        sensitivitySlider.value = FPSWeapons.SoundController.Instance.getSensitivity();
        FPSWeapons.SoundController.Instance.PlayMusic(FPSWeapons.SoundController.SoundType.MainMenu);

        // Adding zero only reads the stored totals and writes them to the labels; with no saved
        // values they show the defaults 100 and 10.
        SetTotalCash(0);
        SetTotalGold(0);
        AdsManager.Instance.ShowBanner();
		AdsManager.Instance.SetCanvas(this.gameObject);


		// Reset runs before unlock, so with both flags ticked the prefs are cleared first, then 30
		// missions are unlocked and cash becomes the default 100 plus 90000, giving 90100.
		if (isResetAll)
			OnResetAll ();

		if (unlockAll)
			UnlockAllLevels ();

		AdsManager.Instance.ShowBanner ();
		AdsManager.Instance.SetEvent ("Main Menu..");

		// Show Don't ask again popUp..
		if (!PlayerPrefs.GetString ("RemoveAds").Equals ("true")) {
			// The counter defaults to 1, so a fresh install shows nothing; the pop-up shows only
			// when the stored value is 2 or more and RemoveAds isn't the string "true", and the
			// counter then restarts from 0.
			if (PlayerPrefs.GetInt ("RemoveAdsPopUp", 1) >= 2) {
				AdsManager.Instance.ShowRemoveAdsPopUp ();
				PlayerPrefs.SetInt ("RemoveAdsPopUp", 0);
			}
		}
    }

	void OnResetAll(){
		PlayerPrefs.DeleteAll ();
	}

	/// <summary>
	/// Adds 90000 to whatever cash is stored rather than setting it, and marks mission 30 as the
	/// highest unlocked.
	/// </summary>
	void UnlockAllLevels(){
		PlayerPrefs.SetInt ("UnlockedMission", 30);
		SetTotalCash (90000);
	}

    public string CurrentMenu
    {
        get { return currentMenu; }
        set { currentMenu = value; }
    }

    /// <summary>
    /// Switches at once with no fade: it hides the screen from two switches ago if it is still
    /// active, hides the current one, then shifts current into previous. Asking for the index that
    /// is already current does nothing.
    /// </summary>
    public void OpenScreen(int index, bool isWait)
    {
        // if current screen is active then return..
        if (currentIndex.Equals(index))
            return;
        //Disable the last opened screen
        if (screens[previousIndex].activeInHierarchy)
            screens[previousIndex].SetActive(false);
        //disable current Screen
        screens[currentIndex].SetActive(false);
        previousIndex = currentIndex;
        currentIndex = index;
        //enable the new screen
        screens[currentIndex].SetActive(true);
    }

    public void OnLoadScene(int index)
    {
        screens[index].SetActive(true);
    }

    public void OnUnloadScene(int index)
    {
        screens[index].SetActive(false);
    }

    /// <summary>
    /// Sets currentMenu at once, before the swap happens, so a back press during the one-second
    /// wait already uses the new menu.
    /// </summary>
    public void OnLoadUnloadScreen(int load, int unload , string _currentMenu)
    {
        currentMenu = _currentMenu;
        StartCoroutine(ScreenWait(load, unload));
    }

    /// <summary>
    /// Starts the fader, then after one second shows load and hides unload; if both are the same
    /// index, that screen ends up hidden.
    /// </summary>
    IEnumerator ScreenWait(int load, int unload)
    {
        Generic.ScreenFader.Instance.Fade();
        yield return new WaitForSeconds(1f);
        screens[load].SetActive(true);
        screens[unload].SetActive(false);
        StopCoroutine(ScreenWait(load, unload));
    }

    /// <summary>
    /// Delayed version used by buttons: it plays the click at once and leaves the switch to
    /// ScreenChange one second later, while callers start the fade themselves.
    /// </summary>
    public void OpenScreen(int index)
    {
        //Activate the next screen and deactivate the current screen
        // if current screen is active then return..
        if (currentIndex.Equals(index))
            return;
		FPSWeapons.SoundController.Instance.PlaySound (FPSWeapons.SoundController.SoundType.Click);
        // A second click within the second replaces the switch still waiting.
        if (screenRoutine != null)
            StopCoroutine(screenRoutine);
        screenRoutine = StartCoroutine(ScreenChange( index));
    }

	/// <summary>
	/// Same switch as the immediate OpenScreen, run after the wait. currentIndex changes only here,
	/// so clicking the same target again during the wait passes the check and restarts the delay.
	/// </summary>
	IEnumerator ScreenChange(int index){
		yield return new WaitForSeconds (1);
		//Disable the last opened screen
		if (screens [previousIndex].activeInHierarchy)
			screens [previousIndex].SetActive (false);
		//disable current Screen
		screens[currentIndex].SetActive(false);
		previousIndex = currentIndex;
		currentIndex = index;
		//enable the new screen
		screens [currentIndex].SetActive (true);
		StopCoroutine ("ScreenChange");
	}

    //Modes based on Index
    public void OnModeClick(int index)
    {
        Debug.Log("Current index : " + index);
        // Only 1 and 2 are handled, opening mission list 7 or 8 in place of the mode screen 2; any
        // other index is just logged.
        switch (index)
        {
            case 1:
                OnLoadUnloadScreen(7, 2, "Mission1");
                break;
            case 2:
                OnLoadUnloadScreen(8, 2, "Mission2");
                break;
        }
    }

    #region Button Clicks
    /// <summary>
    /// On Backbutton click in gui..
    /// </summary>
    public void OnBackButtonClick()
    {
        // Maps the current menu to a screen pair and the next menu name. For example, in
        // "Mission1" it shows screen 2, hides 7 and sets "Mode". From "Main" it opens the exit
        // screen 0.
        switch (currentMenu)
        {
            case "Main":
                OnLoadUnloadScreen(0, 1, "Exit");
				AdsManager.Instance.OnExitScreen();
                break;
            case "Mode":
                OnLoadUnloadScreen(3, 2, "Store");
                break;
            case "Store":
                OnLoadUnloadScreen(1, 3, "Main");
                // Turned off right away, not after the fade like the pair above.
                screens[9].SetActive(false);
                break;
            case "Mission1":
                OnLoadUnloadScreen(2, 7, "Mode");
                break;
            case "Mission2":
                OnLoadUnloadScreen(2, 8, "Mode");
                break;
            case "Setting":
                OnLoadUnloadScreen(1, 6, "Main");
                break;
            case "More":
                OnLoadUnloadScreen(1, 5, "Main");
                break;
            default:
                break;
        }
    }

	public void OnNewGameButtonClick(){
		OnLoadUnloadScreen (3,1, "Store");

		//hide Banner..
		if (AdsManager.Instance != null) {
			AdsManager.Instance.HideBanner ();
		}
	}

	public void OnStoreButtonClick(){
		Generic.ScreenFader.Instance.Fade ();
		OpenScreen (3);
	}

	public void OnMenuButtonClick(){
		OnLoadUnloadScreen (1, 0 , "Main");
	}

    public void OnExitButtonClick()
    {
		Generic.ScreenFader.Instance.Fade();
		OpenScreen(0);
		AdsManager.Instance.OnExitScreen();
    }

	public void OnMissionButtonClick(){
		Generic.ScreenFader.Instance.Fade ();
		OpenScreen (2);
	}

    /// <summary>
    /// Level Loading..
    /// </summary>
	public void OnLoadLevelAditive(int _currentMission)
	{
		AdsManager.Instance.OnLoading ();
		AdsManager.Instance.SetEvent ("Loading GamePlay");
		// Shows the loading screen at once and starts its Level(1) before the gameplay scene is
		// added on top of the menu scene.
		OpenScreen (4, false);
		screens [4].GetComponent<FPSWeapons.Loading> ().Level (1);
		// Missions above 15 load build scene 3 and the rest load scene 2, so mission 16 loads 3
		// and mission 15 loads 2.
		if (_currentMission > 15) {
			SceneManager.LoadScene (3, LoadSceneMode.Additive);
		} else {
			SceneManager.LoadScene (2, LoadSceneMode.Additive);
		}

	}

	/// <summary>
	/// Same loading steps without adding a scene; MissionSelection's play button calls this after
	/// saving CurrentMission.
	/// </summary>
	public void OnLoadLevel(){
		AdsManager.Instance.OnLoading ();
		AdsManager.Instance.SetEvent ("Loading GamePlay");
		OpenScreen (4, false);
		screens [4].GetComponent<FPSWeapons.Loading> ().Level (1);
	}

	public void OnExitYesButtonClick(){
		Application.Quit ();
	}

	public void OnMoreGameClick(){
		Generic.ScreenFader.Instance.Fade ();
		OnLoadUnloadScreen (5, 1, "More");
		AdsManager.Instance.ShowBanner ();
		AdsManager.Instance.SetEvent ("More Games ..");
		AdsManager.Instance.OnMoreGames ();
	}

	public void OnRateUsButtonClick(){
		FPSWeapons.SoundController.Instance.PlaySound (FPSWeapons.SoundController.SoundType.Click);
		Application.OpenURL ("https://play.google.com/store/apps/details?id=" + Application.identifier );
	}

	public void OnSetingsButtonClick(){
		OnLoadUnloadScreen (6, 1 , "Setting");
		AdsManager.Instance.OnSettingsScreen ();
	}

    //Sound setting clicks
    public void OnSoundVolumeChange()
    {
        FPSWeapons.SoundController.Instance.SetSoundVolume(soundSlider.value);
    }
    public void OnMusicVolumeChange()
    {
        FPSWeapons.SoundController.Instance.SetMusicVolume(musicSlider.value);
    }
    public void OnSensitivityValueChange()
    {
        FPSWeapons.SoundController.Instance.SetSensitivity(sensitivitySlider.value);
    }

    public void GooglePlayGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample%20Developer&hl=en");
    }

    public void HelpCenter()
    {
        Application.OpenURL("http://www.studio.example/");
    }

    public void NewsAndUpdates()
    {
        HelpCenter();
    }

    public void OnShareButtonClick()
    {
    }

	public void OnWatchVideoClick(){
		FPSWeapons.SoundController.Instance.PlaySound (FPSWeapons.SoundController.SoundType.Click);
		// Subscribing just before the request and removing the handler in WatchVideoReward keeps
		// one handler per watch; the ad is asked to reward 5 gold.
		AdsManager.Instance.OnRewardedVideoCallBack += WatchVideoReward;
		AdsManager.Instance.ShowUnityAds_RewardedVideo (RewardType.Gold, 5);
	}

	void WatchVideoReward(RewardVideoResults result, RewardType type, int ammount){
		// Only a completed video pays out; any other result just unsubscribes.
		if (result.Equals (RewardVideoResults.Completed)) {
			if (type.Equals (RewardType.Gold)) {
				SetTotalGold (ammount);
			} else if (type.Equals (RewardType.Cash)) {
				SetTotalCash (ammount);
			}
			AdsManager.Instance.SetEventWithParam ("watch Video", new Dictionary<string, object> () {
				{ type.ToString(), ammount }
			});
		}
		AdsManager.Instance.OnRewardedVideoCallBack -= WatchVideoReward;
	}

	public void OnRemoveAdsButtonClick(string sku){
		AdsManager.Instance.PurchaseProduct (sku);
	}
	#endregion

	#region Store Function..
	/// <summary>
	/// A player with no saved cash starts at 100; gold likewise starts at 10.
	/// </summary>
	public int GetTotalCash(){
		return PlayerPrefs.GetInt ("TotalCash", 100);
	}

	/// <summary>
	/// Adds to the stored total rather than replacing it, so a negative amount spends. For example,
	/// 100 stored plus 250 saves and shows 350.
	/// </summary>
	public void SetTotalCash(int cash){
		int value = GetTotalCash () + cash;
		PlayerPrefs.SetInt ("TotalCash", value);
		cashText.text = value.ToString ();
	}

	public int GetTotalGold(){
		return PlayerPrefs.GetInt ("TotalGold", 10);
	}

	public void SetTotalGold(int gold){
		int value = GetTotalGold () + gold;
		PlayerPrefs.SetInt ("TotalGold", value);
		goldText.text = value.ToString ();
	}
	#endregion
}
