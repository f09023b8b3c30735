namespace DalneRia.Core {
	/// <summary>
	/// Back brake drum.
	/// </summary>
	public class BrakeDrum : BreakableVehicleObject {
	}
}
