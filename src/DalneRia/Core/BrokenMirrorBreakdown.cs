using DalneRia.Serialization;

namespace DalneRia.Core
{
    /// <summary>
    ///   Describes the breakdown for a broken mirror
    /// </summary>
    [SaveGameSystem.SaveInstanceFields(SaveGameSystem.Visibilities.None)]
    [BreakdownInfo("Broken mirror", IsMinor = true)]
    public class BrokenMirrorBreakdown : Breakdown<SideMirror>
    {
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
            get { return "MIRROR_BROKEN"; }
        }

        /// <summary>
        ///   Get the dialogue key
        /// </summary>
        public override string DialogueKey
        {
            get { return "MIRROR"; }
        }

        /// <summary>
        ///   Gets a value indicating if the breakdown is fixed
        /// </summary>
        public override bool IsFixed
        {
            // The breakdown counts as fixed as soon as the mirror is no longer flagged broken,
            // however that flag was cleared.
            get { return !Target.IsBroken; }
        }

        /// <summary>
        ///   Gets a value indicating if the breakdown is visible to the 
        ///   player
        /// </summary>
        public override bool IsRevealed
        {
            // This is hidden from the player until the mirror itself has been inspected.
            get { return Target.IsInspected; }
        }

        /// <summary>
        ///   Applies the broken mirror to a container of vehicle objects
        /// </summary>
        public override bool Apply(IVehicleObjectContainer target)
        {
            // SetContainer runs first because Target is read only after it, and the next line
            // writes through Target.
            SetContainer(target);
            Target.IsBroken = true;
            // This always reports success, even when the mirror was already broken before this
            // call.
            return true;
        }
    }
}
