namespace DalneRia.Core {
	/// <summary>
	/// Distributor (and its cap) of the ignition system.
	/// </summary>
	public class Distributor : BreakableVehicleObject {
	}
}
