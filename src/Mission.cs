/*
 * Shared base for timed missions. RemainingTicks and CompletedTicks are clamped to 0..MaxTicks,
 * and State says whether the timer is counting down unattended or being worked. Complete turns the
 * current rating into a region score, a Steam stat step and removal from the district. Subclasses
 * supply the tick logic in OnTick and call Complete from their end or fail paths.
 */
using UnityEngine;
using SaveGameSystem;

[SaveInstanceFields(Visibilities.All)]
public abstract class Mission : Location
{
	public enum State
	{
		Decrease,
		Increase
	};

	public enum Rating
	{
		Fail = 0,
		Bad = 1,
		Ok = 2,
		Good = 3,

	};

	protected int _rating;

	protected bool _completed;

	protected State _state;

	protected int _remainingTicks;
	protected int _completedTicks;

	const LocalizationSheets.Sheet RatingSheet = LocalizationSheets.Sheet.Map;

	static readonly string[] RatingKeys = {	"MISSION_FAILED", 
											"MISSION_COMPLETED_BAD",
											"MISSION_COMPLETED_OK", 
											"MISSION_COMPLETED_GOOD"};

	protected Mission(Vector3 position, District district) : base(district)
	{
		// Rating field starts at -2 and is never read.
		_rating = -2;
		_completedTicks = 0;

		_state = State.Decrease;
		_position = position;
	}

	protected Mission():base()
	{}

	public static Mission[] GetMissions()
	{
		// Returns null, not an empty array, when no region is loaded.
		return Region.Current == null ? null : Region.Current.Missions.ToArray(); 
	}

	public virtual MusicManager.Sound CreatedSound
	{
		get
		{
			return MusicManager.Sound.NewBreakdownMission;
		}
	}

	public string DescriptionKey
	{
		get;
		protected set;
	}

	public State MyState
	{
		get
		{
			return _state;
		}

		set
		{
			_state = value;
		}
	}

	public virtual bool InDanger
	{
		get
		{
			// True only while the mission is unattended and out of time.
			return _state == State.Decrease && _remainingTicks <= 0;
		}
	}

	public int RemainingTicks
	{
		get
		{
			return _remainingTicks;
		}

		protected set
		{
			// Example: with MaxTicks 30, setting 35 stores 30 and setting -1 stores 0.
			_remainingTicks = Mathf.Clamp(value, 0, MaxTicks);
		}
	}

	public int CompletedTicks
	{
		get
		{
			return _completedTicks;
		}

		protected set
		{
			_completedTicks = Mathf.Clamp(value, 0, MaxTicks);
		}
	}

	public virtual int MaxTicks
	{
		get
		{
			return 30;
		}
	}

	public virtual void OnTick()
	{
	}

	public void Complete()
	{
		Rating rating = GetRating();

		MonoSingleton<RegionController>.Instance.AddRating(rating);

		// Failed missions don't count toward the Steam completion stat; every other rating adds
		// one and stores the stats.
		if (Steamworks.SteamInterface!=null && rating != Rating.Fail)
		{
			int currentMissionsCompleted;
			Steamworks.SteamInterface.Stats.GetStat("ACH_COMPLETED_MAP_MISSIONS_AMOUNT",out currentMissionsCompleted);
		
			Steamworks.SteamInterface.Stats.SetStat("ACH_COMPLETED_MAP_MISSIONS_AMOUNT",currentMissionsCompleted+1);
			Steamworks.SteamInterface.Stats.StoreStats();
		}

		MyDistrict.RemoveMission(this);
	}

	/// <summary>
	/// Example with MaxTicks 30: 0 left is Bad if attended, 1..15 Ok, 16..30 Good. An unattended,
	/// unfinished mission is Fail.
	/// </summary>
	public Rating GetRating()
	{
		if (_remainingTicks <= 0)
		{
			return _completed || _state == State.Increase ? Rating.Bad : Rating.Fail;
		}

		if (_remainingTicks > 0 && _remainingTicks < MaxTicks/2)
		{
			return _completed || _state == State.Increase ? Rating.Ok : Rating.Fail;
		}

		if (_remainingTicks > MaxTicks/2)
		{
			return _completed || _state == State.Increase ? Rating.Good : Rating.Fail;
		}

		// Reached only when exactly MaxTicks/2 ticks remain, for example 15 of 30, and it scores
		// like the Ok band.
		return _completed || _state == State.Increase ? Rating.Ok : Rating.Fail;
	}

	public string GetLocalizedRating(Rating rating)
	{
		// The enum values 0 to 3 index RatingKeys directly, so the enum and the array must stay in
		// the same order.
		return Language.Get(RatingKeys[(int)rating], LocalizationSheets.Get(RatingSheet));
	}

	protected virtual bool UnitEnd(Unit unit, bool valid)
	{
		// Unlike Station's version, this restores the unit's previous state before ending its
		// target.
		unit.CurrentState = unit.PreviousState;

		unit.EndTarget();

		return valid;
	}

	public override void ObjectClicked(int key)
	{
		if (key == -2)
		{
			// Only key -2 issues a command; holding left Control or left Shift chains it.
			Command(this,Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.LeftShift));
		}
	}
}
