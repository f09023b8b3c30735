/*
 * Puts missing nuts back on a rim at no cost. It is doable only while the rim reports missing
 * nuts, and Invoke logs it once ReplaceNuts has run.
 */
using DalneRia.Core;

namespace DalneRia.Actions
{
	public class ReplaceNutsAction : VehicleAction
	{
		readonly Rim _target;

		public ReplaceNutsAction(Rim target)
		{
			_target = target;
		}

		public override string Name
		{
			get { return "ACTION_REPLACE_NUTS"; }
		}

		public override bool IsDoable
		{
			get { return base.IsDoable && _target.HasMissingNuts; }
		}

		public override int Cost
		{
			get { return 0; }
		}

		protected override bool InvokeInternal()
		{
			_target.ReplaceNuts();
			return true;
		}
	}
}
