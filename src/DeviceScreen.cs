/*
 * Polls Input.deviceOrientation on enable and every frame, and fires OnLandscape or OnPortrait
 * once per change while recording the result in isPortrait. Face-up, face-down and unknown
 * readings match neither branch, so they fire nothing and keep the last stored orientation.
 */
using UnityEngine;
using UnityEngine.Events;

public class DeviceScreen : MonoBehaviour {
	public UnityEvent OnPortrait;
	public UnityEvent OnLandscape;

	private DeviceOrientation CurOrientation;

	public bool isPortrait;
	
	void OnEnable () {
		CheckOrientation();
	}

	void Update()
	{
		CheckOrientation();
	}

	public void CheckOrientation()
	{
		// CurOrientation starts at the enum default, Unknown, so the first portrait or landscape
		// reading always fires an event.
		if (CurOrientation == Input.deviceOrientation) return;
		if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft || Input.deviceOrientation == DeviceOrientation.LandscapeRight)
		{
			OnLandscape.Invoke();
			CurOrientation = Input.deviceOrientation;
			isPortrait = false;
		}
		else if (Input.deviceOrientation == DeviceOrientation.Portrait || Input.deviceOrientation == DeviceOrientation.PortraitUpsideDown) 
		{
			OnPortrait.Invoke();
			CurOrientation = Input.deviceOrientation;
			isPortrait = true;
		}
	}
}
