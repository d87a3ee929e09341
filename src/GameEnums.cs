/// <summary>
/// The order of the menus in _UIController.UIMenus.
/// </summary>
public enum eGameUIState
{
    MainMenu,
    CharacterSelection
}

public enum ePlayerPrefDataType
{
    Integer,
    Float,
    String
}

public enum eGlobalPlayerPrefsKeys
{
    vCurrency,
    LoadDataFirstTime
}

/// <summary>
/// Names of the setter methods called on the vehicle controller by reflection.
/// </summary>
public enum eVehiclePropertySetterType
{
    SetAcceleration,
    SetMaxSpeed,
    SetHandling,
    SetBraking
}

/// <summary>
/// The order of the input control dropdown's options.
/// </summary>
public enum eInputControlType
{
    Buttons,
    SteeringWheel,
    Accelerometer
}
