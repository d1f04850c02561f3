/// <summary>
/// One of three text cases, valued 0, 1 and 2 in order.
/// </summary>
public enum TextCase
{
	None,
	Upper,
	Lower,
}
