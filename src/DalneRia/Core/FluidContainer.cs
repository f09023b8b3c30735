using UnityEngine;

namespace DalneRia.Core {
	/// <summary>
	/// Base class for the tanks and containers of the vehicle's fluids.
	/// </summary>
	public abstract class FluidContainer : BreakableVehicleObject {
		private float _fluidLevel;

		/// <summary>
		/// A new container is filled to a random level between the two bounds.
		/// </summary>
		protected FluidContainer( float minStartingLevel, float maxStartingLevel ) {
			_fluidLevel = Random.Range( minStartingLevel, maxStartingLevel );
		}

		/// <summary>
		/// Level from 0 (empty) to 1 (full).
		/// </summary>
		public float FluidLevel {
			get { return _fluidLevel; }
			set {
				if( _fluidLevel == value ) return;
				_fluidLevel = value;
				OnStatusChanged();
			}
		}
	}
}
