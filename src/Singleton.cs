/*
 * Generic MonoBehaviour singleton. Instance lazily finds an existing T in the scene or creates a
 * new GameObject named after T. Awake keeps the first instance across scene loads and destroys
 * later duplicates.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
    private static T _instance;

    public static T Instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<T>();
                if (_instance == null) {
                    var newGo = new GameObject(typeof(T).Name);
                    _instance = newGo.AddComponent<T>();
                }
            }

            return _instance;
        }
    }

    public virtual void Awake() {
        if (_instance == null || _instance == this) {
            _instance = this as T;
            DontDestroyOnLoad(this.gameObject);
        }
        else {
            Destroy(this.gameObject);
        }
    }
}
