namespace DalneRia.Core {
	/// <summary>
	/// Base class for the vehicle's lights, each fed by a switch of its electrical system.
	/// </summary>
	public abstract class VehicleLight : BreakableVehicleObject {
		private readonly ElectricalSystem _electricalSystem;

		protected VehicleLight( ElectricalSystem electricalSystem ) {
			_electricalSystem = electricalSystem;
		}

		protected ElectricalSystem ElectricalSystem { get { return _electricalSystem; } }

		/// <summary>
		/// Returns <c>true</c> if the switch that feeds this light is on.
		/// </summary>
		protected abstract bool IsSwitchedOn { get; }

		/// <summary>
		/// Returns <c>true</c> while main power, a charged battery and the light's switch feed it,
		/// whether or not the light is broken.
		/// </summary>
		public bool HasPower {
			get { return _electricalSystem.MainPowerOn && _electricalSystem.Battery.Charge > 0 && IsSwitchedOn; }
		}

		/// <summary>
		/// Returns <c>true</c> if the light has power and is not broken.
		/// </summary>
		public bool IsOn {
			get { return HasPower && !IsBroken; }
		}
	}
}
