/*
 * Serpentine belt part component that passes itself to a SerpentineBeltAdapter, which hides or
 * shows the belt object through Remove and Attach.
 */
namespace DalneRia.UI
{
	using CALRILIO.UserControl;
	using UnityEngine;

	[AddComponentMenu("CYNOLIN/Vehicle parts/Serpentine Belt")]
	public class UISerpentineBelt : UIVehiclePart
	{
		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			return new SerpentineBeltAdapter(this);
		}

		public void Remove()
		{
			_gameObject.SetActive(false);
		}

		public void Attach()
		{
			_gameObject.SetActive(true);
		}
	}
}
