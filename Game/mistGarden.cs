/*
 * Runs a two-pillar step puzzle. Each frame the pillars glide toward the steps indexed by the
 * static pillar1Location and pillar2Location, and the Move coroutines change both indices at once
 * by following each step's neighbour links. Update lights a trail when a pillar reports
 * holdingCrystal on its target step (16 for the first pillar, 5 for the second), and it raises or
 * lowers the second center pillar's glass with a fading sound. When both pillars are placed,
 * Update saves the gate as open and sets checkpoint 11, and CompletePuzzle plays the gate
 * cutscene. Start restores the solved layout from PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class mistGarden : MonoBehaviour {
    
    public static int platformEnabled;
    
    public GameObject pillar1;
    public GameObject pillar2;
    /// <summary>
    /// Static, so every instance and the Move coroutines share one index per pillar;
    /// pillar1Location indexes steps1 and pillar2Location indexes steps2.
    /// </summary>
    public static int pillar1Location;
    public static int pillar2Location;
    /// <summary>
    /// Step markers for the first pillar: 17 is its start and 16 its solved spot. steps2 does the
    /// same for the second pillar with 20 and 5.
    /// </summary>
    public GameObject[] steps1;
    public GameObject[] steps2;
    
    public GameObject gate;
    public GameObject[] gateCrystal;
    
    public GameObject lightTrail1;
    public GameObject lightTrail2;
    public GameObject[] centerPillar1_crystal;
    public GameObject centerPillar2_glass;
    /// <summary>
    /// Local y of the glass, moved at 1 unit per second toward -0.71 in state 0 or 0.85 in state 1.
    /// It can pass either bound by one frame's step.
    /// </summary>
    public float centerPillar2_y = -0.71f;
    public int centerPillar2_state = 0;
    
    public GameObject lightRay;
    
    public GameObject controller;
    public GameObject cutsceneCamera;
    public GameObject puzzleCamera;
    public GameObject fade;
    
    public GameObject audioGate;
    public GameObject audioLight;
	
	/// <summary>
	/// Snaps both pillars onto their steps so Update's MoveTowards has no distance to cover at
	/// load. A solved save also swaps the gate crystals and replays the gate animation.
	/// </summary>
	public void Start () {
		
		if (PlayerPrefs.GetInt("mistGardenGateOpen") == 1) {
			pillar1.transform.position = steps1[16].transform.position;
	        pillar2.transform.position = steps2[5].transform.position;
			pillar1Location = 16;
	        pillar2Location = 5;
	        gateCrystal[0].SetActive(false);
	        gateCrystal[1].SetActive(true);
	        lightRay.SetActive(false);
			gate.GetComponent<Animation>().Play();
		} else {
			pillar1.transform.position = steps1[17].transform.position;
	        pillar2.transform.position = steps2[20].transform.position;
	        pillar1Location = 17;
	        pillar2Location = 20;
	        gateCrystal[0].SetActive(true);
	        gateCrystal[1].SetActive(false);
	        lightRay.SetActive(false);
		}
	}
	
	public void Update () {
		
		// Moves at 2 units per second. At 60 fps that is about 0.033 units a frame, so a step 3
		// units away is reached in 1.5 s, which is as long as a Move coroutine holds gameState at
		// 5.
		pillar1.transform.position = Vector3.MoveTowards(pillar1.transform.position, steps1[pillar1Location].transform.position, 2 * Time.deltaTime);
		pillar2.transform.position = Vector3.MoveTowards(pillar2.transform.position, steps2[pillar2Location].transform.position, 2 * Time.deltaTime);
		
		// The lighting is skipped while gameState is 5, during a move or the cutscene, but the
		// switch-off block below has no such check.
		if (pillar1Location == 16) {
			if (manager_state.gameState != 5) {
		        if (pillar1.GetComponent<mistGarden_pillar>().holdingCrystal) {
		            lightTrail1.SetActive(true);
		            centerPillar1_crystal[0].SetActive(false);
		            centerPillar1_crystal[1].SetActive(true);
		        }
		    }
        }
        
        // This runs on every frame the first pillar is off step 16 or empty. Its condition is the
        // exact negation of the lighting case's pillar test, so when gameState is not 5 the two
        // never both apply in one frame.
        if (pillar1Location != 16 || !pillar1.GetComponent<mistGarden_pillar>().holdingCrystal) {
            lightTrail1.SetActive(false);
            centerPillar1_crystal[0].SetActive(true);
            centerPillar1_crystal[1].SetActive(false);
        }
        
        if (pillar2Location == 5) {
			if (manager_state.gameState != 5) {
		        if (pillar2.GetComponent<mistGarden_pillar>().holdingCrystal) {
		            lightTrail2.SetActive(true);
		            
		            // The glass rises only while the gate is still closed. After solving,
		            // mistGardenGateOpen is 1, so the state stays 0 and the glass stays lowered.
		            if (centerPillar2_state == 0 && manager_save.mistGardenGateOpen == 0) {
		                centerPillar2_state = 1;
		            }
		        }
		    }
        }
        
        if (pillar2Location != 5 || !pillar2.GetComponent<mistGarden_pillar>().holdingCrystal) {
            lightTrail2.SetActive(false);
            
            if (centerPillar2_state == 1) {
		        centerPillar2_state = 0;    
		    }
        }
        
        if (centerPillar2_state == 0 && centerPillar2_y > -0.71f) {
		    centerPillar2_y -= 1 * Time.deltaTime;
		}
	    if (centerPillar2_state == 1 && centerPillar2_y < 0.85f) {
		    centerPillar2_y += 1 * Time.deltaTime;
		}
        
        // While the glass moves, its sound plays and fades in at 4 per second, reaching full
        // volume from 0 in 0.25 s. At rest it fades out, and Stop waits until the volume reads
        // exactly 0.
        if (centerPillar2_state == 0 && centerPillar2_y > -0.71f) {
		    if (!centerPillar2_glass.GetComponent<AudioSource>().isPlaying) {
		        centerPillar2_glass.GetComponent<AudioSource>().Play();
		    }
		    if (centerPillar2_glass.GetComponent<AudioSource>().volume < 1) {
		        centerPillar2_glass.GetComponent<AudioSource>().volume = centerPillar2_glass.GetComponent<AudioSource>().volume + 4 * Time.deltaTime;
		    }
		}
	    if (centerPillar2_state == 0 && centerPillar2_y <= -0.71f) {
		    if (centerPillar2_glass.GetComponent<AudioSource>().isPlaying && centerPillar2_glass.GetComponent<AudioSource>().volume == 0) {
		        centerPillar2_glass.GetComponent<AudioSource>().Stop();
		    }
		    if (centerPillar2_glass.GetComponent<AudioSource>().volume > 0) {
		        centerPillar2_glass.GetComponent<AudioSource>().volume = centerPillar2_glass.GetComponent<AudioSource>().volume - 4 * Time.deltaTime;
		    }
		}
        
        if (centerPillar2_state == 1 && centerPillar2_y < 0.85f) {
		    if (!centerPillar2_glass.GetComponent<AudioSource>().isPlaying) {
		        centerPillar2_glass.GetComponent<AudioSource>().Play();
		    }
		    if (centerPillar2_glass.GetComponent<AudioSource>().volume < 1) {
		        centerPillar2_glass.GetComponent<AudioSource>().volume = centerPillar2_glass.GetComponent<AudioSource>().volume + 4 * Time.deltaTime;
		    }
		}
	    if (centerPillar2_state == 1 && centerPillar2_y >= 0.85f) {
		    if (centerPillar2_glass.GetComponent<AudioSource>().isPlaying && centerPillar2_glass.GetComponent<AudioSource>().volume == 0) {
		        centerPillar2_glass.GetComponent<AudioSource>().Stop();
		    }
		    if (centerPillar2_glass.GetComponent<AudioSource>().volume > 0) {
		        centerPillar2_glass.GetComponent<AudioSource>().volume = centerPillar2_glass.GetComponent<AudioSource>().volume - 4 * Time.deltaTime;
		    }
		}
		
		// Only y is replaced; the glass keeps its placed local x and z.
		Vector3 glassPosition = centerPillar2_glass.transform.localPosition;
		glassPosition.y = centerPillar2_y;
		centerPillar2_glass.transform.localPosition = glassPosition;
        
        
        // Both pillars must sit on their target steps holding crystals, with the gate not yet open
        // and no move running. Setting mistGardenGateOpen to 1 before starting the coroutine keeps
        // this block from firing again on the next frame.
        if (pillar1Location == 16 && pillar2Location == 5 && manager_save.mistGardenGateOpen == 0) {
			if (manager_state.gameState != 5) {
				if (pillar1.GetComponent<mistGarden_pillar>().holdingCrystal && pillar2.GetComponent<mistGarden_pillar>().holdingCrystal) {
					if (manager_state.gameState == 6) {
			        	manager_state.gameState = 5;
		        	}
			        manager_save.mistGardenGateOpen = 1;
			        PlayerPrefs.SetInt("mistGardenGateOpen", 1);
			        
			        manager_save.checkpoint = 11;
	                PlayerPrefs.SetInt("checkpoint", 11);

			        StartCoroutine(CompletePuzzle());
				}
			}
        }
	}
    
    
	/// <summary>
	/// Both pillars take the same direction, but each follows its own step's stepUp index, so they
	/// can land in different places. gameState 5 blocks the solve check and the lighting for 1.5 s,
	/// then 6 allows them again.
	/// </summary>
	public IEnumerator MoveUp() {
        pillar1Location = steps1[pillar1Location].GetComponent<mistGarden_step>().stepUp;
        pillar2Location = steps2[pillar2Location].GetComponent<mistGarden_step>().stepUp;
        
        manager_state.gameState = 5;
        
        yield return new WaitForSeconds(1.5f);
        
        manager_state.gameState = 6;
    }
    
	/// <summary>
	/// MoveDown, MoveRight and MoveLeft repeat MoveUp with the stepDown, stepRight and stepLeft
	/// links.
	/// </summary>
	public IEnumerator MoveDown() {
        pillar1Location = steps1[pillar1Location].GetComponent<mistGarden_step>().stepDown;
        pillar2Location = steps2[pillar2Location].GetComponent<mistGarden_step>().stepDown;
        
        manager_state.gameState = 5;
        
        yield return new WaitForSeconds(1.5f);
        
        manager_state.gameState = 6;

    }
    
	public IEnumerator MoveRight() {
        pillar1Location = steps1[pillar1Location].GetComponent<mistGarden_step>().stepRight;
        pillar2Location = steps2[pillar2Location].GetComponent<mistGarden_step>().stepRight;
        
        manager_state.gameState = 5;
        
        yield return new WaitForSeconds(1.5f);
        
        manager_state.gameState = 6;

    }
    
	public IEnumerator MoveLeft() {
        pillar1Location = steps1[pillar1Location].GetComponent<mistGarden_step>().stepLeft;
        pillar2Location = steps2[pillar2Location].GetComponent<mistGarden_step>().stepLeft;
        
        manager_state.gameState = 5;
        
        yield return new WaitForSeconds(1.5f);
        
        manager_state.gameState = 6;
    }
    
    
	public IEnumerator CompletePuzzle() {
		
		// When started from Update after gameState went from 6 to 5, the state here is 5, so the
		// cutscene waits 2 s in all. From any other state except 5 it waits 1 s.
		if (manager_state.gameState == 5) {
			yield return new WaitForSeconds(1);
		}
		
	    yield return new WaitForSeconds(1);
	    
		manager_state.gameState = 5;
		
		// From here the timeline runs: cameras swap and the fade runs, then after 2 s the light
		// ray shows and the crystal swaps. After 3 s the ray goes off, after 1 s more the gate
		// opens, after 3 s the glass lowers, and after a final 3 s control returns, 12 s in all.
		controller.SetActive(false);
		
	    puzzleCamera.SetActive(false);
	    cutsceneCamera.SetActive(true);
	    
		this.fade.GetComponent<fade>().FadeOut();
	    
		yield return new WaitForSeconds(2);
		
		lightRay.SetActive(true);
		gateCrystal[0].SetActive(false);
        gateCrystal[1].SetActive(true);
		
		audioLight.GetComponent<AudioSource>().Play();
		
		yield return new WaitForSeconds(3);
		
		lightRay.SetActive(false);
		
		yield return new WaitForSeconds(1);
		
		gate.GetComponent<Animation>().Play();
		audioGate.GetComponent<AudioSource>().Play();
		
		yield return new WaitForSeconds(3);
		
		// State 0 lowers the glass through Update, and the saved gate flag keeps it from rising
		// again.
		centerPillar2_state = 0;
		
		yield return new WaitForSeconds(3);
		
		cutsceneCamera.SetActive(false);
		manager_state.gameState = 0;
		controller.SetActive(true);
		
		this.fade.GetComponent<fade>().FadeOut();
	}
}
