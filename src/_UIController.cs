using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Keeps one menu visible at a time, swapping the previous menu out as a new one is shown.
/// </summary>
public class _UIController : MonoBehaviour
{
    public GameObject[] UIMenus;
    _GameManager _gameManager;
    public _GameManager mGameManager
    {
        get { if (this._gameManager.IsNull()) { this._gameManager = _GameManager.Instance; } return _gameManager; }
    }

    public Dictionary<eGameUIState, GameObject> d_UIMenus = new Dictionary<eGameUIState, GameObject>();
    public Stack<GameObject> NavigationStack = new Stack<GameObject>();

    private void Awake()
    {
        // Menus are set up only when the game is in the main menu state; otherwise the dictionary
        // stays empty.
        if (mGameManager.currentGameState == eGameUIState.MainMenu)
        {
            PopulateUIDictionary();
            NavigateToUI(eGameUIState.MainMenu);
        }
    }

    private void OnDestroy()
    {
        d_UIMenus.Clear();
    }

    private void PopulateUIDictionary()
    {
        for (int i = 0; i < UIMenus.Length; i++)
        {
            // The array position is cast to the enum, so UIMenus must follow the eGameUIState
            // order exactly.
            d_UIMenus.Add((eGameUIState)i, UIMenus[i]);
        }
    }

    public void NavigateToUI(eGameUIState gameState)
    {
        // The old menu is popped before the new one is activated, so navigating to the menu
        // already on top leaves it shown.
        if (NavigationStack.Count != 0)
        {
            NavigationStack.Pop().SetActive(false);
        }
        d_UIMenus[gameState].SetActive(true);
        NavigationStack.Push(d_UIMenus[gameState]);
    }    
}
