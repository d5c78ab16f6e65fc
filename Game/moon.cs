/*
 * Shows this object's renderer only while the shared static showMoon is true. Start sets it from a
 * saved respawn value of 4 or 5, and moonTrigger changes it later.
 */
using UnityEngine;

[System.Serializable]
public class moon : MonoBehaviour
{
    [System.NonSerialized]
    public static bool showMoon;

      
    
public virtual     void Start()
    {
        if (PlayerPrefs.GetInt("respawn") == 4 || PlayerPrefs.GetInt("respawn") == 5)
        {
            showMoon = true;
        }
        else
        {
            showMoon = false;
        }
    }
    
public virtual     void Update()
    {
        if (showMoon)
        {
            GetComponent<Renderer>().enabled = true;
        }
        else
        {
            GetComponent<Renderer>().enabled = false;
        }
    }
}
