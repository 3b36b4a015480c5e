using UnityEngine;

public static class UnityExtensions
{
	/// <summary>
	/// The descendant of that name at any depth, or null.
	/// </summary>
	public static Transform FindInChildren( this Transform parent, string name )
	{
		foreach( Transform child in parent )
		{
			Transform found = child.name == name ? child : FindInChildren( child, name );
			if( found != null )
				return found;
		}
		return null;
	}

	/// <summary>
	/// The first T on the object itself or any of its descendants, or null.
	/// </summary>
	public static T FindComponentInDescendents<T>( this GameObject obj ) where T : Component
	{
		T found = obj.GetComponent<T>();
		foreach( Transform child in obj.transform )
			if( found == null )
				found = child.gameObject.FindComponentInDescendents<T>();
		return found;
	}
}
