using System;
using System.Collections.Generic;
using System.Linq;
using DalneRia.Core;
using DalneRia.UI;
using SaveGameSystem;
using Random = UnityEngine.Random;

namespace DalneRia
{
    /// <summary>
    /// A repair mission: where it happens, when, whose vehicle and what is wrong with it. The
    /// campaign missions come from the MissionContainer asset; a random mission draws its
    /// breakdowns from the default pools. The campaign, with each mission's breakdowns and best
    /// rating, is saved with the game.
    /// </summary>
    [SaveStaticFields(Visibilities.None)]
    [SaveInstanceFields(Visibilities.Private)]
    public class Mission
    {
        /// <summary>
        /// The mission scene is "Mission_" + the value's name.
        /// </summary>
        public enum Scenery
        {
            Countryside,
            City
        }

        /// <summary>
        /// The stars earned, 0 to 3; each value also goes by the second name some callers use.
        /// </summary>
        public enum Rating
        {
            Fail = 0,
            OneStar = 1,
            TwoStar = 2,
            Good = 3
        }

        private const string RandomNameKey = "RANDOM_MISSION_NAME";
        private const string RandomDescriptionKey = "RANDOM_MISSION_DESCRIPTION";
        private const int RandomReward = 50;
        private const int MaxRandomMinorBreakdowns = 3;

        /// <summary>
        /// Where the vehicle stands in each scenery, indexed by (int)Scenery: only breakdowns
        /// allowed there are drawn for a random mission.
        /// </summary>
        private static readonly Breakdown.SpawnLocation[] SceneryLocations =
            { Breakdown.SpawnLocation.Road, Breakdown.SpawnLocation.Parked };

        private static readonly string[] SceneryThumbnails = { "thumb_scenery_countryside", "thumb_scenery_city" };
        private static readonly string[] SceneryNameKeys = { "SCENERY_COUNTRYSIDE", "SCENERY_CITY" };

        /// <summary>
        /// Indexed by (int)Customer.Gender.
        /// </summary>
        private static readonly string[] GenderThumbnails = { "thumb_customer_female", "thumb_customer_male" };

        /// <summary>
        /// Indexed by (int)BreakdownVehicle.Model.
        /// </summary>
        private static readonly string[] ModelThumbnails = { "thumb_vehicle_hatchback", "thumb_vehicle_sedan", "thumb_vehicle_van" };

        /// <summary>
        /// The campaign, null until Init.
        /// </summary>
        [IncludeInSave]
        private static Mission[] _missions;

        private static Mission _currentMission;

        private readonly string _nameKey;
        private readonly string _descriptionKey;
        private readonly int _requiredMembers;
        private readonly Scenery _scenery;
        private readonly Timer.DayTime _dayTime;
        private readonly Weather.Condition _weather;
        private readonly Customer.Gender _gender;
        private readonly BreakdownVehicle.Model _model;
        private readonly int _reward;

        /// <summary>
        /// Created once with the mission, so the same parts fail each time it is played.
        /// </summary>
        private readonly Breakdown _mainBreakdown;
        private readonly Breakdown[] _minorBreakdowns;

        private Rating _rating;
        private bool _completed;

        static Mission()
        {
            SaveSystem.RegisterStaticsForSaving(typeof(Mission));
        }

        /// <summary>
        /// For the save system, which rebuilds the missions.
        /// </summary>
        private Mission()
        {
        }

        private Mission(MissionContainer.MissionData data)
        {
            _nameKey = data.nameKey;
            _descriptionKey = data.descKey;
            _requiredMembers = data.requiredMembers;
            _scenery = data.scenery;
            _dayTime = data.time;
            _weather = data.weather;
            _gender = data.gender;
            _model = data.model;
            _reward = data.reward;
            _mainBreakdown = (Breakdown)Activator.CreateInstance(data.MainBreakdown);
            _minorBreakdowns = data.MinorBreakdowns.Select(type => (Breakdown)Activator.CreateInstance(type)).ToArray();
        }

        /// <summary>
        /// A random mission in the scenery: random time, weather, customer and vehicle, a main
        /// breakdown and one to three minor ones from the default pools that can happen there, none
        /// of the main one's fault (a low coolant would fill an overheating engine's empty tank).
        /// </summary>
        public Mission(Scenery scenery)
        {
            Breakdown.SpawnLocation location = SceneryLocations[(int)scenery];

            _nameKey = RandomNameKey;
            _descriptionKey = RandomDescriptionKey;
            _scenery = scenery;
            _dayTime = Timer.GetRandomTime();
            _weather = Weather.GetRandomWeather();
            _gender = RandomValue<Customer.Gender>();
            _model = RandomValue<BreakdownVehicle.Model>();
            _reward = RandomReward;

            do
            {
                _mainBreakdown = BreakdownGenerator.GetRandomBreakdown();
            }
            while ((_mainBreakdown.AllowedSpawnLocations & location) == 0);

            _minorBreakdowns = BreakdownGenerator.GetRandomMinorBreakdowns(null, Random.Range(1, MaxRandomMinorBreakdowns + 1))
                .Where(breakdown => (breakdown.AllowedSpawnLocations & location) != 0 && breakdown.StringId != _mainBreakdown.StringId)
                .ToArray();
        }

        /// <summary>
        /// The mission being played, or about to be.
        /// </summary>
        public static Mission CurrentMission
        {
            get { return _currentMission; }
            set { _currentMission = value; }
        }

        /// <summary>
        /// The campaign in its order, null before a game exists.
        /// </summary>
        public static Mission[] Missions
        {
            get { return _missions; }
        }

        public Breakdown MainBreakdown
        {
            get { return _mainBreakdown; }
        }

        public Breakdown[] MinorBreakdowns
        {
            get { return _minorBreakdowns; }
        }

        public string NameKey
        {
            get { return _nameKey; }
        }

        public string DescriptionKey
        {
            get { return _descriptionKey; }
        }

        public Scenery MissionScenery
        {
            get { return _scenery; }
        }

        public Timer.DayTime DayTime
        {
            get { return _dayTime; }
        }

        public Weather.Condition WeatherCondition
        {
            get { return _weather; }
        }

        public Customer.Gender Gender
        {
            get { return _gender; }
        }

        public BreakdownVehicle.Model Model
        {
            get { return _model; }
        }

        /// <summary>
        /// Members earned per star.
        /// </summary>
        public int Reward
        {
            get { return _reward; }
        }

        public int RequiredMembers
        {
            get { return _requiredMembers; }
        }

        /// <summary>
        /// Open once the club has the required members.
        /// </summary>
        public bool Available
        {
            get { return Reputation.GetTotalReputation() >= _requiredMembers; }
        }

        /// <summary>
        /// The best rating so far.
        /// </summary>
        public Rating MissionRating
        {
            get { return _rating; }
        }

        /// <summary>
        /// Builds the campaign from the MissionContainer asset, nothing completed yet.
        /// </summary>
        public static void Init()
        {
            List<MissionContainer.MissionData> missions = MissionContainer.Instance.missions;
            _missions = new Mission[missions.Count];
            for (int i = 0; i < _missions.Length; i++)
            {
                _missions[i] = new Mission(missions[i]);
            }
        }

        public static int CompletedMissions()
        {
            return _missions == null ? 0 : _missions.Count(mission => mission._completed);
        }

        /// <summary>
        /// The number of campaign missions, from the asset, so it is known before a game exists.
        /// </summary>
        public static int MissionAmount()
        {
            return MissionContainer.Instance.missions.Count;
        }

        /// <summary>
        /// Whether an open campaign mission has not been completed yet.
        /// </summary>
        public static bool HasNewMissions()
        {
            return _missions != null && _missions.Any(mission => mission.Available && !mission._completed);
        }

        public static string GetSceneryThumbnail(Scenery scenery)
        {
            return SceneryThumbnails[(int)scenery];
        }

        public static string GetSceneryNameKey(Scenery scenery)
        {
            return SceneryNameKeys[(int)scenery];
        }

        public static string GetGenderThumbnail(Customer.Gender gender)
        {
            return GenderThumbnails[(int)gender];
        }

        public static string GetModelThumbnail(BreakdownVehicle.Model model)
        {
            return ModelThumbnails[(int)model];
        }

        /// <summary>
        /// Marks the mission completed and keeps the rating if it is the best so far.
        /// </summary>
        public void Complete(Rating rating)
        {
            _completed = true;
            if (rating > _rating)
            {
                _rating = rating;
            }
        }

        private static T RandomValue<T>()
        {
            Array values = Enum.GetValues(typeof(T));
            return (T)values.GetValue(Random.Range(0, values.Length));
        }
    }
}
