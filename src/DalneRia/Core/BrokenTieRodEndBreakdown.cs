/*
 * Unfixable road breakdown that breaks a tie rod end; it is resolved by reporting the broken part,
 * not by repairing it.
 */
using SaveGameSystem;

namespace DalneRia.Core
{
    [SaveInstanceFields(Visibilities.None)]
    [BreakdownInfo("Broken Tie Rod End")]
    public class BrokenTieRodEndBreakdown : Breakdown<TieRodEnd>
    {
        public override SeverityLevel Severity {get {return SeverityLevel.Unfixable; }}
        public override SpawnLocation AllowedSpawnLocations {get {return SpawnLocation.Road; }}
        public override int ActionPar {get {return 3; }}
        public override string StringId {get {return "TIE_ROD_BROKEN"; }}
        public override string DialogueKey {get {return "TIE_ROD"; }}

        public override bool IsFixed
        {
            get {
                if (Target == null) return true;
                // True only while the part is still broken and has been reported, so IsBroken true
                // with IsReported false stays unresolved.
                return Target.IsBroken && Target.IsReported;
            }
        }

        public override bool IsRevealed
        {
            get { return Target.IsInspected; }
        }

        public override bool Apply(IVehicleObjectContainer target)
        {
            SetContainer(target);

            Target.IsBroken = true;

            return true;
        }
    }
}
