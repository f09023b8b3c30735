/*
 * Ignition lock part component that creates an IgnitionAdapter for the UIVehiclePart base class.
 */
namespace DalneRia.UI
{
	using UnityEngine;

	[AddComponentMenu("CYNOLIN/Vehicle parts/Ignition lock")]
	public class UIIgnitionLock : UIVehiclePart
	{
		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			return new IgnitionAdapter();
		}
	}
}
