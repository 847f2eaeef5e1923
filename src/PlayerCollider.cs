/*
 * Finds a weapon collider among this object's children and starts it disabled. PlayerWeapon-tagged
 * colliders are tried in Awake, and EnemyWeapon-tagged ones in Start if none was found.
 * CloseCollider and StartCollider switch it off and on.
 */
using UnityEngine;

public class PlayerCollider : MonoBehaviour
{
    private static PlayerCollider _instance;

    public static PlayerCollider Instance_
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(PlayerCollider)) as PlayerCollider;
            }

            return _instance;
        }
    }
    public Collider Thiscollider;
    private void Awake()
    {
        _instance = this;
        // GetComponentsInChildren includes this object, and the last match wins when several
        // qualify.
        foreach (Transform thisTransform in transform.GetComponentsInChildren<Transform>())
        {
            if (thisTransform.GetComponent<Collider>() && thisTransform.tag == "PlayerWeapon")
            {
                Thiscollider = thisTransform.GetComponent<Collider>();
            }
        }

    }
    private void Start()
    {
        if (Thiscollider == null)
        {


            foreach (Transform thisTransform in transform.GetComponentsInChildren<Transform>())
            {
                if (thisTransform.GetComponent<Collider>() && thisTransform.tag == "EnemyWeapon")
                {
                    Thiscollider = thisTransform.GetComponent<Collider>();
                }
            }
        }
        // Skipped when neither tag matched, leaving the field null.
        if (Thiscollider)
        {
            Thiscollider.enabled = false;
        }
    }
    void CloseCollider()
    {
        Thiscollider.enabled = false;
    }
    void StartCollider()
    {
        Thiscollider.enabled = true;
    }


}
