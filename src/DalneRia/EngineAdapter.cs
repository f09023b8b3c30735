/*
 * Shows the running status of the vehicle's first engine as an always-revealed property. It also
 * drives the UI engine's overheat effect from the engine's overheated flag. It offers no actions
 * of its own.
 */
using DalneRia.Core;
using DalneRia.UI;

namespace DalneRia
{
	public class EngineAdapter : VehicleObjectAdapter
	{
        readonly UIEngine _uiObject;
		readonly Engine _engine;
        private EnumProperty<Engine.EngineStatus> _status;

		public EngineAdapter(UIEngine uiObject)
		{
            _uiObject = uiObject;
            _engine = AccidentVehicle.Current.GetFirstObjectOfType<Engine>();
			AddObservedObject(_engine);
            // This runs at construction as well as on each update, so the overheat effect matches
            // the engine from the start.
            UpdateUIObject();
		}

		public override string PartName
		{
			get { return "ENGINE"; }
		}

		protected override void CreateProperties()
		{
            _status = new EnumProperty<Engine.EngineStatus>("ENGINE_RUNNING_STATUS", _engine.Status)
            {
                IsRevealed = true,
                ShowName = false
            };
            // Maps each of the three engine statuses to its own display text key.
            _status.SetValueString(Engine.EngineStatus.NotRunning, "ENGINE_STATUS_NOT_RUNNING");
            _status.SetValueString(Engine.EngineStatus.RunningPoorly, "ENGINE_STATUS_RUNNING_POORLY");
            _status.SetValueString(Engine.EngineStatus.RunningOK, "ENGINE_STATUS_RUNNING_OK");
            AddProperty(_status);
		}

		protected override void UpdateProperties()
		{
            _status.Value = _engine.Status;
            UpdateUIObject();
		}

		protected override void CreateActions()
		{
		}

        private void UpdateUIObject()
        {
            // This calls StartOverheat or StopOverheat on every update, not only when the flag
            // changes.
            if (_engine.IsOverheated)
            {
                _uiObject.StartOverheat();
            }
            else
            {
                _uiObject.StopOverheat();
            }
        }
    }
}
