namespace DalneRia.Core {
	/// <summary>
	/// The windscreen wipers. Being stuck and being worn are separate faults with separate fixes.
	/// </summary>
	public class WindscreenWipers : BreakableVehicleObject {
		public enum WiperStatus {
			OK,
			Stuck,
			Worn
		}

		private bool _isStuck;
		private bool _isWorn;

		public bool IsStuck {
			get { return _isStuck; }
			set {
				if( _isStuck == value ) return;
				_isStuck = value;
				OnStatusChanged();
			}
		}

		public bool IsWorn {
			get { return _isWorn; }
			set {
				if( _isWorn == value ) return;
				_isWorn = value;
				OnStatusChanged();
			}
		}

		/// <summary>
		/// Stuck wipers show as stuck even when they are worn too.
		/// </summary>
		public WiperStatus Status {
			get {
				if( _isStuck )
					return WiperStatus.Stuck;
				return _isWorn ? WiperStatus.Worn : WiperStatus.OK;
			}
		}

		public void Unstuck() {
			IsStuck = false;
		}

		/// <summary>
		/// Fits new wiper blades, which ends the wear.
		/// </summary>
		public void Replace() {
			IsWorn = false;
		}
	}
}
