using UnityEngine;

namespace _CustomUtilities
{
    /// <summary>
    /// One instance kept across scene loads; a copy that comes with a later scene removes itself.
    /// </summary>
    public class PersistentSingleton<T> : MonoBehaviour where T : Component
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance.IsNull())
                {
                    _instance = FindObjectOfType<T>();
                    if (_instance.IsNull())
                    {
                        _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                    DontDestroyOnLoad(_instance.gameObject);
                }
                return _instance;
            }
        }

        // Start rather than Awake, since the subclasses hide Awake with their own.
        protected virtual void Start()
        {
            if (Instance != this)
            {
                Destroy(gameObject);
            }
        }
    }
}
