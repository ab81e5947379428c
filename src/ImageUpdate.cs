using UnityEngine.UI;
using UnityEngine;

public class ImageUpdate : MonoBehaviour {
    public ScreenshotToTexture ScreenshotCreator;
    public Image Targetimage;
    public DeviceScreen CurScreen;
    public LockRotation RotationLocker;

    Sprite ScreenshotSprite;

    /// <summary>
    /// Does nothing without a sprite. Otherwise it locks autorotation to the current orientation,
    /// so the image keeps the layout it was taken in.
    /// </summary>
    public void UpdateScreenshot()
    {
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
