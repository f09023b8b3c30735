namespace DalneRia.Core {
	/// <summary>
	/// The transmission.
	/// </summary>
	public class Transmission : BreakableVehicleObject {
	}
}
