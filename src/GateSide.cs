/// <summary>
/// A side choice for gates: LEFT, RIGHT or BOTH.
/// </summary>
public enum GateSide
{
	LEFT,
	RIGHT,
	BOTH
}
