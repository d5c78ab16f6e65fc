/*
 * A block slides between targetLocation points toward the static index locationToMove while
 * canMove is set. Its stopped position is saved, and reaching index 37 opens the gate and saves
 * checkpoint 9. Two circles chase static target angles that ActivateInnerCircle and
 * ActivateOuterCircle raise by 90 degrees. The block and each circle fade their own loop sound in
 * while moving and out once stopped. Movement is detected by comparing the block's position with
 * the previous frame, and that result also drives the crystal particles and the save.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class gearTemple : MonoBehaviour {
	public GameObject[] targetLocation;
	public GameObject block;
	public GameObject gate;
	public GameObject blockAudioComplete;
	public bool isMoving;
	/// <summary>
	/// This holds the block position seen on the previous frame. isMoving is true only on frames
	/// where the position changed.
	/// </summary>
	Vector3 lastPosition;

	[NonSerialized]
	public static bool canMove;

	[NonSerialized]
	public static int locationToMove;

	public GameObject innerCircle;
	public GameObject outerCircle;

	[NonSerialized]
	public static float innerCircleRotation;
	public float innerCircleY;

	[NonSerialized]
	public static float outerCircleRotation;
	public float outerCircleY;
	public float rotationSpeed = 20;
	public ParticleSystem crystalParticles;
	public bool isPlayingParticles;

	public virtual void Start () {
		// PlayerPrefs.GetInt returns 0 for a missing key, so a new game starts at
		// targetLocation[0]. The array must cover every saved index.
		block.transform.position = targetLocation[PlayerPrefs.GetInt("gearBlockPosition")].transform.position;
		lastPosition = block.transform.position;

		if(PlayerPrefs.GetInt("gearGateOpen") == 1)
		{
			StartCoroutine(OpenGate());
		}
	}

	public virtual void Update () {
		if (canMove && manager_state.gameState < 3)
			block.transform.position = Vector3.MoveTowards(block.transform.position, targetLocation[locationToMove].transform.position, 3 * Time.deltaTime);

		if(lastPosition != block.transform.position) 
		{
			isMoving = true;
			lastPosition = block.transform.position;
		}
		else
		{
			isMoving = false;
		}

		// The index is saved only once the block has come to rest. The PlayerPrefs write is
		// skipped when the stored value already matches.
		if (canMove && isMoving == false) 
		{
			manager_save.gearBlockPosition = locationToMove;
			if(PlayerPrefs.GetInt("gearBlockPosition") != locationToMove)
			PlayerPrefs.SetInt("gearBlockPosition", locationToMove);
		}



		// The angle climbs at rotationSpeed degrees per second, so a 90-degree turn at 20 takes
		// 4.5 seconds. The last step can overshoot the target by up to one frame's increment. The
		// volume rises 2 per second, reaching 1 in 0.5 seconds, and falls 4 per second, reaching 0
		// in 0.25 seconds.
		if (innerCircleY < innerCircleRotation)
		{
			innerCircleY += rotationSpeed * Time.deltaTime;

			if(innerCircle.GetComponent<AudioSource>().volume < 1)
				innerCircle.GetComponent<AudioSource>().volume = innerCircle.GetComponent<AudioSource>().volume + 2 * Time.deltaTime;
			
			if (innerCircle.GetComponent<AudioSource>().isPlaying == false)
				innerCircle.GetComponent<AudioSource>().Play();
		}
		else
		{
			if(innerCircle.GetComponent<AudioSource>().volume > 0)
				innerCircle.GetComponent<AudioSource>().volume = innerCircle.GetComponent<AudioSource>().volume - 4 * Time.deltaTime;
			
			// Unity clamps AudioSource volume to 0 to 1, so the fade-out reaches exactly 0 and
			// Stop runs.
			if (innerCircle.GetComponent<AudioSource>().isPlaying == true && innerCircle.GetComponent<AudioSource>().volume == 0)
				innerCircle.GetComponent<AudioSource>().Stop();
		}

		if (outerCircleY < outerCircleRotation)
		{
			outerCircleY += rotationSpeed * Time.deltaTime;
			
			if(outerCircle.GetComponent<AudioSource>().volume < 1)
				outerCircle.GetComponent<AudioSource>().volume = outerCircle.GetComponent<AudioSource>().volume + 2 * Time.deltaTime;
			
			if (outerCircle.GetComponent<AudioSource>().isPlaying == false)
				outerCircle.GetComponent<AudioSource>().Play();
		}
		else
		{
			if(outerCircle.GetComponent<AudioSource>().volume > 0)
				outerCircle.GetComponent<AudioSource>().volume = outerCircle.GetComponent<AudioSource>().volume - 4 * Time.deltaTime;
			
			if (outerCircle.GetComponent<AudioSource>().isPlaying == true && outerCircle.GetComponent<AudioSource>().volume == 0)
				outerCircle.GetComponent<AudioSource>().Stop();
		}



		// Only Y rotation is applied, as local rotation, so each circle spins within its parent's
		// frame.
		innerCircle.transform.localRotation = Quaternion.Euler(0, innerCircleY, 0);
		outerCircle.transform.localRotation = Quaternion.Euler(0, outerCircleY, 0);

		if (isMoving && manager_save.gearGateOpen == 0)
		{
			if(block.GetComponent<AudioSource>().volume < 1)
				block.GetComponent<AudioSource>().volume = block.GetComponent<AudioSource>().volume + 2 * Time.deltaTime;
			
			if (block.GetComponent<AudioSource>().isPlaying == false)
				block.GetComponent<AudioSource>().Play();
		}
		else
		{
			if(block.GetComponent<AudioSource>().volume > 0)
				block.GetComponent<AudioSource>().volume = block.GetComponent<AudioSource>().volume - 4 * Time.deltaTime;
			
			if (block.GetComponent<AudioSource>().isPlaying == true && block.GetComponent<AudioSource>().volume == 0)
				block.GetComponent<AudioSource>().Stop();
		}



		// isPlayingParticles makes Play and Stop run once on each start and stop of movement,
		// rather than on every frame.
		if(isMoving && isPlayingParticles == false)
		{
			crystalParticles.Play();
			isPlayingParticles = true;
		}

		if(isMoving == false && isPlayingParticles)
		{
			crystalParticles.Stop();
			isPlayingParticles = false;
		}

		// The block must have stopped at index 37. The gate flag then stops this from running
		// again.
		if(manager_save.gearBlockPosition == 37 && manager_save.gearGateOpen == 0 && isMoving == false)
		{
			manager_save.gearGateOpen = 1;
			PlayerPrefs.SetInt("gearGateOpen", 1);
			
			manager_save.checkpoint = 9;
            PlayerPrefs.SetInt("checkpoint", 9);

			StartCoroutine(OpenGate());
		}
	}

	/// <summary>
	/// At 360 the target and the current angle both reset to 0 before adding 90, so presses give
	/// 90, 180, 270, 360 and then 90 again. A circle still turning when reset snaps to 0.
	/// </summary>
	public virtual void ActivateInnerCircle () {
		if (innerCircleRotation == 360)
		{
			innerCircleRotation = 0;
			innerCircleY = 0;
		}
		innerCircleRotation = innerCircleRotation + 90;
	}

	public virtual void ActivateOuterCircle () {
		if (outerCircleRotation == 360)
		{
			outerCircleRotation = 0;
			outerCircleY = 0;
		}
		outerCircleRotation = outerCircleRotation + 90;
	}

	/// <summary>
	/// Start also calls this on reload when the gate is saved as open, so the block animation and
	/// completion sound play again. The gate follows 2 seconds later.
	/// </summary>
	public virtual IEnumerator OpenGate () {
		block.GetComponent<Animation>().Play();
		blockAudioComplete.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(2);
		gate.GetComponent<Animation>().Play();
		gate.GetComponent<AudioSource>().Play();
	}
}
