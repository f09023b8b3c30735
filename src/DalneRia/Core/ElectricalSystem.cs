using System.Linq;

namespace DalneRia.Core {
	/// <summary>
	/// Container for the battery, the charging and starting parts, the warning lights and the
	/// vehicle's lights, with the switches that feed them.
	/// </summary>
	public class ElectricalSystem : VehicleObjectComposite, IElectricControl {
		/// <summary>
		/// Values double as array indices into the light arrays (Left = 0, Right = 1).
		/// </summary>
		public enum LightPosition {
			Left,
			Right
		}

		private const int NumberOfLights = 2;

		private readonly Battery _battery;
		private readonly Alternator _alternator;
		private readonly SerpentineBelt _serpentineBelt;
		private readonly StarterMotor _starterMotor;
		private readonly WarningLights _warningLights;
		private readonly Headlight[] _headlights = new Headlight[NumberOfLights];
		private readonly BrakeLight[] _brakeLights = new BrakeLight[NumberOfLights];
		private readonly ReverseLight[] _reverseLights = new ReverseLight[NumberOfLights];
		private readonly IndicatorLight[] _frontIndicatorLights = new IndicatorLight[NumberOfLights];
		private readonly IndicatorLight[] _backIndicatorLights = new IndicatorLight[NumberOfLights];
		private bool _mainPowerOn;
		private bool _headlightsOn;
		private bool _rearLightsOn;
		private IndicatorStatus _indicatorStatus;

		public ElectricalSystem() {
			_battery = new Battery();
			_alternator = new Alternator();
			_serpentineBelt = new SerpentineBelt();
			_starterMotor = new StarterMotor( this );
			_warningLights = new WarningLights();
			AddChild( _battery );
			AddChild( _alternator );
			AddChild( _serpentineBelt );
			AddChild( _starterMotor );
			AddChild( _warningLights );
			// The light breakdowns pick their target among these children, so every light is one.
			for( int i = 0; i < NumberOfLights; i++ ) {
				var position = (LightPosition)i;
				_headlights[i] = new Headlight( this );
				_brakeLights[i] = new BrakeLight( this );
				_reverseLights[i] = new ReverseLight( this );
				_frontIndicatorLights[i] = new IndicatorLight( this, position );
				_backIndicatorLights[i] = new IndicatorLight( this, position );
				AddChild( _headlights[i] );
				AddChild( _brakeLights[i] );
				AddChild( _reverseLights[i] );
				AddChild( _frontIndicatorLights[i] );
				AddChild( _backIndicatorLights[i] );
			}
		}

		public Battery Battery { get { return _battery; } }

		public Alternator Alternator { get { return _alternator; } }

		public SerpentineBelt SerpentineBelt { get { return _serpentineBelt; } }

		public StarterMotor StarterMotor { get { return _starterMotor; } }

		public WarningLights WarningLights { get { return _warningLights; } }

		/// <summary>
		/// Counts as inspected once the alternator is, since the system's fault sits there and no
		/// inspection reaches the system itself.
		/// </summary>
		public override bool IsInspected {
			get { return base.IsInspected || _alternator.IsInspected; }
			set { base.IsInspected = value; }
		}

		/// <summary>
		/// Returns <c>true</c> while no light is broken.
		/// </summary>
		public bool LightsOk {
			get { return GetObjectsOfType<VehicleLight>().All( light => !light.IsBroken ); }
		}

		public bool MainPowerOn {
			get { return _mainPowerOn; }
			set {
				if( _mainPowerOn == value ) return;
				_mainPowerOn = value;
				OnChildStatusChanged( this );
			}
		}

		public bool HeadlightsOn {
			get { return _headlightsOn; }
			set {
				if( _headlightsOn == value ) return;
				_headlightsOn = value;
				OnChildStatusChanged( this );
			}
		}

		/// <summary>
		/// Feeds the brake and reverse lights.
		/// </summary>
		public bool RearLightsOn {
			get { return _rearLightsOn; }
			set {
				if( _rearLightsOn == value ) return;
				_rearLightsOn = value;
				OnChildStatusChanged( this );
			}
		}

		public IndicatorStatus IndicatorStatus {
			get { return _indicatorStatus; }
			set {
				if( _indicatorStatus == value ) return;
				_indicatorStatus = value;
				OnChildStatusChanged( this );
			}
		}

		public Headlight GetHeadlight( LightPosition position ) { return _headlights[(int)position]; }

		public BrakeLight GetBrakeLight( LightPosition position ) { return _brakeLights[(int)position]; }

		public ReverseLight GetReverseLight( LightPosition position ) { return _reverseLights[(int)position]; }

		public IndicatorLight GetFrontIndicatorLight( LightPosition position ) { return _frontIndicatorLights[(int)position]; }

		public IndicatorLight GetBackIndicatorLight( LightPosition position ) { return _backIndicatorLights[(int)position]; }
	}
}
