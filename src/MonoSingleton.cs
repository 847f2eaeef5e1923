/*
 * Generic base that gives each subclass T one shared instance. Instance returns the stored
 * instance, else the first found in the scene, else a new GameObject carrying T, and calls Init
 * only in that last case. Awake stores the first instance and keeps it across scene loads.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T m_Instance;

    public static T Instance{
        get{
            if(m_Instance == null){
                m_Instance = FindObjectOfType(typeof(T)) as T;
                if(m_Instance == null)
                {
                    m_Instance = new GameObject("Singleton of " + typeof(T).ToString(), typeof(T))
                        .GetComponent<T>();
                    m_Instance.Init();
                }
            }
            return m_Instance;
        }
    }

    private void Awake()
    {
        if(m_Instance == null)
        {
            m_Instance = this as T;
            DontDestroyOnLoad(gameObject);
        }
    }

    public virtual void Init(){

    }

    private void OnApplicationQuit(){
        m_Instance = null;
    }

}
