/*
 * Plays a drift sound when the car moves fast while pointing away from its direction of travel.
 * Each collision not tagged IgnoreCollision plays a crash sound and lowers a health slider by one.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class PlayerCollisionScript : MonoBehaviour
{
    public AudioSource AS;
    public AudioClip crashClip;
    public AudioClip driftClip;
    public Slider Health;
    private int crashCount;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The dot product of two unit vectors is the cosine of the angle between them: 1 when
        // moving straight ahead, -1 when reversing.
        float computeAngle = Vector3.Dot(GetComponent<Rigidbody>().velocity.normalized, transform.TransformDirection(Vector3.forward).normalized);
        
        // Below 0.85 means roughly 32 degrees of sideways slip. The isPlaying check stops the clip
        // restarting every frame.
        if (Mathf.Abs(computeAngle) < .85f && gameObject.transform.GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().CurrentSpeed > 15 && !AS.isPlaying)
        {
            AS.clip = driftClip;
            AS.Play();
        }
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag != "IgnoreCollision")
        {
            AS.PlayOneShot(crashClip);
            crashCount++;
            // Example: with a maxValue of 10, three crashes give 7.
            Health.value = Health.maxValue - crashCount;
        }
    }
}
