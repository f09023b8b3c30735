namespace DalneRia.Core {
	/// <summary>
	/// Charges the battery while the engine runs; driven by the serpentine belt.
	/// </summary>
	public class Alternator : BreakableVehicleObject {
	}
}
