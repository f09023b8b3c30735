namespace DalneRia.Core {
	/// <summary>
	/// Container for coolant fluid.
	/// </summary>
	public class CoolantFluidContainer : FluidContainer {
		/// <summary>
		/// A new container starts between 0.9 and 1, above the 0.8 that CoolingSystem needs.
		/// </summary>
		private const float MinStartingLevel = 0.9f;
		private const float MaxStartingLevel = 1;

		public CoolantFluidContainer() : base( MinStartingLevel, MaxStartingLevel ) { }
	}
}
