/// <summary>
/// Path categories: pedestrian, traffic, train, or custom.
/// </summary>
public enum PathType
{
	Pedestrian,
	Traffic,
	Train,
	Custom
}
