/*
 * Contract for reading and setting main power, headlights and indicator state.
 */
namespace DalneRia.Core
{
	public interface IElectricControl
	{
		bool MainPowerOn { get; set; }

		bool HeadlightsOn { get; set; }

		IndicatorStatus IndicatorStatus { get; set; }
	}
}
