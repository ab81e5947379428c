using UnityEngine;

public class FDPlatformSectionManager : MonoBehaviour {
	public IFDSection WindowsEditor;
	public IFDSection WindowsPlayer;
	public IFDSection Android;
	public IFDSection WSAPlayerARM;
	public IFDSection WebPlayer;

	/// <summary>
	/// Activates the section assigned to the running platform; WebPlayer is the WebGL one.
	/// </summary>
	void Awake() {
		IFDSection m = null;
		switch(Application.platform) {
			case RuntimePlatform.WindowsEditor: m = WindowsEditor; break;
			case RuntimePlatform.WindowsPlayer: m = WindowsPlayer; break;
			case RuntimePlatform.Android: m = Android; break;
			case RuntimePlatform.WSAPlayerARM: m = WSAPlayerARM; break;
			case RuntimePlatform.WebGLPlayer: m = WebPlayer; break;
		}
		// An unassigned platform logs a warning and activates nothing.
		if(m == null) {
			Debug.LogWarning(string.Format("Platform [{0}] is not specified", Application.platform), this);
		} else
			m.Activate();
	}
}
