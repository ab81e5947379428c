using UnityEngine;
using Vuforia;
using UnityEngine.Events;

/// <summary>
/// _count of TargetsStatusCheck is the number of targets tracked now: OnTargetsFound fires when targets
/// appear and OnTargetsLost when none are left.
/// </summary>
public class ImageTargetsState : MonoBehaviour
{
	private bool isTargets;
	public UnityEvent OnTargetsFound;
	public UnityEvent OnTargetsLost;

	void Start()
	{
	}

	public void TargetsStatusCheck(int _count)
	{
		if (_count > 0 && !isTargets)
		{
			isTargets = true;
			OnTargetsFound.Invoke();
		}
		else if (_count <= 0 && isTargets)
		{
			isTargets = false;
			OnTargetsLost.Invoke();
		}
	}
}
