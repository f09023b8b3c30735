/*
 * Suspension part component that passes its wheel location to a SuspensionAdapter as an index from
 * 0 to 3.
 */
namespace DalneRia.UI
{
	using CALRILIO.UserControl;
	using UnityEngine;

	[AddComponentMenu("CYNOLIN/Vehicle parts/Suspension")]
	public class UISuspension : UIVehiclePart
	{
		public DalneRia.Core.AccidentVehicle.WheelLocation location;

		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			return new SuspensionAdapter((int)location);
		}
	}
}
