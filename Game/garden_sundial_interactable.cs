/*
 * Provides the two controls that turn a sundial. Interactable 1 calls RotateACW while
 * sundialRotation is above -90, and interactable 2 calls RotateCW while it is below 90, so
 * together they keep the rotation inside those limits. Both the highlight and the action need
 * gameState 6. Each turn holds gameState at 5 for two seconds, which hides the highlight while
 * hovered and blocks further turns until the state returns to 6.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class garden_sundial_interactable : MonoBehaviour
{
    public GameObject highlight;
    public GameObject sundial;
    public int interactableID;

      
    
public virtual     void Start()
    {
        highlight.SetActive(false);
    }

    
public virtual     void OnMouseOver()
    {
        if (interactableID == 1)
        {
            if (this.sundial.GetComponent<sundial>().sundialRotation > -90 && manager_state.gameState == 6)
            {
                highlight.SetActive(true);
                if (Input.GetButtonDown("Interact"))
                {
                    StartCoroutine(OnMouseDown());
                }
            }
            else
            {
                highlight.SetActive(false);
            }
        }

        if (interactableID == 2)
        {
            if (this.sundial.GetComponent<sundial>().sundialRotation < 90 && manager_state.gameState == 6)
            {
                highlight.SetActive(true);
                if (Input.GetButtonDown("Interact"))
                {
                    StartCoroutine(OnMouseDown());
                }
            }
            else
            {
                highlight.SetActive(false);
            }
        }
    }
    
public virtual     void OnMouseExit()
    {
        highlight.SetActive(false);
    }

    
/// <summary>
/// The limit and state checks are repeated here because Unity also calls this directly on a mouse
/// click, bypassing OnMouseOver. An interactableID other than 1 or 2 does nothing.
/// </summary>
public virtual     IEnumerator OnMouseDown()
    {
        if (interactableID == 1)
        {
            if (this.sundial.GetComponent<sundial>().sundialRotation > -90 && manager_state.gameState == 6)
            {
                this.sundial.GetComponent<sundial>().RotateACW();
                manager_state.gameState = 5;
                yield return new WaitForSeconds(2);
                manager_state.gameState = 6;
            }
        }

        if (interactableID == 2)
        {
            if (this.sundial.GetComponent<sundial>().sundialRotation < 90 && manager_state.gameState == 6)
            {
                this.sundial.GetComponent<sundial>().RotateCW();
                manager_state.gameState = 5;
                yield return new WaitForSeconds(2);
                manager_state.gameState = 6;
            }
        }
    }
}
