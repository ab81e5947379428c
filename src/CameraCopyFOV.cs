using UnityEngine;

public class CameraCopyFOV : MonoBehaviour
{
	public Camera ReferenceCam;
	public Camera TargetCam;

	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		TargetCam.fieldOfView = ReferenceCam.fieldOfView;
	}
}
