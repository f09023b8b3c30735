namespace DalneRia.Core {
	/// <summary>
	/// Container for power steering fluid.
	/// </summary>
	public class PowerSteeringFluidContainer : FluidContainer {
		/// <summary>
		/// A new container starts between 0.9 and 1, above the 0.8 warning level.
		/// </summary>
		private const float MinStartingLevel = 0.9f;
		private const float MaxStartingLevel = 1;

		public PowerSteeringFluidContainer() : base( MinStartingLevel, MaxStartingLevel ) { }
	}
}
