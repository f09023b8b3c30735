/*
 * Adds a typed target to a breakdown, chosen from a container by index. Only the index is saved;
 * the object reference is excluded and must be resolved again by SetContainer after a load. Until
 * SetContainer runs, reading Target logs an error and returns null.
 */
using System.Linq;

using UnityEngine;
using SaveGameSystem;

namespace DalneRia.Core
{
    [SaveGameSystem.SaveInstanceFields(Visibilities.None)]
    public abstract class Breakdown<T> : Breakdown where T : class, IVehicleObject
    {
        [ExcludeFromSave]
        private T _target;

        /// <summary>
        /// -1 means no target chosen yet; any value of zero or more is reused, so a loaded
        /// breakdown keeps the same target.
        /// </summary>
        [IncludeInSave]
        private int _targetIndex = -1;

        public T Target
        {
            get
            {
                if (_target == null)
                    Debug.LogError("Target is null. Was SetContainer called?");

                return _target;
            }
            private set { _target = value; }
        }

        protected void SetContainer(IVehicleObjectContainer container)
        {
            // A random index is drawn only on first use. Unity's int Random.Range excludes its
            // upper bound, so with 4 matching objects the index is 0 to 3.
            if (_targetIndex < 0)
            {
                var count = container.GetObjectsOfType<T>().Count();
                _targetIndex = Random.Range(0, count);
            }

            // The index is resolved on every call, so calling this again with another container
            // rebinds Target without re-rolling.
            Target = container.GetObjectByIndex<T>(_targetIndex);
        }
    }
}
