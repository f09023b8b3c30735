/*
 * Unlocks a target through IUnlockable at no cost, with name and log key built from the given
 * target name. It adds no doability check of its own, so it stays doable after unlocking unless it
 * is blocked.
 */
using DalneRia.Core;

namespace DalneRia.Actions
{
	public class UnlockAction : VehicleAction
	{
		readonly IUnlockable _target;

		public UnlockAction(string targetName, IUnlockable target)
		{
			_target = target;
			TargetName = targetName;
		}

		public string TargetName { get; set; }
		public bool UnfixableIdentified { get; set; }

		public override string LogEntry
		{
			get { return Localize("LOG_" + Name); }
		}

		public override string Name
		{
			get { return "ACTION_UNLOCK_" + TargetName; }
		}

		public override int Cost
		{
			get { return 0; }
		}

		protected override bool InvokeInternal()
		{
			_target.Unlock();
			return true;
		}
	}
}
