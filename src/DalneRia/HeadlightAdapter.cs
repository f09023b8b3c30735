/*
 * Adapts one headlight, chosen by position from the electrical system, into a part with a broken
 * status and a replace action. It also copies the light's on state to the UI headlight. It
 * observes the whole electrical system, not just this light.
 */
using DalneRia.Actions;
using DalneRia.UI;
using DalneRia.Core;

namespace DalneRia
{
	public class HeadlightAdapter : VehicleObjectAdapter
	{
		private readonly Headlight _light;
		private BooleanProperty _lightBroken;
		private readonly UIHeadlight _uiLight;

		/// <summary>
		/// Replacement needs a light that is broken and has been inspected. Replacing only clears
		/// the broken flag.
		/// </summary>
		private class LightReplacer : IReplaceable
		{
			readonly VehicleLight _light;

			public LightReplacer(VehicleLight light)
			{
				_light = light;
			}

			public bool CanBeReplaced
			{
				get { return _light.IsBroken && _light.IsInspected; }
			}

			public void Replace()
			{
				_light.IsBroken = false;
			}
		}

		public HeadlightAdapter(ElectricalSystem.LightPosition location, UIHeadlight uiLight)
		{
            var electricalSystem = AccidentVehicle.Current.GetFirstObjectOfType<ElectricalSystem>();
			_light = electricalSystem.GetHeadlight(location);
			_uiLight = uiLight;
			// Synced at construction so the UI matches the light before any property update.
			SetUIObjectStatus();
			AddObservedObject(electricalSystem);
		}

		public override string PartName
		{
			get { return "FRONT_LIGHT"; }
		}

		protected override void CreateProperties()
		{
			_lightBroken = new BooleanProperty("LIGHT_STATUS", _light.IsBroken)
			{
				TrueText = "LIGHT_STATUS_BROKEN",
				FalseText = "LIGHT_STATUS_NOT_BROKEN",
				ShowName = false,
				ShowIfUnknown = false
			};
			AddProperty(_lightBroken);
		}

		protected override void UpdateProperties()
		{
			_lightBroken.Value = _light.IsBroken;
			SetUIObjectStatus();
			// A powered headlight counts as inspected and reveals its status. This is what later
			// allows LightReplacer to replace it.
			if (_light.HasPower)
			{
				_light.IsInspected = true;
				_lightBroken.Reveal();
			}
		}

		protected override void CreateActions()
		{
			AddAction(new ReplaceAction("LIGHT", new LightReplacer(_light)));
		}

		private void SetUIObjectStatus()
		{
			_uiLight.LightOn = _light.IsOn;
		}
    }
}
