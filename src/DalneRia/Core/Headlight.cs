namespace DalneRia.Core {
	/// <summary>
	/// Front light, fed by the headlight switch.
	/// </summary>
	public class Headlight : VehicleLight {
		public Headlight( ElectricalSystem electricalSystem ) : base( electricalSystem ) { }

		protected override bool IsSwitchedOn { get { return ElectricalSystem.HeadlightsOn; } }
	}
}
