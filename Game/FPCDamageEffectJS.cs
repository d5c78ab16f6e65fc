/*
 * Fades a full-screen GUITexture overlay after damage. Start hides it and stretches its pixel
 * inset to the screen size. ShowGUIDamage shows it again at its starting alpha. Update then lowers
 * the alpha to zero over fadeTime seconds and hides it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FPCDamageEffectJS : MonoBehaviour
{

  private float fadeTime = 2f;
  private float OrigAlpha;
  private float rate;
  private float i;
  private int OrigHealth;

  public virtual void Start()
  {
    if ((GetComponent<GUITexture>().enabled == true))
      GetComponent<GUITexture>().enabled = false;
    Rect inset = GetComponent<GUITexture>().pixelInset;
    inset.width = Screen.width;
    GetComponent<GUITexture>().pixelInset = inset;
    inset = GetComponent<GUITexture>().pixelInset;
    inset.height = Screen.height;
    GetComponent<GUITexture>().pixelInset = inset;
    OrigAlpha = GetComponent<GUITexture>().color.a;
    // With the default fadeTime of 2, rate is 0.5, so i climbs from 0 to 1 in about two seconds of
    // frames.
    rate = 1 / fadeTime;
    OrigHealth = FPCStatusJS.health;
  }

  // Update is called once per frame
  public virtual void Update()
  {
    if (GetComponent<GUITexture>().enabled)
    {
      // Mathf.Lerp clamps i, so the last step reaches alpha 0 before the overlay is hidden.
      if (!(i >= 1))
      {
        i += Time.deltaTime * rate;
        Color color = GetComponent<GUITexture>().color;
        color.a = Mathf.Lerp(OrigAlpha, 0, i);
        GetComponent<GUITexture>().color = color;
      }
      else
        GetComponent<GUITexture>().enabled = false;
    }
  }

  public virtual void SetDamageFadeTime(float _fadeTime)
  {
    fadeTime = _fadeTime;
    rate = 1 / fadeTime;
  }

  public virtual void ShowGUIDamage()
  {
    OrigHealth = FPCStatusJS.health;
    // Resetting i restarts the fade even if an earlier fade is still running.
    i = 0;
    Color color = GetComponent<GUITexture>().color;
    color.a = OrigAlpha;
    GetComponent<GUITexture>().color = color;
    GetComponent<GUITexture>().enabled = true;
  }
}
