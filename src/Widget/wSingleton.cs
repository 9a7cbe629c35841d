using UnityEngine;

namespace eeGames.Widget
{
    /// <summary>
    /// Instance is the scene's T, or a new GameObject holding one when the scene has none.
    /// </summary>
    public class wSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                    if (instance == null)
                    {
                        instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                }
                return instance;
            }
        }
    }
}
