/*
 * Swaps the on-screen steering wheel and button panels to match the input mode announced through
 * _EventManager. Buttons show at start, and accelerometer mode hides both panels. The handler is
 * bound only while this component is enabled, so mode changes made while it is disabled are
 * missed.
 */
using UnityEngine;

public class _VehicleControlUIController : MonoBehaviour
{
    public GameObject m_Steering;
    public GameObject m_Buttons;

    private void Awake()
    {
        m_Buttons.SetActive(true);
        m_Steering.SetActive(false);
    }

    private void OnEnable()
    {
        Debug.Log("Call binded");
        _EventManager.OnInputControlDropdownValueChangedEvent += ChangeTurningControls;
    }

    private void OnDisable()
    {
        Debug.Log("Call Freed");
        _EventManager.OnInputControlDropdownValueChangedEvent -= ChangeTurningControls;
    }

    void ChangeTurningControls(eInputControlType inputValue)
    {
        // Nothing changes if either panel reference is missing.
        if (!m_Buttons.IsNull() && !m_Steering.IsNull())
        {
            switch (inputValue)
            {
                case eInputControlType.Buttons:
                    {
                        m_Steering.SetActive(false);
                        m_Buttons.SetActive(true);
                    }
                    break;
                case eInputControlType.SteeringWheel:
                    {
                        m_Steering.SetActive(true);
                        m_Buttons.SetActive(false);
                    }
                    break;
                case eInputControlType.Accelerometer:
                    {
                        m_Buttons.SetActive(false);
                        m_Steering.SetActive(false);
                    }
                    break;
            }
        }
    }
}
