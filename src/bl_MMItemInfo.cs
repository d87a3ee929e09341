/*
 * A serializable description of one minimap item, built from either a fixed world position or a
 * Transform to follow. The other field keeps its default value.
 */
using UnityEngine;

[System.Serializable]
public class bl_MMItemInfo
{
    public Vector3 Position;
    public Transform Target;
    public bool Interactable;
    public Sprite Sprite;
    public float Size = 12;
    public Color Color = new Color(1, 1, 1, 0.95f);
    public ItemEffect Effect = ItemEffect.Fade;

    public bl_MMItemInfo(Vector3 position)
    {
        this.Position = position;
    }

    public bl_MMItemInfo(Transform target)
    {
        this.Target = target;
    }
}
