/*
 * Removes the serpentine belt at a cost of 1 and is doable only while the belt is still on.
 * AlternatorAdapter requires a removed belt before the alternator can be replaced.
 */
using DalneRia.Core;

namespace DalneRia.Actions
{
	public class RemoveSerpentineBeltAction : VehicleAction
	{
		readonly SerpentineBelt _target;

		public RemoveSerpentineBeltAction(SerpentineBelt target)
		{
			_target = target;
		}

		public override string Name
		{
			get { return "ACTION_REMOVE_SERPENTINE_BELT"; }
		}

		public override bool IsDoable
		{
			get { return base.IsDoable && !_target.IsRemoved; }
		}

		public override int Cost
		{
			get { return 1; }
		}

		protected override bool InvokeInternal()
		{
			_target.Remove();
			return true;
		}
	}
}
