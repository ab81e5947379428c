/*
 * Fires OnInvoke after a delay through MonoBehaviour.Invoke. The call is scheduled on enable when
 * AutoScheduleOnEnable is set, or on request. With CancelIfDisabled, a pending call that arrives
 * while the component is inactive does nothing.
 */
using UnityEngine;
using UnityEngine.Events;

public class DelayedEvent : MonoBehaviour
{
	public UnityEvent OnInvoke;
	
	public bool CancelIfDisabled; 
	

	public float DefaultDelay = 1;

	public bool AutoScheduleOnEnable = true;

	void OnEnable()
	{
		if (AutoScheduleOnEnable) ScheduleInvoke();
	}

	void InternalInvoke()
	{
		if (!isActiveAndEnabled && CancelIfDisabled) return;
		OnInvoke.Invoke();
	}

	public void ScheduleInvoke(float _delay)
	{
		// Each call queues its own invocation; earlier pending ones stay queued.
		Invoke("InternalInvoke", _delay);
	}

	public void ScheduleInvoke()
	{
		ScheduleInvoke(DefaultDelay);
	}
}
