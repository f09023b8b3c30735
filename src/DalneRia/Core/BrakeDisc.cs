namespace DalneRia.Core {
	/// <summary>
	/// Front brake disc.
	/// </summary>
	public class BrakeDisc : BreakableVehicleObject {
	}
}
