/*
 * Writes an integer parameter on an Animator in three ways: only while this component is active,
 * unconditionally, or as a remembered enable value that OnEnable writes again when UseEnableValue
 * is set.
 */
using UnityEngine;

public class AnimatorIntSetter : MonoBehaviour
{
	public Animator Target;
	public bool UseEnableValue;
	public string ParameterName = "state";

	public int CurrentEnableValue { get; private set; }

	public void SetValue(int _value)
	{
		if (isActiveAndEnabled)
			Target.SetInteger(ParameterName, _value);
	}

	public void SetValueForced(int _value)
	{
		Target.SetInteger(ParameterName, _value);
	}

	public void SetEnableValue(int _value)
	{
		// This checks the Animator's own active state, not this component's, and the value is
		// stored even when it is not applied.
		if (Target.isActiveAndEnabled)
			Target.SetInteger(ParameterName, _value);

		CurrentEnableValue = _value;
	}

	void OnEnable()
	{
		if (UseEnableValue)
			Target.SetInteger(ParameterName, CurrentEnableValue);
	}
}
