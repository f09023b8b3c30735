namespace DalneRia.Core {
	/// <summary>
	/// Container for engine oil fluid.
	/// </summary>
	public class OilTank : FluidContainer {
		/// <summary>
		/// A new tank starts between 0.9 and 1, above the 0.8 that CoolingSystem needs.
		/// </summary>
		private const float MinStartingLevel = 0.9f;
		private const float MaxStartingLevel = 1;

		public OilTank() : base( MinStartingLevel, MaxStartingLevel ) { }
	}
}
