/*
 * Tire part component that passes its wheel location to a TireAdapter as an index.
 */
namespace DalneRia.UI
{
	using UnityEngine;

	[AddComponentMenu("CYNOLIN/Vehicle parts/Tire")]
	public class UITire : UIVehiclePart
	{
		public DalneRia.Core.AccidentVehicle.WheelLocation location;

		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			return new TireAdapter((int)location);
		}
	}
}
