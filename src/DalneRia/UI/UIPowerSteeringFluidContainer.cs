/*
 * Power steering fluid container part component that creates a PowerSteeringFluidContainerAdapter
 * for the UIVehiclePart base class.
 */
namespace DalneRia.UI
{
	using CALRILIO.UserControl;
	using UnityEngine;

	[AddComponentMenu("CYNOLIN/Vehicle parts/Power Steering Fluid Container")]
	public class UIPowerSteeringFluidContainer : UIVehiclePart
	{
		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			return new PowerSteeringFluidContainerAdapter();
		}
	}
}
