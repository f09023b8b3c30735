namespace DalneRia.Core {
	/// <summary>
	/// Container for brake fluid.
	/// </summary>
	public class BrakeFluidContainer : FluidContainer {
		/// <summary>
		/// A new container starts between 0.9 and 1, above the 0.8 at which the brake warning comes on.
		/// </summary>
		private const float MinStartingLevel = 0.9f;
		private const float MaxStartingLevel = 1;

		public BrakeFluidContainer() : base( MinStartingLevel, MaxStartingLevel ) { }
	}
}
