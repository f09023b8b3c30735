/*
 * Holds the current player's data as one static instance and builds a fresh game state.
 * CreateNewData replaces that instance, resets each static game system, fills the upgrade,
 * building and tutorial lists, then raises DataCreated. Instance methods track which tutorials
 * were shown and buy or sell units against the budget.
 */
using SaveGameSystem;
using System;

[SaveInstanceFields(Visibilities.All)]
[SaveStaticFields(Visibilities.None)]
public class PlayerData {

    [IncludeInSave]
    private static PlayerData _data;

    public static event Action<PlayerData> DataCreated;

    public static PlayerData Current { get { return _data; } }

    private bool[] _tutorials;

    /// <summary>
    /// Private, so code outside this class cannot construct instances; CreateNewData builds them
    /// here.
    /// </summary>
    private PlayerData() {
    }

    static PlayerData() {
        // Runs before first access to any static member, so the type is registered with SaveSystem
        // before Current is read.
        SaveSystem.RegisterStaticsForSaving(typeof(PlayerData));
    }

    public static void CreateNewData() {

        // Assigned first, so Current already returns the new instance during the Init calls and
        // the event below.
        _data = new PlayerData();
        Reputation.Init();
        Budget.Init();
        Region.Init();
        Weather.Init();
        Timer.Init();
        DalneRia.Mission.Init();
        Unit.Init();

        _data.InitializeUpgradeLevels();
        _data.InitializeTutorials();
        _data.InitializeBuildings();

        if (DataCreated != null) {
            DataCreated(_data);
        }
    }

    public bool IsTutorialShown(Tutorial.Type type) {
        // Indexes by the enum's integer value, so Tutorial.Type values must run from 0 to count-1.
        return _tutorials[(int)type];
    }

    public void SetTutorial(Tutorial.Type type, bool state) {
        _tutorials[(int)type] = state;
    }

    public void CreateUnit<T>(int amount) where T : Unit {
        for (int i = 0; i < amount; i++) {
            // T needs a public parameterless constructor; this method sets only the state and does
            // not store the new unit.
            T unit = (T)Activator.CreateInstance(typeof(T));
            unit.CurrentState = Unit.State.Unassigned;
        }
    }

    private int RemoveUnit<T>(int amount) where T : Unit {
        int amountRemoved = 0;

        Unit[] unitsToRemove = Unit.GetUnitsInState<T>(Unit.State.Unassigned);
        // Stops at amount or at the number of unassigned units, whichever is smaller; asking for 3
        // with only 2 unassigned removes 2.
        for (int i = 0; i < unitsToRemove.Length && i < amount; i++) {
            Unit.Units.Remove((unitsToRemove[i]));
            amountRemoved++;
        }
        Unit.Units.TrimExcess();
        return amountRemoved;
    }

    public bool PurchaseUnit<T>(int cost, int amount = 1) where T : Unit {
        // Reserves the whole batch first; if that fails, nothing is created.
        if (!Budget.ReserveBudget(amount * cost)) {
            return false;
        }
        
        CreateUnit<T>(amount);

        // Both Steam stats receive the total count of all units, not only units of type T.
        if (Steamworks.SteamInterface != null) {
            Steamworks.SteamInterface.Stats.SetStat("ACH_UNIT_AMOUNT_3", Unit.Units.Count);
            Steamworks.SteamInterface.Stats.SetStat("ACH_UNIT_AMOUNT_12", Unit.Units.Count);
            Steamworks.SteamInterface.Stats.StoreStats();
        }

        return true;
    }

    public bool SellUnit<T>(int cost, int amount = 1) where T : Unit {

        int removed = RemoveUnit<T>(amount);

        if (removed <= 0) {
            return false;
        }

        // The refund uses the number actually removed; 2 of 3 requested at cost 100 releases 200.
        Budget.ReleaseBudget(removed * cost);
        return true;
    }

    private void InitializeTutorials() {
        _tutorials = new bool[Enum.GetValues(typeof(Tutorial.Type)).Length];
        for (int i = 0; i < _tutorials.Length; i++) {
            _tutorials[i] = false;
        }
    }

    private void InitializeUpgradeLevels() {
        Upgrade.Upgrades = new System.Collections.Generic.List<Upgrade>();
        foreach(UpgradeContainer.UpgradeEntry entry in UpgradeContainer.Instance.upgrades) {
            Upgrade.Upgrades.Add(new Upgrade(entry));
        }
    }

    private void InitializeBuildings() {
        Building.Buildings = new System.Collections.Generic.List<Building>();
        foreach (BuildingContainer.BuildingEntry entry in BuildingContainer.Instance.buildings) {
            Building.Buildings.Add(new Building(entry));
        }
    }
}
