using UnityEngine;

namespace DalneRia.Core {
	/// <summary>
	/// Container for all parts involved in cooling the engine.
	/// <para>Methods:</para>
	/// <see cref="Fail"/>
	/// </summary>
	public class CoolingSystem : VehicleObjectComposite {
		/// <summary>
		/// Both levels must be strictly above this; a level of exactly 0.8 cannot cool.
		/// </summary>
		private const float RequiredFluidAmount = 0.8f;

		public CoolingSystem() {
			OilTank = new OilTank();
			CoolantFluidContainer = new CoolantFluidContainer();
			Radiator = new Radiator();

			AddChild( OilTank );
			AddChild( CoolantFluidContainer );
			AddChild( Radiator );
		}

		/// <summary>
		/// Container for engine oil.
		/// </summary>
		public OilTank OilTank { get; private set; }

		/// <summary>
		/// Container for coolant fluid.
		/// </summary>
		public CoolantFluidContainer CoolantFluidContainer { get; private set; }

		/// <summary>
		/// Cools the coolant.
		/// </summary>
		public Radiator Radiator { get; private set; }

		/// <summary>
		/// Returns <c>true</c> if the engine is being cooled.
		/// </summary>
		public bool CanCoolEngine { get { return CoolantFluidContainer.FluidLevel > RequiredFluidAmount && OilTank.FluidLevel > RequiredFluidAmount; } }

		/// <summary>
		/// The new levels are all below RequiredFluidAmount, so CanCoolEngine is false afterwards,
		/// e.g. coolant 0.5 and oil 0.6.
		/// </summary>
		public void Fail() {
			CoolantFluidContainer.FluidLevel = Random.Range( 0.4f, 0.6f );
			OilTank.FluidLevel = Random.Range( 0.5f, 0.7f );
			// Set last so StatusChanged listeners on the radiator already see the lowered levels.
			Radiator.IsBroken = true;
		}
	}
}
