using DalneRia.Serialization;
using UnityEngine;

namespace DalneRia.Core
{
    /// <summary>
    ///   Describes the breakdown for a low wiper fluid level
    /// </summary>
    [SaveGameSystem.SaveInstanceFields(SaveGameSystem.Visibilities.None)]
    [BreakdownInfo("Wiperscreenwiperfluid low", IsMinor = true)]
    public class WiperscreenWiperFluidBreakdown : Breakdown<WiperscreenWiperFluidContainer>
    {
        /// <summary>
        ///   The minimum amount of fluid that will be set when applying the breakdown
        /// </summary>
        private const float MinFluidAmount = 0.0f;

        /// <summary>
        ///   The maximum amount of fluid that will be set when applying the breakdown
        /// </summary>
        private const float MaxFluidAmount = 0.1f;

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
            get { return "WIPER_FLUID_LOW"; }
        }

        /// <summary>
        ///   Gets a value indicating if the breakdown is fixed
        /// </summary>
        public override bool IsFixed
        {
            // The check is strictly above 0.1. Every level Apply can set (0.0–0.1) stays unfixed
            // until the fluid is topped up past 0.1.
            get { return Target.FluidLevel > MaxFluidAmount; }
        }

        /// <summary>
        ///   Gets a value indicating if the breakdown is visible to the 
        ///   player
        /// </summary>
        public override bool IsRevealed
        {
            // This is hidden from the player until the fluid container has been inspected.
            get { return Target.IsInspected; }
        }

        /// <summary>
        ///   Applies the empty wiperscreenwiperfluid fluid behavior to a container of vehicle objects
        /// </summary>
        public override bool Apply(IVehicleObjectContainer target)
        {
            SetContainer(target);
            // The level is overwritten with a random value from 0.0 to 0.1 inclusive, so it can be
            // completely empty.
            Target.FluidLevel = Random.Range(MinFluidAmount, MaxFluidAmount);
            return true;
        }
    }
}
