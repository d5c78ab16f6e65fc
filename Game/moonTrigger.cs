using UnityEngine;

[System.Serializable]
public class moonTrigger : MonoBehaviour
{
    public bool isTrue;

      
    
public virtual     void OnTriggerEnter(Collider other)
    {
        bool me = true;
        
        if (isTrue == me)
        {
            moon.showMoon = true;
        }
        else
        {
            moon.showMoon = false;
        }
    }
}
