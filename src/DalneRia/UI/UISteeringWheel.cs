/*
 * Steering wheel part component that creates a SteeringWheelAdapter, with no arguments, for the
 * UIVehiclePart base class.
 */
namespace DalneRia.UI
{
	using CALRILIO.UserControl;
	using UnityEngine;

	[AddComponentMenu("CYNOLIN/Vehicle parts/Steering Wheel")]
	public class UISteeringWheel : UIVehiclePart
	{
		public DalneRia.Core.AccidentVehicle.WheelLocation location;

		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			return new SteeringWheelAdapter();
		}
	}
}
