/*
 * Major road breakdown on the electrical system that breaks the alternator and empties the
 * battery. IsFixed needs all three: a working alternator, some battery charge and a fitted
 * serpentine belt. Both changes made in Apply therefore have to be undone.
 */
using SaveGameSystem;

namespace DalneRia.Core
{
    [SaveInstanceFields(Visibilities.None)]
    [BreakdownInfo("Broken Alternator")]
    public class BrokenAlternatorBreakdown : Breakdown<ElectricalSystem>
    {
        public override SeverityLevel Severity {get {return SeverityLevel.Major; }}
        public override SpawnLocation AllowedSpawnLocations {get {return SpawnLocation.Road; }}
        public override int ActionPar {get {return 2; }}
        public override string StringId {get {return "ALTERNATOR_BROKEN"; }}
        public override string DialogueKey {get {return "ALTERNATOR"; }}

        public override bool IsFixed
        {
            get {
                // A missing Target counts as fixed before any part is read.
                if (Target == null) return true;
                return (!Target.Alternator.IsBroken && Target.Battery.Charge > 0 && !Target.SerpentineBelt.IsRemoved);
            }
        }

        public override bool IsRevealed
        {
            get { return Target.IsInspected; }
        }

        public override bool Apply(IVehicleObjectContainer target)
        {
            // Target is read only after SetContainer has received the container.
            SetContainer(target);

            Target.Alternator.IsBroken = true;
            Target.Battery.Charge = 0;

            return true;
        }
    }
}
