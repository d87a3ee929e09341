/*
 * Handles contacts of the object this is attached to. Trigger entries pass the other collider's
 * tag to GamePlayManager, which counts checkpoints. Lamp posts and fire hydrants that are hit get
 * gravity and a push. Every collision then runs the health check, which plays a sound and, at most
 * once per five seconds, removes health or fails the level.
 */
using UnityEngine;
using System.Collections;

public class CollisionDetactor : MonoBehaviour
{
    bool isCollisionTime = true;

    void OnTriggerEnter(Collider triggerCheckPoint)
    {
        //Triggered Check Point.
        GamePlayManager.instance.IsCheckPointTriggered(triggerCheckPoint.tag);
    }

    void OnCollisionEnter(Collision collisionObject)
    {
        if(collisionObject.gameObject.CompareTag(GameConstants.CITY_LAMPOSTS_TAG))
        {
            Debug.Log("Collison With :CityLampost");

            Rigidbody rigidbody = collisionObject.gameObject.GetComponent<Rigidbody>();

            AddForceToRigidbody(rigidbody);
            RemoveLightFromObject(collisionObject);
        }
        else if(collisionObject.gameObject.CompareTag(GameConstants.CITY_FIREHYDRENT_TAG))
        {
            Debug.Log("Collison With :Firehydrant");

            GamePlayUIManager.instance.PlayWaterHydrantSound();

            //Enabled the water fontation.
            collisionObject.gameObject.GetComponent<FireHydrantDistroy>().waterFontation.emit = true;

            Rigidbody rigidbody = collisionObject.gameObject.GetComponent<Rigidbody>();

            AddForceToRigidbody(rigidbody);
            collisionObject.gameObject.GetComponent<FireHydrantDistroy>().DistroyFireHydrantObject();
        }

        // This runs for any collision, not only lamp posts and hydrants, so any other contact also
        // plays the sound and can cost health.
        CheckPlayerHealth();
    }

    void AddForceToRigidbody(Rigidbody rigidbody)
    {
        rigidbody.useGravity = true;
        rigidbody.AddForce(Vector3.back, ForceMode.Force);
    }

    void RemoveLightFromObject(Collision collisionObject)
    {
        // Only the first child is switched off, and a lamp post with no children is left as it is.
        if (collisionObject.gameObject.transform.childCount > 0)
        {
            collisionObject.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    void CheckPlayerHealth()
    {
        GamePlayUIManager.instance.PlayCollisionSound();

        if(isCollisionTime)
        {
            // Health starts at 1.0 and each damaging hit takes 0.17, giving 0.83, 0.66, 0.49, 0.32
            // and then 0.15. Since 0.15 is not above 0.2, the sixth damaging hit sets health to 0
            // and fails the level.
            if (GamePlayManager.instance.playerHealth > 0.2f)
            {
                GamePlayManager.instance.playerHealth -= 0.17f;
                GamePlayUIManager.instance.ReducePlayerHealth();
                GamePlayUIManager.instance.InvokeHideCrashText();
            }
            else
            {
                GamePlayManager.instance.playerHealth = 0.0f;
                GamePlayUIManager.instance.ReducePlayerHealth();
                GamePlayUIManager.instance.InvokeHideCrashText();

                GamePlayManager.instance.SetGameResultLevelFailed();
            }

            isCollisionTime = false;
            StartCoroutine(ResetCollisionValueCoroutine());
        }
    }

    IEnumerator ResetCollisionValueCoroutine()
    {
        yield return new WaitForSeconds(5.0f);
        isCollisionTime = true;
    }
}
