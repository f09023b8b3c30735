/// <summary>
/// Conditions for taking a path link: at random, or when the old path is blocked.
/// </summary>
public enum PathLinkCondition
{
	Random,
	OldPathBlocked
}
