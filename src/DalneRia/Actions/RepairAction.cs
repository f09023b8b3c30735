/*
 * Repairs an IFixable part for a cost of 1. The name is ACTION_REPAIR_ followed by the part name,
 * and the action is offered only while the part can be fixed.
 */
namespace DalneRia.Actions
{
    public class RepairAction : VehicleAction
    {
        private readonly IFixable _target;

        public RepairAction(string partName, IFixable target)
        {
            TargetName = partName;
            _target = target;
        }

        public string TargetName { get; set; }

        public override string Name { get { return "ACTION_REPAIR_" + TargetName; } }

        public override bool IsDoable
        {
            get { return base.IsDoable && _target.CanBeFixed; }
        }

        public override int Cost { get { return 1; } }

        protected override bool InvokeInternal()
        {
            // Checked again when invoked, so a part that stopped being fixable returns false and
            // Fix is not called.
            if (!_target.CanBeFixed)
            {
                return false;
            }

            _target.Fix();
            return true;
        }
    }
}
