/*
 * Polls every frame until the wrapper's googlePlayObject exists, then calls googlePlugin.SignIn
 * once.
 */
using UnityEngine;

public class LeaderBoardSignIn : MonoBehaviour
{
    public static bool allReadySigned = false;
    public GooglePlugin googlePlugin;

    void Start()
    {
    }

    private void Update()
    {
        if (GooglePlayCenterWrapper.googlePlayObject != null && !allReadySigned)
        {
            // Set before SignIn so later frames skip the call; being static, it also stops other
            // instances.
            allReadySigned = true;
            Debug.Log("SignIn call Leader Board");
            googlePlugin.SignIn();
        }
    }
}
