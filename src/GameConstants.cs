/// <summary>
/// Holds shared constants: tags compared against objects' tags, result names, key strings, scene
/// names and one integer reward. Nothing is computed here.
/// </summary>
public class GameConstants
{
    public const string CHECK_POINT_TAG = "CheckPoint";
    /// <summary>
    /// PLAYER_CAR below has the same string value, so the two constants are interchangeable
    /// wherever they are compared as strings.
    /// </summary>
    public const string PLAYER_CAR_TAG = "PlayerCar";
    /// <summary>
    /// TrafficeStoper compares a collider's tag against this value and PLAYER_CAR_TAG, so these
    /// strings must match the tags set on the objects.
    /// </summary>
    public const string TRAFIC_CAR_TAG = "TraficCar";
    public const string CITY_LAMPOSTS_TAG = "CityLampost";
    public const string CITY_FIREHYDRENT_TAG = "Firehydrant";
    public const string RESULT_TIMES_UP = "TimeUp";
    public const string RESULT_LEVEL_COMPLETE = "LevelComplete";
    public const string RESULT_LEVEL_FAIL = "LevelFail";
    public const string RATE_US_KEY = "RateUs";
    public const string LEVEL_FINISHED_STATE = "LevelFinished";
    public const string CURRENCY_KEY = "Currency";
    public const string UPDATE_KEY = "Updated";
    public const string PLAYER_CAR = "PlayerCar";
    public const string PLAYING_LEVEL = "PayingLevel";
    public const string TOTAL_UNLOCKED_LEVELS = "TotalUnlockedLevels";
    public const string MAIN_MENU_SCENE = "MainMenu";
    public const string GAME_PLAY_DAY_SCENE = "GamePlayDay";
    public const string GAME_PLAY_EVENING_SCENE = "GamePlayEvening";
    public const string GAME_PLAY_NIGHT_SCENE = "GamePlayNight"; 
    /// <summary>
    /// This is the only integer constant; every other member is a string.
    /// </summary>
    public const int LEVEL_REWARD_POINTS = 100;
}
