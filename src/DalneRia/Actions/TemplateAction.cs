/*
 * A minimal VehicleAction with bare name and log keys and no cost. It is doable whenever it is not
 * blocked, and it always reports success, so each invoke is logged.
 */
namespace DalneRia.Actions
{
	public class TemplateAction : VehicleAction
	{
		public override string LogEntry
		{
			get { return "LOG_"; }
		}

		public override string Name
		{
			get { return "ACTION_"; }
		}

		public override bool IsDoable
		{
			get { return base.IsDoable; }
		}

		public override int Cost
		{
			get { return 0; }
		}

		protected override bool InvokeInternal()
		{
			return true;
		}
	}
}
