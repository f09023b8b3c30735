/*
 * Holds a serialized Graph in the scene and creates an empty one on first read if unset.
 */
using System;
using UnityEngine;

namespace Fragment.Graph
{
	[Serializable]
	public class SceneGraph : MonoBehaviour
	{
		[SerializeField]
		public Graph _graph;

		public Graph MyGraph
		{
			get
			{
				if (_graph == null)
				{
					_graph = new Graph();
				}
				return _graph;
			}
		}
	}
}
