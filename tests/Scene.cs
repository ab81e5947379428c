using System.Globalization;
using System.IO;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine, a fixed seed and the invariant culture, and builds its
/// scene as a host would.
/// </summary>
public abstract class Scene {
	protected Scene() {
		Engine.Clear();
		UnityEngine.Random.InitState(1);
		CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
	}

	/// <summary>
	/// A new object with the component; an inactive one waits for SetActive(true) to wake it, so
	/// that its fields can be set first.
	/// </summary>
	protected static T Add<T>(bool _active = true, string _name = "object") where T : Component, new() {
		var o = new GameObject(_name);
		o.SetActive(_active);
		return o.AddComponent<T>();
	}

	protected static void Frames(int _count, float _deltaTime = 0.02f) {
		for(var i = 0; i < _count; i++)
			Engine.Frame(_deltaTime);
	}

	/// <summary>
	/// What the action writes to the log.
	/// </summary>
	protected static string Log(Action _action) {
		var old = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try {
			_action();
		} finally {
			Console.SetOut(old);
		}
		return log.ToString();
	}
}
