/*
 * Makes a marker for one telescope position that copies the camera's rotation each frame. While
 * gameState is 6 and the marker is not hovered, it is shown and clickable only when the saved
 * telescopePosition equals one of its four listed positions. Choosing it saves
 * interactablePosition to manager_save and PlayerPrefs and holds gameState at 5 for 2.5 s. That
 * hides the markers until state 6 returns and they re-check against the new position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class moon_interactable1 : MonoBehaviour
{
    public GameObject highlight;
    public GameObject telescope;
    public int interactablePosition;
    public int telescopePosition1;
    public int telescopePosition2;
    public int telescopePosition3;
    public int telescopePosition4;
    public bool mouseOver;

      
    
public virtual     void Start()
    {
        highlight.SetActive(false);
    }

    
public virtual     void Update()

    {
        // Copying the camera rotation keeps the marker turned the same way as the view.
        gameObject.transform.rotation = Camera.main.transform.rotation;

        if (manager_state.gameState == 6)
        {
            this.telescope.GetComponent<Collider>().enabled = false;
        }
        
        if (manager_state.gameState == 5)
        {
            GetComponent<Renderer>().enabled = false;
            GetComponent<Collider>().enabled = false;
        }

        // Skipped while hovered, so the renderer that OnMouseOver hid is not switched back on.
        if (manager_state.gameState == 6 && mouseOver == false)
        {

            if (manager_save.telescopePosition == telescopePosition1 || manager_save.telescopePosition == telescopePosition2 ||
                manager_save.telescopePosition == telescopePosition3 || manager_save.telescopePosition == telescopePosition4)
            {
                GetComponent<Renderer>().enabled = true;
                GetComponent<Collider>().enabled = true;
            }
            else
            {
                GetComponent<Renderer>().enabled = false;
                GetComponent<Collider>().enabled = false;
            }
        }
    }

    
public virtual     void OnMouseOver()
    {
        GetComponent<Renderer>().enabled = false;
        highlight.SetActive(true);
        mouseOver = true;

        if (manager_state.gameState == 6 && Input.GetButtonDown("Interact"))
        {
            OnMouseDown();
        }
    }
    
public virtual     void OnMouseExit()
    {
        GetComponent<Renderer>().enabled = true;
        highlight.SetActive(false);
        mouseOver = false;
    }

    
/// <summary>
/// A direct click is not checked for state 6. It only depends on the collider, which Update
/// disables whenever the marker is hidden.
/// </summary>
public virtual     void OnMouseDown()
    {
        manager_save.telescopePosition = interactablePosition;
        PlayerPrefs.SetInt("telescopePosition", interactablePosition);
        StartCoroutine(MoveTelescope());
    }

    
public virtual     IEnumerator MoveTelescope()
    {
        manager_state.gameState = 5;
        yield return new WaitForSeconds(2.5f);
        manager_state.gameState = 6;
    }
}
