using UnityEngine;

/// <summary>
/// Only the first instance survives scene loads. Destroy(this) removes just the component, not the
/// GameObject.
/// </summary>
public class DontDestroyCurrency : MonoBehaviour
{
    public static DontDestroyCurrency instance;
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(this);
        }
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
