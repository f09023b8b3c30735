/*
 * Drum brake part component that gives its inspector-set BrakePosition to a new BrakeDrumAdapter
 * when the base class asks for one.
 */
namespace DalneRia.UI
{
	using static DalneRia.Core.BrakeSystem;
	using UnityEngine;

	[AddComponentMenu("CYNOLIN/Vehicle parts/Drum brake")]
	public class UIBrakeDrum : UIVehiclePart
	{
		public BrakePosition location;

		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			return new BrakeDrumAdapter(location);
		}
	}
}
