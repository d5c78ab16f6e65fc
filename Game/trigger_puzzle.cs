/*
 * When something enters its trigger and manager_state.gotMoonStone is 1, starts a puzzle. A camera
 * animation plays and gameState becomes 5, then after two seconds the puzzle manager is enabled
 * and gameState becomes 6.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
 
[Serializable]
public class trigger_puzzle : MonoBehaviour
{
	public bool canInteract;
	public GameObject puzzleCamera;
	public GameObject puzzleManager;
	
	public void Start ()
	{
		puzzleManager.SetActive(false);
	}
	
	public void Update ()
	{
		// Whenever gameState is outside 5 and 6, the puzzle manager is disabled again every frame.
		if(manager_state.gameState < 5 || manager_state.gameState > 6)
		puzzleManager.SetActive(false);
	}

    public void OnTriggerEnter (Collider other)
    {
    	if(manager_state.gotMoonStone == 1)
    	StartCoroutine(StartPuzzle());
	} 
	
	public IEnumerator StartPuzzle ()
	{
		puzzleCamera.SetActive(true);
		puzzleCamera.GetComponent<Animation>().Play("Start");
		manager_state.gameState = 5;
		yield return new WaitForSeconds(2);
		puzzleManager.SetActive(true);
		manager_state.gameState = 6;
	}
}
