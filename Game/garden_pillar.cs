/*
 * Drives one of five puzzle pillars. Each frame it reads its state from the static fields of
 * garden_pillars, chosen by pillarID, and fades its crystal in or out to match. A click or
 * Interact press while gameState is 6 plays a sound and calls the matching PillarN method on the
 * puzzle manager. The pillar never changes its own state; it only reflects what garden_pillars
 * holds after those calls.
 */
using UnityEngine;

[System.Serializable]
public class garden_pillar : MonoBehaviour
{
    public GameObject highlight;
    public GameObject crystal;
    public int pillarID;
    /// <summary>
    /// Overwritten from garden_pillars every frame for IDs 1 to 5, so a value set in the inspector
    /// does not last for those IDs.
    /// </summary>
    public int pillarState;
    public GameObject puzzleManager;
    public GameObject soundManager;

      
    
public virtual     void Start()
    {
        highlight.SetActive(false);
    }

    
public virtual     void Update()
    {
        if (pillarID == 1)
            pillarState = garden_pillars.pillar1_state;
        if (pillarID == 2)
            pillarState = garden_pillars.pillar2_state;
        if (pillarID == 3)
            pillarState = garden_pillars.pillar3_state;
        if (pillarID == 4)
            pillarState = garden_pillars.pillar4_state;
        if (pillarID == 5)
            pillarState = garden_pillars.pillar5_state;

        // State 0 fades alpha out at 1.2 per second, about 0.83 s from 1 to 0. State 1 fades it in
        // at 1 per second, so 1 s. Each fade stops once it crosses its bound, so the last step can
        // overshoot slightly. Any other state freezes the current alpha.
        if (pillarState == 0)
        {
            if (crystal.GetComponent<Renderer>().material.color.a > 0)
            {
                Color color = crystal.GetComponent<Renderer>().material.color;
                color.a -= 1.2f * Time.deltaTime;
                crystal.GetComponent<Renderer>().material.color = color;
            }
        }

        if (pillarState == 1)
        {
            if (crystal.GetComponent<Renderer>().material.color.a < 1)
            {
                Color color = crystal.GetComponent<Renderer>().material.color;
                color.a += 1 * Time.deltaTime;
                crystal.GetComponent<Renderer>().material.color = color;
            }
        }
    }
    
public virtual     void OnMouseOver()
    {
        if (manager_state.gameState == 6)
        {
            highlight.SetActive(true);
            if (Input.GetButtonDown("Interact"))
            {
                OnMouseDown();
            }
        }
        else
        {
            highlight.SetActive(false);
        }
    }
    
public virtual     void OnMouseExit()
    {
        highlight.SetActive(false);
    }

    
/// <summary>
/// Reached from a click or from OnMouseOver's Interact check. The sound plays for any pillarID, but
/// only IDs 1 to 5 reach the puzzle manager.
/// </summary>
public virtual     void OnMouseDown()
    {
        if (manager_state.gameState == 6)
        {
            soundManager.GetComponent<manager_sound2D>().Panel();
            if (pillarID == 1)
            {
                puzzleManager.GetComponent<garden_pillars>().Pillar1();
            }
            if (pillarID == 2)
            {
                puzzleManager.GetComponent<garden_pillars>().Pillar2();
            }
            if (pillarID == 3)
            {
                puzzleManager.GetComponent<garden_pillars>().Pillar3();
            }
            if (pillarID == 4)
            {
                puzzleManager.GetComponent<garden_pillars>().Pillar4();
            }
            if (pillarID == 5)
            {
                puzzleManager.GetComponent<garden_pillars>().Pillar5();
            }
        }
    }
}
