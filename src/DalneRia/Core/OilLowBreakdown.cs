using DalneRia.Serialization;
using UnityEngine;

namespace DalneRia.Core
{
    /// <summary>
    ///   Describes the breakdown for a low oil level
    /// </summary>
    [SaveGameSystem.SaveInstanceFields(SaveGameSystem.Visibilities.None)]
    [BreakdownInfo("Oil low", IsMinor = true)]
    public class OilLowBreakdown : Breakdown<OilTank>
    {
        /// <summary>
        ///   The minimum amount of fluid that will be set when applying the breakdown
        /// </summary>
        private const float MinFluidAmount = 0.1f;

        /// <summary>
        ///   The maximum amount of fluid that will be set when applying the breakdown
        /// </summary>
        private const float MaxFluidAmount = 0.2f;

        /// <summary>
        ///   Get the severity of the breakdown
        /// </summary>
        public override SeverityLevel Severity
        {
            get { return SeverityLevel.Minor; }
        }

        /// <summary>
        ///   Get the par value for fixing the breakdown (e.g the average number of actions to fix it)
        /// </summary>
        public override int ActionPar
        {
            get { return 1; }
        }

        /// <summary>
        ///   Gets the unique string id
        /// </summary>
        public override string StringId
        {
            get { return "OIL_LOW"; }
        }

        /// <summary>
        ///   Gets a value indicating if the breakdown is fixed
        /// </summary>
        public override bool IsFixed
        {
            // The check is strictly above 0.2. Any level Apply sets (0.1–0.2) stays unfixed, and
            // topping up past 0.2 fixes it.
            get { return Target.FluidLevel > MaxFluidAmount; }
        }

        /// <summary>
        ///   Gets a value indicating if the breakdown is visible to the 
        ///   player
        /// </summary>
        public override bool IsRevealed
        {
            // This is hidden from the player until the oil tank has been inspected.
            get { return Target.IsInspected; }
        }

        /// <summary>
        ///   Applies the low oil level behavior to a container of vehicle objects
        /// </summary>
        public override bool Apply(IVehicleObjectContainer target)
        {
            SetContainer(target);
            // The oil level is set, not reduced, to a random value from 0.1 to 0.2 inclusive,
            // whatever it was before.
            Target.FluidLevel = Random.Range(MinFluidAmount, MaxFluidAmount);
            return true;
        }
    }
}
