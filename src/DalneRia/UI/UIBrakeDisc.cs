namespace DalneRia.UI
{
	using static DalneRia.Core.BrakeSystem;
	using UnityEngine;

	/// <summary>
	/// Container representing the brake discs part of the vehicle
	/// </summary>
	[AddComponentMenu("CYNOLIN/Vehicle parts/Brake disc")]
	public class UIBrakeDisc : UIVehiclePart
	{
		/// <summary>
		/// Inspector-set position passed to the adapter during Awake.
		/// </summary>
		public BrakePosition location;

		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			return new BrakeDiscAdapter(location);
		}
	}
}
