/*
 * Reports a target through IReportable and is doable only while that target can be reported. The
 * action name and log key are built from the target name given at construction.
 */
using DalneRia.Core;

namespace DalneRia.Actions
{
	public class ReportAction : VehicleAction
	{
		readonly IReportable _target;

		public ReportAction(string targetName, IReportable target)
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
				var separator = ":";
				// Spanish text and the tie-rod report get no trailing colon. For example, English
				// with TargetName "DOOR" yields the localized text for "LOG_ACTION_REPORT_DOOR"
				// followed by ":".
				if (Language.CurrentLanguage() == LanguageCode.ES || Name == "ACTION_REPORT_TIE_ROD")
				{
					separator = string.Empty;
				}

				return Localize("LOG_" + Name) + separator;
			}
		}

		public override string Name
		{
			get { return "ACTION_REPORT_" + TargetName; }
		}

		public override bool IsDoable
		{
			get { return base.IsDoable && _target.CanBeReported; }
		}

		public override int Cost
		{
			get { return 1; }
		}

		protected override bool InvokeInternal()
		{
			// CanBeReported is checked again at invoke time, so a report that is refused here
			// changes nothing and is not logged.
			if (!_target.CanBeReported)
			{
				return false;
			}

			_target.Report();
			return true;
		}
	}
}
