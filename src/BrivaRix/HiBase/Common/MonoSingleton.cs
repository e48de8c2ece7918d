using UnityEngine;

namespace BrivaRix.HiBase.Common
{
    /// <summary>
    /// The one instance of T: its first use makes a GameObject named after T that carries T, and
    /// keeps it.
    /// </summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return instance;
            }
        }
    }
}
