/*
 * Shows the washer fluid level and lets it be topped up to full once, after inspection reveals the
 * level. Level changes on the container refresh the percentage property. A flag kept in this
 * adapter blocks a second fill even if the level later drops again.
 */
using System;
using DalneRia.Actions;
using DalneRia.Core;
using DalneRia.UI;

namespace DalneRia
{
    public class WindscreenWiperFluidContainerAdapter : VehicleObjectAdapter, IFillable
    {
        /// <summary>
        /// Filling is offered only below this fraction; for example, a level of 0.95 cannot be
        /// filled but 0.5 can.
        /// </summary>
        private const float MaxLevelToAddTo = 0.9f;

        /// <summary>
        /// A fill sets the level to this value rather than adding to it, so 0.5 becomes 1.0.
        /// </summary>
        private const float AddToLevel = 1f;

        private readonly WiperscreenWiperFluidContainer _wiperscreenWiperFluidContainer;

        private PercentageProperty _fluidLevel;

        /// <summary>
        /// Set by Fill and never cleared, so each adapter instance allows one fill.
        /// </summary>
        private bool _fluidAdded;

        public WindscreenWiperFluidContainerAdapter()
        {
            _wiperscreenWiperFluidContainer = AccidentVehicle.Current.GetFirstObjectOfType<WiperscreenWiperFluidContainer>();
            AddObservedObject(_wiperscreenWiperFluidContainer);
        }

        public override String PartName
        {
            get { return "WIPER_FLUID_TANK"; }
        }

        protected override void CreateProperties()
        {
            _fluidLevel = new PercentageProperty("WIPER_FLUID_LEVEL", _wiperscreenWiperFluidContainer.FluidLevel);
            AddProperty(_fluidLevel);
        }

        protected override void UpdateProperties()
        {
            _fluidLevel.Value = _wiperscreenWiperFluidContainer.FluidLevel;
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
                // All three must hold: level revealed, level under 0.9 and no earlier fill through
                // this adapter.
                return _fluidLevel.IsRevealed && 
                    _wiperscreenWiperFluidContainer.FluidLevel < MaxLevelToAddTo && 
                    !_fluidAdded;
            }
        }

        public void Fill()
        {
            // The latch is set before the level is written.
            _fluidAdded = true;
            _wiperscreenWiperFluidContainer.FluidLevel = AddToLevel;
        }
    }
}
