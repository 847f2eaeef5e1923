/*
 * Finds a child collider tagged EnemyWeapon and keeps it disabled from Start onward. StartCollider
 * enables it and CloseCollider disables it again.
 */
using UnityEngine;

public class EnemyCollider : MonoBehaviour
{
    private static EnemyCollider _instance;
    public static EnemyCollider Instance_
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(EnemyCollider)) as EnemyCollider;
            }
            return _instance;
        }
    }
    public Collider Thiscollider;
    void Awake()
    {
        _instance = this;
        // GetComponentsInChildren includes this object itself, and when several match, the last
        // one in the hierarchy wins.
        Transform[] childTransforms = GetComponentsInChildren<Transform>();
        foreach (var item in childTransforms)
        {
            if (item.GetComponent<Collider>() && item.tag == "EnemyWeapon")
            {

                Thiscollider = item.GetComponent<Collider>();
            }
        }
    }
    void Start()
    {
        // Repeats the search only when Awake found nothing; if there is still no match, the
        // collider stays null.
        if(Thiscollider == null)
        {
            Transform[] childTransforms = GetComponentsInChildren<Transform>();
            foreach (var item in childTransforms)
            {
                if (item.GetComponent<Collider>() && item.tag == "EnemyWeapon")
                {

                    Thiscollider = item.GetComponent<Collider>();
                }
            }
        }
        if (Thiscollider)
        {
            Thiscollider.enabled = false;
        }
    }

    private void CloseCollider()
    {
        Thiscollider.enabled = false;
    }
    private void StartCollider()
    {
        Thiscollider.enabled = true;
    }
}
