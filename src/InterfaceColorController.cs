/*
 * At start, applies the saved sprite index to every listed ImageChangeSprite, or 0 when nothing is
 * saved. Each new choice is saved to PlayerPrefs under the same key, so it is restored on the next
 * run.
 */
using UnityEngine;
using UnityEngine.UI;

public class InterfaceColorController:MonoBehaviour {
	public ImageChangeSprite[] InterfaceTargetImages;

	void Start()
	{
		ChangeInterfaceColor(PlayerPrefs.GetInt("Interface color", 0));
	}

	public void ChangeInterfaceColor(int _colorIndex)
	{
		PlayerPrefs.SetInt("Interface color", _colorIndex);

		for (int i = 0; i < InterfaceTargetImages.Length; i++)
		{
			InterfaceTargetImages[i].ChangeColor(_colorIndex);
		}
	}
}
