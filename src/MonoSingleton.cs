using UnityEngine;

namespace CALRILIO
{
    /// <summary>
    /// Base of the game's managers: one instance, reached through Instance, which finds the one in
    /// the scene or creates it on a new game object. The first instance is kept across scene loads
    /// unless the subclass sets DontDestroy to false before base.Start(); an instance that a later
    /// scene brings while a kept one exists removes itself.
    /// </summary>
    public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        private bool _dontDestroy = true;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Found here as well as in Awake, so subclasses whose Awake does not call
                    // base are reached too.
                    _instance = (T)FindObjectOfType(typeof(T));
                    if (_instance == null)
                    {
                        _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                }
                return _instance;
            }
        }

        protected bool DontDestroy
        {
            get { return _dontDestroy; }
            set { _dontDestroy = value; }
        }

        protected virtual void Awake()
        {
            if (_instance == null)
            {
                _instance = this as T;
            }
            else if (_instance != this)
            {
                enabled = false;
                Destroy(gameObject);
            }
        }

        protected virtual void Start()
        {
            if (_dontDestroy && _instance == this)
            {
                DontDestroyOnLoad(gameObject);
            }
        }

        protected virtual void OnDestroy()
        {
            if (_instance == this)
            {
                _instance = null;
            }
        }
    }
}
