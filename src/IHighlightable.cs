/// <summary>
/// Contract for objects whose highlight can be switched on or off and queried.
/// </summary>
public interface IHighlightable
{
	bool IsHighlighted { get; }

	void ActivateHighlight();

	void DeactivateHighlight();
}
