namespace DalneRia.Core {
	/// <summary>
	/// Represents a vehicle door.
	/// </summary>
	public class Door : BreakableVehicleObject {
		private bool _isLocked;
		private bool _isOpen;

		/// <summary>
		/// Returns <c>true</c> if the door is locked and cannot be opened.
		/// </summary>
		public bool IsLocked {
			get { return _isLocked; }
			set {
				// Like IsBroken, only a real change raises StatusChanged.
				if( _isLocked != value ) {
					_isLocked = value;
					OnStatusChanged();
				}
			}
		}

		/// <summary>
		/// Returns <c>true</c> if the door is open.
		/// </summary>
		public bool IsOpen {
			get { return _isOpen; }
			set {
				if( _isOpen != value ) {
					_isOpen = value;
					OnStatusChanged();
				}
			}
		}

		/// <summary>
		/// Closes the door.
		/// </summary>
		public bool Close() {
			IsOpen = false;
			return true;
		}

		/// <summary>
		/// Opens the door, if it is not locked.
		/// </summary>
		public bool Open() {
			// Returns false with IsOpen unchanged; no event is raised.
			if( IsLocked )
				return false;
			IsOpen = true;
			return true;
		}
	}
}
