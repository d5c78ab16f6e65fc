/*
 * Raises the alpha of the emission material by 0.5 per second while gardenSphereLocation is 2, and
 * lowers it otherwise. It stops once alpha passes 1 or 0, and may overshoot slightly within one
 * frame.
 */
using UnityEngine;

public class garden_emission : MonoBehaviour {
	public GameObject emission;
	
	void Update ()
	{
	if (manager_save.gardenSphereLocation == 2)
	{
	if (emission.GetComponent<Renderer>().material.color.a < 1)
	{
	Color color = emission.GetComponent<Renderer>().material.color;
	emission.GetComponent<Renderer>().material.color = new Color(color.r, color.g, color.b, color.a + 0.5f * Time.deltaTime);
	}
	}
	
	else
	{
	if (emission.GetComponent<Renderer>().material.color.a > 0)
	{
	Color color = emission.GetComponent<Renderer>().material.color;
	emission.GetComponent<Renderer>().material.color = new Color(color.r, color.g, color.b, color.a - 0.5f * Time.deltaTime);
	}
	}
	}
}
