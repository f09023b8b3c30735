/*
 * Flips an IToggleable target on or off for zero cost, and always reports success.
 */
namespace DalneRia.Actions
{
    public class ToggleAction : VehicleAction
    {
        private readonly IToggleable _target;
        private readonly string _targetName;

        public ToggleAction(string targetName, IToggleable target)
        {
            _target = target;
            _targetName = targetName;
        }

        /// <summary>
        /// Name describes the change that would happen next, e.g. a target that is on gives
        /// ACTION_TOGGLE_OFF_ plus the name.
        /// </summary>
        public override string Name { get { return _target.IsOn ? "ACTION_TOGGLE_OFF_" + _targetName : "ACTION_TOGGLE_ON_" + _targetName; } }

        public override string LogEntry
        {
            get
            {
                // Unlike Name, this key matches the current state, so a target that is now on logs
                // the ON entry.
                string key = _target.IsOn ? "LOG_ACTION_TOGGLE_ON_" + _targetName : "LOG_ACTION_TOGGLE_OFF_" + _targetName;
                return Localize(key);
            }
        }

        public override int Cost { get { return 0; } }

        protected override bool InvokeInternal()
        {
            _target.IsOn = !_target.IsOn;
            return true;
        }
    }
}
