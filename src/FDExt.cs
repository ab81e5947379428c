/*
 * Static extension helpers for Unity math and text. They provide an eased 0-to-1 curve,
 * component-wise clamping and normalising of vectors, and conversion of Bounds between transform
 * spaces. They also turn axis values into unit vectors and read a trailing number from a name.
 * Each method works on its arguments alone; the only shared state is the fixed separator array
 * used by ExtractIndex.
 */
using System;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public static class FDExt
{
	/// <summary>
	/// Sine over turn + ease in out over time
	/// </summary>
	public static float SinLerp(this float _x)
	{
		// Clamps the input to 0..1, maps it to -π/2..π/2, then rescales sine's -1..1 to 0..1. This
		// gives 0 at 0, 0.5 at 0.5 and 1 at 1, with zero slope at both ends.
		return (1 + Mathf.Sin((Mathf.Clamp01(_x) - .5f) * Mathf.PI)) * .5f;
	}

	public static Vector3 ClampMinMax(this Vector3 _v, Vector3 _min, Vector3 _max)
	{
		// The upper bound is applied first, so a component whose min exceeds its max comes out as
		// the min.
		return Vector3.Max(Vector3.Min(_v, _max), _min);
	}

	public static Vector3 ClampAB(this Vector3 _v, Vector3 _one, Vector3 _two)
	{
		// Corners are sorted component-wise first, so they may be passed in either order.
		var min = Vector3.Min(_one, _two);
		var max = Vector3.Max(_one, _two);

		return Vector3.Max(Vector3.Min(_v, max), min);
	}
	
	public static float DistanceManhattan(this Vector3 _v)
	{
		return Mathf.Abs(_v.x) + Mathf.Abs(_v.y) + Mathf.Abs(_v.z);
	}
	
	public static Vector3 PercentsInMinMax(this Vector3 _pos, Vector3 _min, Vector3 _max)
	{
		var retVal = Vector3.zero;

		// Example: x of 5 between min 0 and max 10 gives 0.5, and positions outside the range
		// clamp to 0 or 1. Equal min and max on an axis makes that division a division by zero.
		retVal.x = (_pos.x - _min.x) / (_max.x - _min.x);
		retVal.y = (_pos.y - _min.y) / (_max.y - _min.y);
		retVal.z = (_pos.z - _min.z) / (_max.z - _min.z);
		
		return retVal.ClampMinMax(Vector3.zero, Vector3.one);
	}

	public static void TranslateLocalClampedMinMax(this Transform _transform, Vector3 _delta, Vector3 _min, Vector3 _max)
	{
		// The moved local position is clamped in the same step, so even a large delta cannot carry
		// the transform outside the box.
		_transform.localPosition = (_transform.localPosition + _delta).ClampMinMax(_min, _max);
	}
	
	public static Bounds TransformBounds(this Transform _t, Bounds _bounds)
	{
		var matrix = _t.localToWorldMatrix;
		// The center is transformed as a point, including translation. The size is transformed as
		// a vector, which takes rotation and scale but no translation.
		return new Bounds(matrix.MultiplyPoint3x4(_bounds.center), matrix.MultiplyVector(_bounds.size));
	}
	
	public static Bounds InverseTransformBounds(this Transform _t, Bounds _bounds)
	{
		var matrix = _t.worldToLocalMatrix;
		return new Bounds(matrix.MultiplyPoint3x4(_bounds.center), matrix.MultiplyVector(_bounds.size));
	}
	
	public static Bounds Scale(this Bounds _bounds, Vector3 _scale)
	{
		return new Bounds(_bounds.center, Vector3.Scale(_bounds.size, _scale));
	}

	public static Bounds MakeBoundsRelative(this Bounds _bounds, Transform _transform)
	{	
		var b = new Bounds();
		
		b.center = _transform.InverseTransformPoint(_bounds.center);
		// InverseTransformDirection applies rotation only, so the transform's scale does not
		// change the size here.
		b.size = _transform.InverseTransformDirection(_bounds.size);
		
		return b;
	}
	
	/// <summary>
	/// converts _bounds, relative to space transform _local into their space, defined by _new   
	/// </summary>
	/// <param name="_bounds"></param>
	/// <param name="_local">Bound is relative to this.</param>
	/// <param name="_new">Converted bounds will be defining relative to this transform.</param>
	public static Bounds FromLocalToNew(this Bounds _bounds, Transform _local, Transform _new)
	{
		// То, что было в локальных координатах, преобразуем в мировые.
		// Затем преобразуем из мировых в координаты, указанного Transform _new

		var m = _new == null ? Matrix4x4.identity : _new.worldToLocalMatrix;
		// Starts from a zero-size box at the converted center and grows it to contain all eight
		// converted corners. The result is an axis-aligned box around the original in _new's
		// space; a null _new leaves it in world space.
		var newBounds = new Bounds(m.MultiplyPoint(_local.TransformPoint(_bounds.center)), Vector3.zero);

		// not the best algorithm, but it works in most of the cases
		newBounds.Encapsulate(m.MultiplyPoint(_local.TransformPoint(_bounds.min)));
		newBounds.Encapsulate(m.MultiplyPoint(_local.TransformPoint(_bounds.max)));
		
		var min = _bounds.min;
		var max = _bounds.max;
			
		newBounds.Encapsulate(m.MultiplyPoint(_local.TransformPoint(new Vector3(min.x, min.y, max.z))));
		newBounds.Encapsulate(m.MultiplyPoint(_local.TransformPoint(new Vector3(max.x, min.y, min.z))));
		newBounds.Encapsulate(m.MultiplyPoint(_local.TransformPoint(new Vector3(min.x, max.y, min.z))));
		newBounds.Encapsulate(m.MultiplyPoint(_local.TransformPoint(new Vector3(max.x, min.y, max.z))));
		newBounds.Encapsulate(m.MultiplyPoint(_local.TransformPoint(new Vector3(min.x, max.y, max.z))));
		newBounds.Encapsulate(m.MultiplyPoint(_local.TransformPoint(new Vector3(max.x, max.y, min.z))));

		return newBounds;
	}
	
	
	public static Vector3 ToVector3(this FDAxis _axis)
	{
		switch (_axis)
		{
			case FDAxis.X:
				return Vector3.right;
			case FDAxis.Y:
				return Vector3.up;
			case FDAxis.Z:
				return Vector3.forward;
			default:
				// Any value other than X, Y or Z yields the zero vector.
				return Vector3.zero;
		}
	}

	public static Vector3 ToVector3(this FDAxis _axis, FDSide _side)
	{
		switch (_axis)
		{
			case FDAxis.X:
				// The side's integer value multiplies the unit axis, so its sign picks the
				// direction along that axis.
				return Vector3.right * (int)_side;
			case FDAxis.Y:
				return Vector3.up * (int)_side;
			case FDAxis.Z:
				return Vector3.forward * (int)_side;
			default:
				return Vector3.zero;
		}
	}

	private static char[] stringSeparators = new[] { ' ', '-', '_' };

	public static int ExtractIndex(this string _string)
	{
		// Takes everything after the last space, hyphen or underscore and parses it. "Gear_12"
		// gives 12. "Gear" has no separator (index -1 plus 1 is 0), so the whole string is parsed,
		// and it fails. Any tail that does not parse yields 0.
		var prefix = _string.Substring(0, _string.LastIndexOfAny(stringSeparators) + 1);
		var numberString = _string.Substring(prefix.Length);
		var value = 0;
		int.TryParse(numberString,
			out value);

		return value;
	}
}
