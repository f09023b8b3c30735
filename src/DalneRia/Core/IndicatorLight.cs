namespace DalneRia.Core {
	/// <summary>
	/// Indicator light on one side, fed when the indicator switch points to that side or to both.
	/// </summary>
	public class IndicatorLight : VehicleLight {
		private readonly ElectricalSystem.LightPosition _position;

		public IndicatorLight( ElectricalSystem electricalSystem, ElectricalSystem.LightPosition position ) : base( electricalSystem ) {
			_position = position;
		}

		protected override bool IsSwitchedOn {
			get {
				var status = ElectricalSystem.IndicatorStatus;
				if( status == IndicatorStatus.Both )
					return true;
				return _position == ElectricalSystem.LightPosition.Left ? status == IndicatorStatus.Left : status == IndicatorStatus.Right;
			}
		}
	}
}
