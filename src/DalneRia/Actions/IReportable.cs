/*
 * Contract for objects that report whether reporting is possible and perform it.
 */
namespace DalneRia.Actions
{
	public interface IReportable
	{
		bool CanBeReported { get; }

		void Report();
	}
}
