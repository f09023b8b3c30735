namespace DalneRia.Core {
	/// <summary>
	/// Belt that drives the alternator. It has to come off before the alternator can be replaced.
	/// </summary>
	public class SerpentineBelt : BreakableVehicleObject {
		public enum BeltStatus {
			OK,
			Worn,
			Snapped
		}

		private bool _isRemoved;

		/// <summary>
		/// A broken belt is a snapped one.
		/// </summary>
		public BeltStatus Status {
			get { return IsBroken ? BeltStatus.Snapped : BeltStatus.OK; }
		}

		public bool IsRemoved {
			get { return _isRemoved; }
		}

		public void Remove() {
			SetRemoved( true );
		}

		public void Attach() {
			SetRemoved( false );
		}

		private void SetRemoved( bool isRemoved ) {
			if( _isRemoved == isRemoved ) return;
			_isRemoved = isRemoved;
			OnStatusChanged();
		}
	}
}
