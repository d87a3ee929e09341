using UnityEngine;

public class WheelRotation : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	    // Adds 100 degrees about local X every frame, so the speed follows the frame rate.
	    transform.Rotate (Vector3.right * 100);
	}
}
