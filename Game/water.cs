/*
 * Sets the shared gameState to 1 when anything enters this trigger and to 0 when it leaves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
 
[Serializable]
public class water : MonoBehaviour
{
	public void OnTriggerEnter (Collider other)
	{
		manager_state.gameState = 1;
	} 
	
	public void OnTriggerExit (Collider other)
	{
		manager_state.gameState = 0;
	} 
}
