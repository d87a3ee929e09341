/*
 * Each physics step, this finds which side of this object's forward axis the active checkpoint
 * lies on, and picks the UI direction image to match.
 */
using UnityEngine;

public class DirectionIndicator : MonoBehaviour
{
    public GameObject checkPoint;

	void Start () {
	    
	}

    void FixedUpdate()
    {
        if (GamePlayManager.instance.fromDistanceObject != null)
        {
            Vector3 direction = GamePlayManager.instance.fromDistanceObject.transform.position - transform.position;

            Vector3 normal = Vector3.Cross(direction, transform.forward).normalized;

            // With forward (0,0,1), a target to the right gives y = -1 (image 1) and one to the
            // left gives y = 1 (image 2). A parallel direction normalizes to zero and gives image
            // 0.
            if (Mathf.Round(normal.y) == 1)
            {
                GamePlayUIManager.instance.SetDirectionImage(2);
            }
            else if (Mathf.Round(normal.y) == -1)
            {
                GamePlayUIManager.instance.SetDirectionImage(1);
            }
            else
            {
                GamePlayUIManager.instance.SetDirectionImage(0);
            }
        }
    }


}
