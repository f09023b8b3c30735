/*
 * Starter motor part component that creates a StarterMotorAdapter for the UIVehiclePart base
 * class.
 */
namespace DalneRia.UI
{
	using UnityEngine;

	[AddComponentMenu("CYNOLIN/Vehicle parts/Starter")]
	public class UIStarterMotor : UIVehiclePart
	{
		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			return new StarterMotorAdapter();
		}
	}
}
