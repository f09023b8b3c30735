/*
 * Repair truck that spends spare parts. PartsAmount counts the parts used: each finished
 * TruckMission adds one, and Resupply sets it back to 0. HasParts is true while fewer than
 * MaxParts have been used, so with the base of 2 a truck can finish two missions before
 * restocking.
 */
using SaveGameSystem;

public class Truck : Vehicle
{
	/// <summary>
	/// Names run from C500 to C599.
	/// </summary>
	public Truck() : base("C" + UnityEngine.Random.Range(500, 600))
	{
		PrefabPath = TruckPrefabPath;
		CardSpriteName = TruckCardSpriteName;
	}

	public override string ItemPrefabPath
	{
		get
		{
			return @"Prefabs/TruckUnitItem";
		}
	}

	public override MusicManager.Sound DispatchSound
	{
		get
		{
			return MusicManager.Sound.TowTruckDispatch;
		}
	}

	public override bool HasParts
	{
		get
		{
			return PartsAmount < MaxParts;
		}
	}

	public override int MaxParts
	{
		get
		{
			return 2 + Upgrade.GetUpgradeIncrementEffect(Upgrade.Type.TruckSpareParts);
		}
	}

	public override float Speed
	{
		get
		{
			return 5f * Upgrade.GetUpgradeMultiplyEffect(Upgrade.Type.TruckSpeed) * Upgrade.GetUpgradeMultiplyEffect(Upgrade.Type.DrivingCourse) * Upgrade.GetUpgradeMultiplyEffect(Upgrade.Type.AdvancedLocalKnowledge);
		}
	}

	public override float FuelConsumption
	{
		get
		{
			return 2.5f * Upgrade.GetUpgradeMultiplyEffect(Upgrade.Type.FuelEconomy);
		}
	}

	public override void Resupply()
	{
		PartsAmount = 0;
		base.Resupply();
	}
}
