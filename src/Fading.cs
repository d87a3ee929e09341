/*
 * Draws fadeOutTexture over the whole screen at GUI depth -1000, moving its alpha toward 0 or 1 on
 * each GUI pass in the direction BeginFade sets; it starts opaque and fades to clear after each
 * scene load.
 */
using UnityEngine;
using UnityEngine.UI;
using _CustomUtilities;

public class Fading : PersistentSingleton<Fading>
{
    public Texture2D fadeOutTexture;   
    public float fadeSpeed = 0.8f;      
                                        
                                        
    private int drawDepth = -1000;   
    private float alpha = 1.0f;       
    private int fadeDir = -1;  

    void OnGUI()
    {
        // At a speed of 0.8 a full fade takes 1.25 seconds.
        alpha += fadeDir * fadeSpeed * Time.deltaTime;
        alpha = Mathf.Clamp01(alpha);

        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
        GUI.depth = drawDepth;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
    }

    public float BeginFade(int direction)
    {
        fadeDir = direction;
        return (fadeSpeed);
    }

    void OnLevelWasLoaded()
    {
        BeginFade(-1);
    }
}
