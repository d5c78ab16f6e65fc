/*
 * Makes one arrow object act as a button for the mist garden puzzle. While gameState is 6,
 * hovering swaps the arrow for its highlight. A click or Interact press then starts the mistGarden
 * move coroutine for each direction flag that is set. Those coroutines run on this component, not
 * on the puzzle manager.
 */
using UnityEngine;

[System.Serializable]
public class mistGarden_arrow : MonoBehaviour
 {
    public GameObject arrow;
    public GameObject highlight;
    public GameObject puzzleManager;
    public bool arrowUp;
    public bool arrowDown;
    public bool arrowRight;
    public bool arrowLeft;

      
    
public virtual     void Start()
    {
        this.arrow.SetActive(true);
        highlight.SetActive(false);
    }
    
public virtual     void OnMouseOver()
    {
        if (manager_state.gameState == 6)
        {
            this.arrow.SetActive(false);
            highlight.SetActive(true);
            if (Input.GetButtonDown("Interact"))
            {
                OnMouseDown();
            }
        }
        else
        {
            this.arrow.SetActive(true);
            highlight.SetActive(false);
        }
    }
    
public virtual     void OnMouseExit()
    {
        this.arrow.SetActive(true);
        highlight.SetActive(false);
    }
    
/// <summary>
/// Each flag is checked on its own, so an arrow with two flags set starts two moves at once, and
/// one with no flag set does nothing.
/// </summary>
public virtual     void OnMouseDown()
    {
        if (manager_state.gameState == 6)
        {
            if (arrowUp)
            {
                StartCoroutine(puzzleManager.GetComponent<mistGarden>().MoveUp());
            }
            if (arrowDown)
            {
                StartCoroutine(puzzleManager.GetComponent<mistGarden>().MoveDown());
            }
            if (arrowRight)
            {
                StartCoroutine(puzzleManager.GetComponent<mistGarden>().MoveRight());
            }
            if (arrowLeft)
            {
                StartCoroutine(puzzleManager.GetComponent<mistGarden>().MoveLeft());
            }
        }
    }

}
