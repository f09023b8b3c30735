using DalneRia.Serialization;

namespace DalneRia.Core
{
    /// <summary>
    ///   Describes the breakdown for stuck windscreen wipers
    /// </summary>
    [SaveGameSystem.SaveInstanceFields(SaveGameSystem.Visibilities.None)]
    [BreakdownInfo("Windscreen wipers stuck", IsMinor = true)]
    public class WindscreenWipersStuckBreakdown : Breakdown<WindscreenWipers>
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
            get { return "WIPERS_STUCK"; }
        }

        /// <summary>
        ///   Gets a value indicating if the breakdown is fixed
        /// </summary>
        public override bool IsFixed
        {
            // Only the stuck flag is checked. The worn breakdown on the same wipers uses a
            // separate flag, so the two are fixed independently.
            get { return !Target.IsStuck; }
        }

        /// <summary>
        ///   Gets a value indicating if the breakdown is visible to the 
        ///   player
        /// </summary>
        public override bool IsRevealed
        {
            // This is hidden from the player until the wipers have been inspected.
            get { return Target.IsInspected; }
        }

        /// <summary>
        ///   Applies the windscreen wipers stuck behavior to a container of vehicle objects
        /// </summary>
        public override bool Apply(IVehicleObjectContainer target)
        {
            SetContainer(target);
            // This is set without checking the current state, so it always reports success.
            Target.IsStuck = true;

            return true;
        }
    }

    /// <summary>
    ///   Describes the breakdown for worn windscreen wipers
    /// </summary>
    [SaveGameSystem.SaveInstanceFields(SaveGameSystem.Visibilities.None)]
    [BreakdownInfo("Windscreen wipers worn", IsMinor = true)]
    public class WindscreenWipersWornBreakdown : Breakdown<WindscreenWipers>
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
            get { return "WIPERS_WORN"; }
        }

        /// <summary>
        ///   Gets a value indicating if the breakdown is fixed
        /// </summary>
        public override bool IsFixed
        {
            // Only the worn flag is checked. A stuck flag on the same wipers does not affect this
            // breakdown.
            get { return !Target.IsWorn; }
        }

        /// <summary>
        ///   Gets a value indicating if the breakdown is visible to the 
        ///   player
        /// </summary>
        public override bool IsRevealed
        {
            // This is hidden from the player until the wipers have been inspected.
            get { return Target.IsInspected; }
        }

        /// <summary>
        ///   Applies the worn windscreen wipers behavior to a container of vehicle objects
        /// </summary>
        public override bool Apply(IVehicleObjectContainer target)
        {
            SetContainer(target);
            // This is set without checking the current state, so applying it twice still reports
            // success.
            Target.IsWorn = true;

            return true;
        }
    }
}
