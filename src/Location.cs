/*
 * Base for every map target a unit can be sent to. Each location holds three handlers, act, stop
 * and end, and subclasses replace these with their own methods. Command raises the static
 * Commanded event with the chain flag.
 */
using UnityEngine;
using System;
using SaveGameSystem;

public abstract class Location : AObject
{
	public static event Action<Location, bool> Commanded;

	/// <summary>
	/// These handlers are excluded from saves, so both constructors must build them.
	/// </summary>
	[ExcludeFromSave]
	protected ActTargetDelegate _actTargetDelegate;

	[ExcludeFromSave]
	protected StopTargetDelegate _stopTargetDelegate;

	[ExcludeFromSave]
	protected EndTargetDelegate _endTargetDelegate;

	public delegate bool ActTargetDelegate(Unit unit);
	public delegate void EndTargetDelegate(Unit unit);
	public delegate void StopTargetDelegate(Unit unit);

	/// <summary>
	/// Every location gets the same base name, the Location type's name.
	/// </summary>
	protected Location(District district) : base(typeof(Location).ToString())
	{
		MyDistrict = district;

		_actTargetDelegate = new ActTargetDelegate(ActTarget);
		_stopTargetDelegate = new StopTargetDelegate(StopTarget);
		_endTargetDelegate = new EndTargetDelegate(EndTarget);
	}

	protected Location()
	{
		_actTargetDelegate = new ActTargetDelegate(ActTarget);
		_stopTargetDelegate = new StopTargetDelegate(StopTarget);
		_endTargetDelegate = new EndTargetDelegate(EndTarget);
	}

	public ActTargetDelegate ActTargetDelegateAction
	{
		get
		{
			return _actTargetDelegate;
		}
	}

	public StopTargetDelegate StopTargetDelegateAction
	{
		get
		{
			return _stopTargetDelegate;
		}
	}

	public EndTargetDelegate EndTargetDelegateAction
	{
		get
		{
			return _endTargetDelegate;
		}
	}

	void StopTarget(Unit unit)
	{
	}

	/// <summary>
	/// The default act handler reports false and changes nothing.
	/// </summary>
	bool ActTarget(Unit unit)
	{
		return false;
	}

	void EndTarget(Unit unit)
	{
	}

	public void Command(Location location, bool chainCommand)
	{
		// A disabled location raises no event.
		if (!Enabled)
		{
			return;
		}

		if (Commanded != null)
		{
			Commanded(this, chainCommand);
		}
	}
}
