/*
 * Radiator part component that creates a RadiatorAdapter for the UIVehiclePart base class.
 */
namespace DalneRia.UI
{
	using CALRILIO.UserControl;
	using UnityEngine;

	[AddComponentMenu("CYNOLIN/Vehicle parts/Radiator")]
	public class UIRadiator : UIVehiclePart
	{
		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			return new RadiatorAdapter();
		}
	}
}
