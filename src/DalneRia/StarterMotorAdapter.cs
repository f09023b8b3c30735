/*
 * Presents the starter motor's broken flag as a faulty or not faulty status and offers inspect and
 * replace actions, with the adapter as the replace target. Replace is offered only when the
 * starter is broken and its status has been revealed, and it clears the broken flag.
 */
using DalneRia.Actions;
using DalneRia.Core;
using DalneRia.UI;

namespace DalneRia
{
    public class StarterMotorAdapter : VehicleObjectAdapter, IReplaceable
    {
        private readonly StarterMotor _starter;
        private BooleanProperty _broken;

        public StarterMotorAdapter()
        {
            _starter = AccidentVehicle.Current.GetFirstObjectOfType<StarterMotor>();
            AddObservedObject(_starter);
        }

        public override string PartName { get { return "STARTER"; } }

        protected override void CreateProperties()
        {
            _broken = new BooleanProperty(PartName + "_STATUS", _starter.IsBroken)
            {
                TrueText = PartName + "_STATUS_FAULTY", FalseText = PartName + "_STATUS_NOT_FAULTY"
            };
            AddProperty(_broken);
        }

        protected override void UpdateProperties()
        {
            _broken.Value = _starter.IsBroken;
        }

        protected override void CreateActions()
        {
            AddAction(new InspectAction(PartName, this));
            AddAction(new ReplaceAction(PartName, this));
        }

        /// <summary>
        /// Needs _broken from CreateProperties; a hidden fault blocks replacement even when the
        /// starter is broken.
        /// </summary>
        public bool CanBeReplaced { get { return _starter.IsBroken && _broken.IsRevealed; } }

        public void Replace()
        {
            _starter.IsBroken = false;
        }
    }
}
