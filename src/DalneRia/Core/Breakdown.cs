/*
 * Abstract base for a vehicle fault. Subclasses supply severity, id, fixed and revealed state and
 * the Apply step. Defaults are an action par of 0, the id for both dialogue and description keys,
 * and every spawn location.
 */
using System;
using UnityEngine;

namespace DalneRia.Core
{
    public abstract class Breakdown
    {
        public enum SeverityLevel
        {
            Minor = 0,
            Major = 1,
            Unfixable = 2
        }

        /// <summary>
        /// Values are bit flags; All is 3 (Road 1 | Parked 2), so a location is allowed when its
        /// bit is set in AllowedSpawnLocations.
        /// </summary>
        [Flags]
        public enum SpawnLocation
        {
            Road = 1,
            Parked = 1 << 1,
            All = Road | Parked
        }

        public abstract SeverityLevel Severity { get; }

        public abstract string StringId { get; }

        public abstract bool IsFixed { get; }

        public abstract bool IsRevealed { get; }

        /// <summary>
        /// The bool result reports whether applying to the container succeeded; its meaning on
        /// false is up to the caller.
        /// </summary>
        public abstract bool Apply(IVehicleObjectContainer target);

        public virtual int ActionPar { get { return 0; } }

        public virtual string DialogueKey { get { return StringId; } }

        public virtual string DescriptionKey { get { return StringId; } }

        public virtual SpawnLocation AllowedSpawnLocations
        {
            get { return SpawnLocation.All; }
        }
    }
}
