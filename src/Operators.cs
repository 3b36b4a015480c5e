/// <summary>
/// Provides named arithmetic for double, float and int as ordinary static methods. These can be
/// passed as method groups, as Enumerable2.InnerProduct does with Multiply, where overload
/// resolution picks the version matching the element type.
/// </summary>
public static class Operators
{
	public static double Sum(double a, double b)
	{
		return a + b;
	}
	
	public static float Sum(float a, float b)
	{
		return a + b;
	}
	
	public static int Sum(int a, int b)
	{
		return a + b;
	}
	
	public static double Difference(double a, double b)
	{
		return a - b;
	}
	
	public static float Difference(float a, float b)
	{
		return a - b;
	}
	
	public static int Difference(int a, int b)
	{
		return a - b;
	}
	
	public static double Multiply(double a, double b)
	{
		return a * b;
	}
	
	public static float Multiply(float a, float b)
	{
		return a * b;
	}
	
	public static int Multiply(int a, int b)
	{
		return a * b;
	}
}
