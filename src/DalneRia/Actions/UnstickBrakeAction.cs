/*
 * Frees a stuck brake caliper at a cost of 1. It is doable only once the given brake disc has been
 * inspected and the caliper is still stuck. Its name key says TRY, while its log key does not.
 */
using DalneRia.Core;

namespace DalneRia.Actions
{
	public class UnstickBrakeAction : VehicleAction
	{
		readonly BrakeCaliper _target;
		readonly BrakeDisc _disc;

		public UnstickBrakeAction(BrakeCaliper target, BrakeDisc disc)
		{
			_target = target;
			_disc = disc;
		}

		public override string Name
		{
			get { return "ACTION_TRY_UNSTICK_BRAKES"; }
		}

		public override string LogEntry
		{
			get { return Localize("LOG_ACTION_UNSTICK_BRAKES"); }
		}

		public override bool IsDoable
		{
			get { return base.IsDoable && _target.IsStuck && _disc.IsInspected; }
		}

		public override int Cost
		{
			get { return 1; }
		}

		protected override bool InvokeInternal()
		{
			// The caliper is checked again at invoke time, so an already freed caliper is neither
			// changed nor logged.
			if (!_target.IsStuck)
			{
				return false;
			}

			_target.UnstickBrake();
			return true;
		}
	}
}
