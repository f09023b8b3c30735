/*
 * Sets the turn indicators to one fixed status. It writes the status to the electric control first
 * and then tells the switch adapter. The action is not doable while the control already has that
 * status.
 */
using DalneRia.Core;

namespace DalneRia.Actions
{
	public class SetIndicatorsAction : VehicleAction
	{
		readonly IndicatorSwitchAdapter _adapter;
		readonly IElectricControl _control;
		readonly IndicatorStatus _status;

		public SetIndicatorsAction(IndicatorSwitchAdapter adapter, IElectricControl control, IndicatorStatus status)
		{
			_adapter = adapter;
			_status = status;
			_control = control;
		}

		public override string Name
		{
			// StatusStrings is indexed by the status's integer value, so its order must follow the
			// enum. For example, a status with value 3 gives "ACTION_SET_INDICATORS_BOTH".
			get { return "ACTION_SET_INDICATORS_" + StatusStrings[(int) _status]; }
		}

		public override bool IsDoable
		{
			get { return base.IsDoable && _control.IndicatorStatus != _status; }
		}

		public override int Cost
		{
			get { return 0; }
		}

		private static readonly string[] StatusStrings = {"OFF", "LEFT", "RIGHT", "BOTH"};

		protected override bool InvokeInternal()
		{
			_control.IndicatorStatus = _status;
			_adapter.StatusChanged(_status);
			return true;
		}
	}
}
