namespace DalneRia.Core {
	/// <summary>
	/// The vehicle's battery; a new one is fully charged.
	/// </summary>
	public class Battery : BreakableVehicleObject {
		private float _charge = 1;

		/// <summary>
		/// Charge from 0 (empty) to 1 (full).
		/// </summary>
		public float Charge {
			get { return _charge; }
			set {
				if( _charge == value ) return;
				_charge = value;
				OnStatusChanged();
			}
		}

		/// <summary>
		/// Charges the battery to full.
		/// </summary>
		public void Fill() {
			Charge = 1;
		}

		/// <summary>
		/// Fits a new, fully charged battery.
		/// </summary>
		public void Replace() {
			IsBroken = false;
			Charge = 1;
		}
	}
}
