/*
 * Holds a language flag and an orientation flag, and fires one of four UnityEvents for the current
 * pair whenever either flag is set. Start takes the initial orientation from
 * DeviceScreen.isPortrait and then fires for the current pair.
 */
using UnityEngine;
using UnityEngine.Events;

public class HelpTextSwitcher : MonoBehaviour {

	public bool isRus = true;
	public bool isPortrait = true;

	public DeviceScreen DeviceOrientation;

	public UnityEvent OnChangeRusPort;
	public UnityEvent OnChangeRusLand;
	public UnityEvent OnChangeEngPort;
	public UnityEvent OnChangeEngLand;

	void Start()
	{
		isPortrait = DeviceOrientation.isPortrait;
		ChangeLanguage();
	}

	public void Language(bool _isRus)
	{
		isRus = _isRus;

		ChangeLanguage();
	}

	public void Orientation(bool _isPortrait)
	{
		isPortrait = _isPortrait;

		ChangeLanguage();
	}

	public void ChangeLanguage()
	{
		// The four conditions are mutually exclusive, so each call fires exactly one event.
		if (isRus && isPortrait)
		{
			OnChangeRusPort.Invoke();
		}
		if (isRus && !isPortrait)
		{
			OnChangeRusLand.Invoke();
		}
		if (!isRus && isPortrait)
		{
			OnChangeEngPort.Invoke();
		}
		if (!isRus && !isPortrait)
		{
			OnChangeEngLand.Invoke();
		}
	}
}
