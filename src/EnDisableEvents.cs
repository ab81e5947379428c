/*
 * Relays this component's enable and disable callbacks to the Enabled and Disabled UnityEvents.
 */
using UnityEngine;
using UnityEngine.Events;

public class EnDisableEvents : MonoBehaviour
{
	public UnityEvent Enabled;
	public UnityEvent Disabled;

	void OnEnable()
	{
		Enabled.Invoke();
	}

	void OnDisable()
	{
		Disabled.Invoke();
	}
}
