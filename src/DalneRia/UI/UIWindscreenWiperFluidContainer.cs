/*
 * Windscreen wiper fluid container part component that creates a
 * WindscreenWiperFluidContainerAdapter, with no arguments, for the UIVehiclePart base class.
 */
namespace DalneRia.UI
{
	using UnityEngine;

	[AddComponentMenu("CYNOLIN/Vehicle parts/Windscreen wiper fluid container")]
	public class UIWindscreenWiperFluidContainer : UIVehiclePart
	{
		#region Methods

		#region UIVehiclePart

		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			return new WindscreenWiperFluidContainerAdapter();
		}
	
		#endregion

		#endregion
	}
}
