/*
 * Holds wall-run camera bob settings as a serializable object, so its public fields are saved and
 * edited with whatever component owns it.
 */
using System;
using UnityEngine;

[Serializable]
public class WallRunBobber
{
    [Tooltip("The axis we want the camera to bob when wall running (X, Y or both XY).")]
    public Axis axisBob;
    [Tooltip("The speed the camera will move when bobbing.")]
    public float speed;
    [Tooltip("The amount of displacement we want in each axis.")]
    public Vector2 amount;
    [Tooltip("Camera roll effect  (rotation over camera 'z' axis).")]
    public CameraRollZ cameraRoll;

    public WallRunBobber()
    {
        axisBob = Axis.XY;
        speed = 9;
        // Both axes get the same sway by default.
        amount = new Vector2(0.2f, 0.2f);
    }
}
