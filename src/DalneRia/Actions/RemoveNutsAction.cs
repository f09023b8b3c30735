/*
 * Removes a rim's nuts as a free action (cost 0). It is doable only while the rim still reports at
 * least one nut and the base blocked check passes.
 */
using DalneRia.Core;

namespace DalneRia.Actions
{
	public class RemoveNutsAction : VehicleAction
	{
		readonly Rim _target;

		public RemoveNutsAction(Rim target)
		{
			_target = target;
		}

		public override string Name
		{
			get { return "ACTION_REMOVE_NUTS"; }
		}

		public override bool IsDoable
		{
			get { return base.IsDoable && _target.NutCount > 0; }
		}

		public override int Cost
		{
			get { return 0; }
		}

		protected override bool InvokeInternal()
		{
			_target.RemoveNuts();
			return true;
		}
	}
}
