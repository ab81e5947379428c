/*
 * Fires a Button's onClick listeners from code, only while a target is set and this component is
 * active.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonInvoke : MonoBehaviour
{
	public Button Target;

	public void Invoke()
	{
		if (Target != null && isActiveAndEnabled)
			Target.onClick.Invoke();
	}
}
