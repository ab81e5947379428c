using UnityEngine;
using Vuforia;
using UnityEngine.Events;

/// <summary>
/// Both methods are empty, so the found and lost events are never raised here.
/// </summary>
public class ImageTargetsState : MonoBehaviour
{
	private bool isTargets;
	public UnityEvent OnTargetsFound;
	public UnityEvent OnTargetsLost;

	void Start()
	{
	}

	public void TargetsStatusCheck(int _i)
	{
	}
}
