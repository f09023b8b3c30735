/*
 * Exposes the fuel tank as a part with a level property and inspect and fill actions. Unlike the
 * other tank adapters, a fill adds a fixed amount instead of topping the tank up.
 */
using DalneRia.Actions;
using DalneRia.Core;
using DalneRia.UI;

namespace DalneRia
{
	public class FuelTankAdapter : VehicleObjectAdapter, IFillable
	{
		const float MaxLevelToAddTo = 0.1f;
		const float AddedFuel = 0.25f;
		readonly FuelTank _fuelTank;
		private PercentageProperty _fuelLevel;
		bool _fuelAdded;

		public FuelTankAdapter()
		{
			_fuelTank = AccidentVehicle.Current.GetFirstObjectOfType<FuelTank>();
			AddObservedObject(_fuelTank);
		}

		public override string PartName
		{
			get { return "FUEL_TANK"; }
		}
        
		protected override void CreateProperties()
		{
			_fuelLevel = new PercentageProperty("FUEL_LEVEL", _fuelTank.FluidLevel);
			AddProperty(_fuelLevel);
		}

		protected override void UpdateProperties()
		{
			_fuelLevel.Value = _fuelTank.FluidLevel;
		}

		protected override void CreateActions()
		{
			AddAction(new InspectAction(PartName, this));
			AddAction(new FillAction(PartName, this));
		}

		public bool CanBeFilled
		{
			// Only a nearly empty tank qualifies. For example, a revealed level of 0.05 can be
			// filled once to 0.30, and _fuelAdded then blocks any further fill.
			get { return _fuelLevel.IsRevealed && _fuelTank.FluidLevel < MaxLevelToAddTo && !_fuelAdded; }
		}

		public void Fill()
		{
			_fuelAdded = true;
			_fuelTank.FluidLevel = _fuelTank.FluidLevel + AddedFuel;
		}
	}
}
