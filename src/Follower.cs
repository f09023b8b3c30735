/*
 * Moves a Transform along a list of points, one frame at a time. A destination is turned into a
 * FollowerPath, either a NavMesh route or a straight two-point line. Each Move call steps the
 * Transform toward the path's next node and, once close enough, advances the path through
 * LastNodeReached. Speed is scaled up when both ends of a segment sit on the "Road" NavMesh layer.
 */
using UnityEngine;
using System;

public class Follower
{
   #region Fields
   /// <summary>
   /// World units per second; Move multiplies it by Time.deltaTime.
   /// </summary>
   public float speed = 10;
   public float reachDistance = 0.1f;
   /// <summary>
   /// Paths with a TotalDistance above this are never walked: Move returns at once.
   /// </summary>
   public float maxDistance = 500f;
   
   private Transform _transform;
   private NavMeshPath _navMeshPath;
   private FollowerPath _path;
   private float _speed;
   private float _dist;
   private float _layerSpeedModifier = 1;
   private int _mask;
   
   private int _roadLayer, _defaultLayer;
   private float _roadCost, _defaultCost;
   #endregion
   
   #region Properties
   public FollowerPath MyPath
   {
      get { return _path; }
      set { _path = value; }
   }

   public int Mask
   {
      get { return _mask; }
      set { _mask = value; }
   }

   #endregion
   
   #region Constructors
   /// <summary>
   /// A mask of -1 has every bit set, so every NavMesh layer may be crossed.
   /// </summary>
   public Follower(Transform transform, int mask = -1)
   {
      _transform = transform;
      _mask = mask;
      _navMeshPath = new NavMeshPath();
      _roadLayer = NavMesh.GetNavMeshLayerFromName("Road");
      _defaultLayer = NavMesh.GetNavMeshLayerFromName("Default");
      _roadCost = NavMesh.GetLayerCost(_roadLayer);
      _defaultCost = NavMesh.GetLayerCost(_defaultLayer);
   }
   #endregion
   
   #region Methods
   public void SetDestination(Vector3 position)
   {
      // If NavMesh.CalculatePath fails, the current path is kept as it was.
      if (CalculatePath(position, _navMeshPath))
      {
         _path = new FollowerPath(_navMeshPath);
      }
   }
   
   public void SetStraightDestination(Vector3 position)
   {
      _path = new FollowerPath(GetStraightPath(_transform.position, position));
   }
   
   private Vector3[] JoinArrays(Vector3[] array1, Vector3[] array2)
   {
      Vector3[] joined = new Vector3[array1.Length + array2.Length];
      
      System.Array.Copy(array1, joined, array1.Length);
      System.Array.Copy(array2, 0, joined, array1.Length, array2.Length);
      
      return joined;
   }
   
   private bool CalculatePath(Vector3 target, NavMeshPath path)
   {
      return CalculatePath(_transform.position, target, _mask, path);
   }
   
   private static bool CalculatePath(Vector3 source, Vector3 target, int mask, NavMeshPath path)
   {
      return NavMesh.CalculatePath(source, target, mask, path);
   }
   
   public static Vector3[] GetStraightPath(Vector3 source, Vector3 target)
   {
      return new Vector3[]{source, target};
   }

   public static Vector3[] CalculatePath(Vector3 source, Vector3 target, int mask = -1)
   {
      NavMeshPath path = new NavMeshPath();
      
      return CalculatePath(source, target, mask, path) ? path.corners : null;
   }
   
   /// <summary>
   /// Remaining path length divided by speed; the road speed modifier is not applied.
   /// </summary>
   private float ArriveIn(FollowerPath path)
   {
      float pathDist = path.RemainingDistance(_transform.position);
      
      return pathDist / speed;
   }
   
   public void Move()
   {
      if (_path == null || _path.Completed || _path.TotalDistance > maxDistance)
         return;
      
      // Straight-line distance from the Transform to the next node.
      _dist = _path.NextDistance(_transform.position);

      if (!IsAtNode())
      {
         _speed = speed * Time.deltaTime * _layerSpeedModifier;
         
         // The step length is turned into a fraction of the current segment and added to the
         // fraction already covered. For example, with a 10-unit segment, a 0.5-unit step and 6
         // units still to go: 1 - (0.6 - 0.05) = 0.45. The Transform is then set 4.5 units along
         // the segment from the passed node, which also pulls it back onto the segment line.
         float t = _path.PassedNode.Distance / _speed;
         float stepFraction = 1 / t;
         float lerp = 1 - (_dist / _path.PassedNode.Distance - stepFraction);
         
         _transform.position = _path.NextPosition(lerp);
      }
   }
   
   private bool IsAtNode()
   {
      // Adding the last step length stops a step from overshooting the node. On the very first
      // call _speed is still 0, so only reachDistance counts.
      float dist = reachDistance + _speed;
      if (_dist <= dist)
      {
         // Advances the path by one node. Road speed is then checked for the new segment, or reset
         // to 1 when the path has ended.
         if (!_path.LastNodeReached())
            CheckLayerSpeed();
         else
            ResetLayerSpeed();

         return true;
      }
      return false;
   }
   
   private void CheckLayerSpeed()
   {
      NavMeshHit navMeshHitCurrentNode, navMeshHitNextNode;
      // Both the node just passed and the new next node must lie on the Road layer within
      // reachDistance. With a default cost of 1 and a road cost of 0.5, the modifier becomes 2, so
      // movement is twice as fast.
      if (NavMesh.SamplePosition(_path.PassedNode.Point, out navMeshHitCurrentNode, reachDistance, 1 << _roadLayer) &&
          NavMesh.SamplePosition(_path.Nodes[0].Point, out navMeshHitNextNode, reachDistance, 1 << _roadLayer))
      {
         _layerSpeedModifier = _defaultCost / _roadCost;
      }
      else
      {
         _layerSpeedModifier = _defaultCost / _defaultCost;
      }
   }
   
   private void ResetLayerSpeed()
   {
      _layerSpeedModifier = 1;
   }
   #endregion
}
