/*
 * Drives the energy slider from the static level. Energy refills while gameState is 0 or a
 * recovery boost is active. It drains at 0.1 per second in state 2, and at zero it sets state 0,
 * starts the screen fade and plays the glasses-off sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class energy : MonoBehaviour
{ 
	public Slider energyBar;
	public static float level = 1;
	public static float recoveryBoost;
	public GameObject fade;
	public GameObject soundManager;
	
	void Update()
	{
		energyBar.value = level;
		
		if (manager_state.gameState == 0 || recoveryBoost > 0)
		{	
			if (level < 1)
			level += (manager_save.energyRecovery+manager_save.energyRecoveryBonus+recoveryBoost)/20 * Time.deltaTime;
		}
	
		if (manager_state.gameState == 2 && recoveryBoost == 0)
		{
	
			if (level > 0)
			level -= 0.1f * Time.deltaTime;
		
		
			if (level <= 0)
			{
			manager_state.gameState = 0;
			fade.GetComponent<fade>().FadeOut();
			soundManager.GetComponent<manager_sound2D>().GlassesOff();
			}
		}
		
	
		// The boost is dropped only once the bar shows exactly full.
		if (energyBar.value == 1)
		recoveryBoost = 0;
	}
}
