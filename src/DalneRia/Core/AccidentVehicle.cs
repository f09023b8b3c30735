using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DalneRia.Core
{
	/// <summary>
	/// Container for the whole vehicle, organized into systems and with all the state checks made here
	/// </summary>
	public class AccidentVehicle : VehicleObjectComposite
	{
		#region Types

		/// <summary>
		/// Values are cast to int and used as child indexes, so the order must match the creation
		/// order.
		/// </summary>
		public enum MirrorLocation
		{
			Left,
			Right
		}

		/// <summary>
		/// Cast to int as wheel index 0 to 3; the first two (front) are created with the true flag.
		/// </summary>
		public enum WheelLocation
		{
			FrontLeft,
			FrontRight,
			RearLeft,
			RearRight
		}

		#endregion

		#region Fields

		/// <summary>
		/// Built lazily by Current and replaced only through its setter.
		/// </summary>
		private static AccidentVehicle _current;

		private readonly ElectricalSystem _electricalSystem;

		private readonly FuelSystem _fuelSystem;

		private readonly IgnitionSystem _ignitionSystem;

		private readonly SteeringSystem _steeringSystem;

		private readonly CoolingSystem _coolingSystem;
		
		private readonly BrakeSystem _brakeSystem;

		private readonly List<Breakdown> _minorBreakdowns = new List<Breakdown>();

		private readonly Engine _engine;

		// Warning levels
		public const float FuelWarningLevel = .1f;
		public const float BatteryWarningLevel = .5f;
		public const float OilWarningLevel = .8f;
		public const float PowerSteeringWarningLevel = .8f;
		public const float CoolantWarningLevel = .8f;
		public const float BrakeWarningLevel = .8f;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="DalneRia.Core.AccidentVehicle"/> class.
		/// Ithe amount of wheels, doors and mirrors is configurable, but at the moment the default will suffice
		/// </summary>
		/// <param name="wheels">Wheels.</param>
		/// <param name="doors">Doors.</param>
		/// <param name="mirrors">Mirrors.</param>
		public AccidentVehicle(int wheels = 4, int doors = 1, int mirrors = 2)
		{
			// Systems
			_electricalSystem = new ElectricalSystem();
			_fuelSystem = new FuelSystem();
			_ignitionSystem = new IgnitionSystem();
			_steeringSystem = new SteeringSystem();
			_coolingSystem = new CoolingSystem();
			_brakeSystem = new BrakeSystem();
			
			// Components
			_engine = new Engine(_fuelSystem, _ignitionSystem, _coolingSystem);

			// Setup basic components
			AddChild(_engine);
			AddChild(_electricalSystem);
			AddChild(_fuelSystem);
			AddChild(_ignitionSystem);
			AddChild(_steeringSystem);
			AddChild(_coolingSystem);
			AddChild(_brakeSystem);

			// Add object arrays
			for ( int i = 0; i < wheels; i++ )
			{
				// i < 2 is true only for the first two wheels, matching FrontLeft and FrontRight.
				AddChild( new WheelSystem( i < 2 ) );
			}

			// The doors parameter is unused; exactly one Door is always added below.
			for ( int i = 0; i < mirrors; i++ )
			{
				AddChild(new SideMirror());
			}

			// Wiper
			AddChild(new WindscreenWipers());
			AddChild(new WiperscreenWiperFluidContainer());
			AddChild(new TransmissionFluidContainer());
			AddChild(new Transmission());

			// Misc
			AddChild(new Door());
			AddChild(new Handbrake());
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the current vehicle in the scene
		/// </summary>
		/// <value>The current.</value>
		public static AccidentVehicle Current
		{
			get
			{
				// The first read builds the vehicle and applies breakdowns from the current
				// mission, creating a countryside mission if there is none.
				if ( _current == null )
				{
					_current = new AccidentVehicle();

					if ( Mission.CurrentMission == null )
					{
						Mission.CurrentMission = new Mission(Mission.Scenery.Countryside);
					}

					var mission = Mission.CurrentMission;
					// The main breakdown goes first, so minor breakdowns are applied on top of it.
					_current.AddBreakdown( mission.MainBreakdown );
					_current.AddBreakdowns( mission.MinorBreakdowns );
				}

				return _current;
			}
			set { _current = value; }
		}

		/// <summary>
		/// Gets all breakdowns from both main and minor, organizing them by priority
		/// </summary>
		/// <value>All breakdowns.</value>
		public IEnumerable<Breakdown> AllBreakdowns
		{
			get
			{
				// MainBreakdown is yielded even when it is null, for example if no main breakdown
				// applied.
				yield return MainBreakdown;
				foreach ( var breakdown in _minorBreakdowns )
				{
					yield return breakdown;
				}
			}
		}

		/// <summary>
		/// Gets the minor breakdowns
		/// </summary>
		/// <value>The minor breakdowns.</value>
		public IEnumerable<Breakdown> MinorBreakdowns
		{
			get { return _minorBreakdowns; }
		}

		/// <summary>
		/// Interface to the electric control of the vehicle
		/// </summary>
		/// <value>The electric controls.</value>
		public IElectricControl ElectricControls
		{
			get { return _electricalSystem; }
		}

		/// <summary>
		/// Gets the engine status.
		/// </summary>
		/// <value>The engine status.</value>
		public Engine.EngineStatus EngineStatus
		{
			get { return _engine.Status; }
		}

		/// <summary>
		/// Gets the main breakdowns
		/// </summary>
		/// <value>The main breakdown.</value>
		public Breakdown MainBreakdown
		{
			get; private set;
		}

		/// <summary>
		/// Gets a value indicating whether the tires are attached.
		/// </summary>
		/// <value><c>true</c> if tires attached; otherwise, <c>false</c>.</value>
		public bool TiresAttached
		{
			get
			{
				// Every wheel must have its tire on and at least one nut.
				return this.GetObjectsOfType<WheelSystem>()
					.All(wheelSystem => wheelSystem.TireAttached && wheelSystem.Rim.NutCount > 0);
			}
		}

		/// <summary>
		/// Whether the belt is attached
		/// </summary>
		/// <value><c>true</c> if belt attached; otherwise, <c>false</c>.</value>
		public bool SerpentineBeltAttached
		{
			get { return !_electricalSystem.SerpentineBelt.IsRemoved; }
		}

		/// <summary>
		/// Gets a value indicating whether the required lights are on
		/// </summary>
		/// <value><c>true</c> if lights on; otherwise, <c>false</c>.</value>
		public bool LightsOn
		{
			get
			{
				// Requires headlights, rear lights and hazard lights (both indicators) together.
				return _electricalSystem.HeadlightsOn &&
					   _electricalSystem.RearLightsOn &&
					   _electricalSystem.IndicatorStatus == IndicatorStatus.Both;
			}
		}

		public bool DoorOpen
		{
			// Throws if the vehicle has no Door child; the constructor always adds one.
			get { return GetFirstObjectOfType<Door>().IsOpen; }
		}

		#endregion

		#region Methods

		#region Breakdowns

		/// <summary>
		/// Adds a breakdown to the vehicle
		/// </summary>
		/// <param name="breakdown">Breakdown.</param>
		public void AddBreakdown(Breakdown breakdown)
		{
			// Breakdowns whose Apply returns false are dropped and never listed.
			if ( breakdown.Apply(this) )
			{
				// A second MAIN breakdown replaces the first in MainBreakdown without undoing its
				// Apply.
				if ( breakdown.Severity != Breakdown.SeverityLevel.Minor )
				{
					MainBreakdown = breakdown;
				}
				else
				{
					_minorBreakdowns.Add(breakdown);
				}
				Debug.Log("Added " + breakdown.StringId);
			}
		}

		/// <summary>
		/// Adds the breakdowns to the vehicle
		/// </summary>
		/// <param name="breakdowns">Breakdowns.</param>
		public void AddBreakdowns(params Breakdown[] breakdowns)
		{
			foreach ( var breakdown in breakdowns )
			{
				AddBreakdown(breakdown);
			}
		}

		#endregion

		#region Ignition

		/// <summary>
		/// Starts the engine if it can
		/// </summary>
		/// <returns><c>true</c>, if engine was able to start, <c>false</c> otherwise.</returns>
		public StarterMotor.Feedback StartEngine()
		{
			StarterMotor starter = _electricalSystem.StarterMotor;
			// The sound plays for every outcome before the engine is started, so the starter sound
			// leads the engine.
			var feedback = starter.GetFeedback();
			PlayStarterFeedback( feedback );
			if ( feedback == StarterMotor.Feedback.StartOK )
			{
				_engine.Start();
			}
			return feedback;
		}

		private void PlayStarterFeedback(StarterMotor.Feedback feedback)
		{
			// Outcomes other than SlowCrank and StartOK play no sound.
			switch ( feedback )
			{
			case StarterMotor.Feedback.SlowCrank:
				CALRILIO.MonoSingleton<CALRILIO.MusicManager>.Instance.PlayUISound(CALRILIO.MusicManager.Sound.StarterStall1);
				break;
			case StarterMotor.Feedback.StartOK:
				CALRILIO.MonoSingleton<CALRILIO.MusicManager>.Instance.PlayUISound(CALRILIO.MusicManager.Sound.Starter);
				break;
			}
		}

		public void KillEngine()
		{
			_engine.Stop();
		}

		#endregion

		protected override void OnChildStatusChanged(IVehicleObject child)
		{
			// The lights are refreshed before base handling so any listener of the vehicle sees
			// updated lights.
			UpdateWarningLights();
			base.OnChildStatusChanged(child);
		}

		private void UpdateWarningLights()
		{
			// All lights are recomputed from scratch on any child change, whichever child changed.
			var lights = _electricalSystem.WarningLights;
			lights.SetLight(WarningLights.Lights.Battery, _electricalSystem.Battery.Charge < BatteryWarningLevel );
			lights.SetLight(WarningLights.Lights.Fuel, _fuelSystem.FuelTank.FluidLevel < FuelWarningLevel);
			lights.SetLight( WarningLights.Lights.HandBrakeOn, _brakeSystem.Handbrake.IsOn );
			lights.SetLight( WarningLights.Lights.LightWarning, !_electricalSystem.LightsOk );
			lights.SetLight( WarningLights.Lights.BrakeWarning, _brakeSystem.BrakeFluidContainer.FluidLevel < BrakeWarningLevel );
			lights.SetLight( WarningLights.Lights.OilWarning, _coolingSystem.OilTank.FluidLevel < OilWarningLevel );
			lights.SetLight( WarningLights.Lights.CoolantWarning, _coolingSystem.CoolantFluidContainer.FluidLevel < CoolantWarningLevel );
			lights.SetLight( WarningLights.Lights.TemperatureWarning, _engine.IsOverheated );
		}

		public WheelSystem GetWheelSystem(WheelLocation location)
		{
			// Relies on the wheel systems being indexed in WheelLocation order as created in the
			// constructor.
			return this.GetObjectByIndex<WheelSystem>((int)location);
		}

		public WheelSystem GetWheelSystem(int location)
		{
			return this.GetObjectByIndex<WheelSystem>(location);
		}

		#endregion
	}
}
