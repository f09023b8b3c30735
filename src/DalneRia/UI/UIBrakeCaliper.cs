/*
 * Brake caliper part component that gives its inspector-set BrakePosition to a new
 * BrakeCaliperAdapter when the base class asks for one.
 */
namespace DalneRia.UI
{
	using static DalneRia.Core.BrakeSystem;
	using UnityEngine;

	[AddComponentMenu("CYNOLIN/Vehicle parts/Brake caliper")]
	public class UIBrakeCaliper : UIVehiclePart
	{
		public BrakePosition location;

		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			return new BrakeCaliperAdapter(location);
		}
	}
}
