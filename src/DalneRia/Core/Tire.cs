using UnityEngine;

namespace DalneRia.Core {
	/// <summary>
	/// A tire; a new one is intact, at the correct pressure and with good treads.
	/// </summary>
	public class Tire : BreakableVehicleObject {
		public enum TireStatus {
			OK,
			Punctured,
			Broken
		}

		/// <summary>
		/// Pressures this close to 1 count as correct, absorbing float rounding.
		/// </summary>
		private const float PressureTolerance = 0.001f;

		private TireStatus _status;
		private float _pressure = 1;
		private bool _treadsWorn;

		public TireStatus Status {
			get { return _status; }
			set {
				if( _status == value ) return;
				_status = value;
				OnStatusChanged();
			}
		}

		/// <summary>
		/// Pressure relative to the correct one, which is 1.
		/// </summary>
		public float Pressure {
			get { return _pressure; }
			set {
				if( _pressure == value ) return;
				_pressure = value;
				OnStatusChanged();
			}
		}

		public bool HasCorrectPressure {
			get { return Mathf.Abs( _pressure - 1 ) < PressureTolerance; }
		}

		public bool TreadsWorn {
			get { return _treadsWorn; }
			set {
				if( _treadsWorn == value ) return;
				_treadsWorn = value;
				OnStatusChanged();
			}
		}

		/// <summary>
		/// Only a broken tire counts; a punctured one can be repaired in place.
		/// </summary>
		public override bool IsBroken {
			get { return _status == TireStatus.Broken; }
		}

		/// <summary>
		/// Brings the pressure to the correct one.
		/// </summary>
		public void Fill() {
			Pressure = 1;
		}
	}
}
