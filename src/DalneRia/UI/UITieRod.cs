/*
 * Tie rod part component that passes its wheel location to a TieRodAdapter as an index from 0 for
 * FrontLeft to 3 for RearRight.
 */
using CALRILIO.UserControl;
using DalneRia.Core;
using UnityEngine;

namespace DalneRia.UI
{
	using CALRILIO;

	[AddComponentMenu("CYNOLIN/Vehicle parts/Tie Rod")]
	public class UITieRod : UIVehiclePart
	{
		public AccidentVehicle.WheelLocation location;

		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			return new TieRodAdapter((int)location);
		}
	}
}
