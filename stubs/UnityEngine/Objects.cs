// Stand-in for the Unity engine: objects, components and their life (Awake, OnEnable, Start, OnDisable),
// coroutines and Invokes. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object _o) {
			return (object)_o != null && !_o.destroyed;
		}

		public static void Destroy(Object _o) {
			if(_o)
				_o.Kill();
		}

		internal virtual void Kill() {
			destroyed = true;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string _name) {
			name = _name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		/// <summary>
		/// Public fields still null get empty values, as Unity's serializer gives them; on an active
		/// object Awake and OnEnable run at once, else when it becomes active.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			Engine.Serialize(c);
			components.Add(c);
			if(activeInHierarchy && c is MonoBehaviour b)
				Engine.Wake(b);
			return c;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>(bool _includeInactive) {
			var found = new List<T>();
			if(_includeInactive || activeInHierarchy) {
				found.AddRange(components.OfType<T>());
				foreach(var child in transform.children)
					found.AddRange(child.gameObject.GetComponentsInChildren<T>(_includeInactive));
			}
			return found.ToArray();
		}

		public void SetActive(bool _value) {
			var was = activeInHierarchy;
			activeSelf = _value;
			Engine.Changed(this, was);
		}

		/// <summary>
		/// Host: calls the named method on every script of the object that has it.
		/// </summary>
		public void SendMessage(string _method) {
			foreach(var b in components.OfType<MonoBehaviour>().ToArray())
				b.Send(_method);
		}

		public void SendMessage(string _method, object _value) {
			foreach(var b in components.OfType<MonoBehaviour>().ToArray())
				b.Send(_method, _value);
		}

		internal override void Kill() {
			if(activeInHierarchy)
				Engine.Walk(this, false);
			transform.parent?.children.Remove(transform);
			Forget();
		}

		private void Forget() {
			foreach(var child in transform.children)
				child.gameObject.Forget();
			foreach(var c in components)
				c.destroyed = true;
			Engine.objects.Remove(this);
			destroyed = true;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>(bool _includeInactive) {
			return gameObject.GetComponentsInChildren<T>(_includeInactive);
		}

		internal override void Kill() {
			if(this is MonoBehaviour b) {
				if(b.isActiveAndEnabled)
					b.Send("OnDisable");
				b.StopAllCoroutines();
			}
			gameObject.components.Remove(this);
			base.Kill();
		}
	}

	public class Behaviour : Component {
		private bool isEnabled = true;

		/// <summary>
		/// On an active object OnEnable or OnDisable runs when this changes.
		/// </summary>
		public bool enabled {
			get { return isEnabled; }
			set {
				if(isEnabled == value)
					return;
				isEnabled = value;
				if(gameObject.activeInHierarchy && this is MonoBehaviour b)
					b.Send(value ? "OnEnable" : "OnDisable");
			}
		}

		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		private static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();

		internal bool awoken;
		internal bool started;

		/// <summary>
		/// Runs the routine at once up to its first yield; on an inactive object it starts nothing.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator _routine) {
			if(!gameObject.activeInHierarchy) {
				Debug.LogError(string.Format("Coroutine couldn't be started because the game object '{0}' is inactive!", name));
				return null;
			}
			var c = new Coroutine { owner = this, routine = _routine };
			if(c.Step())
				Engine.coroutines.Add(c);
			return c;
		}

		/// <summary>
		/// Stops only the coroutines started by that name; none are, so it stops nothing.
		/// </summary>
		public void StopCoroutine(string _methodName) {
		}

		public void StopAllCoroutines() {
			Engine.coroutines.RemoveAll(c => c.owner == this);
		}

		/// <summary>
		/// Calls the named method after _time seconds of game time, even on a disabled or inactive
		/// script; not after Destroy.
		/// </summary>
		public void Invoke(string _methodName, float _time) {
			Engine.invokes.Add((this, _methodName, Engine.time + _time));
		}

		/// <summary>
		/// A message is a method of that name on the script's class or its bases, private or public.
		/// </summary>
		internal void Send(string _method, params object[] _args) {
			var key = (GetType(), _method, _args.Length);
			if(!messages.TryGetValue(key, out var m)) {
				for(var t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(i => i.Name == _method && i.GetParameters().Length == _args.Length);
				messages[key] = m;
			}
			m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, _args, null);
		}
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal int frame;

		internal bool Step() {
			frame = Engine.frameCount;
			if(!routine.MoveNext())
				return false;
			wait = routine.Current;
			return true;
		}
	}

	public sealed class WaitForEndOfFrame {
	}

	public sealed class WaitForFixedUpdate {
	}

	/// <summary>
	/// A scene load or unload; it is done on the next frame.
	/// </summary>
	public class AsyncOperation {
		internal static readonly List<(AsyncOperation, Action)> pending = new List<(AsyncOperation, Action)>();

		public bool isDone { get; private set; }

		internal AsyncOperation(Action _work) {
			pending.Add((this, _work));
		}

		internal static void CompletePending() {
			foreach(var (op, work) in pending.ToArray()) {
				work();
				op.isDone = true;
			}
			pending.Clear();
		}
	}
}
