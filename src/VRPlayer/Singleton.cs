using UnityEngine;

namespace VRPlayer
{
    /// <summary>
    /// One live instance of T: Instance finds it, or makes a GameObject holding it, kept across
    /// scene loads.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = Object.FindObjectOfType<T>();
                }
                if (instance == null)
                {
                    GameObject holder = new GameObject(typeof(T).Name);
                    instance = holder.AddComponent<T>();
                    DontDestroyOnLoad(holder);
                }
                return instance;
            }
        }
    }
}
