namespace DalneRia.Core
{
	using System;

	/// <summary>
	/// Openable object that is never broken and counts as inspected from creation.
	/// </summary>
	public class Access : IVehicleObject
	{
		#region Fields

		public event Action<IVehicleObject> StatusChanged;

		private bool _isLocked;

		private bool _isOpen;

		#endregion

		#region Constructor

		public Access()
		{
			IsInspected = true;
		}

		#endregion

		#region Properties

		public bool IsOpen
		{
			get { return _isOpen; }
			set
			{
				// The event fires only on a real change, so repeated Open or Close calls raise
				// nothing.
				if ( _isOpen != value )
				{
					_isOpen = value;
					OnStatusChanged();
				}
			}
		}
		
		public bool IsBroken
		{
			get { return false; }
		}
		
		public bool IsInspected { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Open the object
		/// </summary>
		/// <returns><c>true</c>, if the object was opened, <c>false</c> otherwise.</returns>
		public virtual bool Open()
		{
			IsOpen = true;
			return true;
		}

		/// <summary>
		/// Close the object
		/// </summary>
		/// <returns><c>true</c>, if the object was closed, <c>false</c> otherwise.</returns>
		public virtual bool Close()
		{
			IsOpen = false;
			return true;
		}

		/// <summary>
		/// Raises the equipment status changed event.
		/// </summary>
		protected virtual void OnStatusChanged()
		{
			if ( StatusChanged != null )
			{
				StatusChanged(this);
			}
		}

		#endregion
	}
}
