namespace DalneRia.Core {
	/// <summary>
	/// Container for the parts that feed the engine with fuel.
	/// </summary>
	public class FuelSystem : VehicleObjectComposite {
		private readonly FuelTank _fuelTank;

		public FuelSystem() {
			_fuelTank = new FuelTank();
			AddChild( _fuelTank );
		}

		public FuelTank FuelTank { get { return _fuelTank; } }
	}
}
