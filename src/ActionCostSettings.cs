/*
 * Asset data for ActionCosts: a fallback cost plus a list of name-to-cost entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActionCostSettings : ScriptableObject 
{
    [Serializable]
    public class Entry
    {
        public string name;
        public int cost;
    }

    public int defaultCost;
    public List<Entry> entries;
}
