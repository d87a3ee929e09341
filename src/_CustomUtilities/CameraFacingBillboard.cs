/*
 * Each frame aligns the object's forward and up with the camera's, so it always faces the view.
 */
using UnityEngine;

namespace _CustomUtilities
{
    public class CameraFacingBillboard : MonoBehaviour
    {
        public Camera m_Camera;

        void Update()
        {
            transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward,
             m_Camera.transform.rotation * Vector3.up);
        }
    }
}
