/*
 * Graph edge between two Vertex endpoints, with a cost and a swap operation.
 */
namespace Fragment.Graph
{
	public interface IEdge
	{
		Vertex First { get; }
		Vertex Second { get; }

		float Cost { get; }

		void Swap();
	}
}
