/*
 * Captures the current screen into an RGB texture and writes it as a PNG in the persistent data
 * folder, replacing any earlier file.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// Writes the screen to persistentDataPath/Common.screenshotName.
/// </summary>
public class ScreenShot : MonoBehaviour
{
    public void Shooting()
    {
        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        // This copies the full screen rectangle to the texture's origin; Apply uploads it before
        // encoding.
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();
        File.WriteAllBytes(Application.persistentDataPath + "/" + Common.screenshotName, texture.EncodeToPNG());
    }
}
