/*
 * Tries to hold a rigidbody and lists the rigidbodies currently held.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IHoldObject
{
	bool Hold( Rigidbody held );
	IEnumerable<Rigidbody> Held { get; }
}
