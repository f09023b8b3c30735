namespace DalneRia.Core {
	/// <summary>
	/// The steering wheel.
	/// </summary>
	public class SteeringWheel : BreakableVehicleObject {
	}
}
