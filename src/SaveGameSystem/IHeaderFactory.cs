/*
 * Creates a SaveHeader instance from a description string.
 */
namespace SaveGameSystem
{
	public interface IHeaderFactory
	{
		SaveHeader GetHeaderInstance(string description);
	}
}
