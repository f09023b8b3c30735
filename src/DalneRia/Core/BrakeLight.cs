namespace DalneRia.Core {
	/// <summary>
	/// Rear brake light, fed by the rear light switch.
	/// </summary>
	public class BrakeLight : VehicleLight {
		public BrakeLight( ElectricalSystem electricalSystem ) : base( electricalSystem ) { }

		protected override bool IsSwitchedOn { get { return ElectricalSystem.RearLightsOn; } }
	}
}
