using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Follower in a chain. Child 0 of the parent is the leader. Each follower chases the child at
/// index b - 2.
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
    float TheSpeed=2;
    float StopDistance=1.5f;
    int assad;
    int b;
    Animator animator_;
    Material material_;
    // Start is called before the first frame update
    void Start()
    {
        b = 0;
        _instance = this;
        animator_ = GetComponent<Animator>();
        animator_.SetBool("Creep", true);
   
        // Spawns 5 units in front of the leader on world z.
        transform.position = transform.parent.GetChild(0).gameObject.transform.position + new Vector3(0, 0, 5f);

        // b is the count of active siblings including this one, taken once at Start. For example,
        // b == 2 means this is the first follower after the leader.
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            if (transform.parent.GetChild(i).gameObject.activeSelf == true)
            {
                b++;
            }
        }
        if(Snakeplayer == null)
        {
            Snakeplayer = transform.parent.GetChild(0).gameObject;
        }

        // Copies the leader's "RootBody" material to this follower's own "RootBody" meshes. Using
        // .material gives the leader its own material instance.
        Transform[] SpawntowerChildTrans = transform.parent.GetChild(0).GetComponentsInChildren<Transform>();
        foreach (var item in SpawntowerChildTrans)
        {
            if (item.GetComponent<SkinnedMeshRenderer>() && item.tag == "RootBody")
            {
                material_ = item.GetComponent<SkinnedMeshRenderer>().material;
            }
        }
        Transform[] TransFparentTrans = GetComponentsInChildren<Transform>();
        foreach (var item in TransFparentTrans)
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
            // Forces Creep back on if anything clears it.
            if (!animator_.GetBool("Creep"))
            {
                animator_.SetBool("Creep", true);
            }
            if (b == 2)
            {
                transform.LookAt(Snakeplayer.transform);
                // Starts a new coroutine every frame. Each one moves the follower once after a 1 s
                // delay, so movement lags the target by about a second.
                StartCoroutine(theMove());
            }
            else if (b > 2)
            {
                transform.LookAt(transform.parent.GetChild(b - 2).transform);
                StartCoroutine(theMove());
            }

    }
    IEnumerator theMove()
    {
        yield return new WaitForSeconds(1f);
        if (b == 2)
        {
            Vector3 dircetion = Vector3.Normalize(Snakeplayer.transform.position - transform.position);
 
            if (Mathf.Abs(Vector3.Distance(Snakeplayer.transform.position, transform.position)) > StopDistance)
            {
                // Moves only while farther than StopDistance (1.5). Inside that range it holds
                // position.
                transform.Translate(dircetion * Time.deltaTime * TheSpeed, Space.World);
			}
            else if (Mathf.Abs(Vector3.Distance(Snakeplayer.transform.position, transform.position)) <= StopDistance)
            {
                transform.position = transform.position;
            }
        }
        else if (b > 2)
        {
            Vector3 dircetion = Vector3.Normalize(transform.parent.GetChild(b - 2).position - transform.position);
            if (Mathf.Abs(Vector3.Distance(transform.parent.GetChild(b - 2).position, transform.position)) > StopDistance)
            {
                transform.LookAt(transform.parent.GetChild(b - 2).transform);
                transform.Translate(dircetion * Time.deltaTime * TheSpeed, Space.World);
			}
            else if (Mathf.Abs(Vector3.Distance(transform.parent.GetChild(b - 2).position, transform.position)) <= StopDistance)
            {
                transform.LookAt(transform.parent.GetChild(b - 2).transform);
                transform.position = transform.position;
            }
        }
        yield return null;
    }
}
