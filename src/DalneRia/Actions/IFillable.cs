/*
 * Contract for objects that report whether filling is possible and perform it.
 */
namespace DalneRia.Actions
{
	public interface IFillable
	{
		bool CanBeFilled { get; }

		void Fill();
	}
}
