/*
 * Vehicle action that reattaches a removed serpentine belt for zero cost. It is offered only while
 * the base action allows it and the belt is removed, and invoking it always succeeds.
 */
using DalneRia.Core;

namespace DalneRia.Actions
{
    public class AttachSerpentineBeltAction : VehicleAction
    {
        private readonly SerpentineBelt _target;

        public AttachSerpentineBeltAction(SerpentineBelt target)
        {
            _target = target;
        }

        public override string Name { get { return "ACTION_ATTACH_SERPENTINE_BELT"; } }

        public override bool IsDoable
        {
            get { return base.IsDoable && _target.IsRemoved; }
        }

        public override int Cost { get { return 0; } }

        protected override bool InvokeInternal()
        {
            _target.Attach();
            return true;
        }
    }
}
