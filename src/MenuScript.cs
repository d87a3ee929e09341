/*
 * Runs the car and track selection menu: menuState picks which panel is active, Next and Prev
 * (also the arrow keys) step through cars or tracks, and Back (also Escape) walks from car
 * selection to track selection to the main panel. Car and track unlocks are held both in the
 * serialized lists and in PlayerPrefs keys named after each car or track, and CheckUnlockState
 * makes the lists match PlayerPrefs, so the buy, upgrade and unlock-all methods call it before
 * refreshing the UI. Start loads currency, restores track selection after a finished race, syncs
 * unlocks and hides all but the saved car; Update then shows the chosen car, eases its stat bars
 * and clamps both indices. Rewarded-video and purchase events reach the handlers subscribed in
 * OnEnable.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class MenuScript : MonoBehaviour {

    public GameObject removeAdsButton;
    public GameObject rewardedVideoButton;
    String fromMenuState;


    /// <summary>
    /// Set in Start; RewardedVideoManager reaches the menu through it to grant a video reward.
    /// </summary>
    public static MenuScript instance;
    public MenuState menuState;

    /// <summary>
    /// Index into menuCars of the car on show. Only SelectVehicle saves it, so leaving car
    /// selection by Back falls back to the saved car.
    /// </summary>
    int playerVehicleIndex;
    /// <summary>
    /// Index into gameLevelsList; Next and Prev move it without bounds and Update clamps it back
    /// each frame.
    /// </summary>
    int levelIndex;

    [Header("Panels")]
    public GameObject mainPanel;
    public GameObject carSelection;
    public GameObject levelSelection;
    public GameObject gamePlayLoading;
    public GameObject levelLockedPanel;
    public GameObject carLockedPanel;
    public GameObject gameExitpanel;
    

    [Header("Car Panel")]
    public UnityEngine.UI.Text carNameText;
    public UnityEngine.UI.Text carUnlockCoinsText;
    public UnityEngine.UI.Text carUpdateCoinsText;
    public UnityEngine.UI.Text userTotalCoinsText;
    public List<MenuCar> menuCars = new List<MenuCar>();

    public UnityEngine.UI.Button selectCarButton;
    public UnityEngine.UI.Button buyCarButton;
    public UnityEngine.UI.Button updateCarButton;

    public UnityEngine.UI.Image updateCoinsImage;
    public UnityEngine.UI.Image carCoinsImage;

    public UnityEngine.UI.Image topSpeedSlideImage;
    public UnityEngine.UI.Image accelerationSlideImage;
    public UnityEngine.UI.Image handlingSlideImage;
    public UnityEngine.UI.Image brakingSlideImage;

    public UnityEngine.GameObject menuCarPanel;

    [Header("Track Panel")]

    public UnityEngine.UI.Image trackpanelImage;
    public UnityEngine.UI.Text trackNameText;
    public UnityEngine.UI.Text trackBestTime;
    public UnityEngine.UI.Image trackLockedImage;
    public UnityEngine.UI.Button raceButton;

    //Loading panel
    [Header("Loading Panel")]
    public Image loadingProgressBar;

    /// <summary>
    /// List order matters: a rewarded video unlocks the first locked entry, and SetLevelIndex maps
    /// number n to entry n - 1.
    /// </summary>
    public List<GameLevels> gameLevelsList = new List<GameLevels>();

    [Header("Misc Settings")]
    public bool shouldRotateCar;
    /// <summary>
    /// Set by InitializeVehicles and given to every hidden car in Update.
    /// </summary>
    Vector3 initialRotation;

    public GooglePlugin googlePlugIn;

    void Start()
    {
        // Hidden until OnVideoLoaded reports a loaded video.
        rewardedVideoButton.SetActive(false);
        googlePlugIn.InitRewardedVideoAd();
        googlePlugIn.LoadRewardedVideo();
        Time.timeScale = 1.0f;
        instance = this;
        PlayerData.LoadCurrency();
        // Coming back from a finished race opens track selection; clearing the flag lets a later
        // load of this menu start at the main panel.
        if (PlayerData.sceneLoadState.Equals(GameConstants.LEVEL_FINISHED_STATE))
        {
            menuState = MenuState.LevelSelection;
            PlayerData.sceneLoadState = string.Empty;
        }
        UpdateUIPanels();
        // Sets each car's unlocked and updated flags, which the buy, select and upgrade buttons
        // depend on once car selection opens.
        CheckUnlockState();
        InitializeVehicles();
        GoogleAnalyticsV4.getInstance().LogScreen(GameConstants.MAIN_MENU_SCENE);
    }

    void OnEnable()
    {
        // Handlers are removed in OnDisable, so a disabled or destroyed menu no longer receives
        // these static events.
        IAPPlugin.onPurchaseSuccessfullEvent += OnSuccess;
        GooglePlugin.onRewardedVideoAdLoadedEvent += OnVideoLoaded;
        GooglePlugin.onRewardedEvent += OnVideoComplete;
        GooglePlugin.onRewardedVideoAdFailedToLoadEvent += OnVideoFail;
    }

    void OnDisable()
    {
        GooglePlugin.onRewardedVideoAdLoadedEvent -= OnVideoLoaded;
        GooglePlugin.onRewardedEvent -= OnVideoComplete;
        GooglePlugin.onRewardedVideoAdFailedToLoadEvent -= OnVideoFail;
        IAPPlugin.onPurchaseSuccessfullEvent -= OnSuccess;
    }

    void Awake()
    {
        // Ads load only while the remove-ads flag is not 1; a missing key reads as 0, so ads load
        // until the flag is set.
        if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) != 1)
        {
            MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);
            MoPubAds.loadAd(MoPubAds._interstitialOnStartId);
            MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
            MoPubAds.showBanner();
        }
    }

    private void OnVideoComplete()
    {
        // Becomes the index of the first locked track plus one. Example: tracks 0 and 1 unlocked
        // and track 2 locked gives 3, so UnLockLevel(2) runs.
        int lastUnlockedLevelIndex = 0;
        // If every track is already unlocked the result stays 0 and nothing is unlocked.
        for (int i = 0; i < gameLevelsList.Count; i++)
        {
            if (!gameLevelsList[i].unlocked)
            {
                lastUnlockedLevelIndex = i + 1;
                break;
            }
        }
        Debug.Log("UnLocked Level: " + lastUnlockedLevelIndex);
        if (lastUnlockedLevelIndex > 0)
            UnLockLevel(lastUnlockedLevelIndex - 1);
        rewardedVideoButton.SetActive(false);
        // Requests the next video so OnVideoLoaded can show the button again.
        googlePlugIn.LoadRewardedVideo();
    }

    private void OnVideoFail()
    {
        rewardedVideoButton.SetActive(false);
    }

    private void OnVideoLoaded()
    {
        rewardedVideoButton.SetActive(true);
    }

    /// <summary>
    /// Grants the same first-locked-track unlock as OnVideoComplete when called by
    /// RewardedVideoManager, but requests no new video.
    /// </summary>
    public void VideoReward()
    {
        int lastUnlockedLevelIndex = 0;
        for (int i = 0; i < gameLevelsList.Count; i++)
        {
            if (!gameLevelsList[i].unlocked)
            {
                lastUnlockedLevelIndex = i + 1;
                break;
            }
        }
        Debug.Log("UnLocked Level: "+ lastUnlockedLevelIndex);
        if (lastUnlockedLevelIndex > 0)
            UnLockLevel(lastUnlockedLevelIndex - 1);
        rewardedVideoButton.SetActive(false);
    }
    /// <summary>
    /// Marks one track unlocked in the list and in PlayerPrefs under its levelName, and hides its
    /// lock icon; indexToUnlock must be a valid list index.
    /// </summary>
    public void UnLockLevel(int indexToUnlock)
    {
        Debug.Log("Level To Unlock" + indexToUnlock + 1);
        gameLevelsList[indexToUnlock].unlocked = true;
        PlayerPrefs.SetInt(gameLevelsList[indexToUnlock].levelName, 1);
        gameLevelsList[indexToUnlock].levelLockedImage.gameObject.SetActive(false);
    }
    void InitializeVehicles()
    {
        // A missing key reads 0, so index 0 is kept when nothing has been saved.
        playerVehicleIndex = PlayerPrefs.GetInt("PlayerVehicleIndex");
        for (int i = 0; i < menuCars.Count; i++)
        {
            // Overwritten on each pass, so after the loop it holds the last car's angles.
            initialRotation = menuCars[i].car.transform.eulerAngles;
            if (i != playerVehicleIndex)
            {
                menuCars[i].car.SetActive(false);
            }
        }
    }

    void Update()
    {
        // Checked every frame, so the button hides on the first frame after the flag becomes 1.
        if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 1 && removeAdsButton.activeSelf)
        {
            removeAdsButton.SetActive(false);
        }

        // A saved UCAR value of 1 unlocks every car; UnLockAllCars hides the buy button, and this
        // check only runs while that button is active.
        if (PlayerPrefs.GetInt("UCAR") == 1 && buyCarButton.gameObject.activeSelf)
        {
            UnLockAllCars();
        }

        // Next and Prev can push levelIndex past either end; with 5 tracks an index of 6 is
        // clamped back to 4 here.
        playerVehicleIndex = Mathf.Clamp(playerVehicleIndex, 0, menuCars.Count-1);
        levelIndex = Mathf.Clamp(levelIndex, 0, gameLevelsList.Count-1);

        if (Input.GetKeyDown(KeyCode.LeftArrow))
            Prev();

        if (Input.GetKeyDown(KeyCode.RightArrow))
            Next();

        if (Input.GetKeyDown(KeyCode.Escape))
            Back();

        // Only the chosen car is visible, its stat bars easing toward its values; the others are
        // reset to the stored rotation so each starts straight when picked.
        for (int i = 0; i < menuCars.Count; i++)
        {
            if (i != playerVehicleIndex)
            {
                menuCars[i].car.SetActive(false);
                menuCars[i].car.transform.eulerAngles = initialRotation;
            }
            else
            {
                menuCars[i].car.SetActive(true);
                LerpStats();
                if (shouldRotateCar)
                {
                    // Spins the shown car about its vertical axis at 20 degrees per second.
                    menuCars[i].car.transform.Rotate(Vector3.up * 20 * Time.deltaTime);
                }
            }
        }
    }

    //Updates current panels and show they are active
    void UpdateUIPanels()
    {
        // Each case sets only the panels it names; any other panel keeps its current state.
        switch (menuState)
        {
            case MenuState.Main:
                mainPanel.SetActive(true);
                carSelection.SetActive(false);
                levelSelection.SetActive(false);
                break;
            case MenuState.CarSelection:
                mainPanel.SetActive(false);
                carSelection.SetActive(true);
                levelSelection.SetActive(false);
                levelLockedPanel.SetActive(false);
                break;
            case MenuState.LevelSelection:
                mainPanel.SetActive(false);
                carSelection.SetActive(false);
                levelLockedPanel.SetActive(false);
                levelSelection.SetActive(true);
                break;
            case MenuState.GamePlayLoading:
                mainPanel.SetActive(false);
                carSelection.SetActive(false);
                levelSelection.SetActive(false);
                gamePlayLoading.SetActive(true);
                levelLockedPanel.SetActive(false);
                break;
        }
    }

    void UpdateUIElements()
    {
        // Only car and track selection refresh anything; in car selection the panel is redrawn for
        // the car at playerVehicleIndex.
        switch (menuState)
        {
            case MenuState.CarSelection:
                menuCarPanel.SetActive(true);
                SetCarStats();
                break;
            case MenuState.LevelSelection:
                mainPanel.SetActive(false);
                carSelection.SetActive(false);
                levelSelection.SetActive(true);
                break;
        }
    }

    void SetCarStats()
    {
        LerpStats();

        ManageVehicalUpdatesAndUnlock();
    }

    void ManageVehicalUpdatesAndUnlock()
    {
        userTotalCoinsText.text = PlayerData.currency.ToString();
        // Unlocked cars get the select button, plus the upgrade button and price until upgraded;
        // locked cars get only the buy button and their unlock price. The flags come from
        // CheckUnlockState.
        if (menuCars[playerVehicleIndex].unlocked)
        {
            selectCarButton.gameObject.SetActive(true);

            if (menuCars[playerVehicleIndex].updated)
            {
                updateCarButton.gameObject.SetActive(false);
                updateCoinsImage.gameObject.SetActive(false);
                carUpdateCoinsText.gameObject.SetActive(false);
            }
            else
            {
                updateCarButton.gameObject.SetActive(true);
                updateCoinsImage.gameObject.SetActive(true);
                carUpdateCoinsText.gameObject.SetActive(true);
            }

            carCoinsImage.gameObject.SetActive(false);
            buyCarButton.gameObject.SetActive(false);
        }
        else
        {
            selectCarButton.gameObject.SetActive(false);
            updateCarButton.gameObject.SetActive(false);
            updateCoinsImage.gameObject.SetActive(false);
            carUpdateCoinsText.gameObject.SetActive(false);

            carCoinsImage.gameObject.SetActive(true);
            buyCarButton.gameObject.SetActive(true);
            carUnlockCoinsText.text = menuCars[playerVehicleIndex].unlockPrice.ToString();
        }
    }

    /// <summary>
    /// Each frame the bars move 3 times the frame time of the way to the target, so they ease
    /// toward it. A value of 75 targets a fill of 0.75.
    /// </summary>
    void LerpStats()
    {
        // Each bar is optional; an unassigned image is skipped through Unity's object null check.
        if (topSpeedSlideImage)
        {
            topSpeedSlideImage.fillAmount = Mathf.Lerp(topSpeedSlideImage.fillAmount, menuCars[playerVehicleIndex].topSpeedValue / 100f, Time.deltaTime * 3f);
        }
        if (accelerationSlideImage)
        {
            accelerationSlideImage.fillAmount = Mathf.Lerp(accelerationSlideImage.fillAmount, (menuCars[playerVehicleIndex].acelerationValue) / 100f, Time.deltaTime * 3f);
        }
        if (handlingSlideImage)
        {
            handlingSlideImage.fillAmount = Mathf.Lerp(handlingSlideImage.fillAmount, (menuCars[playerVehicleIndex].handlingValue) / 100f, Time.deltaTime * 3f);
        }
        if (brakingSlideImage)
        {
            brakingSlideImage.fillAmount = Mathf.Lerp(brakingSlideImage.fillAmount, (menuCars[playerVehicleIndex].brakingValue) / 100f, Time.deltaTime * 3f);
        }
    }

    public void ToCarSelection()
    {
        PlayButtonSFX();
        // A locked track only opens the locked-track panel; the menu stays in track selection.
        if (!gameLevelsList[levelIndex].unlocked)
        {
            levelLockedPanel.SetActive(true);
        }
        else
        {
            menuState = MenuState.CarSelection;
            UpdateUIPanels();
            UpdateUIElements();
        }
    }

    public void ToLevelSelection()
    {
        PlayButtonSFX();
        menuState = MenuState.LevelSelection;
        UpdateUIPanels();
        // Shows the main-menu interstitial unless ads have been removed.
        ShowMainMenuAdd();
    }

    public void HideLevelLockedPanel()
    {
        PlayButtonSFX();
        levelLockedPanel.SetActive(false);
    }

    public void UnLockAllCars()
    {
        for (int i = 0; i < menuCars.Count; i++)
        {
            // PlayerData.Unlock gets each car name, and CheckUnlockState then rebuilds the
            // menuCars flags from PlayerPrefs before the car panel is redrawn.
            PlayerData.Unlock(menuCars[i].carName);
        }
        buyCarButton.gameObject.SetActive(false);
        CheckUnlockState();
        UpdateUIElements();
    }

    public void UnLockAllLevels()
    {
        for (int i = 0; i < gameLevelsList.Count; i++)
        {
            // Same pattern for tracks; CheckUnlockState also switches each track's lock image to
            // match.
            PlayerData.Unlock(gameLevelsList[i].levelName);
        }
        CheckUnlockState();
        UpdateUIElements();
    }

    public void ShowLockedCarPanel()
    {

        menuCarPanel.SetActive(false);
        carLockedPanel.SetActive(true);
    }

    public void HideLockedCarPanel()
    {
        PlayButtonSFX();
        menuCarPanel.SetActive(true);
        carLockedPanel.SetActive(false);
    }


    public void SelectVehicle()
    {
        // Saving must come before Back, because Back reloads the index from PlayerPrefs while in
        // car selection.
        SaveVehicleIndex(playerVehicleIndex);
        Back();
    }

    public void Next()
    {
        PlayButtonSFX();
        switch (menuState)
        {
            case MenuState.CarSelection:
                // The car index stops at the last car, while the track index is left for Update to
                // clamp.
                if (playerVehicleIndex < menuCars.Count - 1)
                {
                    playerVehicleIndex++;
                    UpdateUIElements();
                }
                break;
            case MenuState.LevelSelection:
                levelIndex++;
                break;
        }
    }

    public void Prev()
    {
        PlayButtonSFX();
        switch (menuState)
        {
            case MenuState.CarSelection:
                if (playerVehicleIndex > 0)
                { 
                    playerVehicleIndex--;
                    UpdateUIElements();
                }
                break;
            case MenuState.LevelSelection:
                levelIndex--;
                break;
        }
    }

    /// <summary>
    /// Shows the loading panel first so its progress bar is visible while the scene loads.
    /// </summary>
    public void ToGamePlayLoadingPanel()
    {
        PlayButtonSFX();
        menuState = MenuState.GamePlayLoading;
        UpdateUIPanels();
        PlayLevel();
    }


    public void PlayLevel()
    {
        // Read by the race scene.
        PlayerPrefs.SetInt(GameConstants.PLAYER_CAR, playerVehicleIndex);
        PlayerPrefs.SetInt(GameConstants.PLAYING_LEVEL, levelIndex);
        StartCoroutine(LoadScene());
    }

    private IEnumerator LoadScene()
    {
        // Loads the scene of the selected track; each frame until the load finishes, the bar fill
        // is set to the operation's progress.
        AsyncOperation async = SceneManager.LoadSceneAsync(gameLevelsList[levelIndex].levelSceneName);
        while (!async.isDone)
        {
            if (loadingProgressBar)
            {
                loadingProgressBar.fillAmount = async.progress;
            }
            yield return null;
        }
    }

    public void Back()
    {
        PlayButtonSFX();
        switch (menuState)
        {
            case MenuState.Main:
                // On the main panel Back opens the exit panel instead of changing state.
                gameExitpanel.SetActive(true);
                ShowMainMenuAdd();
                break;
            case MenuState.CarSelection:
                // Leaving car selection drops any car browsed but not selected and returns to the
                // saved index.
                playerVehicleIndex = GetVehicleIndex();
                menuState = MenuState.LevelSelection;
                break;
            case MenuState.LevelSelection:
                menuState = MenuState.Main;
                break;
        }
        // Runs after every case so the panels match the new state; in Main the state does not
        // change, so this only re-applies the main panel.
        UpdateUIPanels();
    }

    //button to clear the saved data; the menu is loaded again so the unlocks in memory start over
    public void ClearData()
    {
        PlayerData.ClearData();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }


    //Play click SFX
    public void PlayButtonSFX()
    {
        if (SoundManager.instance)
        {
            SoundManager.instance.PlaySound("Button", true);
        }
    }


    //Save the choosed car in PlayerPrefs
    void SaveVehicleIndex(int index)
    {
        // Same key that InitializeVehicles and GetVehicleIndex read.
        PlayerPrefs.SetInt("PlayerVehicleIndex", index);
    }


    //Get the choosed car from PlayerPrefs
    int GetVehicleIndex()
    {
        return PlayerPrefs.GetInt("PlayerVehicleIndex");
    }

    public void MoreApps()
    {
        PlayButtonSFX();
        Application.OpenURL("market://search?q=pub:Example+Games");
    }


    //Syncs the unlock state of cars and levels with the saved data.
    void CheckUnlockState()
    {
        //Cars
        for (int i = 0; i < menuCars.Count; i++)
        {
            // Flags already true in the list are first written to PlayerPrefs, so a car set
            // unlocked in the inspector stays unlocked; a false flag never clears a saved 1.
            if (menuCars[i].unlocked)
            {
                PlayerPrefs.SetInt(menuCars[i].carName, 1);
                if (menuCars[i].updated)
                {
                    PlayerPrefs.SetInt(menuCars[i].carName + GameConstants.UPDATE_KEY, 1);
                }
            }
            // PlayerPrefs then decides: a missing or 0 key locks the car and clears its upgrade,
            // whatever the upgrade key holds.
            if (PlayerPrefs.GetInt(menuCars[i].carName) == 0)
            {
                menuCars[i].unlocked = false;
                menuCars[i].updated = false;
            }
            else
            {
                menuCars[i].unlocked = true;

                if (PlayerPrefs.GetInt(menuCars[i].carName + GameConstants.UPDATE_KEY) == 0)
                {
                    menuCars[i].updated = false;
                }
                else
                {
                    menuCars[i].updated = true;
                }
            }
        }

        //Levels
        for (int i = 0; i < gameLevelsList.Count; i++)
        {
            // Same two steps for tracks, with the lock image enabled exactly when the track is
            // locked.
            if (gameLevelsList[i].unlocked)
            {
                PlayerPrefs.SetInt(gameLevelsList[i].levelName, 1);
            }
            if (PlayerPrefs.GetInt(gameLevelsList[i].levelName) == 0)
            {
                gameLevelsList[i].unlocked = false;
                gameLevelsList[i].levelLockedImage.enabled=true;
            }
            else
            {
                gameLevelsList[i].unlocked = true;
                gameLevelsList[i].levelLockedImage.enabled=false;
            }
        }
    }

    public void BuyVehicle()
    {
        PlayButtonSFX();
        // An equal balance is enough: 500 coins buys a 500-coin car and leaves 0. With too little,
        // nothing changes but a log line.
        if (PlayerData.currency >= menuCars[playerVehicleIndex].unlockPrice)
        {
            PlayerData.DeductCurrency(menuCars[playerVehicleIndex].unlockPrice);
            PlayerData.Unlock(menuCars[playerVehicleIndex].carName);
            CheckUnlockState();
            UpdateUIElements();
        }
        else
        {
            Debug.Log("You don't have enough currency to unlock this vehicle!");
        }
    }

    public void UpdateVehicle()
    {
        PlayButtonSFX();
        if (PlayerData.currency >= menuCars[playerVehicleIndex].updatePrice)
        {
            PlayerData.DeductCurrency(menuCars[playerVehicleIndex].updatePrice);
            // The upgrade is stored under the car name plus UPDATE_KEY, the key CheckUnlockState
            // reads for the updated flag.
            PlayerData.Unlock(menuCars[playerVehicleIndex].carName + GameConstants.UPDATE_KEY);
            CheckUnlockState();
            UpdateUIElements();
        }
        else
        {
            Debug.Log("You don't have enough currency to unlock this vehicle!");
        }
    }

    //Sets the Level Index
    public void SetLevelIndex(int levelNumber){
        PlayButtonSFX();
        // levelNumber counts from 1: passing 3 selects gameLevelsList[2].
        levelIndex = levelNumber - 1;
        UpdateUIElements();
    }

    public void NotQuitGame()
    {
        PlayButtonSFX();
        gameExitpanel.SetActive(false);
    }

    public void QuitGame()
    {
        PlayButtonSFX();
        Application.Quit();
    }

    /// <summary>
    /// One car's inspector data; carName is also its PlayerPrefs unlock key, and stats of 0 to 100
    /// become bar fills of 0 to 1.
    /// </summary>
    [Serializable]
    public class MenuCar
    {
        public string carName;
        public GameObject car;
        public int unlockPrice;
        public int updatePrice;
        [Range(0f,100f)]
        public float topSpeedValue;
        [Range(0f, 100f)]
        public float acelerationValue;
        [Range(0f, 100f)]
        public float handlingValue;
        [Range(0f, 100f)]
        public float brakingValue;
        public bool updated;
        public bool unlocked;
    }

    /// <summary>
    /// One track; levelName is its PlayerPrefs unlock key and levelSceneName the scene LoadScene
    /// opens.
    /// </summary>
    [Serializable]
    public class GameLevels
    {
        public string levelName;
        public Image levelLockedImage;
        public String levelSceneName;
        public bool unlocked;
    }

    public enum MenuState
    {
        Main = 0,
        CarSelection = 1,
        LevelSelection = 2,
        GamePlayLoading = 3,
    }

    /*
     * IAP HERE
    */
    void OnSuccess(string purchasedItemId)
    {
        Debug.Log("On Success of:"+ purchasedItemId);
        // Only the remove-ads product is handled: the flag is saved at once and the banner
        // removed, and Awake, Update and ShowMainMenuAdd read the same flag.
        if (purchasedItemId.Equals("com.ccrs.removeads"))
        {
            removeAdsButton.SetActive(false);
            PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs, 1);
            PlayerPrefs.Save();
            MoPubAds.destroyBanner();
        }
    }

    void ShowMainMenuAdd()
    {
        int state = PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs);
        if (state != 1)
        {
          MoPubAds.showAd(MoPubAds._interstitialOnStartId);
        }
    }
}
