namespace DalneRia.Core {
	/// <summary>
	/// The handbrake lever; a broken one is stuck.
	/// </summary>
	public class Handbrake : BreakableVehicleObject {
		private bool _isOn;

		/// <summary>
		/// Returns <c>true</c> while the handbrake is pulled.
		/// </summary>
		public bool IsOn {
			get { return _isOn; }
			set {
				if( _isOn == value ) return;
				_isOn = value;
				OnStatusChanged();
			}
		}
	}
}
