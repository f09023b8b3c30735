using DalneRia.Serialization;

namespace DalneRia.Core
{
    /// <summary>
    ///   Describes the breakdown for unsafe tire treads
    /// </summary>
    [SaveGameSystem.SaveInstanceFields(SaveGameSystem.Visibilities.None)]
    [BreakdownInfo("Tire worn", IsMinor = true)]
    public class TireWornBreakdown : Breakdown<Tire>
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
            // The par is 2 here, unlike the other minor breakdowns, so worn treads are expected to
            // take two actions.
            get { return 2; }
        }

        /// <summary>
        ///   Gets the unique string id
        /// </summary>
        public override string StringId
        {
            get { return "TIRES_WORN"; }
        }

        /// <summary>
        ///   Gets a value indicating if the breakdown is fixed
        /// </summary>
        public override bool IsFixed
        {
            // The breakdown is fixed once the tire's worn-tread flag is cleared.
            get { return !Target.TreadsWorn; }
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
        ///   Applies the low tire tread behavior to a container of vehicle objects
        /// </summary>
        public override bool Apply(IVehicleObjectContainer target)
        {
            SetContainer(target);
            // The flag is set unconditionally, so applying this to a tire that is already worn
            // still reports success.
            Target.TreadsWorn = true;

            return true;
        }
    }
}
