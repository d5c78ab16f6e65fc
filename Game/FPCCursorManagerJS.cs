/*
 * Each frame shows and frees the cursor when ShowCursor is set, and otherwise hides and locks it.
 */
using System;
using UnityEngine;

[Serializable]
public class FPCCursorManagerJS : MonoBehaviour
{
	public bool ShowCursor;

	public virtual void Update()
	{
		Cursor.visible = ShowCursor;
		Cursor.lockState = ShowCursor ? CursorLockMode.None : CursorLockMode.Locked;
	}
}
