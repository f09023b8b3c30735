/*
 * Builds one fixed set of brake parts (a handbrake, a brake fluid container, two drums, two
 * calipers and two discs) and registers each as a child of the composite. Per-side parts are
 * stored in arrays and looked up by BrakePosition. FixStuckHandbrake resets the handbrake and the
 * wheel lock.
 */
namespace DalneRia.Core {
	/// <summary>
	/// Container for all brakes.
	/// </summary>
	public class BrakeSystem : VehicleObjectComposite {
		/// <summary>
		/// Sizes all three arrays. BrakePosition has exactly this many values, so the two must
		/// change together.
		/// </summary>
		private const int NumberOfBrakes = 2;

		private readonly BrakeDrum[] _brakeDrums = new BrakeDrum[NumberOfBrakes];
		private readonly BrakeCaliper[] _brakeCalipers = new BrakeCaliper[NumberOfBrakes];
		private readonly BrakeDisc[] _brakeDiscs = new BrakeDisc[NumberOfBrakes];

		public BrakeSystem() {
			Handbrake = new Handbrake();
			BrakeFluidContainer = new BrakeFluidContainer();
			AddChild( Handbrake );
			AddChild( BrakeFluidContainer );
			CreateBackBrakes();
			CreateFrontBrakes();
		}

		public enum BrakePosition {
			Left,
			Right
		}

		public BrakeFluidContainer BrakeFluidContainer { get; private set; }
		public Handbrake Handbrake { get; private set; }
		public bool WheelsLocked { get; set; }

		private void CreateBackBrakes() {
			_brakeDrums[0] = new BrakeDrum();
			_brakeDrums[1] = new BrakeDrum();
			foreach( var brakeDrum in _brakeDrums )
				AddChild( brakeDrum );
		}

		private void CreateFrontBrakes() {
			_brakeCalipers[0] = new BrakeCaliper();
			_brakeCalipers[1] = new BrakeCaliper();
			foreach( var brakeCaliper in _brakeCalipers )
				AddChild( brakeCaliper );
			_brakeDiscs[0] = new BrakeDisc();
			_brakeDiscs[1] = new BrakeDisc();
			foreach( var brakeDisc in _brakeDiscs )
				AddChild( brakeDisc );
		}

		/// <summary>
		/// The position is cast to an array index: Left gives 0 and Right gives 1. Any other cast
		/// value throws IndexOutOfRangeException.
		/// </summary>
		public BrakeDisc GetBrakeDisc( BrakePosition position ) { return _brakeDiscs[(int)position]; }

		public BrakeDrum GetBrakeDrum( BrakePosition position ) { return _brakeDrums[(int)position]; }

		public BrakeCaliper GetBrakeCaliper( BrakePosition position ) { return _brakeCalipers[(int)position]; }

		public void FixStuckHandbrake() {
			// Returns with no change when the wheels are not locked. Otherwise it clears the lock,
			// repairs and releases the handbrake, then reports this composite as changed.
			if( !WheelsLocked )
				return;
			WheelsLocked = false;
			Handbrake.IsBroken = false;
			Handbrake.IsOn = false;
			OnChildStatusChanged( this );
		}
	}
}
