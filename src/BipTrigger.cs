/*
 * Tracks which tagged collider this trigger currently treats as its target, ignoring the collider
 * on its own parent. A player entering becomes the target at once and resets the dwell timer.
 * Enemy1 or Player colliders that stay inside add to the timer and take over after 1.5 seconds;
 * past 5.5 seconds the target is cleared. Update also clears the target when its parent is
 * deactivated or, for players, when its grandparent is. Instance_ returns the instance set in
 * Start, or the first one found in the scene.
 */
using UnityEngine;

public class BipTrigger : MonoBehaviour
{
    private static BipTrigger _instance;
    public Collider ThisOnCollider;

    [HideInInspector]
    public Transform parentTrans;
    public Collider[] colliders_;
    string ColliderParentName;
    /// <summary>
    /// Goes up by one for each accepted player entry and is never decreased in this class.
    /// </summary>
    public int count_;
    public float ChangeTarget;

    public static BipTrigger Instance_
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(BipTrigger)) as BipTrigger;
            }
            return _instance;
        }
    }

    void Start()
    {
        ChangeTarget = 0;
        _instance = this;
        colliders_ = new Collider[15];

    }

    void Update()
    {
        if (ThisOnCollider)
        {
            if (!ThisOnCollider.transform.parent.gameObject.activeSelf)
            {
                ThisOnCollider = null;
            }
            else if (ThisOnCollider.tag == "Player" && !ThisOnCollider.transform.parent.parent.gameObject.activeSelf)
            {
                ThisOnCollider = null;
            }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (other != this.transform.parent.GetComponent<Collider>())
            {
                count_++;
                ThisOnCollider = other;
                parentTrans = other.transform;
                ChangeTarget = 0;
             
            }
        }
    }
    private void ChooseCollider(Collider other_)
    {
        if (other_.transform.parent.name != null && other_.transform.parent.name != ColliderParentName)
        {
            colliders_[count_ - 1] = other_;
        }
        ColliderParentName = other_.transform.parent.name;
        Debug.Log("String Name => " + ColliderParentName);
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Enemy1") || other.CompareTag("Player"))
        {
            if (other != this.transform.parent.GetComponent<Collider>())
            {
                // The timer sums deltaTime over every qualifying collider still inside on each
                // physics step, and only Start or a player entry resets it to 0.
                ChangeTarget += Time.deltaTime;

                if (ChangeTarget > 1.5f)
                {
                    ThisOnCollider = other;
                    // Example: with one collider staying, it becomes the target once the timer
                    // passes 1.5 s. Past 5.5 s the target is cleared on every step until a player
                    // enters and resets the timer.
                    if (ChangeTarget > 5.5f)
                    {
                        ThisOnCollider = null;
                    }
                }
            }
        }

    }
}
