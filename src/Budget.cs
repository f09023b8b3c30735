using System;
using UnityEngine;
using SaveGameSystem;

/// <summary>
/// The club's budget: every MembersPerBudget members of total reputation bring one budget point,
/// and what is available is that less what purchases have reserved. Gaining members therefore
/// raises the budget by itself.
/// </summary>
[SaveStaticFields(Visibilities.None)]
public static class Budget
{
	const float MembersPerBudget = 50f;

	[IncludeInSave]
	private static int _reserved;

	public static event Action Changed;

	static Budget()
	{
		SaveSystem.RegisterStaticsForSaving(typeof(Budget));
	}

	public static int Available
	{
		get
		{
			return Mathf.FloorToInt(Reputation.GetTotalReputation() / MembersPerBudget) - _reserved;
		}
	}

	public static void Init()
	{
		_reserved = 0;
	}

	/// <summary>
	/// Spends the amount; false, with nothing spent, when it cannot be afforded.
	/// </summary>
	public static bool ReserveBudget(int amount)
	{
		if (amount > Available)
		{
			return false;
		}

		_reserved += amount;
		OnChanged();
		return true;
	}

	/// <summary>
	/// Gives back an amount reserved before (a sold unit).
	/// </summary>
	public static void ReleaseBudget(int amount)
	{
		_reserved -= amount;
		OnChanged();
	}

	private static void OnChanged()
	{
		if (Changed != null)
		{
			Changed();
		}
	}
}
