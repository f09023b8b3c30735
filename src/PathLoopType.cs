/// <summary>
/// How a path repeats: once, in a loop, back and forth, or continuously.
/// </summary>
public enum PathLoopType
{
	Once,
	Loop,
	PingPong,
	Continuous
}
