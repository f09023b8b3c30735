/*
 * Windscreen wipers part component that creates a WindscreenWipersAdapter, with no arguments, for
 * the UIVehiclePart base class.
 */
namespace DalneRia.UI
{
	using UnityEngine;

	[AddComponentMenu("CYNOLIN/Vehicle parts/Windscreen wipers")]
	public class UIWindscreenWipers : UIVehiclePart
	{
		#region Methods

		#region UIVehiclePart

		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			return new WindscreenWipersAdapter();
		}
	
		#endregion

		#endregion
	}
}
