/*
 * Drives the screen overlays from the shared game state each frame. These cover the opening
 * cutscene and start message, the glasses and freezing-water effects, the puzzle backdrop, the
 * journal icon and clue pages, and the artifact messages. Start picks between the cutscene and a
 * delayed start message from saved PlayerPrefs. Update reads static fields of manager_state and
 * manager_save but writes none of them; only the coroutines change gameState, in timed steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class manager_ui : MonoBehaviour
{
    public GameObject icon_journal;
    public GameObject journal;
    public GameObject[] journal_clue;
    public GameObject puzzleBack;
    public bool canShowMessage;
    public GameObject message_start;
    public GameObject message_artifact;
    public GameObject message_enhancement;
    public GameObject ui_frameBackground;
    public GameObject[] ui_frame;
    public GameObject glassesFX;
    public GameObject waterFX;
    public Material waterDistort;
    public float waterDistort_value;
    public Image waterFreeze;
    public GameObject controller;
    public GameObject cutsceneCamera;
    public GameObject cutsceneMessage;
    /// <summary>
    /// Set once the cutscene prompt appears, and cleared before Continue starts so one press runs
    /// it only once.
    /// </summary>
    public bool canContinue;
    public int respawn;
    public GameObject fade;

      
    
public virtual     void Start()
    {
        // Both branches need checkpoint 0, so a saved checkpoint starts neither coroutine and
        // canShowMessage stays false. cutscenePlayed picks between the full cutscene and just the
        // delayed message.
        if (PlayerPrefs.GetInt("checkpoint") == 0 && PlayerPrefs.GetInt("cutscenePlayed") == 0)
        {
            StartCoroutine(StartCutscene());
        }
        if (PlayerPrefs.GetInt("checkpoint") == 0 && PlayerPrefs.GetInt("cutscenePlayed") == 1)
        {
            StartCoroutine(StartMessage());
        }
        waterFX.SetActive(true);
        this.respawn = PlayerPrefs.GetInt("respawn");
    }

    
public virtual     void Update()
    {
        if (canContinue && Input.GetButtonDown("Interact"))
        {
            canContinue = false;
            StartCoroutine(Continue());
        }

        if (manager_state.gameState == 2)
        {
            glassesFX.SetActive(true);
        }
        else
        {
            glassesFX.SetActive(false);
        }

        // In state 1 the freeze overlay fades in at 0.4 alpha per second, 2.5 s from 0 to 1. The
        // distortion grows by 40 per second toward 128, about 3.2 s from 0. Once it reaches 127
        // the respawn starts, and isRespawning is set first so the following frames do not start
        // it again.
        if (manager_state.gameState == 1)
        {
            if (this.waterFreeze.color.a < 1)
            {
                float alpha = this.waterFreeze.color.a + 0.4f * Time.deltaTime;
                Color color = this.waterFreeze.color;
                color.a = alpha;
                this.waterFreeze.color = color;
            }
            
            if (this.waterDistort_value < 128)
            {
                this.waterDistort_value = this.waterDistort_value + 40 * Time.deltaTime;
            }
            if (this.waterDistort_value >= 127 && this.controller.GetComponent<respawn>().isRespawning == false)
            {
                this.controller.GetComponent<respawn>().isRespawning = true;
                StartCoroutine(this.controller.GetComponent<respawn>().Respawn());
            }
        }
        else
        {
            // Outside state 1 both effects recede faster: alpha at 0.5 and distortion at 50 per
            // second, so the distortion falls from 128 to 0 in about 2.6 s.
            if (this.waterFreeze.color.a > 0)
            {
                float alpha = this.waterFreeze.color.a - 0.5f * Time.deltaTime;
                Color color = this.waterFreeze.color;
                color.a = alpha;
                this.waterFreeze.color = color;
            }
            
            if (this.waterDistort_value > 0)
            {
                this.waterDistort_value = this.waterDistort_value - 50 * Time.deltaTime;
            }
        }
        // Written every frame, so the material's _BumpAmt always follows waterDistort_value,
        // including while it recedes.
        waterDistort.SetFloat("_BumpAmt", waterDistort_value);

        if (manager_state.gameState == 6 || manager_state.gameState == 9)
        {
            puzzleBack.SetActive(true);
        }
        else
        {
            puzzleBack.SetActive(false);
        }

        // The journal icon shows only between getting the journal and getting the compass, and
        // only in states 0 or 2.
        if (manager_save.gotJournal == 1 && manager_save.gotCompass == 0)
        {
            if (manager_state.gameState == 0 || manager_state.gameState == 2)
            {
                icon_journal.SetActive(true);
            }
            else
            {
                icon_journal.SetActive(false);
            }
        }
        else
        {
            icon_journal.SetActive(false);
        }

        if (manager_save.checkpoint == 0 && manager_save.gotJournal == 0 && canShowMessage)
        {
            if (manager_state.gameState == 0 || manager_state.gameState == 2)
            {
                message_start.SetActive(true);
            }
            else
            {
                message_start.SetActive(false);
            }
        }
        else
        {
            message_start.SetActive(false);
        }

        // With gotArtifact set, a gotPowerUp1 of 0 shows the message below state 3, and a
        // gotPowerUp1 of 1 shows it below state 2. Any other combination leaves the message as it
        // was.
        if (manager_state.gotArtifact == 1)
        {
            if (manager_save.gotPowerUp1 == 0 && manager_state.gameState < 3)
            {
                message_artifact.SetActive(true);
            }
            else if (manager_save.gotPowerUp1 == 1 && manager_state.gameState < 2)
            {
                message_artifact.SetActive(true);
            }
            else if (manager_save.gotPowerUp1 == 1 && manager_state.gameState >= 2)
            {
                message_artifact.SetActive(false);
            }
        }

        // Runs after the previous block, so when both artifacts are set the gear rule, shown only
        // below state 2, decides.
        if (manager_state.gotGearArtifact == 1)
        {
            if (manager_state.gameState < 2)
            {
                message_artifact.SetActive(true);
            }
            else
            {
                message_artifact.SetActive(false);
            }
        }

        if (manager_state.gotArtifact == 0 && manager_state.gotGearArtifact == 0)
        {
            message_artifact.SetActive(false);
        }
        
        // Each Interact press in state 3 starts a CloseInterface. gameState stays 3 through its
        // 0.15 s wait, so presses in that window start more copies, which all end the same way.
        if (manager_state.gameState == 3 && Input.GetButtonDown("Interact"))
        {
            StartCoroutine(CloseInterface());
        }

        if (manager_state.gameState == 4)
        {
            this.journal.SetActive(true);

            int i = 0;
            // Shows only the clue whose index equals the saved checkpoint. journal_clue therefore
            // needs at least 12 entries, and a checkpoint outside 0 to 11 shows no clue.
            for (i = 0; i < 12; i++)
            {
                if (i == manager_save.checkpoint)
                {
                    journal_clue[i].SetActive(true);
                }
                else
                {
                    journal_clue[i].SetActive(false);
                }
            }
        }
        else
        {
            this.journal.SetActive(false);
        }
    }

    public virtual IEnumerator CloseInterface()
    {
        yield return new WaitForSeconds(0.15f);
        
        // Needs at least 10 entries in ui_frame; all of them are hidden before the state returns
        // to 0.
        for(int i = 0; i < 10; i++)
        {
            ui_frame[i].SetActive(false);
        }

        ui_frameBackground.SetActive(false);
        message_enhancement.SetActive(false);
        manager_state.gameState = 0;
    }

    /// <summary>
    /// Locks the game in state 5 and swaps the player controller for the animated camera. After 10
    /// s it shows the prompt and lets Update's Interact check run Continue. It also saves
    /// cutscenePlayed, so later loads at checkpoint 0 go straight to StartMessage.
    /// </summary>
    public virtual IEnumerator StartCutscene()
    {
        manager_state.gameState = 5;
        controller.SetActive(false);
        cutsceneCamera.SetActive(true);
        cutsceneMessage.SetActive(false);
        cutsceneCamera.GetComponent<Animation>().Play();
        yield return new WaitForSeconds(10);
        cutsceneMessage.SetActive(true);
        canContinue = true;
        PlayerPrefs.SetInt("cutscenePlayed", 1);
    }

    /// <summary>
    /// Hands control back after a fade. The camera-to-controller swap happens after the 2 s wait,
    /// between FadeIn and FadeOut. gameState then returns to 0, the start message is scheduled, and
    /// RespawnLoad places the controller.
    /// </summary>
    public virtual IEnumerator Continue()
    {
        cutsceneMessage.SetActive(false);
        this.fade.GetComponent<fade>().FadeIn();
        yield return new WaitForSeconds(2);
        this.fade.GetComponent<fade>().FadeOut();
        cutsceneCamera.SetActive(false);
        controller.SetActive(true);
        manager_state.gameState = 0;
        StartCoroutine(StartMessage());
        controller.GetComponent<respawn>().RespawnLoad();
    }

    /// <summary>
    /// canShowMessage only allows message_start. Update still needs checkpoint 0, no journal, and
    /// state 0 or 2 before it shows.
    /// </summary>
    public virtual IEnumerator StartMessage()
    {
        yield return new WaitForSeconds(2);
        canShowMessage = true;
    }
}
