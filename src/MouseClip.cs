/*
 * Moves a body after another member of the player group, like Follow but slower (0.7) and with a
 * closer stop (1.3). The parent's name minus one picks the leader: 0 is the Player-tagged object,
 * higher values index Manager.playerobj. Start places the parent 2 units behind the leader, and
 * each Update faces the leader and starts a coroutine that steps toward it 2 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MouseClip : MonoBehaviour
{
    public GameObject Snakeplayer;
    private int followIndex;
    private Animator animator_;
    /// <summary>
    /// Units per second for each coroutine step.
    /// </summary>
    private float TheSpeed = 0.7f;
    /// <summary>
    /// Distance at which stepping stops.
    /// </summary>
    private float StopDistance = 1.3f;
    void Start()
    {
        animator_ = GetComponent<Animator>();
        animator_.SetBool("Creep", true);
        // There is no fallback here, so a scene without a Player-tagged object fails at the next
        // dereference.
        Snakeplayer = GameObject.FindGameObjectWithTag("Player");
        // The parent's name must parse as an integer; "1" gives index 0 and so follows the Player.
        followIndex = int.Parse(transform.parent.gameObject.name) - 1;
        if (followIndex == 0)
        {
            // Places the parent 2 units behind the Player on z, at height 0.
            transform.parent.position = new Vector3(Snakeplayer.transform.position.x, 0, Snakeplayer.transform.position.z - 2f);
        }
        else if (followIndex > 0)
        {
            transform.parent.position = new Vector3(Manager.Instance_.playerobj[followIndex].transform.position.x, 0, Manager.Instance_.playerobj[followIndex].transform.position.z - 2f);
        }
    }

    void Update()
    {
        // Re-parsed every frame, so renaming the parent changes the leader.
        followIndex = int.Parse(transform.parent.gameObject.name) - 1;
        if (followIndex == 0)
        {
            transform.LookAt(Snakeplayer.transform);
            // A new coroutine starts every frame, each acting once after its 2 s wait.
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
            // Indexed leaders are targeted through their first child.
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
