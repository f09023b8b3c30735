using System.Collections.Generic;
using UnityEngine;
namespace Fragment.Graph
{
	/// <summary>
	/// Graph.
	/// 
	/// Vertices joined by undirected edges. Edges name their vertices by id, so a neighbour is
	/// always returned as the graph's own vertex.
	/// </summary>
	[System.SerializableAttribute]
	public class Graph
	{
		[SerializeField] private List<Vertex> _vertices = new List<Vertex>();
		[SerializeField] private List<Edge> _edges = new List<Edge>();
		/// <summary>
		/// The vertices in the order they were added.
		/// </summary>
		public List<Vertex> Vertices
		{
			get { return _vertices; }
		}
		/// <summary>
		/// The vertices that share an edge with the vertex, in edge order.
		/// </summary>
		public List<Vertex> GetAllNeighbours(Vertex vertex)
		{
			List<Vertex> neighbours = new List<Vertex>();
			foreach (Edge edge in _edges)
			{
				Vertex other = null;
				if (edge.First != null && edge.First.Id == vertex.Id)
				{
					other = edge.Second;
				}
				else if (edge.Second != null && edge.Second.Id == vertex.Id)
				{
					other = edge.First;
				}
				if (other != null)
				{
					Vertex own = _vertices.Find(delegate(Vertex v) { return v.Id == other.Id; });
					if (own != null && !neighbours.Contains(own))
					{
						neighbours.Add(own);
					}
				}
			}
			return neighbours;
		}
	}
}
