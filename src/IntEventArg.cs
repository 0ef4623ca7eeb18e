/// <summary>
/// Immutable wrapper for one integer, set once by the constructor.
/// </summary>
public class IntEventArg {
	public int Value { get; private set; }

	public IntEventArg (int value)
	{
		Value = value;
	}
}
