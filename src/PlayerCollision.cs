/*
 * Grows the player group through Manager.SetEnable whenever an Enemy1-tagged trigger enters.
 */
using UnityEngine;

public class PlayerCollision : MonoBehaviour
{
    public GameObject PlayerGameObject;
    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "Enemy1")
        {
            Debug.Log("PlayerCollision");
            Manager.Instance_.SetEnable();
        }
    }
}
