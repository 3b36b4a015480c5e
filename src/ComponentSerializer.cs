/// <summary>
/// Reports whether it has data, names that data and hands it over.
/// </summary>
public interface ComponentSerializer
{
	bool HasData();
	string GetDataName();
	object GetData();
}
