/*
 * Logs to the console when an object tagged Enemy1 begins or ends contact with this object, both
 * as a physical collision and as a trigger overlap; Unity calls each handler itself and no state
 * is kept between calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class RangeTrigger : MonoBehaviour
{
    void Start()
    {

    }
    void Update()
    {
    }
    private void OnCollisionExit(Collision collision)
    {
        string tag = collision.transform.tag;
        // The tag match is exact and case-sensitive, so every other tag is ignored.
        if (tag == "Enemy1")
        {
            Debug.Log("OnCollisionExit:=> " + tag);
        }
    }
    private void OnCollisionEnter(Collision collision)
    {
        string tag = collision.transform.tag;
        if (tag == "Enemy1")
        {
            Debug.Log("OnCollisionEnter:=> " + tag);
        }
    }
    private void OnTriggerExit(Collider other)
    {
        string tag = other.tag;
        if (tag == "Enemy1")
        {
            Debug.Log("OnTriggerExit:=> " + other.transform.tag);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        string tag = other.tag;
        if (tag == "Enemy1")
        {
            Debug.Log("OnTriggerEnter:=> " + other.transform.tag);
        }
    }
}
