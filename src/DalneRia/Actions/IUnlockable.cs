/*
 * Contract for objects offering a single Unlock action that returns nothing.
 */
namespace DalneRia.Actions
{
	public interface IUnlockable
	{
		void Unlock();
	}
}
