/*
 * Serializable pair of float bounds defaulting to 0 and 1; the constructor sets both and does not
 * check their order.
 */
using UnityEngine;

[System.Serializable]
public class FDFloatRange
{
	public float min = 0;
	public float max = 1;

	public FDFloatRange(float _min, float _max)
	{
		min = _min;
		max = _max;
	}
}
