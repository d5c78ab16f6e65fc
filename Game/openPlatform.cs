/*
 * Drives a platform that turns in 90-degree steps and may also carry a torch. In gameState 0,
 * Interact inside the trigger raises the target angle, and Update eases the shown angle toward it
 * each frame. In gameState 2, once gotPowerUp2 is 1, a torch platform toggles its fire instead.
 * waitingRotation blocks new prompts while a turn or toggle is in progress. Each frame, the torch
 * light and halo fade toward their lit or unlit values according to isIgnited.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class openPlatform : MonoBehaviour
{
	public GameObject[] ui_button;
	public bool canInteract;
	/// <summary>
	/// While true, OnTriggerStay hides all prompts and clears canInteract.
	/// </summary>
	public bool waitingRotation;
	public bool isTorch;
	public bool isIgnited;
	public ParticleSystem fire;
	public GameObject platform;
	public GameObject torch;
	/// <summary>
	/// Target angle in degrees; yRotation is the shown angle that moves toward it.
	/// </summary>
	public float platformRotation = 0;
	public float yRotation = 0;
	/// <summary>
	/// Degrees per second used when easing yRotation.
	/// </summary>
	public float rotationSpeed = 25;
	public GameObject fireLight;
	public GameObject fireHalo;
	public GameObject soundManager;

	public virtual void Start()
	{
		ui_button[0].GetComponent<Renderer>().enabled = false;
		ui_button[1].GetComponent<Renderer>().enabled = false;
		ui_button[2].GetComponent<Renderer>().enabled = false;
		// The particles and torch sound start in step with the isIgnited value set at load.
		if (isTorch)
		{
			if (isIgnited)
			{
				fire.Play();
				torch.GetComponent<AudioSource>().Play();
			}
			else fire.Stop();
		}
	}
	public virtual void Update()
	{
		if (canInteract && Input.GetButtonDown("Interact"))
		{
			// These are separate checks: gameState 0 turns the platform, and gameState 2 with the
			// power-up toggles a torch.
			if (manager_state.gameState == 0) StartCoroutine(Rotate());
			if (isTorch && manager_state.gameState == 2 && manager_save.gotPowerUp2 == 1) StartCoroutine(Ignite());
		}

		if (manager_state.gameState > 2)
		{
			ui_button[0].GetComponent<Renderer>().enabled = false;
			ui_button[1].GetComponent<Renderer>().enabled = false;
			ui_button[2].GetComponent<Renderer>().enabled = false;
			canInteract = false;
		}
		// Each frame yRotation moves by rotationSpeed * deltaTime toward the target. If a step
		// overshoots, the next line takes it straight back, so the angle settles within one step
		// of the target. For example, at 25 degrees per second and 60 fps, one step is about 0.42
		// degrees.
		if (!(yRotation >= platformRotation)) yRotation += rotationSpeed * Time.deltaTime;
		if (!(yRotation <= platformRotation)) yRotation -= rotationSpeed * Time.deltaTime;
		platform.transform.localRotation = Quaternion.Euler(0, yRotation, 0);
		if (isTorch)
		{
			if (isIgnited)
			{
				// When lit, intensity rises by 2 per second up to 2 and halo range by 2 per second
				// up to 5. When unlit, intensity falls by 2 per second and range by 5 per second
				// toward 0.
				if (!(fireLight.GetComponent<Light>().intensity >= 2)) fireLight.GetComponent<Light>().intensity = fireLight.GetComponent<Light>().intensity + 2 * Time.deltaTime;
				if (!(fireHalo.GetComponent<Light>().range >= 5)) fireHalo.GetComponent<Light>().range = fireHalo.GetComponent<Light>().range + 2 * Time.deltaTime;
			}
			else
			{
				if (!(fireLight.GetComponent<Light>().intensity <= 0)) fireLight.GetComponent<Light>().intensity = fireLight.GetComponent<Light>().intensity - 2 * Time.deltaTime;
				if (!(fireHalo.GetComponent<Light>().range <= 0)) fireHalo.GetComponent<Light>().range = fireHalo.GetComponent<Light>().range - 5 * Time.deltaTime;
			}
		}
	}
	public virtual void OnTriggerStay(Collider other)
	{
		if (manager_state.gameState < 3 && waitingRotation == false)
		{
			// In gameState 2 the prompt is offered only on torch platforms and only once
			// gotPowerUp2 is 1, which matches the Ignite condition in Update.
			if (manager_state.gameState == 2 && manager_save.gotPowerUp2 == 0)
			{
				ui_button[manager_save.layout].GetComponent<Renderer>().enabled = false;
				canInteract = false;
			}
			else if (manager_state.gameState == 2 && isTorch == false)
			{
				ui_button[manager_save.layout].GetComponent<Renderer>().enabled = false;
				canInteract = false;
			}
			else
			{
				ui_button[manager_save.layout].GetComponent<Renderer>().enabled = true;
				canInteract = true;
			}
		}
		else
		{
			ui_button[0].GetComponent<Renderer>().enabled = false;
			ui_button[1].GetComponent<Renderer>().enabled = false;
			ui_button[2].GetComponent<Renderer>().enabled = false;
			canInteract = false;
		}
	}
	public virtual void OnTriggerExit(Collider other)
	{
		ui_button[manager_save.layout].GetComponent<Renderer>().enabled = false;
		canInteract = false;
	}
	public virtual IEnumerator Rotate()
	{
		// At 360 both angles return to 0 before adding 90, so targets cycle 90, 180, 270, 360, 90.
		// Because 0 and 360 face the same way, the jump cannot be seen and the platform never
		// unwinds a full turn.
		if (platformRotation == 360)
		{
			platformRotation = 0;
			yRotation = 0;
		}
		platformRotation += 90;
		waitingRotation = true;
		// The same lockout is also set on the static openTemple.waitingRotation for the duration
		// of the turn.
		openTemple.waitingRotation = true;
		platform.GetComponent<AudioSource>().Play();
		// With the default rotationSpeed of 25, a 90-degree turn takes 3.6 s, so this 4 s lockout
		// covers the whole motion.
		yield return new WaitForSeconds(4f);
		waitingRotation = false;
		openTemple.waitingRotation = false;
	}
    public virtual IEnumerator Ignite()
    {
        if (!isIgnited)
        {
            fire.Play();
            isIgnited = true;
            soundManager.GetComponent<manager_sound2D>().Ignite();
            torch.GetComponent<AudioSource>().Play();
        }
        else
        {
            fire.Stop();
            isIgnited = false;
            soundManager.GetComponent<manager_sound2D>().Ignite();
            torch.GetComponent<AudioSource>().Stop();
        }
        // A torch toggle reuses waitingRotation for a 2 s lockout but leaves
        // openTemple.waitingRotation unchanged.
        waitingRotation = true;
        yield return new WaitForSeconds(2f);
        waitingRotation = false;
    }
}
