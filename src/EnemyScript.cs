/*
 * Drives one enemy. Start reads a slot number from the parent object's name and uses it to pull
 * four patrol points, a start delay and a starting yaw from Manager. After that, each frame either
 * patrols those points or walks toward and faces whatever collider bipTrigger currently holds. A
 * trigger tagged PlayerWeapon or EnemyWeapon hides the enemy's parent, clears bipTrigger's
 * references, recounts inactive children under Manager's EnemyTrans and writes the remainder to
 * the UI text; a remainder of "0" calls Manager.WinGame. The animator bools EnemyWalk and
 * EnemyAttack carry state between LookAtPlayer and Update.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EnemyScript : MonoBehaviour
{
    /// <summary>
    /// Each enemy's Start overwrites this, so with several enemies Instance_ returns whichever
    /// started last; the FindObjectOfType lookup only runs before any Start has set it.
    /// </summary>
    private static EnemyScript _instance;

    public static EnemyScript Instance_
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(EnemyScript)) as EnemyScript;
            }

            return _instance;
        }
    }

    /// <summary>
    /// 玩家Animator
    /// </summary>
    private Animator enemyAnimator;

    /// <summary>
    /// Starting yaw in degrees from Manager.Anglestate[Num_]; it only seeds targetRotation.
    /// </summary>
    private float Angle_;

    /// <summary>
    /// Countdown in seconds, shared by LookAtPlayer (which decreases it every frame) and Patrol.
    /// When it reaches zero the enemy re-aims with LookAt and the countdown resets to 0.5, so those
    /// paths turn at most about twice a second.
    /// </summary>
    private float waitTimetoMove = 0.5f;
    /// <summary>
    /// Units per second. Update sets it to 0.7 or 1.0 from EnemyAttack, then LookAtPlayer may
    /// override it with 0 or 1 in the same frame before moving.
    /// </summary>
    [SerializeField] private float MoveSpeed = 1f;
    [SerializeField] private UnityEngine.UI.Text textCount;
    [HideInInspector] public string strText;
    private string countLabel;
    /// <summary>
    /// 敌人主父类
    /// </summary>
    [SerializeField] private Transform transform_;

    /// <summary>
    /// Starts at 0 in Start and is added to on every qualifying hit; the shown remainder is
    /// transform_.childCount minus this value.
    /// </summary>
    private int EnemyCount;

    private Transform Playertrans;
    [SerializeField] private float MaxRayDis = 15f;
    /// <summary>
    /// 角度追踪移动速度
    /// </summary>
    [SerializeField] private float rotateSpeed = 0.5f;

    /// <summary>
    /// Yaw-only rotation, seeded from Angle_ and recomputed from the target direction while
    /// chasing.
    /// </summary>
    private Quaternion targetRotation;
    [SerializeField] private float normalRotateSpeed = 0.5f;
    /// <summary>
    /// Re-aim throttle for the attack-approach branch: LookAt runs only once Time.time passes
    /// nextTime, which then moves 0.3 s ahead.
    /// </summary>
    private float RateTime = 0.3f;
    private float nextTime = 0.3f;

    private float WaitTimeToStart;
    private BipTrigger bipTrigger;

    /// <summary>
    /// Index into partolTrans, kept in 0..3 by Patrol.
    /// </summary>
    private int patrolIndex;
    public Transform[] partolTrans;
    /// <summary>
    /// Slot number; it indexes Manager.Emytrans, waitTime and Anglestate.
    /// </summary>
    private int Num_;

    private void Start()
    {
        _instance = this;
        // The parent's name must be an integer or int.Parse throws; a parent named "2" selects
        // Emytrans[2], waitTime[2] and Anglestate[2].
        Num_ = int.Parse(transform.parent.gameObject.name);
        // The first four children of Emytrans[Num_] become patrol points, so that transform needs
        // at least four children or GetChild throws.
        partolTrans = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            partolTrans[i] = Manager.Instance_.Emytrans[Num_].GetChild(i);
        }
        EnemyCount = 0;
        // LookAtPlayer reads bipTrigger every frame, so the first child must carry a BipTrigger.
        bipTrigger = transform.GetChild(0).GetComponent<BipTrigger>();
        WaitTimeToStart = Manager.Instance_.waitTime[Num_];
        Angle_ = Manager.Instance_.Anglestate[Num_];
        targetRotation = Quaternion.Euler(0f, Angle_, 0f);
        enemyAnimator = GetComponent<Animator>();
        Playertrans = GameObject.FindGameObjectWithTag("Player").transform;
        // Animator layers 1 and 2 are forced to full weight here, and Update restores them if
        // anything lowers them.
        enemyAnimator.SetLayerWeight(1, 1);
        enemyAnimator.SetLayerWeight(2, 1);
       
        // The inspector value is replaced by Manager's EnemyTrans; its direct children are what
        // gets counted when an enemy dies.
        transform_ = Manager.Instance_.EnemyTrans.transform;
        textCount = Manager.Instance_.UICavans.transform.Find("EnemyCountText").GetComponent<Text>();
        countLabel = "剩余敌人：";
    }

    private void Update()
    {
        if (enemyAnimator.GetLayerWeight(1) != 1 || enemyAnimator.GetLayerWeight(2) != 1)
        {
            enemyAnimator.SetLayerWeight(1, 1);
            enemyAnimator.SetLayerWeight(2, 1);
        }
        // This speed choice runs before LookAtPlayer, which can still override it.
        if (enemyAnimator.GetBool("EnemyAttack") == true)
        {
            MoveSpeed = 0.7f;
        }
        else if (enemyAnimator.GetBool("EnemyAttack") == false)
        {
            MoveSpeed = 1.0f;
        }
        LookAtPlayer(WaitTimeToStart);
    }
    private void OnCollisionEnter(Collision collision)
    {

    }
    /// <summary>
    /// Example of the count on a first hit: EnemyTrans has 5 children and this enemy's parent is
    /// the second one hidden. EnemyCount goes 0 to 2 and the text shows the label followed by "3".
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("PlayerWeapon"))
        {
            // The parent is hidden before counting, so this enemy's own slot is already inactive
            // when the loop checks activeSelf.
            this.transform.parent.gameObject.SetActive(false);
            bipTrigger.parentTrans = null;
            for (int i = 0; i < transform_.childCount; i++)
            {
                if (transform_.GetChild(i).gameObject.activeSelf == false)
                {
                    EnemyCount++;
                }
            }
            strText = (transform_.childCount - EnemyCount).ToString();
            textCount.text = countLabel + strText;
        }

        if (other.gameObject.CompareTag("EnemyWeapon"))
        {
            this.transform.parent.gameObject.SetActive(false);
            bipTrigger.parentTrans = null;
            // Only this branch also clears ThisOnCollider; the PlayerWeapon branch leaves it set.
            bipTrigger.ThisOnCollider = null;
            for (int i = 0; i < transform_.childCount; i++)
            {
                if (transform_.GetChild(i).gameObject.activeSelf == false)
                {
                    EnemyCount++;
                }
            }
            strText = (transform_.childCount - EnemyCount).ToString();
            textCount.text = countLabel + strText;
        }
        // strText stays null until the first qualifying hit, so unrelated triggers can't reach
        // WinGame. The check is a string comparison with "0".
        if (strText != null)
        {
            if (strText == "0")
            {
                Manager.Instance_.WinGame();
            }
        }
    }

    /// <summary>
    /// With no ThisOnCollider the enemy patrols. If parentTrans is set and differs from this
    /// component, EnemyAttack is set: within 2 units the enemy stops and re-aims every 0.5 s,
    /// otherwise it walks at speed 1 and re-aims every 0.3 s. If parentTrans is null or this
    /// component, EnemyAttack is cleared: within 2 units the enemy stops, otherwise it walks
    /// forward and snaps its yaw toward the collider.
    /// </summary>
    private void LookAtPlayer(float waittimer)
    {
        waitTimetoMove -= Time.deltaTime;
        // EnemyWalk is set true every frame; only the close attack branch turns it off for that
        // frame.
        enemyAnimator.SetBool("EnemyWalk", true);
        if (bipTrigger.ThisOnCollider != null)
        {
            if (bipTrigger.parentTrans != null && bipTrigger.parentTrans != this)
            {
                enemyAnimator.SetBool("EnemyAttack", true);
                // At 2 units or less, MoveSpeed 0 makes the following Translate move nothing, so
                // the enemy holds its place while still turning.
                if (Mathf.Abs(Vector3.Distance(transform.position, bipTrigger.ThisOnCollider.transform.position)) <= 2)
                {
                    enemyAnimator.SetBool("EnemyWalk", false);
                    MoveSpeed = 0f;
                    transform.Translate(transform.forward * Time.deltaTime * MoveSpeed, Space.World);
                if (waitTimetoMove <= 0f)
                {
                    transform.LookAt(bipTrigger.ThisOnCollider.transform);
                    waitTimetoMove = 0.5f;
                }
            }
            else
            {
                MoveSpeed = 1f;
                    // Re-aims at most once per RateTime while closing in.
                    if (Time.time > nextTime)
                    {
                        transform.LookAt(bipTrigger.ThisOnCollider.transform);
                        nextTime = Time.time + RateTime;
                    }
                    transform.Translate(transform.forward * Time.deltaTime * MoveSpeed, Space.World);
                }
            }
            else
            {
                enemyAnimator.SetBool("EnemyAttack", false);
                if(Mathf.Abs(Vector3.Distance(transform.position, bipTrigger.ThisOnCollider.transform.position)) <= 2)
                {
                    MoveSpeed = 0f;
                    transform.Translate(transform.forward * Time.deltaTime * MoveSpeed, Space.World);
                    if (waitTimetoMove <= 0f)
                    {
                        transform.LookAt(bipTrigger.ThisOnCollider.transform);
                        waitTimetoMove = 0.5f;

                    }
                }
                else
                {
                    // Between re-aims the walk follows the current forward vector, and the yaw is
                    // then snapped toward the target.
                    if (waitTimetoMove <= 0f)
                    {
                        transform.LookAt(bipTrigger.ThisOnCollider.transform);
                        waitTimetoMove = 0.5f;
                    }

                       
                    transform.Translate(transform.forward * Time.deltaTime * MoveSpeed, Space.World);
                    // The yaw set here is the heading toward the target; Lerp with t = 1 snaps
                    // straight to it.
                    if (Quaternion.Angle(targetRotation, transform.rotation) < 1)
                    {
                        // Signed angle about the up axis from world forward to the target. With
                        // equal heights, a target straight along +x gives 90 and one along -x
                        // gives -90.
                        var tempAngle = Vector3.SignedAngle(Vector3.forward, bipTrigger.ThisOnCollider.transform.position - transform.position, Vector3.up);
                        targetRotation = Quaternion.Euler(0, tempAngle, 0);
                        transform.rotation = targetRotation;
                    }
                    else
                    {
                        var tempAngle = Vector3.SignedAngle(Vector3.forward, bipTrigger.ThisOnCollider.transform.position - transform.position, Vector3.up);
                        targetRotation = Quaternion.Euler(0, tempAngle, 0);
                        transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, 1f);
                    }
                }
            }
        }
        else
        {
            Patrol();
        }
    }
    /// <summary>
    /// Moves straight toward the current point at MoveSpeed until within 1 unit, then advances the
    /// index; after point 3 it wraps to 0.
    /// </summary>
    private void Patrol()
    {
        if (Vector3.Distance(transform.position, partolTrans[patrolIndex].position) > 1)
        {
                if (waitTimetoMove <= 0f)
                {
                    transform.LookAt(partolTrans[patrolIndex]);
                    waitTimetoMove = 0.5f;
                }

            // Translation uses the direction to the point, not the facing, so the enemy keeps
            // heading there between the 0.5 s LookAt updates.
            transform.Translate((partolTrans[patrolIndex].position - transform.position).normalized * Time.deltaTime * MoveSpeed, Space.World);
        }
        else
        {
            patrolIndex++;
        }
        if (patrolIndex > 3)
        {
            patrolIndex = 0;
        }
    }
}
