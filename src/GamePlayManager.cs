/*
 * Runs one race level. Start reads the level and car indexes from PlayerPrefs, places the chosen
 * car at the level's start and activates the first checkpoint of levelInfoList[playingLevel].
 * While checkpoints remain and no result is set, Update keeps a one-second countdown running and
 * measures the distance to the active checkpoint, tilting that checkpoint's parent.
 * IsCheckPointTriggered retires the active checkpoint, activates the next one and carries unused
 * time forward. Finishing every checkpoint, running out of time or SetGameResultLevelFailed sets
 * isGameCompleted and completedResult, and Update then stops the clock and shows the result once.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class GamePlayManager : MonoBehaviour 
{
    /// <summary>
    /// This is an index into levelInfoList, read from PlayerPrefs without a range check, so a
    /// stored value past the end of the list throws at the first lookup in Start.
    /// </summary>
    public int playingLevel;

    /// <summary>
    /// This is the index, within the current level's checkPointHandlerList, of the checkpoint the
    /// player must reach next.
    /// </summary>
    public int activeCheckPoint;
    /// <summary>
    /// This counts the checkpoints passed. When it equals the list count, the level is complete.
    /// </summary>
    public int completeCheckPoint;

    /// <summary>
    /// Other scripts such as CollisionDetactor and DirectionIndicator reach this object through
    /// this field. It is assigned only in Start.
    /// </summary>
    public static GamePlayManager instance;

    float timeLeft;         //Gets the current check point time trial time.
    float levelLoadTime;    //The time from level loaded to current check point reach time.

    /// <summary>
    /// Health runs from 1.0 down to 0. CollisionDetactor subtracts from it and sets it to 0 on the
    /// failing hit.
    /// </summary>
    public float playerHealth;

    //Boolean
    public bool isGameCompleted;
    public bool gamePaused;
    public bool gameComplete;
    public bool gameFail;
    public bool gameTimeUp;

    public bool isPanelActive;
    public bool isObjectivePanelHide;

    public string completedResult;

    [Header("Level Details")]
    public GameObject toDistanceObject;
    public GameObject fromDistanceObject;

    [Header("Player Car")]
    public GameObject playerCar;

    [Header("Player Cars List")]
    public List<GameObject> playerCarsList = new List<GameObject>();

    [Header("Level Details")]
    public List<LevelInfoHandler> levelInfoList = new List<LevelInfoHandler>();

    [System.Serializable]
    public class LevelInfoHandler
    {
        [Header("Level Info")]
        public string levelName;
        public int levelIndex;

        public Transform levelStartPostion; 
        
        public List<CheckPointInfoHandler> checkPointHandlerList = new List<CheckPointInfoHandler>();
    }

    [System.Serializable]
    public class CheckPointInfoHandler
    {
        public string checkPointName;
        public int checkPointIndex;

        public Collider checkPointCollider;

        public bool isCompleted;
        public bool isActive;

        /// <summary>
        /// This is a deadline compared with Time.timeSinceLevelLoad, not a duration of its own.
        /// SetNewCheckPointTime raises it while the game runs.
        /// </summary>
        public float checkPointTime;
    }

	void Start () 
    {
        instance = this;
        isGameCompleted = false;

        //Gets the PlayingLevel Form PlayerPrefs
        playingLevel = PlayerPrefs.GetInt(GameConstants.PLAYING_LEVEL);

        activeCheckPoint = 0;
        completeCheckPoint = 0;

        playerHealth = 1.0f;

        // The car must be assigned before SetPlayerCarStartPoint moves it. ActivateCheckPoint also
        // sets fromDistanceObject, so the first Update already has a distance target.
        AssignPlayerCar();

        //Activate the First Check Point
        ActivateCheckPoint(activeCheckPoint);

        SetPlayerCarStartPoint();

        SetAnalytics();
    }

    void SetAnalytics()
    {
        // Levels 0 to 3 log the day screen, 4 to 7 the evening screen, and 8 and above the night
        // screen.
        if (playingLevel <= 3)
        {
            GoogleAnalyticsV4.getInstance().LogScreen(GameConstants.GAME_PLAY_DAY_SCENE);
        }
        else if (playingLevel > 3 && playingLevel < 8)
        {
            GoogleAnalyticsV4.getInstance().LogScreen(GameConstants.GAME_PLAY_EVENING_SCENE);
        }
        else
        {
            GoogleAnalyticsV4.getInstance().LogScreen(GameConstants.GAME_PLAY_NIGHT_SCENE);
        }
    }
    void Update ()
    {
        // isAllCheckPointsCompleted runs first on every frame and itself sets isGameCompleted and
        // completedResult once the count is reached.
        if (!isAllCheckPointsCompleted() && !isGameCompleted)
        {
            //Runs the time-trial and gets it from check point script
            TimeTrialUI();

            CalculateDistanceFromCurrentCheckPoint();
        }
        else
        {
            // isPanelActive makes sure the result is shown only once, on the first frame after the
            // level ends.
            if (!isPanelActive)
            {
                isPanelActive = true;
                // The clock stops with the level, so a later time-up can't overwrite the result.
                CancelInvoke("TimeManager");

                GamePlayUIManager.instance.SetCurrentLevelResultText();
            }
        }
	}

    void AssignPlayerCar()
    {
        // The saved car index must lie within playerCarsList. Only the chosen car is activated
        // here.
        playerCar = playerCarsList[PlayerPrefs.GetInt(GameConstants.PLAYER_CAR)];
        playerCar.SetActive(true);
        toDistanceObject = playerCar;
    }

    void SetPlayerCarStartPoint()
    {
        playerCar.transform.position = levelInfoList[playingLevel].levelStartPostion.transform.position;
        playerCar.transform.rotation = levelInfoList[playingLevel].levelStartPostion.transform.rotation;
    }

    public int GetPlayingLevelCheckPointsCount()
    {
        return levelInfoList[playingLevel].checkPointHandlerList.Count;
    }

    void ActivateCheckPoint(int toActiveCheckPoint)
    {
        //If the number of check point is less than total count of check point this level
        if (toActiveCheckPoint < levelInfoList[playingLevel].checkPointHandlerList.Count)
        {
            levelInfoList[playingLevel].checkPointHandlerList[toActiveCheckPoint].checkPointCollider.gameObject.SetActive(true);
            levelInfoList[playingLevel].checkPointHandlerList[toActiveCheckPoint].isActive = true;

            // An index out of range leaves activeCheckPoint and fromDistanceObject unchanged.
            activeCheckPoint = toActiveCheckPoint;

            SetNewFromDistanceObject();
        }
    }

    void DeActivateCheckPoint(int toDeActivateCheckPoint)
    {
        // Hiding the collider stops the same checkpoint from triggering a second count.
        levelInfoList[playingLevel].checkPointHandlerList[toDeActivateCheckPoint].checkPointCollider.gameObject.SetActive(false);
        levelInfoList[playingLevel].checkPointHandlerList[toDeActivateCheckPoint].isCompleted = true;
        levelInfoList[playingLevel].checkPointHandlerList[toDeActivateCheckPoint].isActive = false;
    }

    bool isMoreCheckPoint()
    {
        // activeCheckPoint stays on the final index after the last checkpoint, so the completed
        // count tells whether any checkpoint is left.
        if (completeCheckPoint < levelInfoList[playingLevel].checkPointHandlerList.Count)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    bool isAllCheckPointsCompleted()
    {
        // Reaching the count sets the end-of-level state as a side effect, so this check also
        // changes state.
        if (completeCheckPoint == levelInfoList[playingLevel].checkPointHandlerList.Count)
        {
            isGameCompleted = true;
            completedResult = GameConstants.RESULT_LEVEL_COMPLETE;
            return true;
        }
            return false;
    }

    public float GetCurrentCheckPointTime()
    {
        // After the last checkpoint, activeCheckPoint still names the final entry, so this keeps
        // returning that entry's deadline.
        return levelInfoList[playingLevel].checkPointHandlerList[activeCheckPoint].checkPointTime;
    } 
    
    public void IsCheckPointTriggered(string triggerCheckPoint)
    {
        // The tag check ignores other triggers, and isMoreCheckPoint stops completeCheckPoint from
        // counting past the list length.
        if (isMoreCheckPoint() && triggerCheckPoint.Equals(GameConstants.CHECK_POINT_TAG))
        {
            GamePlayUIManager.instance.PlayCheckPointSound();

            //Incrment the number of complete checkpoint
            completeCheckPoint++;

            //De-Activate The Collided Check Point
            DeActivateCheckPoint(activeCheckPoint);

            //Activate the Next Check Point
            ActivateCheckPoint(activeCheckPoint + 1);

            // This runs after activation, so it extends the time of the new active checkpoint;
            // after the last one nothing is extended.
            SetNewCheckPointTime();
            
            // When a next checkpoint existed, ActivateCheckPoint has already set this. After the
            // last one, it selects the final checkpoint's object again.
            SetNewFromDistanceObject();

            SetCheckPointCounter();
        }
    }

    public void SetCheckPointCounter()
    {
        // For example, with 5 checkpoints, after the second trigger the counter shows "03".
        string checkPointCounter =  (levelInfoList[playingLevel].checkPointHandlerList.Count - completeCheckPoint).ToString("00");

        GamePlayUIManager.instance.SetCheckPointCounter(checkPointCounter);
    }

    void TimeTrialUI()
    {
        //Updates the timer every one second
        if (!IsInvoking("TimeManager"))
        {
            // The IsInvoking guard keeps this to one repeating call. Invoke timing follows
            // Time.timeScale, so pausing also stops the ticks.
            InvokeRepeating("TimeManager", 0, 1.0f);
        }
    }

    void TimeManager()
    {
        //Gets the remain time of the level.
        timeLeft = GetCurrentCheckPointTime() - Time.timeSinceLevelLoad;

        if (timeLeft > 0)
        {
            //Gets the Current Check Point time to reach it.
            CalculateLevelLoadTime();

            int minutes = (int)Mathf.Floor(timeLeft / 60);
            int seconds = (int)timeLeft % 60;

            //Time limit text effect
            string timeLimitText = minutes.ToString("00") + ":" + seconds.ToString("00");

            //Setting current time text on UI.
            GamePlayUIManager.instance.SetCurrentTimeText(timeLimitText);
        }
        else
        {
            // A time-up only sets the result. Update sees isGameCompleted on the next frame and
            // ends the level.
            isGameCompleted = true;
            completedResult = GameConstants.RESULT_TIMES_UP;
            //Setting current time text on UI.
            GamePlayUIManager.instance.SetCurrentTimeText("00:00");
        }
    }

    void CalculateLevelLoadTime()
    {
        // Both this and timeLeft are written on the same tick, so their sum equals the deadline
        // that tick used.
        levelLoadTime = Time.timeSinceLevelLoad;
    }

    void SetNewCheckPointTime()
    {
        if (isMoreCheckPoint())
        {
            // levelLoadTime + timeLeft equals the previous checkpoint's deadline, so the new
            // deadline is its own time plus that one. For example, with times of 60 and 45, the
            // second deadline becomes 105. Reaching the first checkpoint at 40 seconds leaves 65
            // seconds, which is 45 plus the 20 seconds left over.
            levelInfoList[playingLevel].checkPointHandlerList[activeCheckPoint].checkPointTime = levelInfoList[playingLevel].checkPointHandlerList[activeCheckPoint].checkPointTime + levelLoadTime + timeLeft;

            GamePlayUIManager.instance.AnimateCurrentTimeText();
        }
    }

    void SetNewFromDistanceObject()
    {
        // SetCheckPointRotation tilts the parent transform of this object.
        fromDistanceObject = levelInfoList[playingLevel].checkPointHandlerList[activeCheckPoint].checkPointCollider.gameObject;
    }

    void SetCheckpointsLeft()
    {
        // This is the same count as SetCheckPointCounter, passed as a number for the pause panel.
        int remainingCheckPoints = levelInfoList[playingLevel].checkPointHandlerList.Count - completeCheckPoint;

        GamePlayUIManager.instance.SetCheckPointsLeftText(remainingCheckPoints);
    }

    void CalculateDistanceFromCurrentCheckPoint()
    {
        if (fromDistanceObject)
        {
            // toDistanceObject must already be set, which AssignPlayerCar does.
            float checkPointDistance = Vector3.Distance(fromDistanceObject.transform.position, toDistanceObject.transform.position);

            GamePlayUIManager.instance.SetCurrentCheckPointDistanceText(checkPointDistance.ToString("00"));

            SetCheckPointRotation(checkPointDistance);
        }
    }

    void SetCheckPointRotation(float checkPointDistance)
    {
        // The branch is chosen by the parent's world yaw, compared exactly with 0, 180 and 90, and
        // any other yaw uses the last branch. Closer than 50 units, the parent turns one way each
        // frame up to a limit; farther away, it turns back; at exactly 50 it does nothing.
        float eulerAnglesRef = fromDistanceObject.transform.parent.eulerAngles.y;

        if (eulerAnglesRef == 0)
        {
            if (checkPointDistance < 50.0f)
            {
                // The limits test quaternion components, not angles. This branch turns at 50
                // degrees per second, and the others at 30.
                if (fromDistanceObject.transform.parent.localRotation.z < 0.7)
                {
                    fromDistanceObject.transform.parent.Rotate(Vector3.forward * Time.deltaTime * 50);
                }
            }
            else if (checkPointDistance > 50.0f)
            {
                if (fromDistanceObject.transform.parent.localRotation.z > 0)
                {
                    fromDistanceObject.transform.parent.Rotate(Vector3.back * Time.deltaTime * 50);
                }
            }
        }
        else if (eulerAnglesRef == 180)
        {
            if (checkPointDistance < 50.0f)
            {
                if (fromDistanceObject.transform.parent.localRotation.x < 0.7)
                {
                    fromDistanceObject.transform.parent.Rotate(Vector3.forward * Time.deltaTime * 30);
                }
            }
            else if (checkPointDistance > 50.0f)
            {
                if (fromDistanceObject.transform.parent.localRotation.x > 0)
                {
                    fromDistanceObject.transform.parent.Rotate(Vector3.back * Time.deltaTime * 30);
                }
            }
        }
        else if (eulerAnglesRef == 90)
        {
            if (checkPointDistance < 50.0f)
            {
                // At yaw 90 the direction is reversed: when near, the x component is driven down
                // toward -0.495, and when far, it is brought back up toward 0.
                if (fromDistanceObject.transform.parent.localRotation.x > -0.495)
                {
                    fromDistanceObject.transform.parent.Rotate(Vector3.back * Time.deltaTime * 30);
                }
            }
            else if (checkPointDistance > 50.0f)
            {
                if (fromDistanceObject.transform.parent.localRotation.x < 0)
                {
                    fromDistanceObject.transform.parent.Rotate(Vector3.forward * Time.deltaTime * 30);
                }
            }
        }
        else
        {
            if (checkPointDistance < 50.0f)
            {
                // Any other yaw also turns backward when near, but it tests x against a positive
                // limit.
                if (fromDistanceObject.transform.parent.localRotation.x < 0.495)
                {
                    fromDistanceObject.transform.parent.Rotate(Vector3.back * Time.deltaTime * 30);
                }
            }
            else if (checkPointDistance > 50.0f)
            {
                if (fromDistanceObject.transform.parent.localRotation.x > 0)
                {
                    fromDistanceObject.transform.parent.Rotate(Vector3.forward * Time.deltaTime * 30);
                }
            }
        }
    }

    public void SetGameResultLevelFailed()
    {
        // Update shows this result on the next frame, the same way as a time-up.
        isGameCompleted = true;
        completedResult = GameConstants.RESULT_LEVEL_FAIL;
    }
    public void PauseRace()
    {
        // Each call flips between paused and running.
        gamePaused = !gamePaused;

        GamePlayUIManager.instance.HandlePanelActivation();

        if(gamePaused)
        {
            // A timeScale of 0 freezes physics, scaled time and the countdown ticks.
            Time.timeScale = 0;
            AudioListener.volume = 0.0f;

            SetCheckpointsLeft();
        }
        else
        {
            Time.timeScale = 1;

            // SoundManager restores its own volume setting when it is present. Otherwise, the
            // volume returns to full.
            if (SoundManager.instance)
            {
                SoundManager.instance.SetVolume();
            }
            else
            {
                AudioListener.volume = 1.0f;
            }
            
        }
    }

    public void CalculateRaceCompleteReward()
    {
        string unlockedLevelName = UnlockNextLevel();

        // timeLeft is the value from the last countdown tick.
        GamePlayUIManager.instance.SetLevelReward(unlockedLevelName, timeLeft);
    }

    public string UnlockNextLevel()
    {
        // For example, with PLAYING_LEVEL 2, currentLevel is 3 and the key checked is "Level 4".
        int currentLevel = PlayerPrefs.GetInt(GameConstants.PLAYING_LEVEL) + 1;

        string unlockedLevelName = "N/A";

        // A level can be unlocked only while currentLevel is at most 10, which means names up to
        // "Level 11".
        if (currentLevel <= 10)
        {
            unlockedLevelName = "Level " + (currentLevel + 1);

            //If level was not unlocked already.
            if (PlayerPrefs.GetInt(unlockedLevelName) == 0)
            {
                unlockedLevelName = "Level " + (currentLevel + 1);

                PlayerData.Unlock(unlockedLevelName);
            }
            else
            {
                unlockedLevelName = "N/A";
            }

            int totalUnlockedLevel = PlayerPrefs.GetInt(GameConstants.TOTAL_UNLOCKED_LEVELS);

            // TOTAL_UNLOCKED_LEVELS only ever grows, so replaying an earlier level leaves it
            // unchanged.
            if (currentLevel > totalUnlockedLevel)
            {
                PlayerPrefs.SetInt(GameConstants.TOTAL_UNLOCKED_LEVELS, currentLevel);
            }
        }

        return unlockedLevelName;
    }
}
