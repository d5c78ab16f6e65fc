/*
 * Moves a platform between a lowered height near -2.45 and a raised height of 0, playing a fading
 * sound while it travels. The platforms form a sequence through the static
 * mistGarden.platformEnabled, and only the platform whose ID matches shows its interactable.
 * Stepping on that platform parents the controller to it, raises it and advances the sequence.
 * Stepping on any other platform resets the sequence to 0.
 */
using UnityEngine;

[System.Serializable]
public class mistGarden_platform : MonoBehaviour
{
    public int platformID;
    public GameObject interactable;
    public GameObject controller;
    public int state;
    /// <summary>
    /// The local y written to the transform each frame. It starts at -2.4, above the lower bound,
    /// so a lowered platform sinks to about -2.45 in its first frames.
    /// </summary>
    public float y_platform = -2.4f;

      
    
public virtual     void Update()

    {
        // Both directions move at 2 units per second, so a full rise from -2.45 to 0 takes about
        // 1.2 s. Each stops once it crosses its bound, so the last frame can overshoot a little.
        if (this.state == 0 && this.y_platform > -2.45f)
        {
            this.y_platform = this.y_platform - 2 * Time.deltaTime;
        }
        if (this.state == 1 && this.y_platform < 0)
        {
            this.y_platform = this.y_platform + 2 * Time.deltaTime;
        }

        // While the platform travels, the sound starts and its volume rises by 4 per second. At
        // rest the volume falls at the same rate, and the sound stops once it reaches 0.
        if (this.state == 1 && this.y_platform < 0)
        {
            if (!gameObject.GetComponent<AudioSource>().isPlaying)
            {
                gameObject.GetComponent<AudioSource>().Play();
            }
            if (gameObject.GetComponent<AudioSource>().volume < 1)
            {
                gameObject.GetComponent<AudioSource>().volume = gameObject.GetComponent<AudioSource>().volume + 4 * Time.deltaTime;
            }
        }
        if (this.state == 1 && this.y_platform >= 0)
        {
            if (gameObject.GetComponent<AudioSource>().isPlaying && gameObject.GetComponent<AudioSource>().volume == 0)
            {
                gameObject.GetComponent<AudioSource>().Stop();
            }
            if (gameObject.GetComponent<AudioSource>().volume > 0 )
            {
                gameObject.GetComponent<AudioSource>().volume = gameObject.GetComponent<AudioSource>().volume - 4 * Time.deltaTime;
            }
        }
        if (this.state == 0 && this.y_platform > -2.45f)
        {
            if (!gameObject.GetComponent<AudioSource>().isPlaying)
            {
                gameObject.GetComponent<AudioSource>().Play();
            }
            if (gameObject.GetComponent<AudioSource>().volume < 1)
            {
                gameObject.GetComponent<AudioSource>().volume = gameObject.GetComponent<AudioSource>().volume + 4 * Time.deltaTime;
            }
        }
        if (this.state == 0 && this.y_platform <= -2.45f)
        {
            if (gameObject.GetComponent<AudioSource>().isPlaying && gameObject.GetComponent<AudioSource>().volume == 0)
            {
                gameObject.GetComponent<AudioSource>().Stop();
            }
            if (gameObject.GetComponent<AudioSource>().volume > 0)
            {
                gameObject.GetComponent<AudioSource>().volume = gameObject.GetComponent<AudioSource>().volume - 4 * Time.deltaTime;
            }
        }

        Vector3 platformPosition = gameObject.transform.localPosition;
        platformPosition.y = this.y_platform;
        gameObject.transform.localPosition = platformPosition;
        
        // Only the next platform in the sequence shows its interactable.
        if (platformID == mistGarden.platformEnabled)
        {
            this.interactable.SetActive(true);
        }
        else
        {
            this.interactable.SetActive(false);
        }
    }
    
/// <summary>
/// Any collider entering counts, with no check of what it is. With platformEnabled at 2, entering
/// platform 2 raises it and sets 3, while entering platform 4 sets 0 and the sequence starts over.
/// </summary>
public virtual     void OnTriggerEnter(Collider other)
    {
        if (platformID == mistGarden.platformEnabled)
        {
            controller.transform.parent = gameObject.transform;
            state = 1;
            mistGarden.platformEnabled++;
        }
        else
        {
            mistGarden.platformEnabled = 0;
        }
    }
    
/// <summary>
/// Unparents the controller and lowers the platform whenever any collider leaves.
/// </summary>
public virtual     void OnTriggerExit(Collider other)
    {
        controller.transform.parent = null;
        state = 0;
    }
}
