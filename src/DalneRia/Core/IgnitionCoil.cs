namespace DalneRia.Core {
	/// <summary>
	/// Ignition coil of the ignition system.
	/// </summary>
	public class IgnitionCoil : BreakableVehicleObject {
	}
}
