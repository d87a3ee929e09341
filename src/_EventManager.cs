using UnityEngine;
using System;
using _CustomUtilities;

/*
 * Holds the game-wide event actions. Anything subscribed to an event
 * gets triggered whenever that event is fired.
 * */
public class _EventManager : PersistentSingleton<_EventManager> {

    private _GameManager _gameManager;
    public _GameManager mGameManager {
        get {
            // The game manager is looked up lazily on first use rather than during Awake.
            if (_gameManager.IsNull())
            {
                _gameManager = _GameManager.Instance;
            }
            return _gameManager;
        }
    }
    public static Action OnPlayerDied = delegate { };

    public static Action OnGameLoaded = delegate { };

    public static Action OnGamePaused = delegate { };


    public static Action ChangeGameStateEvent = delegate { };


    /// <summary>
    /// Event Managers Triggerd by the _GameManager and Custom Event Triggers can Subscribe Here
    /// </summary>
    public static Action OnCheckpointReached = delegate { };
    public static Action<int> OnCheckpointCompleted = delegate { };

    public static Action<eInputControlType> OnInputControlDropdownValueChangedEvent = delegate { };


    private void Awake()
    {
        OnGameLoaded();
    }

    void Update()
    {
        // Every left click or touch fires OnGameLoaded again, along with the firing in Awake.
        if (Input.GetMouseButtonDown(0))
        {
            OnGameLoaded();
            Debug.Log("EVENT FIRED");
        }
    }
}
