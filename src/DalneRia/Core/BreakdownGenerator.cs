/*
 * Picks breakdown types at random from a BreakdownGroup asset and creates instances of them.
 * Callers pass a group or null, and null falls back to a default group loaded from Resources.
 * Selection is either uniform over the entries or proportional to each entry's Weight. The chosen
 * Type is instantiated through Activator.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using System;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace DalneRia.Core
{
    public static class BreakdownGenerator
    {
        private const string DefaultBreakdownsLocation = "Breakdowns/DefaultBreakdowns";
        private const string DefaultMinorLocation = "Breakdowns/DefaultMinorBreakdowns";

        /// <summary>
        /// Loads the asset on every access; a failed load is logged and null is returned.
        /// </summary>
        public static BreakdownGroup DefaultBreakdowns
        {get
            {
                var resourceBreakdowns
                    = Resources.Load(DefaultBreakdownsLocation) as BreakdownGroup;
                if (resourceBreakdowns == null) {
                    Debug.LogError("Resource " + DefaultBreakdownsLocation + " could not be loaded");
                }

                return resourceBreakdowns;
            }}

        public static BreakdownGroup DefaultMinorBreakdowns
        {get
            {
                var resourceBreakdowns
                    = Resources.Load(DefaultMinorLocation) as BreakdownGroup;
                if (resourceBreakdowns == null) {
                    Debug.LogError("Resource " + DefaultMinorLocation + " could not be loaded");
                }

                return resourceBreakdowns;
            }}

        public static Breakdown GetRandomBreakdown(bool useWeights = true)
        {
            return GetRandomBreakdown(null, useWeights);
        }

        public static Breakdown GetRandomBreakdown(BreakdownGroup group, bool useWeights = true)
        {
            group = group ?? DefaultBreakdowns;
            var breakdownType = useWeights ? GetWeightedRandom(group) : GetPureRandom(group);
            return InstantiateBreakdown(breakdownType);
        }

        /// <summary>
        /// Duplicate draws are skipped, not redrawn, so the array can be shorter than amount:
        /// drawing A, A, B for amount 3 yields [A, B].
        /// </summary>
        public static Breakdown[] GetRandomMinorBreakdowns(BreakdownGroup group, int amount = 1, bool useWeights = true)
        {
            group = group ?? DefaultMinorBreakdowns;
            var breakdowns = new List<Breakdown>(amount);

            for (var i = 0; i < amount; i++) {
                var breakdownType = useWeights ? GetWeightedRandom(group) : GetPureRandom(group);

                if (breakdowns.All(b => b.GetType() != breakdownType)) {
                    breakdowns.Add(InstantiateBreakdown(breakdownType));
                }
            }

            return breakdowns.ToArray();
        }

        private static Type GetPureRandom(BreakdownGroup group)
        {
            // The int overload of Random.Range excludes the upper bound, so the index stays within
            // the list.
            var index = Random.Range(0, group.breakdowns.Count);
            return group.breakdowns[index].Type;
        }

        /// <summary>
        /// Roulette selection: with weights 1 and 3 the total is 4. A draw of 2.5 passes the first
        /// entry at a running sum of 1 and stops at the second, where the sum reaches 4.
        /// </summary>
        private static Type GetWeightedRandom(BreakdownGroup group)
        {
            var totalWeight = 0f;
            foreach (var breakdown in group.breakdowns) {
                totalWeight += breakdown.Weight;
            }

            var randomNumber = Random.Range(0, totalWeight);
            var partialWeight = 0f;

            foreach (var breakdown in group.breakdowns) {
                partialWeight += breakdown.Weight;
                if (partialWeight >= randomNumber) {
                    return breakdown.Type;
                }
            }

            // Fallback to the first entry when no running sum reaches the draw.
            return group.breakdowns[0].Type;
        }

        private static Breakdown InstantiateBreakdown(Type breakdownType)
        {
            // CreateInstance needs a public parameterless constructor; the as cast gives null if
            // the type does not derive from Breakdown.
            return Activator.CreateInstance(breakdownType) as Breakdown;
        }
    }
}
