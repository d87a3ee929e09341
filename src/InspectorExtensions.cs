/*
 * Declares two field attributes for the Unity inspector. One carries a method name and a button
 * width, and the other carries an optional title. Neither attribute acts by itself; each only
 * holds data.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field)]
public class InspectorButtonAttribute : PropertyAttribute
{
    public static float kDefaultButtonWidth = 150;
    public readonly string MethodName;

    /// <summary>
    /// Each instance copies the static default when it is created, so changing kDefaultButtonWidth
    /// later affects only attributes created afterwards.
    /// </summary>
    private float _buttonWidth = kDefaultButtonWidth;

    public InspectorButtonAttribute(string MethodName)
    {
        this.MethodName = MethodName;
    }

    public float ButtonWidth
    {
        get { return _buttonWidth; }
        set { _buttonWidth = value; }
    }
}

public class SeparatorAttribute : PropertyAttribute
{
    public readonly string title;

    public SeparatorAttribute() { 
        this.title = string.Empty;
    }
    public SeparatorAttribute(string _title)
    {
        this.title = _title;
    }
}
