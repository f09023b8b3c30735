/*
 * Fuel tank part component that creates a FuelTankAdapter for the UIVehiclePart base class.
 */
namespace DalneRia.UI
{
	using CALRILIO.UserControl;
	using UnityEngine;

	[AddComponentMenu("CYNOLIN/Vehicle parts/Fuel tank")]
	public class UIFuelTank : UIVehiclePart
	{
		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			return new FuelTankAdapter();
		}
	}
}
