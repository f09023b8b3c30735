/*
 * Adapts the battery as a part with a broken status and a charge level. Its inspect, fill and
 * replace actions are implemented explicitly through IFillable and IReplaceable.
 */
using DalneRia.Actions;
using DalneRia.Core;

namespace DalneRia.UI
{
	public class BatteryAdapter : VehicleObjectAdapter, IFillable, IReplaceable
	{
		readonly Battery _battery;
        private PercentageProperty _charge;
        private BooleanProperty _broken;

		public BatteryAdapter()
		{
			_battery = AccidentVehicle.Current.GetFirstObjectOfType<Battery>();
			AddObservedObject(_battery);
		}

		bool IReplaceable.CanBeReplaced
		{
			get { return _broken.IsRevealed && _battery.IsBroken; }
		}

		void IReplaceable.Replace()
		{
			_battery.Replace();
			// After a replacement every property is revealed, so both the status and the charge
			// show without another inspection.
			RevealAllProperties();
		}

		bool IFillable.CanBeFilled
		{
			// Filling needs both properties revealed, a battery that is not broken and a charge
			// below 0.95. For example, a revealed, intact battery at 0.96 cannot be filled.
			get { return _broken.IsRevealed && _charge.IsRevealed && !_battery.IsBroken &&_battery.Charge < 0.95f; }
		}

		void IFillable.Fill()
		{
			_battery.Fill();
		}

		public override string PartName
		{
			get { return "BATTERY"; }
		}
	
		protected override void CreateProperties()
		{
			// Both explicit interface implementations read _broken, and fill also reads _charge,
			// so they depend on these properties having been created here.
			CreateTerminalProperty();
			CreateChargeProperty();
		}

		protected override void UpdateProperties()
		{
			_charge.Value = _battery.Charge;
			_broken.Value = _battery.IsBroken;
		}

		protected override void CreateActions()
		{
			AddAction(new InspectAction(PartName, this));
			AddAction(new FillAction(PartName, this));
			AddAction(new ReplaceAction(PartName, this));
		}

        private void CreateChargeProperty()
        {
            _charge = new PercentageProperty("BATTERY_CHARGE", _battery.Charge);
            AddProperty(_charge);
        }

		private void CreateTerminalProperty()
		{
            _broken = new BooleanProperty("BATTERY_STATUS", _battery.IsBroken)
			{
				FalseText = "BATTERY_STATUS_NOT_BROKEN", 
				TrueText = "BATTERY_STATUS_BROKEN",
				ShowIfUnknown = false,
				ShowIfFalse = true,
				ShowIfTrue = true,
				ShowName = false
			};
			AddProperty(_broken);
		}
	}
}
