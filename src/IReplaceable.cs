/// <summary>
/// Contract for objects that report whether replacement is possible and perform it.
/// </summary>
public interface IReplaceable
{
	bool CanBeReplaced { get; }

	void Replace();
}
