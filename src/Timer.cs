/*
 * Keeps the game clock in static state: a tick within a 60-tick day, the current month, a month
 * tick counter and the pause state. Pause and speed are both driven through Unity's
 * Time.timeScale. Pause, Resume, Toggle, Double, Max and Min change speed through the TimeScale
 * and Paused setters, which raise TimeScaleChanged and TimePaused for listeners. Day phases, month
 * names and days per month are read from the tick and month.
 */
using System.Linq;
using System;
using UnityEngine;

public static class Timer
{
    public enum DayTime { Morning, Day, Evening, Night };
    /// <summary>
    /// Ticks per day; the phase boundaries in GetCurrentState fall at its quarters, 15, 30 and 45.
    /// </summary>
    private const int DayLength = 60;
    public static event Action<bool> TimePaused;
    public static event Action<float> TimeScaleChanged;
    private static int _tick;
    private static Month _month;

    // Paused default is False -> Game running at default speed.
    private static bool _paused;
    private static bool _lastPauseState;

    /// <summary>
    /// Speed in force before the latest TimeScale write, which Resume reads to restore the speed
    /// that Pause replaced with 0.
    /// </summary>
    private static int _lastTimeScale;

    /// <summary>
    /// Ordered to match DayTime, since GetTimeNameKey indexes it by the enum value.
    /// </summary>
    public static readonly string[] TimeNameKeys =
        new [] { "TIME_MORNING", "TIME_DAY", "TIME_EVENING", "TIME_NIGHT" };

    /// <summary>
    /// Number of days in each month. Leap years are ignored for simplicity.
    /// </summary>
    public static readonly int[] DaysInMonth =
            new[] {31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31};

    public enum Month
    {
        January, February, March, April, May, June,
        July, August, September, October, November, December
    }
    /// <summary>
    /// Indexed by the Month value, so January (0) gives MONTH_1 and December (11) gives MONTH_12.
    /// </summary>
    public static readonly string[] MonthKeys =
        new[]
        {
            "MONTH_1", "MONTH_2", "MONTH_3", "MONTH_4", "MONTH_5", "MONTH_6", 
            "MONTH_7", "MONTH_8", "MONTH_9", "MONTH_10", "MONTH_11", "MONTH_12"
        };

    private static int _monthTicksElapsed = 0;

    public static int MonthTicksTotal
    {
        get
        {
            // Grows with total reputation and caps at double: 0 gives 120 ticks, 1750 gives 120 +
            // 120 * 0.5 = 180, and 3500 or more gives 240.
            var value = 120f + 120f*Mathf.Min(Reputation.GetTotalReputation()/3500f, 1f);
            return Mathf.RoundToInt(value);
        }
    }

    public static int MonthTicksElapsed
    {
        get
        {
            return _monthTicksElapsed;
        }
        set
        {
            _monthTicksElapsed = value;
        }
    }

    public static string GetTimeNameKey(DayTime time)
    {
        return TimeNameKeys[(int)time];
    }

    /// <summary>
    /// Days in CurrentMonth taken from DaysInMonth; February always gives 28.
    /// </summary>
    public static int MonthLength()
    {
        return DaysInMonth[(int) CurrentMonth];
    }

    public static string GetLocalizedMonth(LocalizationSheets.Sheet sheet = LocalizationSheets.Sheet.General)
    {
        var key = MonthKeys[(int)_month];
        return Language.Get(key, LocalizationSheets.Get(sheet));
    }

    public static Month CurrentMonth
    {
        get { return _month; }
        set { _month = value; }
    }

    public static void SetNextMonth()
    {
        _month = GetNextMonth(_month);
    }

    /// <summary>
    /// Steps one month forward, wrapping December to January; a value outside the twelve enum
    /// members also yields January.
    /// </summary>
    public static Month GetNextMonth(Month current)
    {
        switch (current)
        {
            case Month.January:
                return Month.February;
            case Month.February:
                return Month.March;
            case Month.March:
                return Month.April;
            case Month.April:
                return Month.May;
            case Month.May:
                return Month.June;
            case Month.June:
                return Month.July;
            case Month.July:
                return Month.August;
            case Month.August:
                return Month.September;
            case Month.September:
                return Month.October;
            case Month.October:
                return Month.November;
            case Month.November:
                return Month.December;                
            case Month.December:
                return Month.January;
        }

        return Month.January;
    }

    public static int HalfLength
    {
        get { return DayLength / 2; }
    }

    public static int CurrentTick
    {
        get { return _tick; }
        set { _tick = value;}
    }

    public static DayTime CurrentState
    {
        get { return GetCurrentState(); }
        // Moves the tick to a point inside the chosen phase, so reading CurrentState back gives
        // the same value: 0 is Morning, 24 Day, 36 Evening and 54 Night.
        set
        {
            switch (value)
            {
                case DayTime.Morning:
                    _tick = 0;
                    break;
                case DayTime.Day:
                    _tick = 24;
                    break;
                case DayTime.Evening:
                    _tick = 36;
                    break;
                case DayTime.Night:
                    _tick = 54;
                    break;
            }            
        }
    }

    public static bool Paused
    {
        get { return _paused; }
        private set 
        {
            // Records the previous flag and notifies listeners on every write, even when the value
            // does not change.
            _lastPauseState = _paused;
            _paused = value;
            if (TimePaused != null)
                TimePaused(value);
        }
    }

    public static int TimeScale
    {
        get { return Mathf.RoundToInt(Time.timeScale); }
        set 
        {
            // Saves the old speed, rounded, before overwriting it, then clamps the new speed to 0
            // through 4; listeners receive the clamped float.
            _lastTimeScale = Mathf.RoundToInt(Time.timeScale);
            Time.timeScale = Mathf.Clamp(value, 0, 4);
            if (TimeScaleChanged != null)
                TimeScaleChanged(Time.timeScale);
        }
    }

    /// <summary>
    /// Resets only the day tick and the month; the month tick counter, pause flag and speed are
    /// left as they were.
    /// </summary>
    public static void Init()
    {
        _tick = 0;
        _month = Month.January;
    }

    public static void Toggle()
    {
        if(_paused)
            Resume();
        else
            Pause();
    }

    public static void Pause()
    {
        // Speed is set to 0 before the flag, so _lastTimeScale keeps the running speed and
        // TimePaused listeners already see time stopped.
        TimeScale = 0;
        Paused = true;
    }

    public static void Resume()
    {
        // Restores the speed saved by Pause, with a minimum of 1. Paused from speed 2, it resumes
        // at 2. If Pause ran twice in a row, the saved speed is 0 and it resumes at 1.
        TimeScale = Mathf.Max(1, _lastTimeScale);
        Paused = false;
    }

    /// <summary>
    /// Double, Max and Min clear the pause flag before changing speed, so TimePaused(false) fires
    /// ahead of TimeScaleChanged.
    /// </summary>
    public static void Double()
    {
        if (Paused)
            Paused = false;

        TimeScale = 2;
    }
    
    public static void Max()
    {
        if(Paused)
            Paused = false;

        TimeScale = 4;
    }

    public static void Min()
    {
        if (Paused)
            Paused = false;
        
        TimeScale = 1;
    }

    private static DayTime GetCurrentState()
    {
        // Ticks below 15 are Morning and ticks 15 to 29 are Day. In the second half, ticks up to
        // 45 are Evening and ticks above 45 are Night, so tick 45 is still Evening.
        if (_tick < DayLength/2.0d)
            return _tick < DayLength/4.0d ? DayTime.Morning : DayTime.Day;
        
        return _tick > DayLength*3/4.0d ? DayTime.Night : DayTime.Evening;
    }

    public static DayTime GetRandomTime()
    {
        var values = Enum.GetValues(typeof (DayTime)) as DayTime[];
        // Random.Range with int bounds excludes the upper bound, so each of the four phases is
        // equally likely.
        return values[UnityEngine.Random.Range(0, values.Length)];
    }
}
