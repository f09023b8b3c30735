// Replacement for the HOTween tween plug-in (Holoville.HOTween.Core): the callback type, the ease
// curves and the tweening of one named field or property found by reflection.
using System;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween.Core
{
    public static class TweenDelegate
    {
        public delegate void TweenCallback();
    }

    /// <summary>
    /// The ease curves (Robert Penner's equations) over a position from 0 to 1.
    /// </summary>
    internal static class Ease
    {
        internal static float Apply(EaseType type, float t)
        {
            switch (type)
            {
                case EaseType.EaseOutSine:
                    return Mathf.Sin(t * Mathf.PI / 2f);
                case EaseType.EaseOutQuad:
                    return -t * (t - 2f);
                case EaseType.EaseInCirc:
                    return 1f - Mathf.Sqrt(1f - t * t);
                case EaseType.EaseOutCirc:
                    return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
                case EaseType.EaseInElastic:
                    if (t <= 0f || t >= 1f)
                    {
                        return t <= 0f ? 0f : 1f;
                    }
                    // Period 0.3 of the duration, no extra amplitude.
                    return -(Mathf.Pow(2f, 10f * (t - 1f)) * Mathf.Sin((t - 1.075f) * 2f * Mathf.PI / 0.3f));
                default:
                    return t;
            }
        }
    }

    /// <summary>
    /// One tweened field or property: float, int, Vector3, Color or Quaternion (by its Euler angles),
    /// as components interpolated from the start to the end value.
    /// </summary>
    internal class PropertyTween
    {
        private readonly object _target;
        private readonly PropertyInfo _property;
        private readonly FieldInfo _field;
        private readonly Type _type;
        private readonly object _value;
        private readonly bool _isFrom;
        private float[] _from;
        private float[] _to;

        /// <summary>
        /// A From tween takes its values now and jumps to the given one; a To tween takes the
        /// current value when it starts.
        /// </summary>
        internal PropertyTween(object target, string name, object value, bool isFrom)
        {
            _target = target;
            _value = value;
            _isFrom = isFrom;
            for (Type t = target.GetType(); t != null && _property == null && _field == null; t = t.BaseType)
            {
                _property = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                _field = t.GetField(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            }
            _type = _property != null ? _property.PropertyType : _field.FieldType;
            if (isFrom)
            {
                Startup();
                Apply(0f);
            }
        }

        internal void Startup()
        {
            if (_from != null)
            {
                return;
            }
            float[] current = ToFloats(_property != null ? _property.GetValue(_target, null) : _field.GetValue(_target));
            _from = _isFrom ? ToFloats(_value) : current;
            _to = _isFrom ? current : ToFloats(_value);
        }

        internal void Apply(float position)
        {
            float[] v = new float[_from.Length];
            for (int i = 0; i < v.Length; i++)
            {
                v[i] = _from[i] + (_to[i] - _from[i]) * position;
            }
            object value = FromFloats(v);
            if (_property != null)
            {
                _property.SetValue(_target, value, null);
            }
            else
            {
                _field.SetValue(_target, value);
            }
        }

        private static float[] ToFloats(object value)
        {
            if (value is Vector3)
            {
                Vector3 v = (Vector3)value;
                return new float[] { v.x, v.y, v.z };
            }
            if (value is Color)
            {
                Color c = (Color)value;
                return new float[] { c.r, c.g, c.b, c.a };
            }
            if (value is Quaternion)
            {
                Vector3 e = ((Quaternion)value).eulerAngles;
                return new float[] { e.x, e.y, e.z };
            }
            return new float[] { Convert.ToSingle(value) };
        }

        private object FromFloats(float[] v)
        {
            if (_type == typeof(Vector3))
            {
                return new Vector3(v[0], v[1], v[2]);
            }
            if (_type == typeof(Color))
            {
                return new Color(v[0], v[1], v[2], v[3]);
            }
            if (_type == typeof(Quaternion))
            {
                return Quaternion.Euler(v[0], v[1], v[2]);
            }
            if (_type == typeof(int))
            {
                return Mathf.RoundToInt(v[0]);
            }
            return v[0];
        }
    }
}
