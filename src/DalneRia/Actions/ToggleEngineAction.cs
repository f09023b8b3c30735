/*
 * Starts the engine when it is not running and kills it otherwise. It remembers the starter
 * feedback from the last start so the log entry can report it. The vehicle and its first engine
 * are captured at construction.
 */
using System.Text;
using DalneRia.Core;

namespace DalneRia.Actions
{
	public class ToggleEngineAction : VehicleAction
	{
		readonly AccidentVehicle _vehicle;
		readonly Engine _engine;
		private StarterMotor.Feedback _startFeedback;
		private bool _triedStart;

		public ToggleEngineAction()
		{
			_vehicle = AccidentVehicle.Current;
			_engine = _vehicle.GetFirstObjectOfType<Engine>();
		}

		public override int Cost { get { return 0; } }

		public override string Name
		{
			get { return _engine.Status == Engine.EngineStatus.NotRunning ? "ACTION_START_ENGINE" : "ACTION_KILL_ENGINE"; }
		}

		public override string LogEntry
		{
			get
			{
				// After a kill, no start was tried, so only the kill text is logged. After a
				// start, the entry joins the start text, the starter feedback and the resulting
				// engine status with ". ".
				if (_engine.Status == Engine.EngineStatus.NotRunning && !_triedStart)
				{
					return Localize("LOG_ACTION_KILL_ENGINE");
				}
				var builder = new StringBuilder(Localize("LOG_ACTION_START_ENGINE"));
				builder.Append(". ");
				// Both string tables are indexed by enum integer values, so their order must
				// follow StarterMotor.Feedback and the engine status enum. For example, a vehicle
				// status of value 0 ends the entry with the ENGINE_START_FAILED text.
				builder.Append(Localize(StartFeedbackStrings[(int)_startFeedback]));
				builder.Append(". ");
				builder.Append(Localize(EngineStatusStrings[(int)_vehicle.EngineStatus]));
				return builder.ToString();
			}
		}

		protected override bool InvokeInternal()
		{
			if (_vehicle.EngineStatus != Engine.EngineStatus.NotRunning)
			{
				_vehicle.KillEngine();
				_triedStart = false;
				return true;
			}
			// Main power is switched on before the start attempt, so the starter is always tried
			// with power on.
			_vehicle.ElectricControls.MainPowerOn = true;
			_startFeedback = _vehicle.StartEngine();
			_triedStart = true;
			return true;
		}

		private static readonly string[] StartFeedbackStrings =
			{"STARTER_NO_SOUND", "STARTER_SLOW_CRANK", "STARTER_START_OK"};

		private static readonly string[] EngineStatusStrings =
			{ "ENGINE_START_FAILED", "ENGINE_RUNNING_POORLY", "ENGINE_RUNNING_OK" };
	}
}
