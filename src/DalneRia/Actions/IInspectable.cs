/*
 * Contract for inspectable objects: an availability check, the inspect action and a text result.
 */
namespace DalneRia.Actions
{
	public interface IInspectable
	{
		bool CanBeInspected { get; }

		string InspectResult { get; }

		void Inspect();
	}
}
