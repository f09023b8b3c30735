/*
 * Power steering pump part component that creates a PowerSteeringPumpAdapter for the UIVehiclePart
 * base class.
 */
namespace DalneRia.UI
{
	using CALRILIO.UserControl;
	using UnityEngine;

	[AddComponentMenu("CYNOLIN/Vehicle parts/Power Steering Pump")]
	public class UIPowerSteeringPump : UIVehiclePart
	{
		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			return new PowerSteeringPumpAdapter();
		}
	}
}
