using DalneRia.Serialization;

namespace DalneRia.Core
{
    /// <summary>
    ///   Describes the breakdown for a broken reverse light
    /// </summary>
    [SaveGameSystem.SaveInstanceFields(SaveGameSystem.Visibilities.None)]
    [BreakdownInfo("Broken backup light", IsMinor = true)]
    public class BrokenReverseLightBreakdown : Breakdown<ReverseLight>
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
            get { return "BACKUP_LIGHT_OUT"; }
        }

        /// <summary>
        ///   Get the dialogue key
        /// </summary>
        public override string DialogueKey
        {
            get { return "REAR_LIGHT"; }
        }

        /// <summary>
        ///   Gets a value indicating if the breakdown is fixed
        /// </summary>
        public override bool IsFixed
        {
            // The breakdown is fixed once the light is no longer flagged broken.
            get { return !Target.IsBroken; }
        }

        /// <summary>
        ///   Gets a value indicating if the breakdown is visible to the 
        ///   player
        /// </summary>
        public override bool IsRevealed
        {
            get { return Target.IsInspected; }
        }

        /// <summary>
        ///   Applies the broken reverse light to a container of vehicle objects
        /// </summary>
        public override bool Apply(IVehicleObjectContainer target)
        {
            SetContainer(target);

            // An already broken light is left alone and reported as not applied, so two breakdowns
            // never claim the same light. The container has still been set at this point.
            if (Target.IsBroken)
                return false;

            Target.IsBroken = true;

            return true;
        }
    }
}
