/*
 * While enabled, invokes one weighted, randomly chosen UnityEvent at random intervals between
 * IntervalMin and IntervalMax. Update counts a timer down. When the timer drops below zero, it
 * picks an event and adds a fresh delay.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class EventGenerator : MonoBehaviour
{
	[Serializable]
	public class EventInfo
	{
		public bool Disable;
		public UnityEvent Event;
		public float Weight = 1;
	}

	public EventInfo[] Events;

	float timer;
	public float IntervalMin = 1;
	public float IntervalMax = 2;

	public bool DelayFirstEvent = true;
	
	void OnValidate()
	{
		// Weights of zero or less are reset to 1 when edited, so every enabled entry keeps a
		// chance of being picked.
		for (int i = 0; i < Events.Length; i++)
			if (Events[i].Weight <= 0)
				Events[i].Weight = 1;
	}

	void OnEnable()
	{
		// Without DelayFirstEvent the timer starts at 0, and the first event fires on the first
		// frame with a positive deltaTime.
		timer = DelayFirstEvent ? GetDelay() : 0;
	}

	// Update is called once per frame
	void Update()
	{
		timer -= Time.deltaTime;

		if (timer < 0)
		{
			InvokeRandomEvent();
			// Adding instead of assigning carries the overshoot into the next interval.
			timer += GetDelay();
		}
	}

	float GetDelay()
	{
		return UnityEngine.Random.Range(IntervalMin, IntervalMax);
	}

	public void InvokeRandomEvent()
	{
		var maxWeight = 0f;
		for (int i = 0; i < Events.Length; i++)
		{
			if (Events[i].Disable) continue;

			maxWeight += Events[i].Weight;
		}

		// Example: enabled weights 1 and 3 give a range of 0..4. A draw of 2.5 minus 1 leaves 1.5,
		// and minus 3 drops below zero, so the second event fires. Disabled entries add no weight
		// and are skipped in both loops.
		var rand = UnityEngine.Random.Range(0f, maxWeight);

		for (int i = 0; i < Events.Length; i++)
		{
			if (Events[i].Disable) continue;

			rand -= Events[i].Weight;

			if (rand < 0)
			{
				Events[i].Event.Invoke();
				break;
			}
		}
	}
}
