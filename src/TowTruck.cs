/// <summary>
/// Ground unit that hauls tows. TowMission's end handler calls AtMission, which adds one to
/// Contained while it is below ContainerCapacity (1 plus the VehicleCapacity upgrade increment).
/// Reaching a station or returning resets Contained to 0. TowMission checks CanContain when the
/// truck arrives. Speed is 7 times three upgrade multipliers, and names run from T100 to T299.
/// </summary>
public class TowTruck : Vehicle, IContainerUnit<TowMission>
{
	public TowTruck() : base("T" + UnityEngine.Random.Range(100, 300))
	{
		PrefabPath = TowTruckPrefabPath;
		CardSpriteName = TowTruckCardSpriteName;
	}

	public override string ItemPrefabPath
	{
		get
		{
			return @"Prefabs/TowUnitItem";
		}
	}

	public override MusicManager.Sound DispatchSound
	{
		get
		{
			return base.DispatchSound;
		}
	}

	public override float Speed
	{
		get
		{
			return 7f * Upgrade.GetUpgradeMultiplyEffect(Upgrade.Type.VehicleSpeed) * Upgrade.GetUpgradeMultiplyEffect(Upgrade.Type.DrivingCourse) * Upgrade.GetUpgradeMultiplyEffect(Upgrade.Type.AdvancedLocalKnowledge);
		}
	}

	public override void AtMission(Mission mission)
	{
		Contain(mission as IContainable);
	}

	public override void AtStation(Station station)
	{
		DropOff();
	}

	public override void Return()
	{
		DropOff();

		base.Return();
	}

	public void Contain(IContainable mission)
	{
		if (CanContain)
		{
			Contained++;
			UpdateValue(this);
		}
	}

	public void DropOff()
	{
		Contained = 0;
	}

	public bool CanContain
	{
		get
		{
			return Contained < ContainerCapacity;
		}
	}

	public override int Contained
	{
		get;
		protected set;
	}

	public override int ContainerCapacity
	{
		get
		{
			return 1 + Upgrade.GetUpgradeIncrementEffect(Upgrade.Type.VehicleCapacity);
		}
	}
}
