/*
 * Handles a crystal carried between pillars. Pillar 0 starts with it, and pillars with a higher ID
 * move around the puzzle and light the crystal once they stand at their target location. The
 * shared flag manager_state.gotMistCrystal records whether the player carries the crystal.
 * OnTriggerStay decides whether this pillar can give or receive it and shows the prompt for the
 * current layout, and Update acts on the Interact press. Moving pillars also fade a looping sound
 * in and out as their position changes.
 */
using UnityEngine;


[System.Serializable]
public class mistGarden_pillar : MonoBehaviour
{
    public int pillarID;
    public GameObject [] ui_button;
    public GameObject crystal;
    public GameObject crystalLit;
    public bool holdingCrystal;
    public bool canInteract;
    public GameObject soundManager;
    public bool isMoving;
    /// <summary>
    /// Position from the previous frame; any difference marks the pillar as moving for this frame.
    /// </summary>
    private Vector3 lastPosition;

      
    
public virtual     void Start()
    {
        lastPosition = gameObject.transform.position;
        ui_button[0].GetComponent<Renderer>().enabled = false;
        ui_button[1].GetComponent<Renderer>().enabled = false;
        ui_button[2].GetComponent<Renderer>().enabled = false;
        // Before the gate is open, the crystal starts on pillar 0 and the other pillars are empty.
        // Once it is open, each pillar with an ID above 0 starts holding a lit crystal and pillar
        // 0 is empty.
        if (PlayerPrefs.GetInt("mistGardenGateOpen") == 0 )
        {
            if (pillarID == 0)
            {
                crystal.SetActive(true);
                holdingCrystal = true;
            }
            else
            {
                crystal.SetActive(false);
                crystalLit.SetActive(false);
                holdingCrystal = false;
            }
        }
        else
        {
            if (pillarID == 0)
            {
                crystal.SetActive(false);
                holdingCrystal = false;
            }
            else
            {
                crystal.SetActive(false);
                crystalLit.SetActive(true);
                holdingCrystal = true;
            }
        }
    }

    
public virtual     void Update()
    {
        if (pillarID > 0)
        {
            if (lastPosition != gameObject.transform.position)
            {
                isMoving = true;
                lastPosition = gameObject.transform.position;
            }
            else
            {
                isMoving = false;
            }

            // Volume rises by 3 per second while moving, 0 to 1 in about 0.33 s, and falls at the
            // same rate when still. AudioSource keeps volume between 0 and 1, so the fall lands
            // exactly on 0 and the Stop check can match it.
            if (isMoving)
            {
                if (gameObject.GetComponent<AudioSource>().volume < 1)
                {
                    gameObject.GetComponent<AudioSource>().volume = gameObject.GetComponent<AudioSource>().volume + 3  * Time.deltaTime;
                }
                if (!gameObject.GetComponent<AudioSource>().isPlaying)
                {
                    gameObject.GetComponent<AudioSource>().Play();
                }
            }

            if (!isMoving)
            {
                if (gameObject.GetComponent<AudioSource>().volume > 0)
                {
                    gameObject.GetComponent<AudioSource>().volume = gameObject.GetComponent<AudioSource>().volume - 3  * Time.deltaTime;
                }
                if (gameObject.GetComponent<AudioSource>().isPlaying && gameObject.GetComponent<AudioSource>().volume == 0)
                {
                    gameObject.GetComponent<AudioSource>().Stop();
                }
            }
        }
        if (pillarID == 0)
        {
            if (holdingCrystal)
            {
                crystal.SetActive(true);
            }
            else
            {
                crystal.SetActive(false);
            }
        }
        if (pillarID == 1)
        {
            if (holdingCrystal)
            {
                // The lit crystal appears only at location 16 and outside state 5, so it lights
                // once the move lock ends. In state 5 at that location neither branch runs and the
                // previous look stays.
                if (mistGarden.pillar1Location == 16 && manager_state.gameState != 5)
                {
                    crystal.SetActive(false);
                    crystalLit.SetActive(true);
                }
                if (mistGarden.pillar1Location != 16)
                {
                    crystal.SetActive(true);
                    crystalLit.SetActive(false);
                }
            }
            else
            {
                crystal.SetActive(false);
                crystalLit.SetActive(false);
            }
        }

        if (pillarID == 2)
        {
            if (holdingCrystal)
            {
                // Same rule as pillar 1, with location 5 as the target.
                if (mistGarden.pillar2Location == 5 && manager_state.gameState != 5)
                {
                    crystal.SetActive(false);
                    crystalLit.SetActive(true);
                }
                if (mistGarden.pillar2Location != 5)
                {
                    crystal.SetActive(true);
                    crystalLit.SetActive(false);
                }
            }
            else
            {
                crystal.SetActive(false);
                crystalLit.SetActive(false);
            }
        }
        
        // canInteract comes from OnTriggerStay. The carry flag, state and holding checks are
        // repeated here, so a change since the last trigger call blocks the action.
        if (canInteract)
        {
            if (manager_state.gotMistCrystal == 0 && manager_state.gameState < 3 && holdingCrystal)
            {
                if (Input.GetButtonDown("Interact"))
                {
                    TakeCrystal();
                }
            }
            else if (manager_state.gotMistCrystal == 1 && manager_state.gameState < 3 && holdingCrystal == false && Input.GetButtonDown("Interact"))
            {
                PlaceCrystal();
            }
        }
    }
    
/// <summary>
/// Only pillar 0 offers the take and only pillars above 0 offer the place, so the crystal can never
/// go back onto pillar 0, and a crystal placed on another pillar stays there. manager_save.layout
/// indexes ui_button and must be 0 to 2.
/// </summary>
public virtual     void OnTriggerStay(Collider other)
    {
        if (manager_state.gotMistCrystal == 0 && manager_state.gameState < 3 && holdingCrystal && pillarID == 0)
        {
            ui_button[manager_save.layout].GetComponent<Renderer>().enabled = true;
            canInteract = true;
        }
        else if (manager_state.gotMistCrystal == 1 && manager_state.gameState < 3 && holdingCrystal == false && pillarID > 0)
        {
            ui_button[manager_save.layout].GetComponent<Renderer>().enabled = true;
            canInteract = true;
        }
        else
        {
            ui_button[0].GetComponent<Renderer>().enabled = false;
            ui_button[1].GetComponent<Renderer>().enabled = false;
            ui_button[2].GetComponent<Renderer>().enabled = false;
            canInteract = false;
        }
    }
    
/// <summary>
/// Hides all three prompt buttons, whatever the layout.
/// </summary>
public virtual     void OnTriggerExit(Collider other)
    {
        ui_button[0].GetComponent<Renderer>().enabled = false;
        ui_button[1].GetComponent<Renderer>().enabled = false;
        ui_button[2].GetComponent<Renderer>().enabled = false;
        canInteract = false;
    }

    /// <summary>
    /// Clearing canInteract blocks a second action until the next OnTriggerStay re-evaluates.
    /// Update hides pillar 0's crystal on the next frame.
    /// </summary>
    public virtual void TakeCrystal()
    {
        manager_state.gotMistCrystal = 1;
        soundManager.GetComponent<manager_sound2D>().ObjectTake();
        holdingCrystal = false;
        canInteract = false;
    }

    /// <summary>
    /// Ends the carry, so this pillar's prompt disappears on the next trigger check. Only pillar 0
    /// offers the take, so nothing can lift the crystal from here again.
    /// </summary>
    public virtual void PlaceCrystal()
    {
        manager_state.gotMistCrystal = 0;
        soundManager.GetComponent<manager_sound2D>().ObjectPlace();
        holdingCrystal = true;
        canInteract = false;
    }

}
