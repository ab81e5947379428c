// Stand-in for the Unity engine: scenes are not written, so a scene is a name or a build index, loaded or
// not. The first scene, "start" with build index 0, is loaded and active.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode { Single, Additive }

	public struct Scene {
		internal Scene(string _name, int _buildIndex) {
			name = _name;
			buildIndex = _buildIndex;
		}

		public string name { get; }
		public int buildIndex { get; }
		public bool isLoaded { get { return SceneManager.loaded.Contains(this); } }
	}

	/// <summary>
	/// Loads and unloads are done on the next frame.
	/// </summary>
	public static class SceneManager {
		internal static readonly List<Scene> loaded = new List<Scene>();
		private static Scene active;

		static SceneManager() {
			Reset();
		}

		internal static void Reset() {
			active = new Scene("start", 0);
			loaded.Clear();
			loaded.Add(active);
		}

		public static void LoadScene(string _name, LoadSceneMode _mode) {
			LoadSceneAsync(_name, _mode);
		}

		public static AsyncOperation LoadSceneAsync(string _name, LoadSceneMode _mode) {
			return Load(GetSceneByName(_name));
		}

		public static AsyncOperation LoadSceneAsync(int _buildIndex, LoadSceneMode _mode) {
			return Load(GetSceneByBuildIndex(_buildIndex));
		}

		private static AsyncOperation Load(Scene _scene) {
			return new AsyncOperation(() => {
				if(!_scene.isLoaded)
					loaded.Add(_scene);
			});
		}

		public static AsyncOperation UnloadSceneAsync(string _name) {
			var scene = GetSceneByName(_name);
			return new AsyncOperation(() => loaded.Remove(scene));
		}

		public static AsyncOperation UnloadSceneAsync(int _buildIndex) {
			var scene = GetSceneByBuildIndex(_buildIndex);
			return new AsyncOperation(() => loaded.Remove(scene));
		}

		public static Scene GetSceneByName(string _name) {
			return loaded.FirstOrDefault(s => s.name == _name, new Scene(_name, -1));
		}

		public static Scene GetSceneByBuildIndex(int _buildIndex) {
			return loaded.FirstOrDefault(s => s.buildIndex == _buildIndex, new Scene(null, _buildIndex));
		}

		public static Scene GetActiveScene() {
			return active;
		}

		/// <summary>
		/// A scene that is not loaded is refused and the active scene stays.
		/// </summary>
		public static bool SetActiveScene(Scene _scene) {
			if(!_scene.isLoaded)
				return false;
			active = _scene;
			return true;
		}
	}
}
