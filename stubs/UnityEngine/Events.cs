// Stand-in for the Unity engine: UnityEvent, whose listeners a host or a test adds in code.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 _arg0);

	[Serializable]
	public class UnityEvent {
		private readonly List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction _call) {
			calls.Add(_call);
		}

		public void Invoke() {
			foreach(var call in calls.ToArray())
				call();
		}
	}

	[Serializable]
	public class UnityEvent<T0> {
		private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> _call) {
			calls.Add(_call);
		}

		public void Invoke(T0 _arg0) {
			foreach(var call in calls.ToArray())
				call(_arg0);
		}
	}
}
