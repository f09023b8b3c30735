/*
 * Transmission fluid container part component that creates a TransmissionFluidContainerAdapter,
 * with no arguments, for the UIVehiclePart base class.
 */
namespace DalneRia.UI
{
	using UnityEngine;

	[AddComponentMenu("CYNOLIN/Vehicle parts/Transmission Fluid Container")]
	public class UITransmissionFluidContainer : UIVehiclePart
	{
		#region Methods

		#region UIVehiclePart

		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			return new TransmissionFluidContainerAdapter();
		}
	
		#endregion

		#endregion
	}
}
