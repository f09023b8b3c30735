/*
 * Minor breakdown that drains a brake fluid container to a partial level and counts as fixed once
 * the level is topped up past a threshold.
 */
using UnityEngine;
using SaveGameSystem;

namespace DalneRia.Core
{
    [SaveInstanceFields(Visibilities.None)]
    [BreakdownInfo("Brake fluid low", IsMinor = true)]
    public class BrakeFluidLowBreakdown : Breakdown<BrakeFluidContainer>
    {
        private const float MinFluidAmount = 0.45f;
        private const float MaxFluidAmount = 0.75f;

        public override SeverityLevel Severity {get {return SeverityLevel.Minor; }}
        public override int ActionPar {get {return 1; }}
        public override string StringId {get {return "BRAKE_FLUID_LOW"; }}
        public override string DialogueKey {get {return "BRAKE_FLUID"; }}

        public override bool IsFixed
        {
            get { return Target.FluidLevel > MaxFluidAmount; }
        }

        public override bool IsRevealed
        {
            get { return Target.IsInspected; }
        }

        public override bool Apply(IVehicleObjectContainer target)
        {
            SetContainer(target);
            // Random.Range with floats includes both ends, so the level lands between 0.45 and
            // 0.75. IsFixed needs strictly more than 0.75, so the breakdown is never fixed right
            // after Apply.
            Target.FluidLevel = Random.Range(MinFluidAmount, MaxFluidAmount);
            return true;
        }
    }
}
