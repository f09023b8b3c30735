using UnityEngine;
namespace Fragment.Graph
{
	/// <summary>
	/// Vertex.
	/// 
	/// A node of the graph, linked to a game object of the scene.
	/// </summary>
	[System.SerializableAttribute]
	public class Vertex : IVertex
	{
		[SerializeField] private int _id;
		public GameObject Go;
		/// <summary>
		/// This is the vertex id, unique in its graph.
		/// </summary>
		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}
	}
}
