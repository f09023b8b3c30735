namespace DalneRia.Core {
	/// <summary>
	/// The fuel tank.
	/// </summary>
	public class FuelTank : FluidContainer {
		/// <summary>
		/// A new tank holds between 0.2 and 0.8, above the 0.1 at which the fuel warning comes on.
		/// </summary>
		private const float MinStartingLevel = 0.2f;
		private const float MaxStartingLevel = 0.8f;

		public FuelTank() : base( MinStartingLevel, MaxStartingLevel ) { }
	}
}
