/*
 * Sets the shared moon.showMoon flag to isTrue whenever any collider enters this trigger.
 */
using UnityEngine;

[System.Serializable]
public class moonTrigger : MonoBehaviour
{
    public bool isTrue;

      
    
public virtual     void OnTriggerEnter(Collider other)
    {
        if (isTrue)
        {
            moon.showMoon = true;
        }
        else
        {
            moon.showMoon = false;
        }
    }
}
