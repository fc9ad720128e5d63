using UnityEngine;

/// <summary>
/// The one T: found by its object's name or made on an object of its own, kept across scenes.
/// </summary>
public class SingletonMonoManager<T> where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            // A destroyed instance equals null, so it is made again.
            if (instance == null)
            {
                GameObject obj = GameObject.Find(typeof(T).Name) ?? new GameObject(typeof(T).Name);
                instance = obj.GetComponent<T>() ?? obj.AddComponent<T>();
                Object.DontDestroyOnLoad(obj);
            }
            return instance;
        }
    }
}
