using UnityEngine;
using System.Collections;
using System.IO;


/// <summary>
/// Saves a PNG of the whole screen each time K is pressed, numbering the files from 0 within this
/// run.
/// </summary>
public class ScreenShot : MonoBehaviour {
    int count;

    void Update () {
        if (Input.GetKeyDown ("k")) {
            StartCoroutine (ScreenshotEncode ());
        }
    }

    /// <summary>
    /// ReadPixels must wait for WaitForEndOfFrame, because the frame has to finish rendering before
    /// it can be copied.
    /// </summary>
    IEnumerator ScreenshotEncode() {
        // Wait until the end of the frame to do anything.
        yield return new WaitForEndOfFrame ();

        // Texture2D's ReadPixels method copies the pixels from a RenderTexture or the screen and stores them in the Texture2D.
        // The (0,0) coordinate is the bottom left corner of the camera's viewport (the black box in the Game view).
        // You only need to read the area of the screen that the Main camera renders to; you can't read outside the rectangle of the Main camera.

        // Create a texture the size of the screen, RGB24 format.
        int width = Screen.width;
        int height = Screen.height;
        Texture2D texture = new Texture2D (width, height, TextureFormat.RGB24, false);

        // Read screen contents into the texture.
        texture.ReadPixels (new Rect (0, 0, width, height), 0, 0);
        texture.Apply ();
        yield return 0;

        // Encode texture into PNG.
        byte[] bytes = texture.EncodeToPNG ();
        // The file goes one folder above Application.dataPath. count starts at 0 on every run, so
        // a new run overwrites earlier files with the same numbers.
        File.WriteAllBytes (Application.dataPath + "/../testscreen-" + count + ".png", bytes);
        count++;

        // Clean up.
        DestroyObject (texture);
    }
}
