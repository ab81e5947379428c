using System;
using UnityEngine;
using UnityEngine.Events;
using Random = UnityEngine.Random;

public class FDTimer : MonoBehaviour
{
	/// <summary>
	/// Realtime mode ignores Time.timeScale
	/// </summary>
	public bool Realtime;

	public enum FDTimerMode
	{
		/// <summary>
		/// Works forever
		/// </summary>
		Repeat,
		/// <summary>
		/// You define 'Count' in editor
		/// If you want to work only once, just set 'Count' to 1
		/// </summary>
		Count,
	}

	public FDTimerMode Mode;

	/// <summary>
	/// Restart timer if user pressed any key
	/// </summary>
	public bool ResetOnInput;

	/// <summary>
	/// Min and max possible interval
	/// </summary>
	public float MinInterval = 1f;
	public float MaxInterval = 1f;
	
	float time;
	// Current interval. Private setter, because we use updated MaxInterval with every new cycle
	public float CurrentInterval { get; private set; }

	public float ElapsedTime { get { return Mathf.Min(time, CurrentInterval); } }

	/// <summary>
	/// Count looping allowed
	/// </summary>
	public int Count = 1;

	public enum FDTimerAction
	{
		None,
		Launch,
		Stop,
		Pause,
		Reset,
		Restart,
	}

	public FDTimerAction ActionOnEnable = FDTimerAction.None;
	public FDTimerAction ActionOnDisable = FDTimerAction.None;

	bool running;

	public event Action OnTrigger;
	public event Action OnFinish;

	public FDTimerEvent OnTimerTrigger;
	public FDTimerEvent OnTimerFinish;
	
	int passedCount;

	void OnEnable()
	{
		DoAction(ActionOnEnable);
	}

	void OnDisable()
	{
		DoAction(ActionOnDisable);
	}

	[Serializable]
	public class FDTimerEvent : UnityEvent{};
	
	void Update()
	{
		if (Realtime)
			FixedUpdate();
	}

	/// <summary>
	/// Runs in FixedUpdate, so time advances in physics steps; with Realtime it runs in Update
	/// instead and adds the unscaled frame time, as fixed steps follow Time.timeScale.
	/// </summary>
	void FixedUpdate()
	{
		if (running && Realtime != Time.inFixedTimeStep)
		{
			// Any held key resets the cycle and skips the rest of this step, so the timer never
			// fires while input continues.
			if(ResetOnInput)
				if (Input.anyKey)
				{
					Reset();
					return;
				}

			
			time += Realtime ? Time.unscaledDeltaTime : Time.deltaTime;

			// Strictly greater, so a tick that lands exactly on the interval waits for the next
			// step.
			if (time > CurrentInterval)
			{
				// Keeps the overshoot so cycles don't drift, e.g. time 1.25 with interval 1 leaves
				// 0.25.
				time = CurrentInterval > 0 ? time % CurrentInterval : 0;

				// interval is passed
				switch (Mode)
				{
					case FDTimerMode.Repeat:
						passedCount++;
						break;

					// counting - how many executions we done
					case FDTimerMode.Count:
						passedCount++;
						// Stop resets passedCount to zero, so after finishing, Launch starts a
						// fresh run of Count cycles.
						if (passedCount >= Count)
						{
							Stop();
							if (OnFinish != null) OnFinish();
							OnTimerFinish.Invoke();
						}
						break;
				}

				// A new random interval is drawn every cycle, so MinInterval and MaxInterval edits
				// apply from the next cycle.
				UpdateInterval();

				// OnTrigger still fires on the cycle that finished a Count run, after OnFinish.
				if (OnTrigger != null) OnTrigger();
				OnTimerTrigger.Invoke();
			}
		}
	}

	public void DoAction(FDTimerAction _action)
	{
		switch (_action)
		{
			case FDTimerAction.Launch:
				Launch();
				break;
			case FDTimerAction.Stop:
				Stop();
				break;
			case FDTimerAction.Pause:
				Pause();
				break;
			case FDTimerAction.Reset:
				Reset();
				break;
			case FDTimerAction.Restart:
				Restart();
				break;
		}
	}

	void UpdateInterval()
	{
		CurrentInterval = Random.Range(MinInterval, MaxInterval);
	}

	/// <summary>
	/// Reset current cycle
	/// </summary>
	public void Reset()
	{
		time = 0;
		passedCount = 0;
	}
	
	public void Pause()
	{
		running = false;
	}
	
	/// <summary>
	/// Picks an interval before running, so CurrentInterval is set before the first comparison.
	/// </summary>
	public void Launch()
	{
		UpdateInterval();
		running = true;
	}
	
	public void Stop()
	{
		Pause();
		Reset();
	}
	
	public void Restart()
	{
		Reset();
		Launch();
	}
}
