namespace DalneRia.Core {
	/// <summary>
	/// Cools the coolant; a broken radiator leaks.
	/// </summary>
	public class Radiator : BreakableVehicleObject {
	}
}
