/*
 * Copies each direct child transform, in order, into _cameraPositions, which must already hold
 * that many slots.
 */
using UnityEngine;

public class CameraSwitchPosition_ViewPresenter : MonoBehaviour
{
	public Transform[] _cameraPositions;

    private void Awake()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            _cameraPositions[i] = transform.GetChild(i);
        }
    }

}
