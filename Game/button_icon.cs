using System;
using Boo.Lang.Runtime;

[Serializable]
public class button_icon : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform mainCamera;

	public virtual void Update()
	{
		((UnityEngine.Component)this).transform.LookAt(2 * ((UnityEngine.Component)this).transform.position - mainCamera.position); 
	}
	public virtual void Main() { }
}
