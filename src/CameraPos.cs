using UnityEngine;

/// <summary>
/// Caches its Camera. Nothing else reads it.
/// </summary>
public class CameraPos : MonoBehaviour
{
    private Camera cameraMain;

    void Awake()
    {
        cameraMain = GetComponent<Camera>();

    }

    // Update is called once per frame
    void Update()
    {

    }
}
