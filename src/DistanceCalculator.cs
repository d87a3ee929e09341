using UnityEngine;

public class DistanceCalculator: MonoBehaviour 
{
    public Transform other;

	// Use this for initialization
	void  Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Unity objects compare false once destroyed, so this also skips a target that was
        // removed.
        if (other)
        {
            float distance = Vector3.Distance(other.position, transform.position);

            print("Distance to other: " + distance);
        }
        
	}
}
