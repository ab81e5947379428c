using UnityEngine;

/// <summary>
/// Base of the sections: keeps the State and raises the begin and end events, while each kind does its
/// own switching, at once or over a transition that ends in ActivationEnd or DeactivationEnd.
/// </summary>
public abstract class IFDSection : MonoBehaviour {
	public FDSectionState State { get; private set; }

	public event System.Action<SwitchDirection> OnActivateBegins;
	public event System.Action<SwitchDirection> OnDeactivateBegins;
	public event System.Action OnActivateEnds;
	public event System.Action OnDeactivateEnds;

	/// <summary>
	/// Does nothing while already Activating or Active.
	/// </summary>
	public void Activate(SwitchDirection _direction = SwitchDirection.Positive) {
		if(State == FDSectionState.Activating || State == FDSectionState.Active)
			return;
		State = FDSectionState.Activating;
		if(OnActivateBegins != null)
			OnActivateBegins(_direction);
		ActivationStart(_direction);
	}

	/// <summary>
	/// Does nothing while already Deactivating or Unactive; an Unknown section does deactivate.
	/// </summary>
	public void Deactivate(SwitchDirection _direction = SwitchDirection.Positive) {
		if(State == FDSectionState.Deactivating || State == FDSectionState.Unactive)
			return;
		State = FDSectionState.Deactivating;
		if(OnDeactivateBegins != null)
			OnDeactivateBegins(_direction);
		DeactivationStart(_direction);
	}

	public void Toggle() {
		if(State == FDSectionState.Activating || State == FDSectionState.Active)
			Deactivate();
		else
			Activate();
	}

	/// <summary>
	/// Switches at once, with no transition and no begin event.
	/// </summary>
	public void ApplyActive() {
		State = FDSectionState.Active;
		ActivationInstant();
	}

	public void ApplyUnactive() {
		State = FDSectionState.Unactive;
		DeactivationInstant();
	}

	protected void ActivationEnd() {
		State = FDSectionState.Active;
		if(OnActivateEnds != null)
			OnActivateEnds();
	}

	protected void DeactivationEnd() {
		State = FDSectionState.Unactive;
		if(OnDeactivateEnds != null)
			OnDeactivateEnds();
	}

	protected abstract void ActivationInstant();
	protected abstract void DeactivationInstant();
	protected abstract void ActivationStart(SwitchDirection _direction);
	protected abstract void DeactivationStart(SwitchDirection _direction);
}
