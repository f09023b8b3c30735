/// <summary>
/// Air unit that carries medical cases. MedicalMission's end handler calls AtMission, which adds
/// one to Contained while it is below ContainerCapacity (1 plus the HelicopterCapacity upgrade
/// increment). AtStation or Return resets Contained to 0. MedicalMission.Resolve checks CanContain
/// before letting the helicopter work a case. Speed is 20 times the HelicopterSpeed multiplier,
/// ResolveRate is 2 plus two upgrade increments, and names run from H10 to H98.
/// </summary>
public class Helicopter : Aircraft, IContainerUnit<MedicalMission>
{
	public Helicopter() : base("H" + UnityEngine.Random.Range(10, 99))
	{
		PrefabPath = HelicopterPrefabPath;
		CardSpriteName = HelicopterCardSpriteName;
	}

	public override string ItemPrefabPath
	{
		get
		{
			return @"Prefabs/HelicopterUnitItem";
		}
	}

	public override MusicManager.Sound DispatchSound
	{
		get
		{
			return MusicManager.Sound.HelicopterDispatch;
		}
	}

	public override float Speed
	{
		get
		{
			return 20 * Upgrade.GetUpgradeMultiplyEffect(Upgrade.Type.HelicopterSpeed);
		}
	}

	public override int ResolveRate
	{
		get
		{
			return 2 + Upgrade.GetUpgradeIncrementEffect(Upgrade.Type.HelicopterResolveRate) + Upgrade.GetUpgradeIncrementEffect(Upgrade.Type.AdvancedEmergencyMedicine);
		}
	}

	public override float MaxFuel
	{
		get
		{
			return 100;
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
			return 1 + Upgrade.GetUpgradeIncrementEffect(Upgrade.Type.HelicopterCapacity);
		}
	}
}
