/// <summary>
/// Contract for items a container can hold, with a Complete operation.
/// </summary>
public interface IContainable
{
    void Complete();
}
