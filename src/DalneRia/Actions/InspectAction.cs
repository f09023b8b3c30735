/*
 * Inspects an IInspectable target for zero cost and builds a localized log line from the target's
 * inspect result. When the public UnfixableIdentified flag is true, logging also latches the
 * mission manager's unfixable flag.
 */
using UnityEngine;

namespace DalneRia.Actions
{
    public class InspectAction : VehicleAction
    {
        private readonly IInspectable _target;

        public InspectAction(string targetName, IInspectable target)
        {
            _target = target;
            TargetName = targetName;
        }

        public string TargetName { get; set; }

        public bool UnfixableIdentified { get; set; }

        public override string LogEntry
        {
            get
            {
                // In Spanish <o sea> verbs usually go at the end of the sentence,
                // putting a colon between the verb and inspect result makes it ambiguous
                string separator = ":";
                if (Language.CurrentLanguage() == LanguageCode.ES)
                {
                    separator = string.Empty;
                }

                // The key is LOG_ACTION_INSPECT_ followed by the target name, with the separator
                // and the inspect result passed as the two format arguments.
                return Localize("LOG_" + Name, new []{ separator, _target.InspectResult });
            }
        }

        public override string Name { get { return "ACTION_INSPECT_" + TargetName; } }

        public override bool IsDoable
        {
            get { return base.IsDoable && _target.CanBeInspected; }
        }

        public override int Cost { get { return 0; } }

        protected override bool InvokeInternal()
        {
            if (!_target.CanBeInspected)
            {
                return false;
            }

            _target.Inspect();
            return true;
        }

        protected override void LogAction()
        {
            base.LogAction();
            // Only a true flag is forwarded. The manager ignores later sets once its flag is true,
            // so repeated inspections never log LOG_UNFIXABLE twice.
            if (UnfixableIdentified )
            {
                MissionActionManager.Instance.UnfixableIdentified = true;
            }
        }
    }
}
