using UnityEngine;
using System.Collections;
using SWS;

public class TrafficeStoper : MonoBehaviour
{
	// Update is called once per frame
	void Update ()
	{
	}

    public void OnTriggerEnter(Collider collisionObject)
    {
        // Only other cars pause this one.
        if (collisionObject.gameObject.tag.Equals(GameConstants.PLAYER_CAR_TAG) || collisionObject.gameObject.tag.Equals(GameConstants.TRAFIC_CAR_TAG))
        {
            print("Collided with player");
            GetComponent<splineMove>().Pause(0);
        }
    }

    public void OnTriggerExit(Collider collisionObject)
    {
        // Resumes when a car leaves; other colliders leaving change nothing.
        if (collisionObject.gameObject.tag.Equals(GameConstants.PLAYER_CAR_TAG) || collisionObject.gameObject.tag.Equals(GameConstants.TRAFIC_CAR_TAG))
        {
            GetComponent<splineMove>().Resume();
        }
    }

    /// <summary>
    /// Stops the traffic car.
    /// </summary>
    /// <param name="sec">Seconds.</param>
    IEnumerator StopTrafficCar(float sec)
    {
        yield return new WaitForSeconds(sec);
        GetComponent<splineMove>().Resume();
    }

    /// <summary>
    /// Adds the force to the rigid body.
    /// </summary>
    /// <param name="rigidbody">Rigidbody.</param>
    void AddForceToRigidbody(Rigidbody rigidbody)
    {
        rigidbody.useGravity = true;
        rigidbody.isKinematic = false;
        rigidbody.AddForce(Vector3.forward);
    }
}
