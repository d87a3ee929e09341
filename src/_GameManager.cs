/*
 * Holds the game's current UI state across scenes: Awake keeps the object alive through scene
 * loads and starts at MainMenu, and each ChangeGameStateEvent sets it to CharacterSelection while
 * enabled. The event manager instance is looked up lazily on first access and cached.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Networking;
using _CustomUtilities;

/// <summary>
/// game State is managed via this script.
/// </summary>
public class _GameManager : PersistentSingleton<_GameManager>
{
    private _EventManager _eventManager;
    public _EventManager mEventManager
    {
        get
        {
            if (_eventManager.IsNull())
            {
                _eventManager = _EventManager.Instance;
            }
            return _eventManager;
        }
    }
    private _DataManager _dataManager;
    
    
    /// <summary>
    /// current state which is eGameUIState
    /// </summary>
    public eGameUIState currentGameState;

    private void OnEnable()
    {
        // Paired with the removal in OnDisable so a disabled manager stops reacting.
        _EventManager.ChangeGameStateEvent += ChangeGameStateEventHandler;
        
    }
    private void OnDisable()
    {
        _EventManager.ChangeGameStateEvent -= ChangeGameStateEventHandler;

    }

    private void ChangeGameStateEventHandler()
    {
        currentGameState = eGameUIState.CharacterSelection;
    }

    void Awake()
    {
        DontDestroyOnLoad(this);
        currentGameState = eGameUIState.MainMenu;
    }

}
