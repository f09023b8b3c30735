/*
 * Holds a route as an array of nodes that shrinks as a walker reaches them. Each node stores its
 * point and the length of the segment to the following point; the last node stores 0. The front of
 * the array is always the next target, and PassedNode is the node most recently reached.
 * LastNodeReached drops the front node and raises OnPathStarted after the first removal, then
 * OnPathCompleted once no node is left.
 */
using UnityEngine;
using System;

public class FollowerPath
{
   #region FollowerNode
   [Serializable]
   public class FollowerNode
   {
      #region Fields
      private Vector3 point;
      private float distance;
      #endregion
      
      #region Properties
      public Vector3 Point
      {
         get
         {
            return point;
         }
      }
      
      public float Distance
      {
         get
         {
            return distance;
         }
      }
      #endregion
      
      #region Constructors
      protected FollowerNode(){}
      
      public FollowerNode(Vector3 point, float distance)
      {
         this.point = point;
         this.distance = distance;
      }
      
      public override string ToString()
      {
         return "Point: " + point.ToString() + " distance: " + distance.ToString();
      }
      #endregion
   }
   #endregion

   #region Fields
   private FollowerNode[] _nodes;
   
   private FollowerNode _passedNode;
   
   private float _totalDistance;
   private int _nodeCount;
   private bool _completed;
   #endregion
   
   #region Properties
   public FollowerNode[] Nodes
   {
      get { return _nodes; }
   }

   public FollowerNode PassedNode
   {
      get { return _passedNode; }
   }

   public float TotalDistance
   {
      get { return _totalDistance; }
   }
   
   public bool Completed
   {
      get { return _completed; }
   }
   #endregion
   
   #region Events
   public event Action OnPathCompleted;
   public event Action OnPathStarted;
   #endregion
   
   #region Constructors
   private FollowerPath(){}

   public FollowerPath(NavMeshPath calculatedPath)
   {
      Init(calculatedPath.corners);
   }
   
   public FollowerPath(Vector3[] points)
   {
      Init(points);
   }
   #endregion
   
   #region Methods
   public Vector3 NextPoint()
   {
      // Returns Vector3.zero once every node has been removed.
      return _nodes.Length > 0 ? _nodes[0].Point : Vector3.zero;
   }
   
   /// <summary>
   /// With t at 0 the result is the passed node and with t at 1 it is the next node; Vector3.Lerp
   /// clamps t to that range.
   /// </summary>
   public Vector3 NextPosition(float t)
   {
      return Vector3.Lerp(_passedNode.Point, _nodes[0].Point, t);
   }
   
   public float NextDistance(Vector3 source)
   {
      return Vector3.Distance(source, _nodes[0].Point);
   }
   
   /// <summary>
   /// Adds the distance to the next node to the sum of all stored segment lengths from that node
   /// onward. With nodes A(4), B(3), C(0) and 2 units to A, the result is 2 + 4 + 3 + 0 = 9.
   /// </summary>
   public float RemainingDistance(Vector3 position)
   {
      float pathDist = 0;
      if (_nodes.Length > 0)
      {
         pathDist = Vector3.Distance(position, _nodes[0].Point);
         for (int i = 0; i < _nodes.Length; i++)
         {
            pathDist += _nodes[i].Distance;
         }
      }
      return pathDist;
   }
   
   private float GetLayerHeight(string layer)
   {
      float height = 0;
      
      NavMeshHit navMeshHit;
      if (NavMesh.SamplePosition(Vector3.zero, out navMeshHit, 10, 1 << NavMesh.GetNavMeshLayerFromName(layer)))
      {
         height = navMeshHit.position.y;
      }
      
      return height;
   }

   /// <summary>
   /// Starting from 3 points, the first call leaves 2 nodes. That equals _nodeCount - 1, so
   /// OnPathStarted fires. The third call empties the array and completes the path. Because the
   /// first node is normally the walker's own start point, that first call usually comes almost at
   /// once.
   /// </summary>
   public bool LastNodeReached()
   {
      _passedNode = _nodes[0];
      
      // The path is treated as completed if the removal fails or leaves nothing.
      if (!RemoveIndexes(ref _nodes, 1) || _nodes.Length == 0)
      {
         PathCompleted();
         return true;
      }
      else if (_nodeCount - 1 == _nodes.Length)
      {
         PathStarted();
      }
      
      return false;
   }

   private void PathCompleted()
   {
      _completed = true;
      if (OnPathCompleted != null)
      {
         OnPathCompleted();
      }
   }
   
   private void PathStarted()
   {
      _completed = false;
      if (OnPathStarted != null)
      {
         OnPathStarted();
      }
   }
   #endregion
   
   #region Helper
   private void Init(Vector3[] points)
   {
      CalculatePathLength(points);
   }
   
   private void CalculatePathLength(Vector3[] points)
   {
      _totalDistance = 0;
      if (points == null) {
         return;
      }
      
      // _nodeCount keeps the original node count, so LastNodeReached can recognise the first
      // removal.
      _nodes = new FollowerNode[points.Length];
      _nodeCount = _nodes.Length;
      
      // Each node takes the length of the segment that starts at it, and _totalDistance is the sum
      // of these lengths. The loop stops one point early because the last point has no segment
      // after it.
      for (int i = 0; i < points.Length - 1; i++)
      {
         float dist = Vector3.Distance(points[i], points[i + 1]);
         _totalDistance += dist;
         _nodes[i] = new FollowerNode(points[i], dist);
      }
      _nodes[_nodes.Length - 1] = new FollowerNode(points[points.Length - 1], 0);
      _passedNode = _nodes[0];
   }
   
   /// <summary>
   /// Copies every element from index amount onward into a shorter array, so the first amount
   /// elements are dropped. It returns false and leaves the array untouched when amount exceeds the
   /// length.
   /// </summary>
   private bool RemoveIndexes<T> (ref T[] array, int amount)
   {
      int count = array.Length - amount;
      if (count >= 0)
      {
         T[] newArray = new T[count];

         for (int i = array.Length - 1; i >= amount; i--)
         {
            newArray[i - amount] = array[i];
         }

         array = newArray;
         return true;
      }
      else
      {
         Debug.Log("Can't remove more elements than the array has!");
         return false;
      }
   }
   #endregion
}
