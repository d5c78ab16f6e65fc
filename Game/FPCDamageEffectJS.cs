using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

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
    if ((((GUITexture)GetComponent<GUITexture>()).enabled == true))
      ((GUITexture)GetComponent<GUITexture>()).enabled = false;
    Rect inset = ((GUITexture)GetComponent<GUITexture>()).pixelInset;
    inset.width = ((float)Screen.width);
    ((GUITexture)GetComponent<GUITexture>()).pixelInset = inset;
    inset = ((GUITexture)GetComponent<GUITexture>()).pixelInset;
    inset.height = ((float)Screen.height);
    ((GUITexture)GetComponent<GUITexture>()).pixelInset = inset;
    OrigAlpha = ((float)((GUITexture)GetComponent<GUITexture>()).color.a);
    rate = ((float)(1 / fadeTime));
    OrigHealth = FPCStatusJS.health;
  }

  // Update is called once per frame
  public virtual void Update()
  {
    if (((GUITexture)GetComponent<GUITexture>()).enabled)
    {
      if (!(i >= 1))
      {
        i += Time.deltaTime * rate;
        float temp = Mathf.Lerp(OrigAlpha, 0, i);
        Color tempColor = ((GUITexture)GetComponent<GUITexture>()).color;
        tempColor.a = ((float)temp);
        ((GUITexture)GetComponent<GUITexture>()).color = ((Color)tempColor);
      }
      else
        ((GUITexture)GetComponent<GUITexture>()).enabled = false;
    }
  }

  public virtual void SetDamageFadeTime(float _fadeTime)
  {
    fadeTime = _fadeTime;
    rate = ((float)(1 / fadeTime));
  }

  public virtual void ShowGUIDamage()
  {
    OrigHealth = FPCStatusJS.health;
    i = 0;
    float val = OrigAlpha;
    Color tempColor = ((GUITexture)GetComponent<GUITexture>()).color;
    tempColor.a = ((float)val);
    ((GUITexture)GetComponent<GUITexture>()).color = ((Color)tempColor);
    ((GUITexture)GetComponent<GUITexture>()).enabled = true;
  }
}
