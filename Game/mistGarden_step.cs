/*
 * Holds four integer step values, one per direction, with no behavior.
 */
using UnityEngine;

[System.Serializable]
public class mistGarden_step : MonoBehaviour
{
    public int stepUp;
    public int stepDown;
    public int stepRight;
    public int stepLeft;
}
