/*
 * Adapts the headlight switch as an always-revealed on/off property with a toggle action. It acts
 * as the IToggleable whose IsOn reads and writes the electrical system's headlight flag.
 */
using DalneRia.Actions;
using DalneRia.Core;

namespace DalneRia.UI
{
	public class HeadlightSwitchAdapter : VehicleObjectAdapter, IToggleable
	{
		private readonly UIHeadlightSwitch _uiObject;
		private BooleanProperty _status;
		private readonly ElectricalSystem _electricalSystem;

		public HeadlightSwitchAdapter(UIHeadlightSwitch uiObject)
		{
			_uiObject = uiObject;
			_electricalSystem = AccidentVehicle.Current.GetFirstObjectOfType<ElectricalSystem>();
			AddObservedObject(_electricalSystem);
		}

		public override string PartName
		{
			get { return "LIGHT_CONTROL"; }
		}

        protected override void CreateProperties()
		{
            _status = new BooleanProperty("LIGHTS_STATUS", _electricalSystem.HeadlightsOn, "LIGHTS_ON", "LIGHTS_OFF")
			{
				ShowName = false,
				IsRevealed = true
			};
            AddProperty(_status);
		}

		protected override void UpdateProperties()
		{
            _status.Value = _electricalSystem.HeadlightsOn;
		}

        protected override void CreateActions()
        {
			AddAction(new ToggleAction("LIGHTS", this));
        }

		public bool IsOn
		{
			get { return _electricalSystem.HeadlightsOn; }
			set
			{
				// The toggle sound is played with the new value before the headlights are
				// switched. It plays on every set, even when the value does not change.
				_uiObject.PlayToggleSound(value);
				_electricalSystem.HeadlightsOn = value;
			}
		}
	}
}
