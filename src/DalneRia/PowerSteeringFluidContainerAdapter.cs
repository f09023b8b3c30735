/*
 * Shows the power steering fluid container's level as a percentage property with inspect and fill
 * actions. It uses the same rule as the other fluid adapters: fill only after the level is
 * revealed, only while it is under MaxLevelToAddTo, and at most once.
 */
using DalneRia.Actions;
using DalneRia.Core;
using DalneRia.UI;

namespace DalneRia
{
    public class PowerSteeringFluidContainerAdapter : VehicleObjectAdapter, IFillable
    {
        private const float MaxLevelToAddTo = 0.9f;
        private const float AddToLevel = 1f;
        private readonly PowerSteeringFluidContainer _powerSteeringFluidContainer;
        private PercentageProperty _fluidLevel;
        /// <summary>
        /// Set by Fill and never cleared here, so each adapter instance permits a single fill.
        /// </summary>
        private bool _fluidAdded;

        public PowerSteeringFluidContainerAdapter()
        {
            _powerSteeringFluidContainer = AccidentVehicle.Current.GetFirstObjectOfType<PowerSteeringFluidContainer>();
            AddObservedObject(_powerSteeringFluidContainer);
        }

        public override string PartName { get { return "STEERING_FLUID_TANK"; } }

        protected override void CreateProperties()
        {
            _fluidLevel = new PercentageProperty("STEERING_FLUID_LEVEL", _powerSteeringFluidContainer.FluidLevel);
            AddProperty(_fluidLevel);
        }

        protected override void UpdateProperties()
        {
            _fluidLevel.Value = _powerSteeringFluidContainer.FluidLevel;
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
                // Example: a revealed level of 0.5 passes. Fill then sets the level to 1 and sets
                // the flag, so the next check fails on both counts.
                return _fluidLevel.IsRevealed && _powerSteeringFluidContainer.FluidLevel < MaxLevelToAddTo && !_fluidAdded;
            }
        }

        public void Fill()
        {
            _fluidAdded = true;
            _powerSteeringFluidContainer.FluidLevel = AddToLevel;
        }
    }
}
