// Stand-in for the Unity 4 engine (UnityEngine): the attributes scripts put on classes and fields.
// Only RequireComponent and SerializeField change what the stand-in does.
using System;

namespace UnityEngine
{
    /// <summary>AddComponent adds these types first.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        private readonly Type _type;

        public RequireComponent(Type requiredComponent)
        {
            _type = requiredComponent;
        }

        internal Type Type
        {
            get { return _type; }
        }
    }

    /// <summary>A private field that Instantiate copies and resources may set.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string name)
        {
        }
    }
}
