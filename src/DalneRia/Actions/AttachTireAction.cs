/*
 * Attaches the tire on a wheel system that has none attached. It then sets the shared mission flag
 * JackAvailable back to true, which RemoveTireAction needs before it can be done again.
 */
using DalneRia.Core;

namespace DalneRia.Actions
{
	public class AttachTireAction : VehicleAction
	{
		readonly WheelSystem _target;
		public AttachTireAction(WheelSystem target)
		{
			_target = target;
		}

		public override string Name
		{
			get { return "ACTION_ATTACH_TIRE"; }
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
			get { return 1; }
		}

		protected override bool InvokeInternal()
		{
			_target.AttachTire();
			// The jack is released here. Without this, no later tire removal would pass its
			// IsDoable check.
			MissionActionManager.Instance.JackAvailable = true;
			return true;
		}
	}
}
