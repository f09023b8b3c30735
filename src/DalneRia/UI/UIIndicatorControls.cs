/*
 * Indicator stalk part component that passes itself to an IndicatorSwitchAdapter and plays a click
 * for each new indicator state.
 */
using DalneRia.Core;
using CALRILIO;
using UnityEngine;

namespace DalneRia.UI
{
	
	[AddComponentMenu("CYNOLIN/Vehicle parts/Indicator controls")]
	public class UIIndicatorControls : UIVehiclePart
	{
		protected override VehicleObjectAdapter InstantiateAdapter()
		{
			return new IndicatorSwitchAdapter(this);
		}
		
		public void PlayStatusSound(IndicatorStatus status)
		{
			switch ( status )
			{
			// Left, Right and Both all play the same on sound; only Off plays the off sound, and
			// any other value plays nothing.
			case IndicatorStatus.Left:
			case IndicatorStatus.Right:
			case IndicatorStatus.Both:
				MonoSingleton<MusicManager>.Instance.PlayUISound(MusicManager.Sound.TurnSignalOn);
				break;
			case IndicatorStatus.Off:
				MonoSingleton<MusicManager>.Instance.PlayUISound(MusicManager.Sound.TurnSignalOff);
				break;
			}
		}
	}
}
