/*
 * Side mirror part component that passes its location to a SideMirrorAdapter as index 0 for Left
 * or 1 for Right.
 */
namespace DalneRia.UI
{
	using CALRILIO.UserControl;
	using UnityEngine;

	[AddComponentMenu("CYNOLIN/Vehicle parts/Side mirror")]
	public class UISideMirror : UIVehiclePart
	{
		public DalneRia.Core.AccidentVehicle.MirrorLocation location;

		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			return new SideMirrorAdapter((int)location);
		}
	}
}
