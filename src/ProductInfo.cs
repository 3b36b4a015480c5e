/// <summary>
/// The installed product: its version, and the folder beside the program that holds its documents.
/// </summary>
public class ProductInfo
{
	public static readonly ProductInfo current = new ProductInfo();

	public string version = "1.0";
	public string documentbase = "Documents";
}
