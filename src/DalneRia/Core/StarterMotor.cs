namespace DalneRia.Core {
	/// <summary>
	/// Cranks the engine from the battery.
	/// </summary>
	public class StarterMotor : BreakableVehicleObject {
		/// <summary>
		/// The order matters: the start action indexes its log texts with these values.
		/// </summary>
		public enum Feedback {
			NoSound,
			SlowCrank,
			StartOK
		}

		/// <summary>
		/// A battery must hold more than this to turn the engine over at full speed, the same
		/// level at which an empty battery counts as fixed.
		/// </summary>
		private const float StartingCharge = 0.5f;

		private readonly ElectricalSystem _electricalSystem;

		public StarterMotor( ElectricalSystem electricalSystem ) {
			_electricalSystem = electricalSystem;
		}

		/// <summary>
		/// What a start attempt gives: nothing without power, a charge or a working starter, a slow
		/// crank on a weak battery, otherwise a start.
		/// </summary>
		public Feedback GetFeedback() {
			float charge = _electricalSystem.Battery.Charge;
			if( IsBroken || !_electricalSystem.MainPowerOn || charge <= 0 )
				return Feedback.NoSound;
			if( charge <= StartingCharge )
				return Feedback.SlowCrank;
			return Feedback.StartOK;
		}
	}
}
