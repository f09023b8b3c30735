/*
 * Scene singleton that tracks actions spent, reads repair progress from the current accident
 * vehicle, and turns both into a rating and end-of-mission rewards. Actions report through
 * LogAction, which adds their cost to the spent total. GetRating compares that total with the
 * summed par of all breakdowns. ExitMission completes the mission if the main breakdown is fixed,
 * or if an unfixable fault was identified and all parts are back on. It then updates platform
 * stats and returns to the menu. Progress properties read Core.AccidentVehicle.Current on every
 * access.
 */
using System.Linq;
using DalneRia.UI;
using UnityEngine;

namespace DalneRia
{
    public class MissionActionManager : MonoSingleton<MissionActionManager>
    {
        /// <summary>
        /// Returned by GetMissionEndInfo. It holds the reputation gained as members, the budget
        /// change that gain caused, and unlock text, which is always empty here.
        /// </summary>
        public struct MissionEndInfo
        {
            public float members;
            public int budget;
            public string unlocks;
        }

        /// <summary>
        /// The jack and spare-tire availability flags start as true and are only stored here.
        /// </summary>
        private bool _jackAvailable = true;
        public bool JackAvailable
        {
            get { return _jackAvailable; }
            set { _jackAvailable = value; }
        }

        private bool _spareTireAvailable = true;
        public bool SpareTireAvailable
        {
            get { return _spareTireAvailable; }
            set { _spareTireAvailable = value; }
        }

        private int _actionsSpent;
        public int ActionsSpent { get { return _actionsSpent; } }

        /// <summary>
        /// False while the vehicle has no main breakdown. GetRating relies on this check before it
        /// reads ParAmount.
        /// </summary>
        public bool IsCompleted { get { return Core.AccidentVehicle.Current.MainBreakdown != null && Core.AccidentVehicle.Current.MainBreakdown.IsFixed; } }

        public bool AllPartsAttached { get { return Core.AccidentVehicle.Current.TiresAttached && Core.AccidentVehicle.Current.SerpentineBeltAttached; } }

        public bool TiresAttached { get { return Core.AccidentVehicle.Current.TiresAttached; } }

        public bool SerpentineBeltAttached { get { return Core.AccidentVehicle.Current.SerpentineBeltAttached; } }

        public bool LightsOn { get { return Core.AccidentVehicle.Current.LightsOn; } }

        public bool DoorOpen { get { return Core.AccidentVehicle.Current.DoorOpen; } }

        public int TotalMinorBreakdownAmount { get { return Core.AccidentVehicle.Current.MinorBreakdowns.Count(); } }

        /// <summary>
        /// Minor objectives count as done when completed is at least total, which also holds when
        /// there are no minor breakdowns.
        /// </summary>
        public int CompletedMinorBreakdownAmount { get { return Core.AccidentVehicle.Current.MinorBreakdowns.Count(breakdown => breakdown.IsFixed); } }

        public int ParAmount
        {
            get
            {
                // Needs a main breakdown. For example, main par 4 plus minors of 2 and 3 gives a
                // par of 9.
                return Core.AccidentVehicle.Current.MainBreakdown.ActionPar + Core.AccidentVehicle.Current.MinorBreakdowns.Sum(breakdown => breakdown.ActionPar);
            }
        }

        private bool _unfixableIdentified;
        public bool UnfixableIdentified
        {
            get { return _unfixableIdentified; }
            set
            {
                // One-way latch: once true, any later set, including false, is ignored, so
                // LOG_UNFIXABLE is logged at most once.
                if (_unfixableIdentified)
                {
                    return;
                }

                _unfixableIdentified = value;
                if (value)
                {
                    ActionLog.LogAction(Language.Get("LOG_UNFIXABLE", "Parts"));
                }
            }
        }

        protected override void Awake()
        {
            // Copies the current mission's time of day and weather into the global Timer and
            // Weather state.
            Timer.CurrentState = Mission.CurrentMission.DayTime;
            Weather.CurrentWeather = Mission.CurrentMission.WeatherCondition;
        }

        protected override void Start()
        {
            // Set before calling base.Start so that the base start logic reads the false value.
            DontDestroy = false;
            base.Start();
        }

        public void LogAction(string actionDescription, int cost = 0)
        {
            // Cost defaults to 0, so free actions are logged without raising the spent total that
            // GetRating compares with par.
            _actionsSpent += cost;
            ActionLog.LogAction(actionDescription);
        }

        public void ExitMission()
        {
            // An identified unfixable fault ends the mission as complete only once every part is
            // reattached. Otherwise the player leaves for the menu without completing.
            if (IsCompleted || (UnfixableIdentified && AllPartsAttached))
            {
                Mission.CurrentMission.Complete(GetRating(CompletedMinorBreakdownAmount >= TotalMinorBreakdownAmount, AllPartsAttached));
				// Stats are touched only when the platform interface exists, and each change is
				// stored right away.
				if(Steamworks.SteamInterface != null) {
				int completedCampaignMissionAmount = Mission.CompletedMissions();
				Debug.Log("completed missions" + completedCampaignMissionAmount);
				Steamworks.SteamInterface.Stats.SetStat("ACH_COMPLETED_CAMPAIGN_MISSION_AMOUNT", completedCampaignMissionAmount);
			    Steamworks.SteamInterface.Stats.StoreStats();
			// Particular campaign completion counts unlock the named achievements. Counts between
			// or beyond them set nothing extra.
			if (completedCampaignMissionAmount == 4) {
				Steamworks.SteamInterface.Stats.SetAchievement("ACH_OPEN_2_REGION");
				Steamworks.SteamInterface.Stats.StoreStats();
			} 
			if (completedCampaignMissionAmount == 5) {
				Steamworks.SteamInterface.Stats.SetAchievement("ACH_UNLOCK_TOWTRUCK");
				Steamworks.SteamInterface.Stats.StoreStats();
			}
			if (completedCampaignMissionAmount == 6) {
				Steamworks.SteamInterface.Stats.SetAchievement("ACH_OPEN_3_REGION");
				Steamworks.SteamInterface.Stats.StoreStats();
			}
			if (completedCampaignMissionAmount == 7) {
				Steamworks.SteamInterface.Stats.SetAchievement("ACH_UNLOCK_HELICOPTER");
				Steamworks.SteamInterface.Stats.StoreStats();
			}
			if (completedCampaignMissionAmount == 9) {
				Steamworks.SteamInterface.Stats.SetAchievement("ACH_OPEN_4_REGION");
				Steamworks.SteamInterface.Stats.StoreStats();
			}
			if (completedCampaignMissionAmount == 10) {
				Steamworks.SteamInterface.Stats.SetAchievement("ACH_UNLOCK_TRUCKSERVICE");
				Steamworks.SteamInterface.Stats.StoreStats();
			}
			// At this completion count, the random-mission counter is read, raised by one and
			// stored.
			if(completedCampaignMissionAmount == 11){
				int completedRandomMissionAmount = 0;
				Steamworks.SteamInterface.Stats.GetStat("ACH_COMPLETED_RANDOM_MISSION_AMOUNT", out completedRandomMissionAmount);
				Debug.Log("random missions: " + completedRandomMissionAmount);
				Steamworks.SteamInterface.Stats.SetStat("ACH_COMPLETED_RANDOM_MISSION_AMOUNT", completedRandomMissionAmount + 1);
				Steamworks.SteamInterface.Stats.StoreStats();
			}
				}
		}

            // Reached on every exit, whether or not the mission was completed.
            GameManager.Instance.GameState = GameManager.State.Menu;
        }

        public Mission.Rating GetRating()
        {
            return GetRating(CompletedMinorBreakdownAmount >= TotalMinorBreakdownAmount, AllPartsAttached);
        }

        public Mission.Rating GetRating(bool minorObjectivesDone, bool allPartsAttached)
        {
            // Missing parts fail the mission regardless of repairs.
            if (!allPartsAttached)
            {
                return Mission.Rating.Fail;
            }

            // The rating is built as a count: one for the main fix, one for the minor objectives,
            // one for staying within par. It is then cast to Mission.Rating. For example, fixed
            // with minors done but 10 actions against par 9 gives 2.
            int rating = 0;
            if (IsCompleted)
            {
                rating++;
                if (minorObjectivesDone)
                {
                    rating++;
                }

                if (_actionsSpent <= ParAmount)
                {
                    rating++;
                }

                return (Mission.Rating)rating;
            }

            return (Mission.Rating)rating; // Fail
        }

        private float CalculateParScore(int reward, Mission.Rating rating)
        {
            // The rating is cast to its integer value, e.g. reward 10 at rating 3 scores 30.
            return reward*(int) rating;
        }

        public MissionEndInfo GetMissionEndInfo()
        {
            Mission mission = Mission.CurrentMission;
            Mission.Rating rating = GetRating(CompletedMinorBreakdownAmount >= TotalMinorBreakdownAmount, AllPartsAttached);

            float members = 0;
            // Only an improvement over the stored mission rating pays out, and only the
            // difference. For example, reward 10, new rating 3, old rating 1 gives 30 - 10 = 20
            // members.
            if (rating > mission.MissionRating)
            {
                members = CalculateParScore(mission.Reward, rating) - CalculateParScore(mission.Reward, mission.MissionRating);
            }

            // Budget is sampled before and after AddReputation, so budget reports exactly what
            // that call added to Budget.Available.
            int budget = Budget.Available;
            // Each call adds reputation, so this method changes state rather than being a plain
            // query.
            Reputation.AddReputation(members);
            int budgetReward = Budget.Available - budget;

            // Weather is re-rolled only once more than one mission has been completed.
            if (Mission.CompletedMissions() > 1)
            {
                Weather.RandomizeWeather();
            }

            return new MissionEndInfo { members = members, budget = budgetReward, unlocks = string.Empty };
        }
    }
}
