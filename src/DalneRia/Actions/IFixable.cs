/*
 * Contract for objects that report whether fixing is possible and perform it.
 */
namespace DalneRia.Actions
{
	public interface IFixable
	{
		bool CanBeFixed { get; }

		void Fix();
	}
}
