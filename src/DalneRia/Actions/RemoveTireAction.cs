using DalneRia.Core;

namespace DalneRia.Actions
{
	/// <summary>
	/// Needs both a removable wheel and a free jack. Removing the tire takes the jack until a tire
	/// is attached or replaced.
	/// </summary>
	public class RemoveTireAction : VehicleAction
	{
		readonly WheelSystem _target;
		public RemoveTireAction(WheelSystem target)
		{
			_target = target;
		}

		public override string Name
		{
			get { return "ACTION_REMOVE_TIRE"; }
		}

		public override bool IsDoable
		{
			get
			{
				return base.IsDoable && _target.CanWheelBeRemoved && MissionActionManager.Instance.JackAvailable;
			}
		}

		public override int Cost
		{
			get { return 1; }
		}

		protected override bool InvokeInternal()
		{
			// When the wheel can't be removed at invoke time, nothing changes and nothing is
			// logged.
			if (_target.CanWheelBeRemoved)
			{
				_target.RemoveTire();
				MissionActionManager.Instance.JackAvailable = false;
				return true;
			}
			return false;
		}
	}
}
