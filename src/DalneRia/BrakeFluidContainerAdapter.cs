/*
 * Exposes the vehicle's first brake fluid container as a part with a fluid level property and
 * inspect and fill actions. Filling tops the level up to full, and it can do so only once.
 */
using DalneRia.Actions;
using DalneRia.Core;
using DalneRia.UI;

namespace DalneRia
{
	public class BrakeFluidContainerAdapter : VehicleObjectAdapter, IFillable
	{
		const float MaxLevelToAddTo = 0.9f;
		const float AddToLevel = 1.0f;
        readonly BrakeFluidContainer _brakeFluidContainer;
        private PercentageProperty _fluidLevel;
		bool _fluidAdded;

		public BrakeFluidContainerAdapter()
		{
			_brakeFluidContainer = AccidentVehicle.Current.GetFirstObjectOfType<BrakeFluidContainer>();
			AddObservedObject(_brakeFluidContainer);
		}

		public override string PartName
		{
			get { return "BRAKE_FLUID_TANK"; }
		}
		protected override void CreateProperties()
		{
			_fluidLevel = new PercentageProperty("BRAKE_FLUID_LEVEL", _brakeFluidContainer.FluidLevel);
			AddProperty(_fluidLevel);
		}

		protected override void UpdateProperties()
		{
			_fluidLevel.Value = _brakeFluidContainer.FluidLevel;
		}

		protected override void CreateActions()
		{
			AddAction(new InspectAction(PartName, this));
			AddAction(new FillAction(PartName, this));
		}

		public bool CanBeFilled
		{
			// Filling needs the level to be revealed, the level to be below 0.9 and no earlier
			// fill. For example, a revealed level of 0.5 allows one fill to 1.0, and _fluidAdded
			// then blocks any further fill.
			get { return _fluidLevel.IsRevealed && _brakeFluidContainer.FluidLevel < MaxLevelToAddTo && !_fluidAdded; }
		}

		public void Fill()
		{
			_fluidAdded = true;
			_brakeFluidContainer.FluidLevel = AddToLevel;
		}
	}
}
