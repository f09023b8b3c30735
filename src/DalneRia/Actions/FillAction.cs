/*
 * Fills an IFillable target for a cost of 1, with the action name built from the target name, e.g.
 * target X gives ACTION_FILL_X.
 */
namespace DalneRia.Actions
{
    public class FillAction : VehicleAction
    {
        private readonly IFillable _target;

        public FillAction(string targetName, IFillable target)
        {
            TargetName = targetName;
            _target = target;
        }

        public string TargetName { get; set; }

        public override string Name { get { return "ACTION_FILL_" + TargetName; } }

        public override bool IsDoable
        {
            get { return base.IsDoable && _target.CanBeFilled; }
        }

        public override int Cost { get { return 1; } }

        protected override bool InvokeInternal()
        {
            // Rechecked when invoked, so a target that became unfillable after IsDoable was read
            // returns false and stays as it is.
            if (!_target.CanBeFilled)
            {
                return false;
            }

            _target.Fill();
            return true;
        }
    }
}
