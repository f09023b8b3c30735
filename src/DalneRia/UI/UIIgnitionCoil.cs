/*
 * Ignition coil part component that creates an IgnitionCoilAdapter for the UIVehiclePart base
 * class.
 */
namespace DalneRia.UI
{
	using CALRILIO.UserControl;
	using UnityEngine;

	[AddComponentMenu("CYNOLIN/Vehicle parts/Ignition Coil")]
	public class UIIgnitionCoil : UIVehiclePart
	{
		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			return new IgnitionCoilAdapter();
		}
	}
}
