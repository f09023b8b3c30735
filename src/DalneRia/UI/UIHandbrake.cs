/*
 * Handbrake part component that creates a HandbrakeAdapter for the UIVehiclePart base class.
 */
namespace DalneRia.UI
{
	using UnityEngine;

	[AddComponentMenu("CYNOLIN/Vehicle parts/Handbrake")]
	public class UIHandbrake : UIVehiclePart
	{
		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			return new HandbrakeAdapter();
		}
	}
}
