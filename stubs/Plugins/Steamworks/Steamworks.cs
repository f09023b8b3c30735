// Plain stand-in for the Steam integration wrapper (the Steamworks class): no Steam client runs here,
// so SteamInterface is null and every call the game guards with it is skipped.
/// <summary>
/// Access to the Steam client, null when none runs.
/// </summary>
public static class Steamworks
{
    public class Interface
    {
        private readonly StatsInterface _stats = new StatsInterface();

        public StatsInterface Stats
        {
            get { return _stats; }
        }
    }

    /// <summary>
    /// The player's Steam statistics and achievements.
    /// </summary>
    public class StatsInterface
    {
        public void GetStat(string name, out int value)
        {
            value = 0;
        }

        public void SetStat(string name, int value)
        {
        }

        public void SetAchievement(string name)
        {
        }

        public void StoreStats()
        {
        }
    }

    public static Interface SteamInterface
    {
        get { return null; }
    }
}
