/*
 * When the robot's saved progress already counts this barrel as delivered, the barrel is moved
 * onto its numbered drop-off pad and the pad takes hold of it.
 */
using UnityEngine;

public class Barrel_Item : MonoBehaviour
{
	
	public int BarrelIndex;
	public Vector3 CuttOffPos;

	void Start ()
	{
		if (VirtualWorldGameLogic.CheckBarrel(BarrelIndex))
		{
			GameObject pad = GameObject.Find("p_trashDropoff_" + BarrelIndex);
			transform.position = pad.transform.position + CuttOffPos;
			Barrel_Pad bp = pad.GetComponent<Barrel_Pad>();
			bp.HoldBarrel (this);
		}
	}
}
