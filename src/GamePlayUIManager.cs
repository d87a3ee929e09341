/*
 * Drives the race HUD. Each public setter writes one text, image or panel, while the health, pause
 * and result views read GamePlayManager.instance directly. The static instance is set in Awake, so
 * other scripts can reach it only after this object has woken. Timed effects schedule their own
 * undo with Invoke by method name. Sounds go through SoundManager.instance only when one exists.
 * LoadMainMenu records the finished state in PlayerData before loading the menu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The race HUD: time, distance, checkpoints, direction, health, crash text, and the pause and
/// result panels.
/// </summary>
public class GamePlayUIManager : MonoBehaviour
{
    public static GamePlayUIManager instance;

    [Header("HUD")]
    public Text currentTimeText;
    public Text checkPointDistanceText;
    public Text checkPointCounterText;
    public Text crashText;
    public Image healthBar;
    public Image[] directionImages;

    [Header("Pause Panel")]
    public GameObject pausePanel;
    public Text checkPointsLeftText;

    [Header("Result Panel")]
    public GameObject resultPanel;
    public Text resultText;
    public Text unlockedLevelText;
    public Text timeLeftText;
    public Text rewardText;

    void Awake()
    {
        // The last instance to wake replaces any earlier one.
        instance = this;
    }

    public void SetCurrentTimeText(string timeText)
    {
        currentTimeText.text = timeText;
    }

    /// <summary>
    /// A short pulse of the time text when time is added.
    /// </summary>
    public void AnimateCurrentTimeText()
    {
        currentTimeText.transform.localScale = Vector3.one * 1.5f;
        // Invoke finds the method by its string name, so renaming ResetCurrentTimeText silently
        // stops the pulse from undoing. The text stays at 1.5× scale for half a second.
        Invoke("ResetCurrentTimeText", 0.5f);
    }

    void ResetCurrentTimeText()
    {
        currentTimeText.transform.localScale = Vector3.one;
    }

    public void SetCurrentCheckPointDistanceText(string distance)
    {
        checkPointDistanceText.text = distance;
    }

    public void SetCheckPointCounter(string counter)
    {
        checkPointCounterText.text = counter;
    }

    public void SetCheckPointsLeftText(int checkPointsLeft)
    {
        checkPointsLeftText.text = checkPointsLeft.ToString();
    }

    public void SetDirectionImage(int index)
    {
        // Exactly the image at index is shown. An index outside the array hides them all.
        for (int i = 0; i < directionImages.Length; i++)
        {
            directionImages[i].gameObject.SetActive(i == index);
        }
    }

    public void ReducePlayerHealth()
    {
        // fillAmount is clamped to 0..1, so playerHealth is shown as a fraction of a full bar.
        healthBar.fillAmount = GamePlayManager.instance.playerHealth;
    }

    public void InvokeHideCrashText()
    {
        crashText.gameObject.SetActive(true);
        // The crash text hides itself one second after being shown.
        Invoke("HideCrashText", 1.0f);
    }

    void HideCrashText()
    {
        crashText.gameObject.SetActive(false);
    }

    public void HandlePanelActivation()
    {
        // The pause panel simply mirrors GamePlayManager's paused flag.
        pausePanel.SetActive(GamePlayManager.instance.gamePaused);
    }

    public void SetCurrentLevelResultText()
    {
        resultPanel.SetActive(true);

        // Only a completed level computes a reward. A result matching no case leaves the previous
        // result text.
        switch (GamePlayManager.instance.completedResult)
        {
            case GameConstants.RESULT_LEVEL_COMPLETE:
                resultText.text = "Level Complete";
                GamePlayManager.instance.CalculateRaceCompleteReward();
                break;
            case GameConstants.RESULT_TIMES_UP:
                resultText.text = "Time Up";
                break;
            case GameConstants.RESULT_LEVEL_FAIL:
                resultText.text = "Level Failed";
                break;
        }
    }

    /// <summary>
    /// Shows the unlocked level, the whole seconds left and the reward, and credits the reward.
    /// </summary>
    public void SetLevelReward(string unlockName, float timeLeft)
    {
        unlockedLevelText.text = unlockName;
        // The cast truncates rather than rounds: 12.9 seconds shows as "12".
        timeLeftText.text = ((int)timeLeft).ToString();
        rewardText.text = GameConstants.LEVEL_REWARD_POINTS.ToString();
        // AddCurrency reloads the stored coin count before adding, so the reward adds to what is
        // saved.
        PlayerData.AddCurrency(GameConstants.LEVEL_REWARD_POINTS);
    }

    public void PlayCheckPointSound()
    {
        PlaySound("CheckPoint");
    }

    public void PlayCollisionSound()
    {
        PlaySound("Crash");
    }

    public void PlayWaterHydrantSound()
    {
        PlaySound("WaterHydrant");
    }

    public void PlayButtonSFX()
    {
        PlaySound("Button");
    }

    void PlaySound(string soundName)
    {
        // Without a sound manager, sounds are skipped without error.
        if (SoundManager.instance)
        {
            SoundManager.instance.PlaySound(soundName, true);
        }
    }

    /// <summary>
    /// The menu button of the result and pause panels; the menu then opens on the track list.
    /// </summary>
    public void LoadMainMenu()
    {
        PlayButtonSFX();
        if (SoundManager.instance)
        {
            SoundManager.instance.SetVolume();
        }
        // The state is set before the load, so the menu sees it when it starts.
        PlayerData.sceneLoadState = GameConstants.LEVEL_FINISHED_STATE;
        SceneManager.LoadScene(GameConstants.MAIN_MENU_SCENE);
    }
}
