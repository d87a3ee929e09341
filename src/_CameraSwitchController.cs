using UnityEngine;
using EVP;


[RequireComponent (typeof (EdyVehicleCamera))]
public class _CameraSwitchController : MonoBehaviour {
	public Transform[] m_CameraSwitchPositions;
	public int m_Index;
 	public bool m_ShouldSmoothFollow;
    private EdyVehicleCamera _vehicleCamera;

    public EdyVehicleCamera m_VehicleCamera
    {
        get
        {
            if (_vehicleCamera.IsNull())
            {
                _vehicleCamera = GetComponent<EdyVehicleCamera>();
            }
            return _vehicleCamera;
        }
    }
    public CameraSwitchPosition_ViewPresenter _cameras;

    public void AsignCameraPositions(CameraSwitchPosition_ViewPresenter  cameraViewPresenter)
    {
        _cameras = cameraViewPresenter;
        for(int i=0; i < _cameras._cameraPositions.Length; i++) {
            m_CameraSwitchPositions[i] = _cameras._cameraPositions[i];
        }
    }

    public void SwitchCameraView() {	
		// Starts a fast fade. The view changes 0.05 seconds later, and a slow fade back ends the
		// switch.
		Fading.Instance.fadeSpeed = 50;
		Fading.Instance.BeginFade(1);
		Invoke ("FadeOutAndSwitch", 0.05f);
	}

	void FadeOutAndSwitch(){

		//check to avoid switch the first camera position when there is none: the camera stays in smooth follow
		if (m_ShouldSmoothFollow == false && m_CameraSwitchPositions.Length != 0) {
			m_VehicleCamera.mode = EdyVehicleCamera.Mode.Fixed;	//Camera will not move anymore in the fixed position
			m_VehicleCamera.targetFixedPosition = m_CameraSwitchPositions [m_Index];	//Don't forget to disable useLocalPosition in the Unspace tab in the children objects
			m_Index ++;

			// After the last fixed view, the next call goes to smooth follow and the cycle
			// restarts at index 0.
			if (m_Index == m_CameraSwitchPositions.Length) {
				m_Index = 0;
				m_ShouldSmoothFollow = true;
			}

		} else {
			m_VehicleCamera.mode = EdyVehicleCamera.Mode.SmoothFollow;	//Will reapply the default distance set
			m_ShouldSmoothFollow = false;
		}
		Fading.Instance.fadeSpeed = 1;
		Fading.Instance.BeginFade(-1);
	}

}
