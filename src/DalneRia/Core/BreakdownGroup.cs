/*
 * Asset listing breakdown types with selection weights. Each type is stored as its full name
 * string, which Unity can serialize, and is resolved back to a Type on every lookup. Lookups
 * compare against that resolved Type. SetWeight updates an existing entry or adds one.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace DalneRia.Core
{
    [Serializable]
    public class BreakdownGroup : ScriptableObject
    {
        public enum GroupType
        {
            MainBreakdowns,
            MinorBreakdowns
        }

        [Serializable]
        public class BreakdownEntry
        {
            [HideInInspector]
            [SerializeField]
            private string _typeName;

            [SerializeField]
            private float _weight;

            public BreakdownEntry(Type breakdown, float weight)
            {
                _typeName = breakdown.FullName;
                _weight = weight;
            }

            public float Weight
            {
                get { return _weight; }
                set { _weight = value; }
            }

            public Type Type
            {
                // Type.GetType with a name that is not assembly-qualified searches only the
                // calling assembly and the core library, and returns null when nothing matches.
                get { return Type.GetType(_typeName); }
            }
        }

        public GroupType groupType;

        [SerializeField]
        public List<BreakdownEntry> breakdowns = new List<BreakdownEntry>();

        public int Count
        {
            get { return breakdowns.Count; }
        }

        public BreakdownEntry AddBreakdown(Type type, float weight)
        {
            // A null type adds nothing and returns null; there is no check for an existing entry
            // of the same type, so duplicates can be added.
            if (type == null) {
                return null; // Return early if the breakdown isn't found
            }

            var breakdown = new BreakdownEntry(type, weight);
            breakdowns.Add(breakdown);
            return breakdown;
        }

        public void RemoveBreakdown(Type type)
        {
            // Removes every entry that resolves to the type, duplicates included.
            breakdowns.RemoveAll(entry => entry.Type == type);
        }

        public bool ContainsBreakdown(Type type)
        {
            return breakdowns.Exists(entry => entry.Type == type);
        }

        public BreakdownEntry GetEntry(Type type)
        {
            // Returns the first matching entry, or null when none matches.
            return breakdowns.Find(entry => entry.Type == type);
        }

        public float GetWeight(Type type)
        {
            var entry = GetEntry(type);

            if (entry != null) {
                return entry.Weight;
            }

            return 0; // Returns early if there is no breakdown
        }

        public void SetWeight(Type type, float weight)
        {
            var entry = breakdowns.Find((ent) => ent.Type == type);

            // When no entry exists, a new one is added with this weight, so the assignment below
            // writes the same value again.
            entry = entry ?? AddBreakdown(type, weight);

            entry.Weight = weight;
        }
    }
}
