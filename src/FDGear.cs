/*
 * Rotates an object like a gear about one local axis. With ConnectedTo set, it follows that gear's
 * storedAngle times Ratio with the sign reversed. It either rotates directly each frame or, with
 * UseClicks, snaps to ClicksCount steps and slerps toward them. LateUpdate adds how far a free or
 * clicking gear turned to storedAngle, which downstream gears read. It also records the per-frame
 * change as Speed.
 */
using UnityEngine;

public class FDGear : MonoBehaviour {
	Transform cachedTransform;
	/// <summary>
	/// Hides Component.transform with a lookup cached on first use.
	/// </summary>
	public new Transform transform {
		get {
			if(cachedTransform == null) {
				cachedTransform = GetComponent<Transform>();
			}
			return cachedTransform;
		}
	}

	[System.NonSerialized]
	public float storedAngle;
	public FDGear ConnectedTo;

	public enum AxisType {X, Y, Z}
	public AxisType RotateAround = AxisType.Z;
	Quaternion startRotation;
	Vector3 prevRotation;
	Vector3 startAngles;

	public float Ratio = 1;
	
	public bool UseClicks;
	public int ClicksCount = 12;
	public float ClickSpeed = 75f;
	Quaternion targetRotation;
	float degPerClick;
	float degPerClickInv;
	
	float prevAngle;

	public float Speed {get; private set;}
	
	void Start () {
		prevRotation = transform.localEulerAngles;
		startAngles = transform.localEulerAngles;
		startRotation = transform.localRotation;
	}

	void OnEnable () {
		// The step size is computed on enable, so a new ClicksCount takes effect only after the
		// component is enabled again.
		degPerClick = 360f / ClicksCount;
		degPerClickInv = 1f / degPerClick;
	}

	Vector3 AxisToAngles(AxisType _axis, float _angle)
	{
		var a = Vector3.zero;

		a[(int)_axis] = _angle;

		return a;
	}
	
	void Update () {
		if(ConnectedTo) {
			if (UseClicks)
			{
				// Example with ClicksCount 12 (30° steps), Ratio 1 and a driver at 100°: 100/30
				// rounds to 3, negated and scaled it gives -90, and the wrap turns it into 270.
				var a = -Mathf.RoundToInt(ConnectedTo.storedAngle * Ratio * degPerClickInv) * degPerClick % 360;
				if (a < 0) a += 360;
				targetRotation = startRotation * Quaternion.Euler(AxisToAngles(RotateAround, a)); 
			}
			else
			{
				// Resetting to startRotation before Rotate makes the angle absolute instead of
				// adding to last frame's rotation.
				transform.localRotation = startRotation;
				storedAngle = -ConnectedTo.storedAngle * Ratio;
				transform.Rotate(AxisToAngles(RotateAround, storedAngle), Space.Self);
			}
		}

		if (UseClicks)
		{
			// Each frame it covers a fraction of the remaining turn, 0.1 × deltaTime × ClickSpeed
			// (0.125 at 60 fps and speed 75), easing into the click position.
			transform.localRotation = Quaternion.Slerp(transform.localRotation, targetRotation, .1f * Time.deltaTime * ClickSpeed);
		}
	}

	void LateUpdate () {
		// Directly driven gears already set storedAngle in Update, so only free or clicking gears
		// measure their own turn. DeltaAngle makes a wrap from 359° to 1° count as +2 rather than
		// -358.
		if(!ConnectedTo || UseClicks) {
			var currentRotation = transform.localEulerAngles;
			var deltaRotation = currentRotation - prevRotation;
			
			storedAngle += Mathf.DeltaAngle(0, deltaRotation[(int) RotateAround]);
			prevRotation = currentRotation;
		}

		Speed = storedAngle - prevAngle;
		
		prevAngle = storedAngle;
	}
}
