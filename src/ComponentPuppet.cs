/// <summary>
/// Names the data it accepts and receives that data as an object.
/// </summary>
public interface ComponentPuppet
{
	string GetDataName();
	void PutData( object data );
}
