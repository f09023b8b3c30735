/*
 * Minor road breakdown that marks the radiator broken and is fixed once that flag is cleared; a
 * missing radiator counts as fixed.
 */
using SaveGameSystem;

namespace DalneRia.Core
{
    [BreakdownInfo("Leaky Radiator", IsMinor = true)]
    [SaveInstanceFields(Visibilities.None)]
    public class BrokenRadiatorBreakdown : Breakdown<Radiator>
    {
        public override SeverityLevel Severity { get { return SeverityLevel.Minor; } }
        public override SpawnLocation AllowedSpawnLocations { get { return SpawnLocation.Road; } }
        public override int ActionPar { get { return 1; } }
        public override string StringId { get { return "RADIATOR_LEAKY"; } }
        public override string DialogueKey {get {return "RADIATOR"; }}

        public override bool IsFixed
        {
            get {
                // The null check comes first, so IsFixed reads no members of a missing Target.
                if (Target == null) return true;
                return !Target.IsBroken;
            }
        }

        public override bool IsRevealed
        {
            get { return Target.IsInspected; }
        }

        public override bool Apply(IVehicleObjectContainer target)
        {
            // Apply breaks the radiator whatever its state and always reports success, unlike the
            // light breakdowns, which refuse a part that is already broken.
            SetContainer(target);
            Target.IsBroken = true;
            return true;
        }
    }
}
