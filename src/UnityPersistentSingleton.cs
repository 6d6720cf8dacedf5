using UnityEngine;

namespace SellaBex
{
    /// <summary>
    /// One instance of T that outlives scene loads; a second copy destroys itself.
    /// </summary>
    public class UnityPersistentSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        public static T Instance { get; private set; }

        void Awake()
        {
            if (Instance == null)
            {
                Instance = this as T;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
