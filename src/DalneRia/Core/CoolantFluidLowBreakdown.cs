using DalneRia.Serialization;
using UnityEngine;

namespace DalneRia.Core
{
    /// <summary>
    ///   Describes the breakdown for an empty coolant tank
    /// </summary>
    [SaveGameSystem.SaveInstanceFields(SaveGameSystem.Visibilities.None)]
    [BreakdownInfo("Coolant fluid low", IsMinor = true)]
    public class CoolantFluidLowBreakdown : Breakdown<CoolantFluidContainer>
    {
        /// <summary>
        ///   The minimum amount of fluid that will be set when applying the breakdown
        /// </summary>
        private const float MinFluidAmount = 0.45f;

        /// <summary>
        ///   The maximum amount of fluid that will be set when applying the breakdown
        /// </summary>
        private const float MaxFluidAmount = 0.75f;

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
            get { return "COOLANT_LOW"; }
        }

        /// <summary>
        ///   Gets a value indicating if the breakdown is fixed
        /// </summary>
        public override bool IsFixed
        {
            // The check is strictly greater than the upper bound Apply uses. A freshly applied
            // level of 0.45–0.75 therefore never reads as fixed, but even 0.76 does.
            get { return Target.FluidLevel > MaxFluidAmount; }
        }

        /// <summary>
        ///   Gets a value indicating if the breakdown is visible to the 
        ///   player
        /// </summary>
        public override bool IsRevealed
        {
            // This is hidden from the player until the coolant container has been inspected.
            get { return Target.IsInspected; }
        }

        /// <summary>
        ///   Applies the empty coolant fluid behavior to a container of vehicle objects
        /// </summary>
        public override bool Apply(IVehicleObjectContainer target)
        {
            SetContainer(target);
            // Unity's float Random.Range includes both ends, so the level is anywhere from 0.45 to
            // 0.75.
            Target.FluidLevel = Random.Range(MinFluidAmount, MaxFluidAmount);
            return true;
        }
    }
}
