/*
 * Oil tank part component that creates an OilTankAdapter for the UIVehiclePart base class.
 */
namespace DalneRia.UI
{
	using CALRILIO.UserControl;
	using UnityEngine;

	[AddComponentMenu("CYNOLIN/Vehicle parts/Oil tank")]
	public class UIOilTank : UIVehiclePart
	{
		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			return new OilTankAdapter();
		}
	}
}
