namespace DalneRia.Core {
	/// <summary>
	/// Side mirror; the vehicle has one on each side.
	/// </summary>
	public class SideMirror : BreakableVehicleObject {
	}
}
