/// <summary>
/// Abstract vehicle unit whose fuel capacity (base 100) and per-call fuel consumption (base 2.5)
/// are multiplied by upgrade effects. Its resolve rate adds two upgrade increments to a base of 2.
/// </summary>
public abstract class Vehicle : Unit
{
    protected Vehicle(string name) : base(name)
    {
    }

    public override float MaxFuel { get { return 100f * Upgrade.GetUpgradeMultiplyEffect(Upgrade.Type.VehicleFuelCapacity); } }

    public override float FuelConsumption { get { return 2.5f * Upgrade.GetUpgradeMultiplyEffect(Upgrade.Type.VehicleFuelConsumption) * Upgrade.GetUpgradeMultiplyEffect(Upgrade.Type.FuelEconomy); } }

    public override int ResolveRate { get { return 2 + Upgrade.GetUpgradeIncrementEffect(Upgrade.Type.Mechanics) + Upgrade.GetUpgradeIncrementEffect(Upgrade.Type.AdvancedMechanics); } }
}
