/*
 * Tracks purchased levels of upgrades and turns them into gameplay effects. Each Upgrade is built
 * from an UpgradeContainer entry and keeps its type, its requirements and its list of levels, each
 * level with an effect and a cost. The static Upgrades list holds them all and is registered with
 * SaveSystem in the static constructor. Static helpers look an upgrade up by type and fall back to
 * neutral defaults when none is found. PurchaseUpgrade reserves the next level's cost from Budget
 * before raising the level.
 */
using System.Collections.Generic;
using SaveGameSystem;

[SaveStaticFields(SaveGameSystem.Visibilities.Private)][SaveInstanceFields(SaveGameSystem.Visibilities.Private)]
public class Upgrade
{
    public enum Type
    {
        VehicleSlots,           // 0
        VehicleSpeed,           // 1
        VehicleFuelConsumption, // 2
        VehicleFuelCapacity,    // 3
        VehicleCapacity,        // 4
        VehiclePatrol,          // 5

        HelicopterSlots,        // 6
        HelicopterSpeed,        // 7
        HelicopterResolveRate,  // 8
        HelicopterCapacity,     // 9

        TruckSlots,             // 10
        TruckSpeed,             // 11
        TruckSpareParts,        // 12

        AirAmbulanceService,    // 13
        BannerCampaign,         // 14
        DrivingCourse,          // 15
        CustomerRelations,      // 16
        Mechanics,              // 17
        FuelEconomy,            // 18
        AdvancedLocalKnowledge, // 19
        AdvancedCustomerRelations, // 20
        AdvancedMechanics,      // 21
        AdvancedEmergencyMedicine, // 22
        PatrolTime, // 23
        RefuellingDeal //24
    }

    private const float DefaultMultiply = 1f;
    private const int DefaultIncrement = 0;
    private const int DefaultState = 0;
    /// <summary>
    /// Must be assigned before any static lookup, since GetUpgradeOfType calls Find on it directly.
    /// </summary>
    [IncludeInSave]
    private static List<Upgrade> _upgrades;
    private int _currentLevel;
    private readonly Type _type;
    private readonly int _requirements;
    private readonly List<UpgradeLevel> _levels;

    /// <summary>
    /// Runs once before the type is first used, registering its static fields with SaveSystem.
    /// </summary>
    static Upgrade()
    {
        SaveSystem.RegisterStaticsForSaving(typeof(Upgrade));
    }

    public static List<Upgrade> Upgrades
    {
        get { return _upgrades; }
        set { _upgrades = value; }
    }

    public Upgrade()
    {

    }
    
    /// <summary>
    /// Starts at level 0, where every effect getter returns its default. It keeps the entry's
    /// levels list itself rather than a copy, so edits to that list show here.
    /// </summary>
    public Upgrade(UpgradeContainer.UpgradeEntry entry)
    {

        _currentLevel = 0;
        _type = entry.type;
        _requirements = entry.requirements;
        _levels = entry.levels;
    }

    /// <summary>
    /// Returns the first upgrade of the type, or null when none exists.
    /// </summary>
    public static Upgrade GetUpgradeOfType(Type type)
    {
        return Upgrades.Find(upgrade => upgrade.UpgradeType == type);
    }

    /// <summary>
    /// When no upgrade of the type exists, these helpers return neutral values: multiplier 1,
    /// increment 0, state false, cost 0 and requirements 0.
    /// </summary>
    public static float GetUpgradeMultiplyEffect(Type type)
    {        
        var upgrade = GetUpgradeOfType(type);
        return upgrade != null ? upgrade.GetMultiplyEffect() : DefaultMultiply;
    }
    public static int GetUpgradeIncrementEffect(Type type)
    {
        var upgrade = GetUpgradeOfType(type);
        // The cast truncates the level's float effect toward zero, so 2.7 becomes 2.
        return upgrade != null ? (int) upgrade.GetIncrementEffect() : DefaultIncrement;
    }
    public static bool GetUpgradeStateEffect(Type type)
    {
        var upgrade = GetUpgradeOfType(type);
        // Any positive effect counts as on; level 0 returns 0 and so reads as off.
        return upgrade != null && upgrade.GetStateEffect() > DefaultState;
    }

    public static int GetUpgradeCost(Type type)
    {
        var upgrade = GetUpgradeOfType(type);
        return upgrade != null ? upgrade.GetCost() : 0;
    }

    public static int GetUpgradeRequirements(Type type)
    {
        var upgrade = GetUpgradeOfType(type);
        return upgrade != null ? upgrade.Requirements : 0;
    }

    /// <summary>
    /// Unlike the other lookups it has no null fallback, so the type must be present in Upgrades. A
    /// maxed upgrade is refused before any money is reserved. The level rises only when the budget
    /// reservation succeeds.
    /// </summary>
    public static bool PurchaseUpgrade(Type type)
    {
        var upgrade = GetUpgradeOfType(type);
        if (upgrade.IsMaxed)
            return false;
        if (!Budget.ReserveBudget(upgrade.GetCost()))
            return false;
        upgrade.IncreaseLevel();
        return true;
    }

    public int Level
    {
        get { return _currentLevel; }
    }

    public Type UpgradeType
    {
        get { return _type; }
    }

    public int Requirements
    {
        get { return _requirements; }
    }

    /// <summary>
    /// Level counts purchased levels, so it equals Levels once all are bought. With no levels list
    /// both are 0, and the upgrade is maxed from the start.
    /// </summary>
    public bool IsMaxed
    {
        get { return Level == Levels; }
    }

    /// <summary>
    /// Index of the last level entry, or -1 for an empty list.
    /// </summary>
    public int MaxLevel
    {
        get { return Levels - 1; }
    }

    public int Levels
    {
        get { return _levels != null ? _levels.Count : 0; }
    }

    /// <summary>
    /// Level n reads the effect of entry n - 1; level 0 has no entry and returns the default. The
    /// increment and state getters follow the same rule.
    /// </summary>
    public float GetMultiplyEffect()
    {
        var index = _currentLevel - 1;
        return index >= 0 ? _levels[index].effect : DefaultMultiply;
    }

    public float GetIncrementEffect()
    {
        var index = _currentLevel - 1;
        return index >= 0 ? _levels[index].effect : DefaultIncrement;
    }

    public float GetStateEffect()
    {
        var index = _currentLevel - 1;
        return index >= 0 ? _levels[index].effect : DefaultState;
    }

    /// <summary>
    /// Returns the price of the next level, the entry at the current level. With costs 100, 200 and
    /// 300, level 0 costs 100 and level 1 costs 200. Level 3 exceeds MaxLevel 2, so the cost is 0.
    /// </summary>
    public int GetCost()
    {
        return _currentLevel > MaxLevel ? 0 : _levels[_currentLevel].cost;
    }

    /// <summary>
    /// Guards direct calls so the level cannot go past Levels.
    /// </summary>
    public void IncreaseLevel()
    {
        if (IsMaxed)
            return;
        _currentLevel++;
    }

    /// <summary>
    /// One purchasable step. Its effect is read as a multiplier, an increment or an on/off value,
    /// depending on which getter the caller uses.
    /// </summary>
    [System.Serializable]
    public class UpgradeLevel
    {
        public float effect;
        public int cost;
    }
}
