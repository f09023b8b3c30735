/*
 * Rear light switch part component that passes itself to a RearLightSwitchAdapter so the adapter
 * can play a sound when the switch is toggled.
 */
namespace DalneRia.UI
{
	using CALRILIO;
	using UnityEngine;

	[AddComponentMenu("CYNOLIN/Vehicle parts/Rear Light controls")]
	public class UIRearLightSwitch : UIVehiclePart
	{
		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			return new RearLightSwitchAdapter(this);
		}

		public void PlayToggleSound(bool state)
		{
			// Uses the turn-signal sounds: the on sound for true and the off sound for false.
			if ( state )
			{
				MonoSingleton<MusicManager>.Instance.PlayUISound(MusicManager.Sound.TurnSignalOn);
			}
			else
			{
				MonoSingleton<MusicManager>.Instance.PlayUISound(MusicManager.Sound.TurnSignalOff);
			}
		}
	}
}
