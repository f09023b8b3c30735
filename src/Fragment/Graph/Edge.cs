using UnityEngine;
namespace Fragment.Graph
{
	/// <summary>
	/// Edge.
	/// 
	/// Defines a connection between vertices. Edges can optionally have a cost associated with them.
	/// </summary>
	[System.SerializableAttribute]
	public class Edge : ScriptableObject, IEdge
	{
		[SerializeField] private Vertex _first; /// This is the first vertex.
		[SerializeField] private Vertex _second; /// This is the second vertex.
		/// <summary>
		/// Only set through serialization, as no method here assigns it.
		/// </summary>
		[SerializeField] private float  _cost; /// This is the edge cost.
		/// <summary>
		/// This is the first vertex.
		/// </summary>
		public Vertex First
		{
			get { return _first; }
		}
		/// <summary>
		/// This is the second vertex.
		/// </summary>
		public Vertex Second
		{
			get { return _second; }
		}
		/// <summary>
		/// Cost of the edge.
		/// </summary>
		public float Cost
		{
			get { return _cost; }
		}
		/// <summary>
		/// Sets the vertices.
		/// </summary>
		/// <param name="first">First.</param>
		/// <param name="second">Second.</param>
		public void SetEdge(Vertex first, Vertex second)
		{
			// Either vertex may be null, since neither argument is checked.
			_first = first;
			_second = second;
		}
		/// <summary>
		/// Switch vertices around.
		/// 
		/// this is useful for graphs
		/// that do not need Incoming and Outgoing definitions.
		/// </summary>
		public void Swap()
		{
			// Swapping the ends leaves the cost unchanged, so the edge can be read in either
			// direction at the same cost.
			var temp = _first;
			_first   = _second;
			_second  = temp;
		}
	}
}
