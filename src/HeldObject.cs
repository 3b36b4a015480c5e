using UnityEngine;

/// <summary>
/// On what the gripper can hold: owner is who holds it, null while it is free.
/// </summary>
public class HeldObject : MonoBehaviour
{
	public Transform owner;
}
