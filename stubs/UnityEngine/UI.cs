// Stand-in for the Unity engine: the UI components that the scripts set. Nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
		public TextAnchor alignment { get; set; }
	}

	public class Image : Behaviour {
		public Sprite sprite { get; set; }
	}

	public class Button : Behaviour {
		public UnityEvent onClick { get; } = new UnityEvent();
	}

	public class ScrollRect : Behaviour {
		public float verticalNormalizedPosition { get; set; }
	}

	public class AspectRatioFitter : Behaviour {
		public float aspectRatio { get; set; } = 1;
	}
}
