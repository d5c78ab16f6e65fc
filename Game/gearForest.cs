/*
 * The static counters are written elsewhere. On every frame Update turns them into completion
 * flags, and each stage is complete only at an exact true count with a fake count of 0. The
 * journal raises wall1, wall1 raises wall2 and wall2 raises wall3. Each raise happens once,
 * guarded by its Enabled flag, and is never undone. When all stages are complete and the four
 * obelisks face 180, 90, 0 and 270, the gate opening and checkpoint 10 are saved and the gate
 * plays. Start replays only the gate on reload.
 */
using System;
using UnityEngine;

[Serializable]
public class gearForest : MonoBehaviour {
	[NonSerialized]
	public static int journalTrue;

	[NonSerialized]
	public static int journalFake;

	[NonSerialized]
	public static int wall1True;

	[NonSerialized]
	public static int wall1Fake;

	[NonSerialized]
	public static int wall2True;

	[NonSerialized]
	public static int wall2Fake;

	[NonSerialized]
	public static int wall3True;

	[NonSerialized]
	public static int wall3Fake;

	[NonSerialized]
	public static int stepTrue;

	[NonSerialized]
	public static int stepFake;

	public bool journalComplete;
	public bool wall1Complete;
	public bool wall2Complete;
	public bool wall3Complete;
	public bool stepComplete;
	public bool wall1Enabled;
	public bool wall2Enabled;
	public bool wall3Enabled;
	public GameObject wall1;
	public GameObject wall2;
	public GameObject wall3;
	public GameObject gate;
	public GameObject obelisk1;
	public GameObject obelisk2;
	public GameObject obelisk3;
	public GameObject obelisk4;
	public bool secretOpen;
	public GameObject secretGate;
	public bool playingAnimation;

    public virtual void Start () {
		if(PlayerPrefs.GetInt("gearForestGateOpen") == 1)
        {
			CompletePuzzle();
        }
    }

    public virtual void Update () {
		// secretOpen makes this play once, while the saved secret flag stays 1.
		if(manager_save.gearForestSecret == 1 && !secretOpen)
        {
			secretGate.GetComponent<Animation>().Play();
			secretGate.GetComponent<AudioSource>().Play();
			secretOpen = true;
		}

      	// Any fake piece blocks completion, even after all six true pieces are in place. The flag
      	// is recomputed every frame, so removing a piece clears it again.
      	if(journalTrue == 6 && journalFake == 0)
		{
			journalComplete = true;
		}
        else
        {
			journalComplete = false;
        }

		if(wall1True == 6 && wall1Fake == 0)
		{
			wall1Complete = true;
		}
        else
        {
			wall1Complete = false;
        }

		if(wall2True == 5 && wall2Fake == 0)
		{
			wall2Complete = true;
		}
        else
        {
			wall2Complete = false;
        }

		if(wall3True == 5 && wall3Fake == 0)
		{
			wall3Complete = true;
		}
        else
        {
			wall3Complete = false;
        }

		if(stepTrue == 11 && stepFake == 0)
		{
			stepComplete = true;
		}
        else
        {
			stepComplete = false;
        }

        // The WallNEnabled flags stay set once raised, so a wall stays up even if its requirement
        // later becomes false.
        if (journalComplete && !wall1Enabled)
        {
            wall1.GetComponent<Animation>().Play();
            wall1.GetComponent<AudioSource>().Play();
			wall1Enabled = true;
        }

        if (wall1Complete && !wall2Enabled)
        {
            wall2.GetComponent<Animation>().Play();
            wall2.GetComponent<AudioSource>().Play();
			wall2Enabled = true;
        }

        if (wall2Complete && !wall3Enabled)
        {
            wall3.GetComponent<Animation>().Play();
            wall3.GetComponent<AudioSource>().Play();
			wall3Enabled = true;
        }

		if(journalComplete && wall1Complete && wall2Complete && wall3Complete && stepComplete && manager_save.gearForestGateOpen == 0 && !playingAnimation)
		{
			// All four rotations must match exactly. For example, obelisk1 at 90 with the others
			// correct fails, and the check runs again on the next frame.
			if(obelisk1.GetComponent<gearForest_obelisk>().obeliskRotation == 180 && obelisk2.GetComponent<gearForest_obelisk>().obeliskRotation == 90 && obelisk3.GetComponent<gearForest_obelisk>().obeliskRotation == 0 && obelisk4.GetComponent<gearForest_obelisk>().obeliskRotation == 270)
			{
				// Setting the gate flag to 1 here makes the outer condition fail on later frames,
				// so the save and the gate animation happen once.
				manager_save.gearForestGateOpen = 1;
				PlayerPrefs.SetInt("gearForestGateOpen", 1);
				
				manager_save.checkpoint = 10;
            	PlayerPrefs.SetInt("checkpoint", 10);

				CompletePuzzle();
			}
		}

	}

	public virtual void CompletePuzzle () {
		gate.GetComponent<Animation>().Play();
		gate.GetComponent<AudioSource>().Play();
	}
}
