/*
 * Replaces the tire on a wheel system that has no tire attached, at no cost. Like
 * AttachTireAction, it sets JackAvailable to true so the next removal can be done.
 */
using DalneRia.Core;

namespace DalneRia.Actions
{
	public class ReplaceTireAction : VehicleAction
	{
		readonly WheelSystem _target;
		public ReplaceTireAction(WheelSystem target)
		{
			_target = target;
		}

		public override string Name
		{
			get { return "ACTION_REPLACE_TIRE"; }
		}

		public override bool IsDoable
		{
			get
			{
				return base.IsDoable && !_target.TireAttached;
			}
		}

		public override int Cost
		{
			get { return 0; }
		}

		protected override bool InvokeInternal()
		{
			_target.ReplaceTire();
			MissionActionManager.Instance.JackAvailable = true;
			return true;
		}
	}
}
