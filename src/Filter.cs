/// <summary>
/// Numeric filter: push samples in, read the output, reset to a starting value.
/// </summary>
public interface Filter
{
	void push( double datum );
	double get();
	void reset( double init );
}
