using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gripper: holds the free bodies that enter its trigger, and lets all go when it is disabled.
/// </summary>
public class HoldObject : MonoBehaviour, IHoldObject
{
	readonly List<Rigidbody> held = new List<Rigidbody>();

	public IEnumerable<Rigidbody> Held { get { return held; } }

	public bool Hold( Rigidbody body )
	{
		HeldObject heldObject = body.GetComponent<HeldObject>();
		if( heldObject == null || heldObject.owner != null )
			return false;
		heldObject.owner = transform;
		held.Add( body );
		return true;
	}

	void OnTriggerEnter( Collider c )
	{
		if( c.rigidbody )
			Hold( c.rigidbody );
	}

	void OnDisable ()
	{
		foreach( Rigidbody body in held )
			body.GetComponent<HeldObject>().owner = null;
		held.Clear();
	}
}
