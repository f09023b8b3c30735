using System;
using SaveGameSystem;

/// <summary>
/// Keeps a static reputation bonus, registered with SaveSystem, which is added to the per-region
/// reputation when totals are computed.
/// </summary>
public static class Reputation {

    static float _additionalReputation = 0;

    static Reputation() {
        SaveSystem.RegisterStaticsForSaving(typeof(Reputation));
    }

    public static float AdditionalReputation { get { return _additionalReputation; } set { _additionalReputation = value; } }

    public static void AddReputation(float amount) {
        _additionalReputation += amount;
    }

    public static int GetReputation() {
        // Covers the bonus only, not the regions. The cast truncates toward zero: 3.9 gives 3 and
        // -2.7 gives -2.
        return (int)_additionalReputation;
    }

    public static void Init() {
        _additionalReputation = 0;
    }

    public static float GetTotalReputation() {

        float total = _additionalReputation;
        
        // With no regions, the total is the bonus alone.
        if(Region.Regions != null) {
            Array.ForEach<Region>(Region.Regions, delegate(Region region) {
                total += region.CurrentReputation;
            });
        }

        return total;
    }
}
