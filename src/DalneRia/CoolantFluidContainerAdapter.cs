/*
 * Exposes the coolant container as a part with a level property and inspect and fill actions.
 * Filling sets the level to full, and only once. If the cooling system's radiator is broken,
 * filling also marks that radiator inspected. The cooling system is read only for the radiator and
 * is not observed.
 */
using DalneRia.Actions;
using DalneRia.Core;
using DalneRia.UI;

namespace DalneRia
{
	public class CoolantFluidContainerAdapter : VehicleObjectAdapter, IFillable
    {
        const float MaxLevelToAddTo = 0.9f;
        const float AddToLevel = 1.0f;
        private readonly CoolingSystem _coolingSystem;
		private readonly CoolantFluidContainer _coolantFluidContainer;
        private PercentageProperty _fluidLevel;
		bool _fluidAdded;

		public CoolantFluidContainerAdapter()
		{
			_coolingSystem = AccidentVehicle.Current.GetFirstObjectOfType<CoolingSystem>();
			_coolantFluidContainer = AccidentVehicle.Current.GetFirstObjectOfType<CoolantFluidContainer>();
			AddObservedObject(_coolantFluidContainer);
		}

		public override string PartName
		{
			get { return "COOLANT_TANK"; }
		}

		protected override void CreateProperties()
		{
			_fluidLevel = new PercentageProperty("COOLANT_LEVEL", _coolantFluidContainer.FluidLevel);
			AddProperty(_fluidLevel);
		}

		protected override void UpdateProperties()
		{
			_fluidLevel.Value = _coolantFluidContainer.FluidLevel;
		}

		protected override void CreateActions()
		{
			AddAction(new InspectAction(PartName, this));
			AddAction(new FillAction(PartName, this));
		}

		public bool CanBeFilled
		{
			// Filling needs the level to be revealed, the level to be under 0.9 and no earlier
			// fill. For example, a revealed level of 0.95 cannot be filled at all.
			get { return _fluidLevel.IsRevealed && _coolantFluidContainer.FluidLevel < MaxLevelToAddTo && !_fluidAdded; }
		}

		public void Fill()
		{
			_fluidAdded = true;
			_coolantFluidContainer.FluidLevel = AddToLevel;

            // If the radiator was broken, we must have been adding coolant to fix it, so it can now be inspected
            if (_coolingSystem.Radiator.IsBroken)
            {
                _coolingSystem.Radiator.IsInspected = true;
            }
		}
	}
}
