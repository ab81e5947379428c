/*
 * Hands out every integer from MinIndex to MaxIndex in shuffled order through OnNewIndex, one per
 * NextIndex call, and reshuffles once the list is used up. The list is rebuilt only when the range
 * size changes; otherwise the previous order is shuffled again in place.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Random = UnityEngine.Random;

public class IndexShuffle : MonoBehaviour
{
	[Serializable]
	public class IntEvent : UnityEvent<int>
	{

	}

	public int MinIndex;
	public int MaxIndex = 10;

	public IntEvent OnNewIndex;

	private int[] list = new int[0];

	private int currentInternalIndex;
	
	public void NextIndex()
	{
		// The first call finds the empty list exhausted, so it builds and shuffles the list, and
		// Shuffle resets the position to 0 before the first entry is emitted.
		currentInternalIndex++;
		if (currentInternalIndex >= list.Length)
			Shuffle();

		// An empty list leaves position 0 out of range, so no event fires.
		if (currentInternalIndex < 0 || currentInternalIndex >= list.Length) return;
		
		OnNewIndex.Invoke(list[currentInternalIndex]);
	}

	public void Shuffle()
	{
		if (list == null || list.Length != (MaxIndex - MinIndex + 1))
		{
			list = new int[(MaxIndex - MinIndex + 1)];
			for (int i = 0; i < list.Length; i++)
			{
				list[i] = MinIndex + i;
			}
		}

		// Each slot swaps with a random slot within half the list length of it. For 10 entries at
		// i = 0, the partner comes from 0..4, because Random.Range's integer upper bound is
		// exclusive.
		var radius = list.Length/2;
		if (radius < 1)
			radius = 1;
		
		for (int i = 0; i < list.Length; i++)
		{
			var minIndex = Mathf.Clamp(i - radius, 0, list.Length - 1);
			var maxIndex = Mathf.Clamp(i + radius, 0, list.Length);
			
			var rand = Random.Range(minIndex, maxIndex);
			var t = list[rand];
			list[rand] = list[i];
			list[i] = t;
		}

		currentInternalIndex = 0;
	}
}
