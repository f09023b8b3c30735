/// <summary>
/// Contract for units that take containable items up to a capacity and drop them off.
/// </summary>
public interface IContainerUnit<T>
{
    bool CanContain { get; }
    int ContainerCapacity { get; }
    int Contained { get; }

    void Contain(IContainable containable);

    void DropOff();
}
