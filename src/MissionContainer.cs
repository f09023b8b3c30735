/*
 * ScriptableObject asset listing mission definitions, loaded lazily from Resources through
 * Instance. Each MissionData keeps its breakdown types as name strings and converts them back to
 * System.Type on every read of MainBreakdown or MinorBreakdowns.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class MissionContainer : ScriptableObject
{
    public const string Path = "Scriptable Objects";
    public const string AssetName = "MissionContainer";

    [Serializable]
    public class MissionData
    {
        [HideInInspector]
        public int mainTypeIndex;

        public string nameKey;
        public string descKey;

        public int requiredMembers;
        public DalneRia.Mission.Scenery scenery;
        public Timer.DayTime time;
        public Weather.Condition weather;
        public DalneRia.Customer.Gender gender;
        public DalneRia.UI.BreakdownVehicle.Model model;
        public int reward;
        // The reason why we are storing names instead of types is because
        // the Unity Editor does not support serializing Type
        // We then use the names to retrieve actual types by using System.Type.GetType
        public string _mainBreakdownName;
        public string[] _minorBreakdownNames;
        [HideInInspector]
        public List<int> minorTypeIndeces = new List<int>();

        public Type MainBreakdown
        {
            // Type.GetType returns null when the name cannot be resolved. The setter stores
            // FullName without an assembly, so such names resolve only from the calling assembly
            // or mscorlib.
            get { return Type.GetType(_mainBreakdownName); }
            set { _mainBreakdownName = value.FullName; }
        }

        public Type[] MinorBreakdowns
        {
            get
            {
                // Builds a new array on every read, in the order of the stored names. Any name
                // that cannot be resolved gives a null entry.
                Type[] types = new Type[_minorBreakdownNames.Length];
                for (int i = 0; i < types.Length; i++)
                {
                    types[i] = Type.GetType(_minorBreakdownNames[i]);
                }

                return types;
            }

            set
            {
                _minorBreakdownNames = new string[value.Length];
                for (int i = 0; i < _minorBreakdownNames.Length; i++)
                {
                    _minorBreakdownNames[i] = value[i].FullName;
                }
            }
        }
    }

    [SerializeField]
    public int missionCount;

    [SerializeField]
    public List<MissionData> missions;

    private static MissionContainer _instance;
    /// <summary>
    /// Lazy load. While the asset is missing, each access retries the load, logs the error again
    /// and returns null.
    /// </summary>
    public static MissionContainer Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Resources.Load<MissionContainer>(Path + "/" + AssetName);

                if (_instance == null)
                {
                    Debug.LogError(AssetName + " asset is not found! Create new Mission Container from Tools!");
                }
            }
            return _instance;
        }
    }
}
