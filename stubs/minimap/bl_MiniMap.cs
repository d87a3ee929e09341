// Stand-in for the minimap asset-store kit. It takes the scripts' own bl_MMItemInfo, so Game.csproj
// compiles this folder together with the scripts.
using System.Collections.Generic;
using UnityEngine;

public enum ItemEffect { Fade }

/// <summary>The minimap: items made at world positions, and a hit effect.</summary>
public class bl_MiniMap : MonoBehaviour
{
    public readonly List<GameObject> items = new List<GameObject>();

    public GameObject CreateNewItem(bl_MMItemInfo info)
    {
        GameObject item = new GameObject("MiniMapItem" + (items.Count + 1));
        item.transform.position = info.Target != null ? info.Target.position : info.Position;
        item.transform.SetParent(transform);
        items.Add(item);
        Debug.Log("MiniMap item at " + item.transform.position);
        return item;
    }

    public void DoHitEffect() => Debug.Log("MiniMap hit effect");
}

public class bl_MMExampleManager : MonoBehaviour
{
    public bl_MiniMap miniMap;
    public bl_MiniMap GetActiveMiniMap => miniMap;
}
