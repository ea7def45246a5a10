/*
 * Loads the image file named by Common.screenshotName from the persistent data folder into a
 * texture and shows it, full size and centre-pivoted, as the sprite of this object's Image.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

/// <summary>
/// Shows the screenshot that ScreenShot wrote.
/// </summary>
public class ViewScreenshot : MonoBehaviour
{
    public void SetScreenshot()
    {
        Texture2D texture = new Texture2D(1, 1);
        texture.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/" + Common.screenshotName));
        GetComponent<Image>().sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }
}
