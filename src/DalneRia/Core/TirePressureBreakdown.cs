using DalneRia.Serialization;
using UnityEngine;

namespace DalneRia.Core
{
    /// <summary>
    ///   Describes the breakdown for an incorrect tire pressure
    /// </summary>
    [SaveGameSystem.SaveInstanceFields(SaveGameSystem.Visibilities.None)]
    [BreakdownInfo("Tire pressure wrong", IsMinor = true)]
    public class TirePressureBreakdown : Breakdown<Tire>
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
            get { return "TIRE_PRESSURE"; }
        }

        /// <summary>
        ///   Gets a value indicating if the breakdown is fixed
        /// </summary>
        public override bool IsFixed
        {
            // A pressure of 1 counts as correct, within a 0.001 tolerance to absorb float rounding
            // from repeated adjustments.
            get { return Mathf.Abs(Target.Pressure - 1f) < 0.001; }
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
        ///   Applies the wrong tire pressure behavior to a container of
        ///   vehicle objects, if the tire currently has the correct pressure.
        /// </summary>
        public override bool Apply(IVehicleObjectContainer target)
        {
            // The container is set before the pressure check, so Target refers to this container's
            // tire even when false is returned.
            SetContainer(target);

            //Target has non-default pressure
            if (!Target.HasCorrectPressure)
                return false;

            //Generate new pressure within valid range
            var pressureModifier = Random.Range(0.2f, 0.3f);

            // The int overload of Random.Range excludes its maximum, so this picks 0 or 1 with
            // equal odds. From a pressure of 1 the result lies between 1.2 and 1.3 or between 0.7
            // and 0.8, well outside the IsFixed tolerance.
            if (Random.Range(0, 2) == 0)
                Target.Pressure += pressureModifier;
            else
                Target.Pressure -= pressureModifier;
            
            // Reaching here means the tire held the correct pressure, so a tire that is already
            // off is never pushed further.
            return true;
        }
    }
}
