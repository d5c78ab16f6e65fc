/*
 * Sets this UI Image every frame to the icon for the saved input layout.
 */
using UnityEngine;

public class layout : MonoBehaviour {

	public Sprite[] icon;

	//------------------
	
	void Update () {

		this.gameObject.GetComponent<UnityEngine.UI.Image> ().sprite = icon[manager_save.layout];
	}
	
	//------------------
}
