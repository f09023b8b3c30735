/*
 * Adapts one side mirror, picked by index, so each mirror gets its own adapter. Its broken flag is
 * shown as a broken or not broken status, and the adapter is the target of the inspect and repair
 * actions. Repair is offered only after the status is revealed and while the mirror is broken, and
 * it clears the broken flag.
 */
using DalneRia.Actions;
using DalneRia.Core;
using DalneRia.UI;

namespace DalneRia
{
    public class SideMirrorAdapter : VehicleObjectAdapter, IFixable
    {
        private readonly SideMirror _sideMirror;
        private BooleanProperty _broken;

        public SideMirrorAdapter(int id)
        {
            // id is an index among SideMirror objects, unlike the first-of-type lookups used by
            // the other adapters.
            _sideMirror = AccidentVehicle.Current.GetObjectByIndex<SideMirror>(id);
            AddObservedObject(_sideMirror);
        }

        public override string PartName { get { return "MIRROR"; } }

        protected override void CreateProperties()
        {
            _broken = new BooleanProperty(PartName + "_STATUS", _sideMirror.IsBroken)
            {
                TrueText = PartName + "_STATUS_BROKEN", FalseText = PartName + "_STATUS_NOT_BROKEN"
            };
            AddProperty(_broken);
        }

        protected override void UpdateProperties()
        {
            _broken.Value = _sideMirror.IsBroken;
        }

        protected override void CreateActions()
        {
            AddAction(new InspectAction(PartName, this));
            AddAction(new RepairAction(PartName, this));
        }

        public bool CanBeFixed
        {
            get { return _broken.IsRevealed && _sideMirror.IsBroken; }
        }

        public void Fix()
        {
            _sideMirror.IsBroken = false;
        }
    }
}
