// Stand-in for the Vuforia AR SDK: there is no phone camera here, so the host starts and stops the camera
// and sets what a trackable's status becomes; registered handlers hear of each change.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia {
	public class CameraDevice {
		public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_CONTINUOUSAUTO }

		private bool active;

		public static CameraDevice Instance { get; } = new CameraDevice();

		/// <summary>
		/// Host: the mode last set; a camera starts in FOCUS_MODE_NORMAL.
		/// </summary>
		public FocusMode CurrentFocusMode { get; private set; }

		public bool IsActive() {
			return active;
		}

		/// <summary>
		/// Only a running camera takes a mode.
		/// </summary>
		public bool SetFocusMode(FocusMode _mode) {
			if(active)
				CurrentFocusMode = _mode;
			return active;
		}

		/// <summary>
		/// Host: the camera runs, in the mode it starts in.
		/// </summary>
		public void Start() {
			active = true;
			CurrentFocusMode = FocusMode.FOCUS_MODE_NORMAL;
		}

		public void Stop() {
			active = false;
		}
	}

	public interface ITrackableEventHandler {
		void OnTrackableStateChanged(TrackableBehaviour.Status _previousStatus, TrackableBehaviour.Status _newStatus);
	}

	public class TrackableBehaviour : MonoBehaviour {
		public enum Status { NO_POSE, DETECTED, TRACKED, EXTENDED_TRACKED }

		private readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
		private Status status;

		public void RegisterTrackableEventHandler(ITrackableEventHandler _handler) {
			handlers.Add(_handler);
		}

		/// <summary>
		/// Host: what the camera sees of the target now; every handler gets the previous and new status.
		/// </summary>
		public void SetStatus(Status _status) {
			var previous = status;
			status = _status;
			foreach(var h in handlers.ToArray())
				h.OnTrackableStateChanged(previous, _status);
		}
	}

	public class StateManager {
	}

	public class TrackerManager {
		private readonly StateManager stateManager = new StateManager();

		public static TrackerManager Instance { get; } = new TrackerManager();

		public StateManager GetStateManager() {
			return stateManager;
		}
	}
}
