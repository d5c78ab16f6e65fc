/*
 * Each frame, points the object's forward axis directly away from mainCamera, so it faces the
 * camera like a billboard.
 */
using System;

[Serializable]
public class button_icon : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform mainCamera;

	public virtual void Update()
	{
		transform.LookAt(2 * transform.position - mainCamera.position); 
	}
	public virtual void Main() { }
}
