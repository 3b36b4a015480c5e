/*
 * With visual effects off, Start acts by object name: the water gets disabledWater and its Water
 * component turned off, the seagull is destroyed, and anemoBot01 stops animating.
 */
using UnityEngine;

public class VisualEffect : MonoBehaviour 

{
	
	public Material disabledWater;
	
	void Start()
	{
		if (!Options.enableVisualEffects)
		{
			if (gameObject.name=="Daylight Water")
			{
				renderer.material = disabledWater;
				Water w = gameObject.GetComponent("Water") as Water;
				w.enabled = false;
			}

			else if (gameObject.name=="p_seagull")
			{
			Destroy(gameObject);
			}
			
			else if (gameObject.name=="anemoBot01")
			{
				gameObject.animation.enabled = false;
			}
		}
		
	}
}
