/*
 * Switches scene fog, water planes and player state when the main camera crosses this water
 * volume's trigger. Start saves the scene's fog settings. Entry applies underwater fog and sends
 * SetDivingTime(true) to the player root. It also shows the underwater plane and its sound, hides
 * any water drops and swaps the water plane for the reverse plane. Exit undoes these steps, sends
 * SetDivingTime(false), starts the water-drop effect and spawns a splash.
 */
using System;
using UnityEngine;
using System.Linq;

[System.Serializable]
public class FPCUnderwaterJS : MonoBehaviour
{

  public Color fogColor = new Color(0, 0.4f, 0.7f, 1);
  public float fogDensity = 0.04f;
  GameObject underwaterPlane;
  GameObject waterdropPlane;
  GameObject watersplashEffect;
  GameObject waterPlane;
  GameObject ReversewaterPlane;
  private bool defaultFog;
  private Color defaultFogColor;
  private float defaultFogDensity;
  /// <summary>
  /// Root of the camera's hierarchy, captured on entry and reused on exit.
  /// </summary>
  private Transform FPCPro;

  public virtual void Start()
  {
    // Captured once so that leaving the water restores the scene's own fog.
    defaultFog = RenderSettings.fog;
    defaultFogColor = RenderSettings.fogColor;
    defaultFogDensity = RenderSettings.fogDensity;
    waterPlane = gameObject;
    // Searched under this water object, so the reverse plane must be its child.
    ReversewaterPlane = this.FindInChildren(gameObject, "ReverseWater");
    if ((ReversewaterPlane == null))
      Debug.LogError("The Reverse Water Plane is missing. It's needed to achieve the underwater effect.");
    else
      ReversewaterPlane.GetComponent<Renderer>().enabled = false;
  }

  public virtual void OnTriggerEnter(Collider other)
  {
    if ((other.tag == "MainCamera"))
    {
      // get the parent (FPC Pro)
      FPCPro = other.transform.root;
      // get default fog and apply new fog variables
      RenderSettings.fog = true;
      RenderSettings.fogColor = fogColor;
      RenderSettings.fogDensity = fogDensity;

      // apply fixed FXs for persistent singleton FPC variables
      FPCPro.SendMessage("SetDivingTime", true);
      FPCPro.BroadcastMessage("PlayDrown");

      // find or set the original quad/plane that is homonym to the effect
      underwaterPlane = this.FindInChildren(FPCPro.gameObject, "UnderWaterPlane");
      // debug if missing
      if ((underwaterPlane == null))
        Debug.LogError("The UnderWater Plane is missing. It's needed to achieve the underwater distortion effect." + "It should be as a child of the Main Camera.");
      else
      {
        underwaterPlane.GetComponent<Renderer>().enabled = true;
        // An AudioSource must exist under the underwater plane for playback to start.
        AudioSource audioSource = (AudioSource)underwaterPlane.GetComponentInChildren(typeof(AudioSource));
        audioSource.Play();
      }

      // usually just the main camera. Add child "WaterDropScreen" here
      if (((FPCSwimJS)FPCPro.GetComponent(typeof(FPCSwimJS))) != null)
      {
        waterdropPlane = ((FPCSwimJS)FPCPro.GetComponent(typeof(FPCSwimJS))).dirtyLensPlane.gameObject;
        watersplashEffect = ((FPCSwimJS)FPCPro.GetComponent(typeof(FPCSwimJS))).watersplashEffect;
      }
      // Drops still showing from an earlier surfacing are hidden on entry.
      if (((waterdropPlane != null) && waterdropPlane.activeSelf))
      {
        waterdropPlane.SendMessage("HideGUIWaterDrop");
        waterdropPlane.SendMessage("StopAnimation");
      }
      waterPlane.GetComponent<Renderer>().enabled = false;
      ReversewaterPlane.GetComponent<Renderer>().enabled = true;
    }
  }

  public virtual void OnTriggerExit(Collider other)
  {
    if ((other.tag == "MainCamera"))
    {
      RenderSettings.fog = defaultFog;
      RenderSettings.fogColor = defaultFogColor;
      RenderSettings.fogDensity = defaultFogDensity;

      // apply fixed FXs for persistent singleton FPC variables
      FPCPro.SendMessage("SetDivingTime", false);
      FPCPro.BroadcastMessage("PlayBreath");

      if ((underwaterPlane != null))
      {
        underwaterPlane.GetComponent<Renderer>().enabled = false;
        AudioSource audioSource = (AudioSource)underwaterPlane.GetComponentInChildren(typeof(AudioSource));
        audioSource.Stop();
      }
      if ((waterdropPlane != null))
      {
        // The drop plane is reactivated before being told to show, in case it was switched off.
        waterdropPlane.gameObject.SetActive(true);
        waterdropPlane.SendMessage("ShowGUIWaterDrop");
        waterdropPlane.SendMessage("StartAnimation");
      }
      if ((watersplashEffect != null))
      {
        // The splash is parented to the player and placed at its position, so it follows the
        // player.
        GameObject effect = (GameObject)MonoBehaviour.Instantiate(watersplashEffect);
        effect.transform.parent = FPCPro.transform;
        effect.transform.position = FPCPro.transform.position;
      }
      waterPlane.GetComponent<Renderer>().enabled = true;
      ReversewaterPlane.GetComponent<Renderer>().enabled = false;
      // Cleared so the next entry reads the lens plane from FPCSwimJS again.
      waterdropPlane = null;
    }
  }

  /// <summary>
  /// Matches by substring, not exact name. GetComponentsInChildren also includes _go itself. The
  /// loop keeps overwriting result, so the last match in traversal order wins, and null is returned
  /// when none matches.
  /// </summary>
  public virtual GameObject FindInChildren(GameObject _go, string _name)
  {
    GameObject result = null;
    int n = 0;
    Component[] components = _go.GetComponentsInChildren(typeof(Transform));
    while ((n < components.Length))
    {
      if (((Transform)components[n]).gameObject.name.Contains(_name))
        result = ((Transform)components[n]).gameObject;
      ++n;
    }
    return result;
  }
}
