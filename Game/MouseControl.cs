/*
 * Drives the operating-system cursor from the "Cursor X"/"Cursor Y" input axes while the shared
 * game state is 5 or 6, and otherwise keeps the position recentred. Float accumulators hold the
 * sub-pixel position, are floored each frame, and are pushed to Windows through user32
 * SetCursorPos.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.InteropServices;

public class MouseControl : MonoBehaviour {

    public float speed = 300;
    float mouseX_input;
    float mouseY_input;
    int mouseX;
    int mouseY;

    /// <summary>
    /// Shared across every instance; only the values 5 and 6 enable cursor steering.
    /// </summary>
    public static int gameState;

    [DllImport("user32.dll", EntryPoint = "SetCursorPos", CharSet = CharSet.Auto, SetLastError = true)]
     public static extern int SetCursorPos(int x, int y);

    void Start () {
        mouseX_input = Input.mousePosition.x;
        mouseY_input = Input.mousePosition.y;
    }

    void Update () {
        if (MouseControl.gameState == 6 || MouseControl.gameState == 5) {
            // Only the axis sign matters: each direction moves speed times deltaTime pixels, so
            // 300 at 0.02 seconds gives 6.
            if (Input.GetAxis("Cursor X") < 0) {
                mouseX_input -= speed * Time.deltaTime;
            }
            if (Input.GetAxis("Cursor X") > 0) {
                mouseX_input += speed * Time.deltaTime;
            }
            if (Input.GetAxis("Cursor Y") < 0) {
                mouseY_input -= speed * Time.deltaTime;
            }
            if (Input.GetAxis("Cursor Y") > 0) {
                mouseY_input += speed * Time.deltaTime;
            }
            mouseX = Mathf.FloorToInt (mouseX_input);
            mouseY = Mathf.FloorToInt (mouseY_input);
            // When both axes read zero the cursor is left alone, so ordinary mouse motion is not
            // overwritten.
            if (Input.GetAxis("Cursor X") != 0 || Input.GetAxis("Cursor Y") != 0) {
                SetCursorPos(mouseX, mouseY);
            }
        } else {
            // Integer division; recentres the accumulators so steering restarts from screen
            // centre.
            mouseX_input = Screen.currentResolution.width / 2;
            mouseY_input = Screen.currentResolution.height / 2;
       }
    }
}
