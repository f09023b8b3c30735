// Stand-in for the Unity 4 engine (UnityEngine): data assets. Resources.Load builds them from their
// JSON file; OnEnable runs when one is made, as in Unity.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A data asset that is not attached to a game object.
    /// </summary>
    public class ScriptableObject : Object
    {
        internal static ScriptableObject Create(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = string.Empty;
            return so;
        }

        internal void Enable()
        {
            System.Reflection.MethodInfo onEnable = Messages.Find(GetType(), "OnEnable", null);
            if (onEnable != null)
            {
                Messages.Invoke(this, onEnable, null);
            }
        }
    }

    /// <summary>
    /// A text resource: Resources.Load of a file as TextAsset gives its text.
    /// </summary>
    public class TextAsset : Object
    {
        private string _text = string.Empty;

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }
    }
}
