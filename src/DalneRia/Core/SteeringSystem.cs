namespace DalneRia.Core {
	/// <summary>
	/// Container for the steering wheel and the power steering. It is broken while one of its
	/// parts is, so a broken pump leaves the steering locked.
	/// </summary>
	public class SteeringSystem : VehicleObjectComposite {
		private readonly SteeringWheel _steeringWheel;
		private readonly PowerSteeringPump _powerSteeringPump;

		public SteeringSystem() {
			_steeringWheel = new SteeringWheel();
			_powerSteeringPump = new PowerSteeringPump();
			AddChild( _steeringWheel );
			AddChild( _powerSteeringPump );
			AddChild( new PowerSteeringFluidContainer() );
		}

		public SteeringWheel SteeringWheel { get { return _steeringWheel; } }

		public PowerSteeringPump PowerSteeringPump { get { return _powerSteeringPump; } }
	}
}
