/*
 * Marks one checkpoint in a sequence and reports its completion by index through _EventManager,
 * either when its trigger is entered or when Space is released. It expects its first child to be
 * the player position and its second child to hold the colliders.
 */
using UnityEngine;

public class _Checkpoint : MonoBehaviour
{
    public Transform m_playerPosition;
    public GameObject m_colliders;

    public string m_objectiveText;
    public bool m_isCompleted;
    public int m_index;

    private void OnValidate()
    {
        m_playerPosition = transform.GetChild(0);
        m_colliders = transform.GetChild(1).gameObject;
        if (string.IsNullOrEmpty(m_objectiveText))
        {
            m_objectiveText = "Hello world! this is a generic checkpoint system";
        }
    }

    private void Awake()
    {
        m_playerPosition = transform.GetChild(0);
        m_colliders = transform.GetChild(1).gameObject;
        if (string.IsNullOrEmpty(m_objectiveText))
        {
            m_objectiveText = "Hello world! this is a generic checkpoint system";
        }
    }

    private void Update()
    {
        if(Input.GetKeyUp(KeyCode.Space))
        {
            _EventManager.OnCheckpointCompleted(m_index);
        }
    }

    private void OnTriggerEnter()
    {
        _EventManager.OnCheckpointCompleted(m_index);
    }
}
