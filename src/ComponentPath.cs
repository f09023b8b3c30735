/*
 * Combines several tween paths into one. For a given t, each component path is sampled at that t,
 * scaled per axis by its own mask vector, and the scaled results are summed.
 */
using System.Collections.Generic;
using UnityEngine;

public class ComponentPath : TweenPath
{
    private List<PathComponent> _components = new List<PathComponent>();
    
    public int ComponentCount => _components.Count;

    public void AddComponent(TweenPath path, Vector3 mask)
    {
        _components.Add(new PathComponent{ componentMask = mask, path = path });
    }

    public void ClearPaths(TweenPath path, Vector3 mask)
    {
        _components.Clear();
    }

    public override Vector3 ValueAt(float t)
    {
        // With no components the sum stays at zero, so an empty path always yields the origin.
        var value = Vector3.zero;
        
        foreach (var pathComponent in _components)
        {
            var pathValue = pathComponent.path.ValueAt(t);

            // The per-axis multiply lets a mask select axes: a mask of (1,0,0) on a value of
            // (2,3,4) adds (2,0,0).
            pathValue.x *= pathComponent.componentMask.x;
            pathValue.y *= pathComponent.componentMask.y;
            pathValue.z *= pathComponent.componentMask.z;
            
            value += pathValue;
        }
        
        return value;
    }
    

    class PathComponent
    {
        public Vector3 componentMask;
        public TweenPath path;
    }
}
