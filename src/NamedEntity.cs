using System.Xml.Serialization;

public interface NamedEntity
{
	/// <summary>
	/// Tutorial implements this with a settable name so XmlSerializer can fill it.
	/// </summary>
	[ XmlAttribute ] string name { get; }
}
