// Reads the host commands (see README) and does what the engine's host would: loads scenes, runs
// frames, feeds input and contacts, calls what UI widgets call, and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Each input line becomes one command. Host keeps no state of its own: every command works on
/// Engine, Input, PlayerPrefs and the live scene objects.
/// </summary>
public class Host
{
    /// <summary>
    /// Every simulated frame advances time by this fixed step, so "frames 50" covers one second of
    /// game time.
    /// </summary>
    public const float FrameStep = 0.02f;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public Host()
    {
        // Scenes are registered here, so a "load" issued right after construction, as Program
        // does, finds them by name.
        Scenes.Register();
    }

    public void Execute(string line)
    {
        // Empty entries are dropped, so extra spaces between words are harmless. Blank lines and
        // lines starting with # do nothing.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        try
        {
            Run(w);
        }
        catch (Exception e)
        {
            // Methods run by reflection (the call command) wrap their exceptions in
            // TargetInvocationException; unwrapping prints the script's own message. A failure
            // only prints an error line, and the next command still runs.
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Console.WriteLine("error: " + e.Message);
        }
    }

    void Run(string[] w)
    {
        switch (w[0])
        {
            case "load": UnityEngine.SceneManagement.SceneManager.LoadScene(w[1]); break;
            // The count is parsed on each loop test, so a non-number throws before any frame runs.
            case "frames": for (int i = 0; i < int.Parse(w[1]); i++) Engine.Frame(FrameStep); break;
            // Seconds are rounded up to whole frames; the 0.001 slack stops a quotient a hair
            // above a whole number from adding a frame. Example: wait 1 gives about 50, minus
            // 0.001, ceiling 50 frames; wait 0.05 gives 2.5, ceiling 3 frames.
            case "wait": for (int i = 0; i < Math.Ceiling(float.Parse(w[1], Inv) / FrameStep - 0.001); i++) Engine.Frame(FrameStep); break;
            case "key": Input.PressKey(Enum.Parse<KeyCode>(w[1])); break;
            case "click": Input.Click(float.Parse(w[1], Inv), float.Parse(w[2], Inv)); break;
            // Only the x axis is given; y and z are reset to zero on every tilt.
            case "tilt": Input.acceleration = new Vector3(float.Parse(w[1], Inv), 0, 0); break;
            case "call": Call(w); break;
            // trigger and untrigger hand each side the other object's Collider, while collide
            // hands it a Collision built from the other object.
            case "trigger": Contact(w, "OnTriggerEnter", go => go.GetComponent<Collider>()); break;
            case "untrigger": Contact(w, "OnTriggerExit", go => go.GetComponent<Collider>()); break;
            case "collide": Contact(w, "OnCollisionEnter", go => new Collision(go)); break;
            // Vec reads three floats starting at index 2.
            case "move": Find(w[1]).transform.position = Vec(w, 2); break;
            case "velocity": Find(w[1]).GetComponent<Rigidbody>().velocity = Vec(w, 2); break;
            // With a name, only that object's subtree and its gizmos are printed; without one, all
            // active roots are printed.
            case "show": Show(w.Length > 1 ? Find(w[1]) : null); break;
            case "prefs":
                foreach (var kv in PlayerPrefs.All) Console.WriteLine(kv.Key + " = " + Convert.ToString(kv.Value, Inv));
                break;
            default: throw new ArgumentException("unknown command '" + w[0] + "'");
        }
    }

    /// <summary>
    /// Reads w[at], w[at+1] and w[at+2]; a missing or malformed number throws, and Execute reports
    /// it as an error line.
    /// </summary>
    static Vector3 Vec(string[] w, int at) => new Vector3(float.Parse(w[at], Inv), float.Parse(w[at + 1], Inv), float.Parse(w[at + 2], Inv));

    /// <summary>
    /// A name that no object carries becomes an ArgumentException here, instead of a null failure
    /// further on.
    /// </summary>
    static GameObject Find(string name) => Engine.FindAny(name) ?? throw new ArgumentException("no object '" + name + "'");

    /// <summary>call Object Component.Method [arg]: what a UI button, toggle or dropdown does.</summary>
    void Call(string[] w)
    {
        GameObject go = Find(w[1]);
        // Splits only at the first dot: "A.B" gives ["A", "B"], and "A.B.C" gives ["A", "B.C"].
        string[] cm = w[2].Split('.', 2);
        if (cm.Length < 2) throw new ArgumentException("write Component.Method");
        Component target = OwnComponent(go, cm[0]);
        // Takes the first public method with that name that has one parameter when an argument
        // follows, or none otherwise. Overloads with the same parameter count cannot be told
        // apart.
        MethodInfo method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .FirstOrDefault(m => m.Name == cm[1] && m.GetParameters().Length == (w.Length > 3 ? 1 : 0))
            ?? throw new ArgumentException("no method '" + cm[1] + "' on " + cm[0]);
        // Everything after the method name is joined back with single spaces, so a string argument
        // may contain spaces.
        object[] args = w.Length > 3 ? new[] { Arg(string.Join(" ", w.Skip(3)), method.GetParameters()[0].ParameterType) } : null;
        // Static methods are invoked without a target object.
        object result = method.Invoke(method.IsStatic ? null : target, args);
        // Only methods that return a value print a "->" line.
        if (method.ReturnType != typeof(void)) Console.WriteLine("-> " + Convert.ToString(result, Inv));
    }

    /// <summary>
    /// Matches the exact short type name of a component on this object, so a base class name does
    /// not match a derived script.
    /// </summary>
    static Component OwnComponent(GameObject go, string typeName) =>
        go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == typeName)
        ?? throw new ArgumentException("no component '" + typeName + "' on '" + go.name + "'");

    /// <summary>
    /// Converts the argument text for the few parameter types supported. GameObject and Component
    /// arguments are object names looked up with Find; bool.Parse ignores case, Enum.Parse does
    /// not.
    /// </summary>
    static object Arg(string text, Type type)
    {
        if (type == typeof(string)) return text;
        if (type == typeof(int)) return int.Parse(text, Inv);
        if (type == typeof(float)) return float.Parse(text, Inv);
        if (type == typeof(bool)) return bool.Parse(text);
        if (type.IsEnum) return Enum.Parse(type, text);
        if (type == typeof(GameObject)) return Find(text);
        if (typeof(Component).IsAssignableFrom(type)) return Find(text).GetComponent(type) ?? throw new ArgumentException("'" + text + "' has no " + type.Name);
        throw new ArgumentException("cannot pass '" + text + "' as " + type.Name);
    }

    /// <summary>A and B start or stop touching, or collide: the message goes to both, each given the other.</summary>
    static void Contact(string[] w, string message, Func<GameObject, object> what)
    {
        // Both objects must be active; otherwise no message is sent at all.
        GameObject a = Find(w[1]), b = Find(w[2]);
        foreach (GameObject go in new[] { a, b })
            if (!go.activeInHierarchy) throw new ArgumentException("'" + go.name + "' is not active");
        // A is told first, then B. DontRequireReceiver lets either side have no handler.
        a.SendMessage(message, what(b), SendMessageOptions.DontRequireReceiver);
        b.SendMessage(message, what(a), SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The screen: active objects (or one object's subtree) with their UI parts' state, and the GUI drawn last frame.</summary>
    static void Show(GameObject only)
    {
        Console.WriteLine($"scene {Engine.ActiveScene}  time {Time.timeSinceLevelLoad:0.00}  timeScale {Time.timeScale:0.##}  volume {AudioListener.volume:0.##}");
        if (CrossPlatformInputManager.State != "") Console.WriteLine("input " + CrossPlatformInputManager.State);
        if (only != null) ShowTree(only, 0);
        else foreach (GameObject go in Engine.Objects.Where(o => o.transform.parent == null && o.activeSelf)) ShowTree(go, 0);
        foreach (string g in GUI.drawn) Console.WriteLine("gui " + g);
        // Gizmos are collected only for a named object: the buffer is cleared, the object is asked
        // to draw, and repeated lines print once.
        if (only == null) return;
        Gizmos.drawn.Clear();
        only.SendMessage("OnDrawGizmosSelected", null, SendMessageOptions.DontRequireReceiver);
        foreach (string g in Gizmos.drawn.Distinct()) Console.WriteLine("gizmo " + g);
    }

    static void ShowTree(GameObject go, int depth)
    {
        // Each depth level indents by two spaces, and component lines get two spaces more than
        // their object.
        string pad = new string(' ', depth * 2);
        Transform t = go.transform;
        Console.WriteLine($"{pad}{go.name}{(go.activeSelf ? "" : " (inactive)")} pos {t.position} rot {t.eulerAngles}");
        foreach (Component c in go.GetComponents<Component>())
        {
            string state = Describe(c);
            // Components for which Describe returns null print no line. Disabled behaviours are
            // marked "(disabled)".
            if (state != null) Console.WriteLine($"{pad}  {c.GetType().Name}{(c is Behaviour b && !b.enabled ? " (disabled)" : "")}: {state}");
        }
        // An inactive child is listed but its subtree is not. An object shown at depth 0 always
        // shows its children.
        if (!go.activeSelf && depth > 0) return;
        for (int i = 0; i < t.childCount; i++) ShowTree(t.GetChild(i).gameObject, depth + 1);
    }

    /// <summary>
    /// Known UI types get a short summary, and Transform and Button get none. Any other component
    /// lists its own public members with simple values.
    /// </summary>
    static string Describe(Component c)
    {
        switch (c)
        {
            case Text text: return "\"" + text.text + "\"";
            case Image image: return $"fill {image.fillAmount:0.00}";
            case Slider slider: return $"{slider.value:0.##} in {slider.minValue:0.##}..{slider.maxValue:0.##}";
            case Toggle toggle: return toggle.isOn ? "on" : "off";
            case Transform _:
            case Button _: return null;
        }
        List<string> parts = new List<string>();
        foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            try
            {
                // Reads public fields, parameterless properties, and parameterless Get methods
                // that return a primitive. Any other member yields null and is skipped.
                object v = m is FieldInfo f ? f.GetValue(c) : m is PropertyInfo p && p.GetIndexParameters().Length == 0 ? p.GetValue(c)
                    : m is MethodInfo g && g.Name.StartsWith("Get") && g.GetParameters().Length == 0 && g.ReturnType.IsPrimitive ? g.Invoke(c, null) : null;
                // A Transform value prints its object's name, or "none" when the reference tests
                // false.
                if (v is Transform o) parts.Add(m.Name + "=" + (o ? o.name : "none"));
                else if (v != null && (v.GetType().IsPrimitive || v.GetType().IsEnum || v is string || v is Vector3))
                    parts.Add(m.Name + "=" + Convert.ToString(v, Inv));
            }
            catch (Exception) { }
        }
        // Returning null when nothing qualified makes ShowTree omit the component line.
        return parts.Count > 0 ? string.Join(" ", parts) : null;
    }
}
