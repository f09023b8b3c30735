/*
 * Loads the cost asset from Resources in the static constructor and copies its entries into a
 * name-keyed dictionary. Get then answers lookups, falling back to the asset's default cost for
 * unknown names. If the asset is missing, an error is logged and every lookup returns 0.
 */
using System.Collections.Generic;
using DalneRia.Actions;
using UnityEngine;

public static class ActionCosts
{
    public const string Path = "Scriptable Objects";
    public const string AssetName = "ActionCosts";

    private static int _defaultCost;
    private static readonly Dictionary<string, int> Costs;

    static ActionCosts()
    {
        Costs = new Dictionary<string, int>();
        Init();
    }

    public static void Init()
    {
        ActionCostSettings settings = Resources.Load(Path + "/" + AssetName) as ActionCostSettings;
        if (settings == null)
        {
            Debug.LogError(AssetName + " asset is not found! Create new " + AssetName + " from Tools!");
            return;
        }

        _defaultCost = settings.defaultCost;
        foreach (ActionCostSettings.Entry entry in settings.entries)
        {
            // Duplicate entry names make Dictionary.Add throw, which stops the load partway.
            Costs.Add(entry.name, entry.cost);
        }
    }

    public static int Get(string name)
    {
        if (Costs.ContainsKey(name))
        {
            return Costs[name];
        }

        return _defaultCost;
    }

    public static int Get(VehicleAction action)
    {
        // Uses the action's Name, so actions whose names depend on state resolve to different
        // costs.
        return Get(action.Name);
    }
}
