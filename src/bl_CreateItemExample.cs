/*
 * Creates a minimap item where a ray from the main camera through the mouse hits a collider when
 * Fire1 is pressed, and the H key triggers the minimap's hit effect. The minimap is taken from a
 * sibling bl_MMExampleManager at Start.
 */
using UnityEngine;

public class bl_CreateItemExample : MonoBehaviour
{
    bl_MMExampleManager exampleManager;
    private bl_MiniMap MiniMap;

    // Use this for initialization
    void Start () {
        exampleManager = this.GetComponent<bl_MMExampleManager>();
        MiniMap = exampleManager.GetActiveMiniMap;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Start reads the minimap only once, so if it was null then, all input is ignored from
        // then on.
        if (MiniMap == null) return;

        if (Input.GetButtonDown("Fire1"))
        {
            CreateItem();
        }

        if(Input.GetKeyDown(KeyCode.H))
        {
            MiniMap.DoHitEffect();
        }
	}

    void CreateItem()
    {
        Ray RayMouse = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
       
        // A click over empty space hits no collider, so no item is created.
        if (Physics.Raycast(RayMouse, out hit))
        {
            Debug.DrawLine(RayMouse.origin, hit.point, Color.red);

            bl_MMItemInfo itemInfo = new bl_MMItemInfo(hit.point);
            MiniMap.CreateNewItem(itemInfo);
        }
    }
}
