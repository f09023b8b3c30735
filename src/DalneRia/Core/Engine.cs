namespace DalneRia.Core {
	/// <summary>
	/// The engine. It runs on the fuel system, fires through the ignition system and is cooled by
	/// the cooling system.
	/// </summary>
	public class Engine : BreakableVehicleObject {
		/// <summary>
		/// The order matters: the start action indexes its log texts with these values.
		/// </summary>
		public enum EngineStatus {
			NotRunning,
			RunningPoorly,
			RunningOK
		}

		private readonly FuelSystem _fuelSystem;
		private readonly IgnitionSystem _ignitionSystem;
		private readonly CoolingSystem _coolingSystem;
		private EngineStatus _status;

		public Engine( FuelSystem fuelSystem, IgnitionSystem ignitionSystem, CoolingSystem coolingSystem ) {
			_fuelSystem = fuelSystem;
			_ignitionSystem = ignitionSystem;
			_coolingSystem = coolingSystem;
			// A change of the fluids can start or end overheating while the engine runs.
			_coolingSystem.StatusChanged += OnCoolingSystemChanged;
		}

		public EngineStatus Status {
			get { return _status; }
		}

		public CoolingSystem CoolingSystem {
			get { return _coolingSystem; }
		}

		/// <summary>
		/// Returns <c>true</c> while the engine runs without enough cooling.
		/// </summary>
		public bool IsOverheated {
			get { return _status != EngineStatus.NotRunning && !_coolingSystem.CanCoolEngine; }
		}

		/// <summary>
		/// Without fuel or a working ignition coil the engine does not start; a faulty distributor
		/// makes it run poorly.
		/// </summary>
		public void Start() {
			if( _fuelSystem.FuelTank.FluidLevel <= 0 || _ignitionSystem.GetFirstObjectOfType<IgnitionCoil>().IsBroken )
				SetStatus( EngineStatus.NotRunning );
			else if( _ignitionSystem.GetFirstObjectOfType<Distributor>().IsBroken )
				SetStatus( EngineStatus.RunningPoorly );
			else
				SetStatus( EngineStatus.RunningOK );
		}

		public void Stop() {
			SetStatus( EngineStatus.NotRunning );
		}

		private void SetStatus( EngineStatus status ) {
			if( _status == status ) return;
			_status = status;
			OnStatusChanged();
		}

		private void OnCoolingSystemChanged( IVehicleObject coolingSystem ) {
			if( _status != EngineStatus.NotRunning )
				OnStatusChanged();
		}
	}
}
