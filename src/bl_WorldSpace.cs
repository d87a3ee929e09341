/*
 * While the object is selected in the editor, draws a gizmo showing the RectTransform's size as a
 * box two units tall.
 */
using UnityEngine;

public class bl_WorldSpace : MonoBehaviour
{
    [Header("Use UI editor Tool for scale the wordSpace")]
    public Color GizmoColor = new Color(1, 1, 1, 0.75f);

    void OnDrawGizmosSelected()
    {
        RectTransform rt = GetComponent<RectTransform>();

        Vector3 siz = rt.sizeDelta;
        Vector3 pos = rt.position;
        Gizmos.color = GizmoColor;

        // The rectangle's height is used as the box's depth along z, so the box lies flat in the
        // horizontal plane.
        Gizmos.DrawCube(pos, new Vector3(siz.x, 2, siz.y));
        Gizmos.DrawWireCube(pos, new Vector3(siz.x, 2, siz.y));
    }
}
