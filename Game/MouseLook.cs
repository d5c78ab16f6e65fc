/*
 * Turns this object from mouse input scaled by its own sensitivity and the saved sensitivity, and
 * applies the saved inversion. In MouseX mode only yaw changes. Otherwise pitch is accumulated and
 * clamped, yaw is added in MouseXAndY mode, and the roll set by RollFlying is written with them.
 */
using System;
using UnityEngine;

[Serializable]
public class MouseLook : MonoBehaviour
{
	public RotationFPCAxes axes = RotationFPCAxes.MouseXAndY;
	public float sensitivityX = 15f;
	public float sensitivityY = 15f;
	public float minimumY = -60f;
	public float maximumY = 60f;
	private float rotationY;
	private float rollZ;

	public virtual void Update()
	{
		float mouseX = Input.GetAxis("Mouse X") * sensitivityX * manager_save.sensitivity;
		float mouseY = Input.GetAxis("Mouse Y") * sensitivityY * manager_save.sensitivity;
		if (manager_save.invert == 1)
			mouseY = -mouseY;

		if (axes == RotationFPCAxes.MouseX)
		{
			transform.Rotate(0, mouseX, 0);
			return;
		}
		// Pitch is kept in rotationY rather than read back from the transform, because Euler
		// angles wrap to 0–360 and could not be clamped to the -60 to 60 range.
		rotationY = Mathf.Clamp(rotationY + mouseY, minimumY, maximumY);
		float yaw = transform.localEulerAngles.y;
		if (axes == RotationFPCAxes.MouseXAndY)
			yaw += mouseX;
		transform.localEulerAngles = new Vector3(-rotationY, yaw, rollZ);
	}

	// Camera roll sent by FPCFlyJS while flying.
	public virtual void RollFlying(float angle)
	{
		rollZ = angle;
	}
}
