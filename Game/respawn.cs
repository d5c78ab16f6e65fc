/*
 * Places the player at the respawn point whose index is saved under "respawn", both on Start and
 * after a death. An unset key reads 0, the first point. Respawn waits 2 s behind a fade, moves the
 * player, sets gameState 0, and clears isRespawning.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class respawn : MonoBehaviour
{
	public bool isRespawning;
	// Indexed by the "respawn" PlayerPrefs value.
	public Transform[] respawnPoint;
	public GameObject fade;

	public virtual void Start()
	{
		RespawnLoad();
	}

	public virtual void RespawnLoad()
	{
		Transform point = respawnPoint[PlayerPrefs.GetInt("respawn")];
		transform.position = point.position;
		transform.rotation = point.rotation;
	}

	public virtual IEnumerator Respawn()
	{
		fade.GetComponent<fade>().FadeIn();
		yield return new WaitForSeconds(2);
		RespawnLoad();
		manager_state.gameState = 0;
		fade.GetComponent<fade>().FadeOut();
		isRespawning = false;
	}
}
