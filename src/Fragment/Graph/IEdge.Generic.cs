/*
 * Graph edge over vertex type T, with two endpoints, a cost and a swap.
 */
namespace Fragment.Graph
{
	public interface IEdge<T> where T : IVertex
	{
		T First { get; }
		T Second { get; }

		float Cost { get; }

		void Swap();
	}
}
