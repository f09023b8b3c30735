namespace DalneRia.Core {
	/// <summary>
	/// Power steering pump; while it is broken the steering wheel is locked.
	/// </summary>
	public class PowerSteeringPump : BreakableVehicleObject {
	}
}
