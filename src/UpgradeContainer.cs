/*
 * Holds the upgrade definitions in a ScriptableObject asset, loaded on first access from Resources
 * at Scriptable Objects/UpgradeContainer and then cached. Each entry pairs an Upgrade.Type with
 * its requirements and its list of levels, which the Upgrade constructor takes over.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

    public class UpgradeContainer : ScriptableObject
    {
        public const float DefaultUpgradeValue = 1f;
        public const string Path = "Scriptable Objects";
        public const string AssetName = "UpgradeContainer";
        
        private static UpgradeContainer _instance;
        public static UpgradeContainer Instance
        {
            get
            {
                // A failed load leaves _instance null, so the error is logged and the load is
                // retried on each later access; until then callers get null.
                if (_instance == null)
                {
                    _instance = Resources.Load<UpgradeContainer>(Path + "/" + AssetName);

                    if (_instance == null)
                        Debug.LogError("UpgradeContainer asset is not found! Create new Upgrade Container from Tools!");
                }
                return _instance;
            }
        }
        public List<UpgradeEntry> upgrades;

        /// <summary>
        /// Appends an entry with only its type set, an empty levels list and requirements 0. It
        /// does not check for an existing entry of that type, and the upgrades list must already
        /// exist.
        /// </summary>
        public UpgradeEntry AddUpgrade(Upgrade.Type type)
        {
            var upgrade = new UpgradeEntry() {type = type};
            upgrades.Add(upgrade);
            return upgrade;
        }

        [System.Serializable]
        public class UpgradeEntry
        {            
            public Upgrade.Type type;
            public int requirements;
            public List<Upgrade.UpgradeLevel> levels = new List<Upgrade.UpgradeLevel>();
            public bool showDetails = true;
        }
    }
