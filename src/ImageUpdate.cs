using UnityEngine.UI;
using UnityEngine;

public class ImageUpdate : MonoBehaviour {
    public ScreenshotToTexture ScreenshotCreator;
    public Image Targetimage;
    public DeviceScreen CurScreen;
    public LockRotation RotationLocker;

    Sprite ScreenshotSprite;

    /// <summary>
    /// Makes the sprite of the current screenshot, and does nothing before the first one. Otherwise
    /// it locks autorotation to the current orientation, so the image keeps the layout it was taken in.
    /// </summary>
    public void UpdateScreenshot()
    {
        var texture = ScreenshotCreator.CurrentScreenshotTexture;
        if (texture != null)
        {
            ScreenshotSprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }

        if (ScreenshotSprite == null)
        {
            return;
        }

        Targetimage.sprite = ScreenshotSprite;

        if (CurScreen.isPortrait)
        {
            RotationLocker.LockToPortrait();
        }
        else
        {
            RotationLocker.LockToLandscape();
        }
    }
}
