namespace DalneRia.Core {
	/// <summary>
	/// Container for one wheel: tire, rim and suspension, plus the tie rod end on a front wheel.
	/// The tire comes off with the jack under the wheel.
	/// </summary>
	public class WheelSystem : VehicleObjectComposite {
		private readonly Tire _tire;
		private readonly Rim _rim;
		private readonly ShockAbsorber _shockAbsorber;
		private readonly TieRodEnd _tieRod;
		private bool _tireAttached = true;
		private bool _jackAttached;

		public WheelSystem( bool isFront ) {
			_tire = new Tire();
			_rim = new Rim();
			_shockAbsorber = new ShockAbsorber();
			AddChild( _tire );
			AddChild( _rim );
			AddChild( _shockAbsorber );
			// Only the front wheels are steered, so only they have a tie rod end.
			if( isFront ) {
				_tieRod = new TieRodEnd();
				AddChild( _tieRod );
			}
		}

		public Tire Tire { get { return _tire; } }

		public Rim Rim { get { return _rim; } }

		public ShockAbsorber ShockAbsorber { get { return _shockAbsorber; } }

		/// <summary>
		/// Null on a back wheel.
		/// </summary>
		public TieRodEnd TieRod { get { return _tieRod; } }

		public bool TireAttached { get { return _tireAttached; } }

		/// <summary>
		/// Returns <c>true</c> while the jack holds the wheel up, that is while the tire is off.
		/// </summary>
		public bool JackAttached { get { return _jackAttached; } }

		/// <summary>
		/// The tire comes off once all its nuts are removed.
		/// </summary>
		public bool CanWheelBeRemoved { get { return _tireAttached && _rim.NutCount == 0; } }

		/// <summary>
		/// Jacks the wheel up and takes the tire off.
		/// </summary>
		public void RemoveTire() {
			SetTireAttached( false );
		}

		/// <summary>
		/// Puts the tire back on and lowers the jack.
		/// </summary>
		public void AttachTire() {
			SetTireAttached( true );
		}

		/// <summary>
		/// Fits a new tire in place of the removed one. The same Tire object is reset, so the
		/// breakdowns and adapters that hold it see the new tire.
		/// </summary>
		public void ReplaceTire() {
			_tire.Status = Tire.TireStatus.OK;
			_tire.Pressure = 1;
			_tire.TreadsWorn = false;
			SetTireAttached( true );
		}

		private void SetTireAttached( bool attached ) {
			if( _tireAttached == attached ) return;
			_tireAttached = attached;
			_jackAttached = !attached;
			OnChildStatusChanged( this );
		}
	}
}
