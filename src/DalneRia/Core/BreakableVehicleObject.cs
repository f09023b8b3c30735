using System;

namespace DalneRia.Core {
	/// <summary>
	/// Base class for all breakable car components and parts.
	/// </summary>
	public class BreakableVehicleObject : IVehicleObject {
		private bool _isBroken;

		public event Action<IVehicleObject> StatusChanged;

		public virtual bool IsBroken {
			get { return _isBroken; }
			set {
				// Assigning the current value raises no StatusChanged event.
				if( _isBroken == value ) return;
				_isBroken = value;
				OnStatusChanged();
			}
		}

		public virtual bool IsInspected { get; set; }

		public override string ToString() { return GetType().Name; }

		/// <summary>
		/// Called after <see cref="IsBroken"/> is changed.
		/// </summary>
		protected virtual void OnStatusChanged() {
			if( StatusChanged != null )
				StatusChanged( this );
		}
	}
}
