/*
 * Distributor part component that creates a DistributorAdapter, with no arguments, for the
 * UIVehiclePart base class.
 */
namespace DalneRia.UI
{
	using CALRILIO.UserControl;
	using UnityEngine;

	[AddComponentMenu("CYNOLIN/Vehicle parts/Distributor")]
	public class UIDistributor : UIVehiclePart
	{
		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			return new DistributorAdapter();
		}
	}
}
