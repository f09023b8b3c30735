namespace DalneRia.Core {
	/// <summary>
	/// Front brake caliper. A stuck caliper is a broken one.
	/// </summary>
	public class BrakeCaliper : BreakableVehicleObject {
		private bool _isStuck;

		public bool IsStuck {
			get { return _isStuck; }
			set {
				if( _isStuck == value ) return;
				_isStuck = value;
				OnStatusChanged();
			}
		}

		/// <summary>
		/// Follows <see cref="IsStuck"/>.
		/// </summary>
		public override bool IsBroken {
			get { return IsStuck; }
			set { IsStuck = value; }
		}

		public void UnstickBrake() {
			IsStuck = false;
		}
	}
}
