/*
 * Toggles a door between open and closed when the player interacts with it while gameState is 6.
 * Hovering hides the door's renderer and shows the highlight. Pressing Interact or clicking runs
 * OnMouseDown as a coroutine, which plays the matching animation and sound. It then holds
 * gameState at 5 for two seconds, so no state-6 input reacts until it returns to 6.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class garden_door : MonoBehaviour
{
    public GameObject door;
    public int doorState = 0;
    public bool mouseOver;
    public GameObject highlight;

      
    
public virtual     void Start()
    {
        highlight.SetActive(false);
    }

    
public virtual     void Update()
    {
        // Clears the hover look whenever the game leaves state 6. OnMouseOver's else branch only
        // restores the door renderer, not the highlight.
        if (manager_state.gameState != 6)
        {
            highlight.SetActive(false);
            mouseOver = false;
        }
    }

    
public virtual     void OnMouseOver()
    {
        if (manager_state.gameState == 6)
        {
            door.GetComponent<Renderer>().enabled = false;
            highlight.SetActive(true);
            mouseOver = true;
            if (Input.GetButtonDown("Interact"))
            {
                StartCoroutine(OnMouseDown());
            }
        }
        else
        {
            door.GetComponent<Renderer>().enabled = true;
        }
    }
    
public virtual     void OnMouseExit()
    {
        highlight.SetActive(false);
        mouseOver = false;
        door.GetComponent<Renderer>().enabled = true;
    }

    
/// <summary>
/// Unity also calls this on a mouse click and runs it as a coroutine because it returns
/// IEnumerator, so the state check makes clicks outside state 6 do nothing. A doorState other than
/// 0 or 1 plays no animation but still plays the sound and locks for two seconds.
/// </summary>
public virtual     IEnumerator OnMouseDown()
    {
        if (manager_state.gameState != 6)
            yield break;
        manager_state.gameState = 5;
        if (doorState == 0)
        {
            doorState = 1;
            door.GetComponent<Animation>().Play("open");
        }
        else if (doorState == 1)
        {
            doorState = 0;
            door.GetComponent<Animation>().Play("close");
        }

        door.GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(2);
        manager_state.gameState = 6;
    }
}
