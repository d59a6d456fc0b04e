/*
 * Pressing S saves a screenshot under the first unused name screenshot1.png, screenshot2.png and
 * so on, captured at 3x size when the screen is 414 wide and at 2x otherwise.
 */
using UnityEngine;
using System.IO;

public class TakeScreenshot : MonoBehaviour {
    int screenshotCount = 0;

    void Update () {
        if (Input.GetKeyDown("s")) {
            string filename;
            do {
                screenshotCount++;
                filename = "screenshot" + screenshotCount + ".png";
            } while (File.Exists(filename));
            
            if (Screen.width == 414)
            {
                Application.CaptureScreenshot(filename, 3);
            }else
            {
                Application.CaptureScreenshot(filename, 2);
            }
        }
    }
}
