/*
 * Holds a title and objective text; Init replaces the title with a fixed string.
 */
using UnityEngine;

public class ObjectivesManager : MonoBehaviour
{
    public string title;
    public string objectiveText = "Jordan";

    public void Init()
    {
        title = "taylor";
    }
}
