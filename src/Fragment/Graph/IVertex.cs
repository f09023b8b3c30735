/*
 * Graph vertex carrying an integer identifier that can be read and set.
 */
namespace Fragment.Graph
{
	public interface IVertex
	{
		int Id { get; set; }
	}
}
