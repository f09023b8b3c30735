using System;

namespace DalneRia.Core {
	/// <summary>
	/// The dashboard warning lights; the vehicle sets them from its parts' state.
	/// </summary>
	public class WarningLights : BreakableVehicleObject {
		public enum Lights {
			None,
			Battery,
			Fuel,
			HandBrakeOn,
			LightWarning,
			BrakeWarning,
			OilWarning,
			CoolantWarning,
			TemperatureWarning
		}

		private readonly bool[] _lights = new bool[Enum.GetValues( typeof( Lights ) ).Length];

		/// <summary>
		/// Only a real change raises StatusChanged. The vehicle sets the lights whenever a child
		/// changes, this object included, so raising on every call would never end.
		/// </summary>
		public void SetLight( Lights light, bool isOn ) {
			if( _lights[(int)light] == isOn ) return;
			_lights[(int)light] = isOn;
			OnStatusChanged();
		}

		public bool GetLight( Lights light ) {
			return _lights[(int)light];
		}
	}
}
