/*
 * Jack part component that starts hidden. JackAdapter calls Attach and Remove to show or hide it,
 * and each call plays the insert or remove sound.
 */
namespace DalneRia.UI
{
	using CALRILIO.UserControl;
	using UnityEngine;

	[AddComponentMenu("CYNOLIN/Vehicle parts/Jack")]
	public class UIJack : UIVehiclePart
	{
		public DalneRia.Core.AccidentVehicle.WheelLocation location;

		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			//Start with the jack removed
			_gameObject.SetActive(false);
			// The wheel location is passed as its enum index, from 0 for FrontLeft to 3 for
			// RearRight.
			return new JackAdapter(this, (int)location);
		}

		public void Remove()
		{
			CALRILIO.MonoSingleton<CALRILIO.MusicManager>.Instance.PlayUISound(CALRILIO.MusicManager.Sound.JackRemove);
			_gameObject.SetActive(false);
		}

		public void Attach()
		{
			CALRILIO.MonoSingleton<CALRILIO.MusicManager>.Instance.PlayUISound(CALRILIO.MusicManager.Sound.JackInsert);
			_gameObject.SetActive(true);
		}
	}
}
