/*
 * Groups three FDFloatRange values, one each for x, y and z, as a serializable field type.
 */
using UnityEngine;

[System.Serializable]
public class FDVector3Range
{
	public FDFloatRange x;
	public FDFloatRange y;
	public FDFloatRange z;
}
