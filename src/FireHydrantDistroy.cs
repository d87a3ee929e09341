/*
 * This runs the break-up sequence of a hydrant once CollisionDetactor calls
 * DistroyFireHydrantObject. The rain turns on after one second, and five seconds after the call
 * both the water emitter and the rain are switched off.
 */
using UnityEngine;
using System.Collections;

public class FireHydrantDistroy : MonoBehaviour 
{
    public EllipsoidParticleEmitter waterFontation;
    public GameObject rainGameObject;

    void Start () 
    {
	}

    void Update () 
    {
	}

    public void DistroyFireHydrantObject()
    {
        Invoke("ShowRainSplash", 1.0f);

        StartCoroutine(DistroyFireHydrantCoroutine());
    }

    IEnumerator DistroyFireHydrantCoroutine()
    {
        yield return new WaitForSeconds(5.0f);

        //Disable the water fontation.
        waterFontation.gameObject.SetActive(false);

        rainGameObject.SetActive(false);
    }

    public void ShowRainSplash()
    {
        rainGameObject.SetActive(true);
    }

}
