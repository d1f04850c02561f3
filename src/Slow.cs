/// <summary>
/// A creep moves at (1 - slowFactor) of its speed until duration has passed since the slow was last
/// applied.
/// </summary>
public class Slow
{
	public float duration;
	public float slowFactor;
}
