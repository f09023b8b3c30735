/*
 * Engine part component that passes itself to its EngineAdapter and shows or hides the overheat
 * particle object when asked.
 */
namespace DalneRia.UI
{
	using CALRILIO.UserControl;
	using UnityEngine;

	[AddComponentMenu("CYNOLIN/Vehicle parts/Engine")]
	public class UIEngine : UIVehiclePart
	{
		public ParticleSystem overHeatParticles;

		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			return new EngineAdapter(this);
		}

		public void StartOverheat()
		{
			overHeatParticles.gameObject.SetActive(true);
		}

		public void StopOverheat()
		{
			overHeatParticles.gameObject.SetActive(false);
		}
	}
}
