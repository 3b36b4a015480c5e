using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

public interface NamedEntity
{
	/// <summary>
	/// Tutorial implements this with a settable name so XmlSerializer can fill it.
	/// </summary>
	[ XmlAttribute ] string name { get; }
}

public static class NamedEntityLookup
{
	/// <summary>
	/// The entity of that name, or null when there is none.
	/// </summary>
	public static T Lookup<T>( this IEnumerable<T> entities, string name ) where T : NamedEntity
	{
		return entities.FirstOrDefault( e => e.name == name );
	}
}
