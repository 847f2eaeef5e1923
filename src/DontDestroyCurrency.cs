using UnityEngine;

/// <summary>
/// Only the first instance survives scene loads; a later copy destroys its own GameObject.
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
            Destroy(gameObject);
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
