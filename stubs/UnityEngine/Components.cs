// Stand-in for the Unity engine: the built-in components, materials, textures and sprites that the scripts
// use. Nothing is drawn and no sound is made: each keeps the state that the scripts set and read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class Animator : Behaviour {
		private readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetInteger(string _name, int _value) {
			ints[_name] = _value;
		}

		public int GetInteger(string _name) {
			return ints.TryGetValue(_name, out var v) ? v : 0;
		}

		public void SetBool(string _name, bool _value) {
			bools[_name] = _value;
		}

		public bool GetBool(string _name) {
			return bools.TryGetValue(_name, out var v) && v;
		}

		public void SetTrigger(string _name) {
			SetBool(_name, true);
		}
	}

	public class AudioClip : Object {
		public float length { get; private set; }

		public static AudioClip Create(string _name, int _lengthSamples, int _channels, int _frequency, bool _stream) {
			return new AudioClip { name = _name, length = (float)_lengthSamples / _frequency };
		}
	}

	/// <summary>
	/// Plays a clip for its length in game time.
	/// </summary>
	public class AudioSource : Behaviour {
		private double playingUntil;

		public float volume { get; set; } = 1;
		public bool isPlaying { get { return Engine.time < playingUntil; } }

		public void PlayOneShot(AudioClip _clip) {
			playingUntil = Math.Max(playingUntil, Engine.time + _clip.length);
		}
	}

	public class AudioListener : Behaviour {
		public static float volume { get; set; } = 1;
	}

	public class Camera : Behaviour {
		public float fieldOfView { get; set; } = 60;
		public int cullingMask { get; set; } = -1;

		public void Render() {
		}
	}

	public class Material : Object {
		private readonly Dictionary<string, Color> colors;

		public Material() {
			colors = new Dictionary<string, Color>();
		}

		public Material(Material _source) {
			colors = new Dictionary<string, Color>(_source.colors);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public Color GetColor(string _name) {
			return colors.TryGetValue(_name, out var c) ? c : default(Color);
		}

		public void SetColor(string _name, Color _color) {
			colors[_name] = _color;
		}
	}

	public class Renderer : Component {
		private Material[] instances;

		public Material[] sharedMaterials { get; set; } = new Material[0];

		/// <summary>
		/// Copies of the shared materials, made on first access.
		/// </summary>
		public Material[] materials { get { return instances ?? (instances = sharedMaterials.Select(m => new Material(m)).ToArray()); } }
	}

	public class SpriteRenderer : Renderer {
		public Color color { get; set; } = Color.white;
	}

	public class CanvasGroup : Behaviour {
		public float alpha { get; set; } = 1;
	}

	public enum TextureFormat { ARGB32 }

	public class Texture : Object {
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class RenderTexture : Texture {
		public RenderTexture(int _width, int _height, int _depth) {
			width = _width;
			height = _height;
		}
	}

	/// <summary>
	/// Keeps its RGBA pixels; PNG and JPG go through StbImageWriteSharp and StbImageSharp.
	/// </summary>
	public class Texture2D : Texture {
		private byte[] pixels;

		public Texture2D(int _width, int _height) {
			width = _width;
			height = _height;
			pixels = new byte[_width * _height * 4];
		}

		public Texture2D(int _width, int _height, TextureFormat _format, bool _mipChain) : this(_width, _height) {
		}

		/// <summary>
		/// Copies _source of the render target set in Graphics, else of the screen, to (_destX, _destY);
		/// nothing is drawn there, so the pixels come blank: opaque black.
		/// </summary>
		public void ReadPixels(Rect _source, int _destX, int _destY) {
			int sourceWidth = Graphics.target != null ? Graphics.target.width : Screen.width;
			int sourceHeight = Graphics.target != null ? Graphics.target.height : Screen.height;
			for(var y = 0; y < (int)_source.height; y++)
				for(var x = 0; x < (int)_source.width; x++)
					if(_source.x + x < sourceWidth && _source.y + y < sourceHeight && _destX + x < width && _destY + y < height) {
						var i = ((_destY + y) * width + _destX + x) * 4;
						pixels[i] = pixels[i + 1] = pixels[i + 2] = 0;
						pixels[i + 3] = 255;
					}
		}

		public void Apply(bool _updateMipmaps = true) {
		}

		public byte[] EncodeToPNG() {
			var stream = new MemoryStream();
			new StbImageWriteSharp.ImageWriter().WritePng(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
			return stream.ToArray();
		}

		public byte[] EncodeToJPG() {
			var stream = new MemoryStream();
			new StbImageWriteSharp.ImageWriter().WriteJpg(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream, 75);
			return stream.ToArray();
		}

		/// <summary>
		/// Takes the size and pixels of a PNG or JPG; false, with the texture unchanged, for other data.
		/// </summary>
		public bool LoadImage(byte[] _data) {
			try {
				var image = StbImageSharp.ImageResult.FromMemory(_data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
				width = image.Width;
				height = image.Height;
				pixels = image.Data;
				return true;
			} catch(Exception) {
				return false;
			}
		}
	}

	/// <summary>
	/// Nothing is drawn, so a sprite keeps only its rectangle of the texture.
	/// </summary>
	public class Sprite : Object {
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D _texture, Rect _rect, Vector2 _pivot) {
			return new Sprite { rect = _rect };
		}
	}

	/// <summary>
	/// The Android Java bridge needs a phone: each call goes to the log with its class, method and
	/// arguments, and launches nothing. A call that returns an object returns one named after it.
	/// </summary>
	public class AndroidJavaObject {
		private readonly string className;

		public AndroidJavaObject(string _className) {
			className = _className;
		}

		public void Call(string _methodName, params object[] _args) {
			Debug.Log(string.Format("{0}.{1}({2})", className, _methodName, string.Join(", ", _args)));
		}

		public T Call<T>(string _methodName, params object[] _args) {
			Call(_methodName, _args);
			return Member<T>(_methodName);
		}

		public T CallStatic<T>(string _methodName, params object[] _args) {
			return Call<T>(_methodName, _args);
		}

		/// <summary>
		/// A string field gives its qualified name.
		/// </summary>
		public T GetStatic<T>(string _fieldName) {
			return Member<T>(_fieldName);
		}

		private T Member<T>(string _name) {
			var qualified = className + "." + _name;
			return (T)(typeof(T) == typeof(string) ? qualified : (object)new AndroidJavaObject(qualified));
		}

		public override string ToString() {
			return className;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string _className) : base(_className) {
		}
	}
}
