/*
 * Moves a follower body after another member of the player group. The parent's name minus one
 * picks the leader: 0 means the Player-tagged object, and higher values mean
 * Manager.playerobj[followIndex]. Start places the parent 2 units behind that leader at height 0.
 * Each Update then faces the leader and starts a coroutine that, 2 seconds later, steps toward it
 * unless it is within StopDistance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Follow : MonoBehaviour
{
    /// <summary>
    /// Units per second for each coroutine step.
    /// </summary>
    private float TheSpeed = 2f;
    /// <summary>
    /// Distance at which the follower stops moving toward its leader.
    /// </summary>
    private float StopDistance = 1.5f;
    public GameObject Snakeplayer;
    private int followIndex;
    private Animator animator_;
    private Material material_;
    private void Awake()
    {

    }
    void Start()
    {
        animator_= GetComponent<Animator>();
        animator_.SetBool("Creep", true);
        Snakeplayer = GameObject.FindGameObjectWithTag("Player");
        // Without a Player-tagged object, the parent's first child serves as the leader for index
        // 0.
        if (Snakeplayer == null)
        {
            Snakeplayer = transform.parent.GetChild(0).gameObject;
        }

        // The parent's name must parse as an integer; a parent named "1" gives index 0 and so
        // follows the Player.
        followIndex = int.Parse(transform.parent.gameObject.name) - 1;
        if (followIndex == 0)
        {
            // Example: a Player at (3, 1, 10) puts this parent at (3, 0, 8).
            transform.parent.position = new Vector3(Snakeplayer.transform.position.x, 0, Snakeplayer.transform.position.z - 2f);
        }
        else if (followIndex > 0)
        {
            transform.parent.position = new Vector3(Manager.Instance_.playerobj[followIndex].transform.position.x, 0, Manager.Instance_.playerobj[followIndex].transform.position.z - 2f);
        }
    }

    void Update()
    {
        // Creep is switched back on whenever something clears it.
        if (animator_.GetBool("Creep") == false)
        {
            animator_.SetBool("Creep", true);
        }
        // Re-parsed every frame, so renaming the parent switches the leader.
        followIndex = int.Parse(transform.parent.gameObject.name) - 1;
        if (followIndex == 0)
        {
            transform.LookAt(Snakeplayer.transform);
            // A new coroutine starts every frame; each one waits 2 s and then acts once. Movement
            // therefore begins 2 s after Update starts and afterwards comes from coroutines
            // started 2 s earlier.
            StartCoroutine(theMove());
        }
        else if (followIndex > 0)
        {
            transform.LookAt(Manager.Instance_.playerobj[followIndex].transform);
            StartCoroutine(theMove());
        }
    }

    IEnumerator theMove()
    {

        yield return new WaitForSeconds(2f);
        if (followIndex == 0)
        {
            // The direction is taken when the coroutine resumes, not when it started.
            Vector3 delta = Vector3.Normalize(Snakeplayer.transform.position - transform.position);
            if (Mathf.Abs(Vector3.Distance(Snakeplayer.transform.position, transform.position)) > StopDistance)
            {
                transform.Translate(delta * Time.deltaTime * TheSpeed, Space.World);
            }
            else if (Mathf.Abs(Vector3.Distance(Snakeplayer.transform.position, transform.position)) <= StopDistance)
            {
                transform.position = transform.position;
            }
        }
        else if (followIndex > 0)
        {
            // For indexed leaders the target is the leader's first child, not the leader object
            // itself.
            Vector3 delta = Vector3.Normalize(Manager.Instance_.playerobj[followIndex].transform.GetChild(0).position - transform.position);
            if (Mathf.Abs(Vector3.Distance(Manager.Instance_.playerobj[followIndex].transform.GetChild(0).position, transform.position)) > StopDistance)
            {
                transform.LookAt(Manager.Instance_.playerobj[followIndex].transform.GetChild(0).transform);
                transform.Translate(delta * Time.deltaTime * TheSpeed, Space.World);
            }
            else if (Mathf.Abs(Vector3.Distance(Manager.Instance_.playerobj[followIndex].transform.GetChild(0).position, transform.position)) <= StopDistance)
            {
                transform.LookAt(Manager.Instance_.playerobj[followIndex].transform.GetChild(0).transform);
                transform.position = transform.position;
            }
        }
        yield return null;
    }





}
