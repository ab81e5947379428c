using System.Collections;
using UnityEngine;

/// <summary>
/// Fades volume on the listed audio sources, and optionally the global listener, between
/// UnactiveVolume and ActiveVolume.
/// </summary>
public class FDSectionFadeVolume : IFDSection {
	public float FadeTime = 0.5f;
	public GameObject[] Targets;
	public AudioSource[] Sources;
	public float ActiveVolume = 1;
	public float UnactiveVolume;
	public bool ApplyToListener;

	private float volume;
	private float speed;
	private float currentTarget;

	void Reset() {
		Targets = new GameObject[]{gameObject};
		if(GetComponent<AudioSource>() != null)
			Sources = new AudioSource[]{GetComponent<AudioSource>()};
	}

	protected override void ActivationInstant() {
		// StopCoroutine by name stops nothing, as CFade is started with an IEnumerator; the new
		// currentTarget is what ends a fade in progress.
		StopCoroutine("CFade");
		volume = currentTarget = ActiveVolume;
		SetVolume(ActiveVolume);
		SwitchObjects(true);
	}

	protected override void DeactivationInstant() {
		StopCoroutine("CFade");
		volume = currentTarget = UnactiveVolume;
		SetVolume(UnactiveVolume);
		SwitchObjects(false);
	}

	protected override void ActivationStart(SwitchDirection _direction) {
		StartFade(ActiveVolume);
	}

	protected override void DeactivationStart(SwitchDirection _direction) {
		StartFade(UnactiveVolume);
	}

	private void SwitchObjects(bool _state) {
		foreach(var t in Targets)
			if(t != null)
				t.SetActive(_state);
	}

	private void SetVolume(float _volume) {
		if(ApplyToListener)
			AudioListener.volume = _volume;
		
		foreach(var s in Sources)
			if(s != null)
				s.volume = _volume;
	}

	private void StartFade(float _target) {
		gameObject.SetActive(true);
		if(currentTarget > 0)
			SwitchObjects(true);
		StartCoroutine(CFade(_target));
	}

	private IEnumerator CFade(float _target) {
		// The target is clamped to 0..1, so volumes set outside that range are reached only by the
		// instant paths.
		_target = currentTarget = Mathf.Clamp01(_target);
		speed = 1f / FadeTime;

		if(currentTarget > 0)
			SwitchObjects(true);

		// The volume field starts at 0 and is set by fades and the instant paths, so a first fade
		// starts from silence whatever the sources were set to.
		while(volume != currentTarget) {
			if(currentTarget != _target)
				yield break;
			volume = Mathf.MoveTowards(volume, currentTarget, Time.deltaTime * speed);
			SetVolume(volume);
			yield return new WaitForEndOfFrame();
		}
		// Objects are switched off only once the volume has reached roughly zero.
		if(volume < 0.001f)
			SwitchObjects(false);
		switch(State) {
			case FDSectionState.Activating: ActivationEnd(); break;
			case FDSectionState.Deactivating: DeactivationEnd(); break;
		}
	}
}
