/*
 * Sets the target Image's sprite to the entry at the given index; an index outside Sprites throws.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageChangeSprite : MonoBehaviour {
	public Image TargetImage;
	public Sprite[] Sprites;


	public void ChangeColor(int _spriteNumber)
	{
		TargetImage.sprite = Sprites[_spriteNumber];
	}
}
