/*
 * Watches one barrel inside the pad's trigger. When nothing holds that barrel any more, the pad
 * locks it in place, plays a sound and reports its own index to VirtualWorldGameLogic as
 * delivered.
 */
using UnityEngine;

public class Barrel_Pad : RobotCollisionBehaviour
{
	public Barrel_Item occupant;
	public int PadIndex;
	public AudioClip sound;
	
	void Update ()
	{
		// Polled every frame. DoBarrelDrop makes this pad the barrel's owner, so the drop fires
		// once per release rather than on every later frame.
		if (occupant && occupant.GetComponent<HeldObject>().owner== null)
			DoBarrelDrop();
	}
	
	void OnTriggerEnter (Collider c)
	{
		// Keeps the first barrel that enters. A non-barrel collider leaves occupant null, because
		// GetComponent finds no Barrel_Item.
		if (!occupant)
			occupant = c.GetComponent<Barrel_Item>();
	}

	void OnTriggerExit (Collider c)
	{
		if (c.GetComponent<Barrel_Item>() == occupant)
			occupant = null;
	}
	
	public void HoldBarrel(Barrel_Item barrel)
	{
		occupant = barrel;
		occupant.tag = "Abandoned";
		occupant.rigidbody.constraints = RigidbodyConstraints.FreezePosition |
										 RigidbodyConstraints.FreezeRotation;
		occupant.GetComponent<HeldObject>().owner = transform;
	}
	
	void DoBarrelDrop ()
	{
		HoldBarrel(occupant);
		AudioSource.PlayClipAtPoint( sound, transform.position);
		VirtualWorldGameLogic.AssertBarrel(PadIndex);
	}
}
