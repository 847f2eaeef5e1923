/*
 * Moves a chain follower toward the sibling ahead of it under a shared parent. Start places it 5
 * units along +z from child 0 and counts active siblings to fix its chain position. It also copies
 * the material from child 0's RootBody renderer onto its own RootBody renderers. Each Update keeps
 * the Creep animation on, faces the target and starts a coroutine. One second later, that
 * coroutine steps the follower toward the target unless it is within StopDistance. Instance_
 * returns the most recently started follower or the first one found.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Follower in a chain. Child 0 of the parent is the leader. Each follower chases the child at
/// index chainPosition - 2.
/// </summary>
public class EnemyFollow : MonoBehaviour
{
    private static EnemyFollow _instance;
    public static EnemyFollow Instance_
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(EnemyFollow)) as EnemyFollow;
            }
            return _instance;
        }
    }
    public GameObject Snakeplayer;
    /// <summary>
    /// Chase speed in units per second.
    /// </summary>
    float TheSpeed=2;
    /// <summary>
    /// A follower stops stepping once it is within 1.5 units of its target.
    /// </summary>
    float StopDistance=1.5f;
    int chainPosition;
    Animator animator_;
    Material material_;
    // Start is called before the first frame update
    void Start()
    {
        chainPosition = 0;
        _instance = this;
        animator_ = GetComponent<Animator>();
        animator_.SetBool("Creep", true);
   
        transform.position = transform.parent.GetChild(0).position + new Vector3(0, 0, 5f);

        // chainPosition is the count of active siblings including this one, taken once at Start.
        // For example, chainPosition == 2 means this is the first follower after the leader.
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            if (transform.parent.GetChild(i).gameObject.activeSelf == true)
            {
                chainPosition++;
            }
        }
        // Filled from the leader only when left unset; it is used only when chainPosition is 2.
        if(Snakeplayer == null)
        {
            Snakeplayer = transform.parent.GetChild(0).gameObject;
        }

        // If several leader renderers carry the RootBody tag, the last one found supplies the
        // material.
        Transform[] leaderChildTransforms = transform.parent.GetChild(0).GetComponentsInChildren<Transform>();
        foreach (var item in leaderChildTransforms)
        {
            if (item.GetComponent<SkinnedMeshRenderer>() && item.tag == "RootBody")
            {
                // Reading .material gives the leader renderer its own material instance, and the
                // loop below assigns that same instance to this follower.
                material_ = item.GetComponent<SkinnedMeshRenderer>().material;
            }
        }
        Transform[] childTransforms = GetComponentsInChildren<Transform>();
        foreach (var item in childTransforms)
        {
            if (item.GetComponent<SkinnedMeshRenderer>() && item.tag == "RootBody")
            {
                item.GetComponent<SkinnedMeshRenderer>().material = material_;
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
            if (!animator_.GetBool("Creep"))
            {
                animator_.SetBool("Creep", true);
            }
            if (chainPosition == 2)
            {
                transform.LookAt(Snakeplayer.transform);
                StartCoroutine(theMove());
            }
            else if (chainPosition > 2)
            {
                // Example: with three active siblings at Start, chainPosition is 3 and the target
                // is child 1.
                transform.LookAt(transform.parent.GetChild(chainPosition - 2).transform);
                StartCoroutine(theMove());
            }

    }
    /// <summary>
    /// Each run waits one second, moves one frame's worth and ends. Because Update starts one every
    /// frame, the follower moves toward where its target was about one second earlier.
    /// </summary>
    IEnumerator theMove()
    {
        yield return new WaitForSeconds(1f);
        if (chainPosition == 2)
        {
            Vector3 direction = Vector3.Normalize(Snakeplayer.transform.position - transform.position);
 
            if (Mathf.Abs(Vector3.Distance(Snakeplayer.transform.position, transform.position)) > StopDistance)
            {
                // Step length is deltaTime times 2, for example about 0.033 units at 60 frames per
                // second.
                transform.Translate(direction * Time.deltaTime * TheSpeed, Space.World);
			}
            else if (Mathf.Abs(Vector3.Distance(Snakeplayer.transform.position, transform.position)) <= StopDistance)
            {
                transform.position = transform.position;
            }
        }
        else if (chainPosition > 2)
        {
            Vector3 direction = Vector3.Normalize(transform.parent.GetChild(chainPosition - 2).position - transform.position);
            if (Mathf.Abs(Vector3.Distance(transform.parent.GetChild(chainPosition - 2).position, transform.position)) > StopDistance)
            {
                transform.LookAt(transform.parent.GetChild(chainPosition - 2).transform);
                transform.Translate(direction * Time.deltaTime * TheSpeed, Space.World);
			}
            else if (Mathf.Abs(Vector3.Distance(transform.parent.GetChild(chainPosition - 2).position, transform.position)) <= StopDistance)
            {
                transform.LookAt(transform.parent.GetChild(chainPosition - 2).transform);
                transform.position = transform.position;
            }
        }
        yield return null;
    }
}
