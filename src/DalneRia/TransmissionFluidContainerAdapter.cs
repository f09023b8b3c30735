/*
 * Shows the transmission fluid level as a percentage property with inspect and fill actions. A
 * fill is allowed once, after the level is revealed, and only while the level is below 0.9. Unlike
 * the other fluid adapters, filling also clears the transmission's broken flag, so refilling
 * doubles as the repair for the transmission.
 */
using DalneRia.Actions;
using DalneRia.Core;
using DalneRia.UI;

namespace DalneRia
{
    public class TransmissionFluidContainerAdapter : VehicleObjectAdapter, IFillable
    {
        private const float MaxLevelToAddTo = 0.9f;
        private const float AddToLevel = 1f;
        private readonly Transmission _transmission;
        private readonly TransmissionFluidContainer _transmissionFluidContainer;
        private PercentageProperty _fluidLevel;
        private bool _fluidAdded;

        public TransmissionFluidContainerAdapter()
        {
            // Only the fluid container is registered as observed; the transmission is held just so
            // Fill can reset it.
            _transmission = AccidentVehicle.Current.GetFirstObjectOfType<Transmission>();
            _transmissionFluidContainer = AccidentVehicle.Current.GetFirstObjectOfType<TransmissionFluidContainer>();
            AddObservedObject(_transmissionFluidContainer);
        }

        public override string PartName { get { return "TRANSMISSION_FLUID_TANK"; } }

        protected override void CreateProperties()
        {
            _fluidLevel = new PercentageProperty("TRANSMISSION_FLUID_LEVEL", _transmissionFluidContainer.FluidLevel);
            AddProperty(_fluidLevel);
        }

        protected override void UpdateProperties()
        {
            _fluidLevel.Value = _transmissionFluidContainer.FluidLevel;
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
                return _fluidLevel.IsRevealed && _transmissionFluidContainer.FluidLevel < MaxLevelToAddTo &&
                       !_fluidAdded;
            }
        }

        public void Fill()
        {
            _fluidAdded = true;
            _transmissionFluidContainer.FluidLevel = AddToLevel;
            // Example: with a revealed level of 0.4 and a broken transmission, Fill sets the level
            // to 1, sets the flag, and sets IsBroken to false in one step.
            _transmission.IsBroken = false;
        }
    }
}
