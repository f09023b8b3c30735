/*
 * Jack attach point part component that passes its wheel index to a JackAttachPointAdapter. It
 * writes whether a jack is attached into an optional label each time JackAttached is set.
 */
namespace DalneRia.UI
{
	using CALRILIO.UserControl;
	using UnityEngine;

	[AddComponentMenu("CYNOLIN/Vehicle parts/Jack attach point")]
	public class UIJackAttachPoint : UIVehiclePart
	{
		public DalneRia.Core.AccidentVehicle.WheelLocation location;
		public UILabel statusLabel;

		private bool _jackAttached;

		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			return new JackAttachPointAdapter(this, (int)location);
		}

		public bool JackAttached
		{
			get { return _jackAttached; }
			set
			{
				_jackAttached = value;
				UpdateText();
			}
		}

		#region MonoBehaviour

		protected override void Start()
		{
			base.Start();
			// Start writes the label from the current flag, so the label is correct even if
			// nothing has set JackAttached yet.
			UpdateText();
		}

		#endregion

		private void UpdateText()
		{
			if ( statusLabel != null )
			{
				statusLabel.text = JackAttached ? "Jack attached" : "Jack not attached";
			}
		}
	}
}
