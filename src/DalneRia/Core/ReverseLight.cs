namespace DalneRia.Core {
	/// <summary>
	/// Rear reverse (backup) light, fed by the rear light switch.
	/// </summary>
	public class ReverseLight : VehicleLight {
		public ReverseLight( ElectricalSystem electricalSystem ) : base( electricalSystem ) { }

		protected override bool IsSwitchedOn { get { return ElectricalSystem.RearLightsOn; } }
	}
}
