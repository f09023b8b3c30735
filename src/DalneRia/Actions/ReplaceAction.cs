/*
 * Replaces an IReplaceable part for a cost of 1. The name is ACTION_REPLACE_ plus the part name,
 * and the action is available only while the part reports it can be replaced.
 */
namespace DalneRia.Actions
{
    public class ReplaceAction : VehicleAction
    {
        private readonly IReplaceable _target;

        public ReplaceAction(string partName, IReplaceable target)
        {
            TargetName = partName;
            _target = target;
        }

        public string TargetName { get; set; }

        public override string Name { get { return "ACTION_REPLACE_" + TargetName; } }

        public override bool IsDoable
        {
            get { return base.IsDoable && _target.CanBeReplaced; }
        }

        public override int Cost { get { return 1; } }

        protected override bool InvokeInternal()
        {
            // Invoking rechecks replaceability, returning false with no change if it no longer
            // holds.
            if (!_target.CanBeReplaced)
            {
                return false;
            }

            _target.Replace();
            return true;
        }
    }
}
