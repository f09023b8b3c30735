/*
 * Shows the oil tank level as a percentage property and offers inspect and fill actions, with the
 * adapter as the fill target. Filling is allowed once per adapter, after the level has been
 * revealed, and only while the level is below 0.9. A fill sets the level to 1.
 */
using DalneRia.Actions;
using DalneRia.Core;
using DalneRia.UI;

namespace DalneRia
{
    public class OilTankAdapter : VehicleObjectAdapter, IFillable
    {
        private const float MaxLevelToAddTo = 0.9f;
        private const float AddToLevel = 1f;
        private readonly OilTank _oilTank;
        private PercentageProperty _fluidLevel;
        private bool _fluidAdded;

        public OilTankAdapter()
        {
            _oilTank = AccidentVehicle.Current.GetFirstObjectOfType<OilTank>();
            AddObservedObject(_oilTank);
        }

        public override string PartName { get { return "OIL_TANK"; } }

        protected override void CreateProperties()
        {
            _fluidLevel = new PercentageProperty("OIL_LEVEL", _oilTank.FluidLevel);
            AddProperty(_fluidLevel);
        }

        protected override void UpdateProperties()
        {
            _fluidLevel.Value = _oilTank.FluidLevel;
        }

        protected override void CreateActions()
        {
            AddAction(new InspectAction(PartName, this));
            AddAction(new FillAction(PartName, this));
        }

        public bool CanBeFilled
        {
            get
            {
                // The comparison is strict: a level of 0.85 can be filled, but 0.9 cannot. After
                // one Fill, _fluidAdded blocks any further fill even if the level drops again.
                return _fluidLevel.IsRevealed && _oilTank.FluidLevel < MaxLevelToAddTo && !_fluidAdded;
            }
        }

        public void Fill()
        {
            _fluidAdded = true;
            _oilTank.FluidLevel = AddToLevel;
        }
    }
}
