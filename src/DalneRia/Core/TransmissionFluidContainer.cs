/*
 * Declares a transmission fluid container that passes the starting-level bounds 0.8 and 0.95 to
 * the FluidContainer base constructor.
 */
namespace DalneRia.Core {
	/// <summary>
	/// Container for transmission fluid.
	/// </summary>
	public class TransmissionFluidContainer : FluidContainer{
		private const float MinStartingLevel = 0.8f;
		private const float MaxStartingLevel = 0.95f;

		public TransmissionFluidContainer() : base( MinStartingLevel, MaxStartingLevel ) { }
	}
}
