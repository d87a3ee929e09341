/*
 * Indexes the _Checkpoint components under the first child in hierarchy order, keeps only the
 * first one active, and advances to the next one when a completion event arrives. OnValidate
 * repeats the indexing in the editor without deactivating anything. The index stored on each
 * checkpoint is also its position in m_Checkpoints, and the handler relies on that.
 */
using System.Collections.Generic;
using UnityEngine;

public class _CheckpointManager : MonoBehaviour
{
    public Transform m_CheckpointRoot;
    public List<GameObject> m_Checkpoints;

    private void OnValidate()
    {
        m_CheckpointRoot = transform.GetChild(0);
        m_Checkpoints.Clear();

        int l_index = 0;

        foreach (_Checkpoint l_checkpoint in m_CheckpointRoot.GetComponentsInChildren<_Checkpoint>())
        {
            if (l_checkpoint != m_CheckpointRoot)
            {
                m_Checkpoints.Add(l_checkpoint.gameObject);
                l_checkpoint.m_index = l_index;
                l_index++;
            }
        }
    }

    private void Awake()
    {
        m_CheckpointRoot = transform.GetChild(0);
        m_Checkpoints.Clear();

        int l_index          = 0;

        foreach (_Checkpoint l_checkpoint in m_CheckpointRoot.GetComponentsInChildren<_Checkpoint>())
        {
            if (l_checkpoint != m_CheckpointRoot)
            {
                m_Checkpoints.Add(l_checkpoint.gameObject);
                l_checkpoint.m_index = l_index;
                l_index++;
                // All checkpoints start hidden; only the first is re-enabled below.
                l_checkpoint.gameObject.SetActive(false);
            }
        }

        // If no checkpoints were found, the list is empty and this index throws.
        m_Checkpoints[0].SetActive(true);
    }

    private void OnEnable()
    {
        _EventManager.OnCheckpointCompleted += OnCheckpointCompleted_Handler;
    }

    private void OnDisable()
    {
        _EventManager.OnCheckpointCompleted -= OnCheckpointCompleted_Handler;
    }

    void OnCheckpointCompleted_Handler(int l_index)
    {
        Debug.Log(l_index + 1);

        // Completing the last checkpoint changes nothing. For any other index, e.g. 2 of 5,
        // checkpoint 2 is hidden and checkpoint 3 is shown.
        if (l_index != m_Checkpoints.Count - 1)
        {
            m_Checkpoints[l_index].SetActive(false);
            m_Checkpoints[l_index + 1].SetActive(true);
        }
    }    
}
