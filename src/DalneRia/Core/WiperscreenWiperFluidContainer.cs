namespace DalneRia.Core {
	/// <summary>
	/// Container for wiperscreen washer fluid.
	/// </summary>
	public class WiperscreenWiperFluidContainer : FluidContainer {
		/// <summary>
		/// Starting levels fall between 0.8 and 0.95 of full.
		/// </summary>
		private const float MinStartingLevel = 0.8f;
		private const float MaxStartingLevel = 0.95f;

		public WiperscreenWiperFluidContainer() : base( MinStartingLevel, MaxStartingLevel ) { }
	}
}
