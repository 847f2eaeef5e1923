/*
 * Central scene controller reached through Instance_. Awake loads the level prefab, matches the
 * canvas reference size to the screen and picks one of the PlayerPos start points at random. Start
 * builds the enemy pools, hides every playerobj entry after the first and schedules WaitStart.
 * SetEnable, triggered on Enemy1 contact, grows the player group. It either shows the next stored
 * member with Follow and ControlAnimator added, or builds a new member through NewListObj, then
 * moves the camera and enlarges playerOriginObj. The class also holds per-slot arrays that
 * EnemyScript reads and the pause, win, exit and scene-loading UI handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Manager : MonoBehaviour
{
    /// <summary>
    /// Start overwrites this, so it no longer depends on the FindObjectOfType lookup.
    /// </summary>
    private static Manager _instance;

    public static Manager Instance_
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(Manager)) as Manager;
            }

            return _instance;
        }
    }
    /// <summary>
    /// 主角对象List////
    /// </summary>
    public List<GameObject> playerobj;
    /// <summary>
    /// 玩家初始模型对象
    /// </summary>
    public GameObject playerOriginObj;
    /// <summary>
    /// 玩家模型Prefab
    /// </summary>
    public GameObject PlayerModlePre;
    /// <summary>
    /// 敌人集合对象
    /// </summary>
    public GameObject EnemyObj;

    public GameObject EnemyTrans;

    /// <summary>
    /// 容器 子克隆模型
    /// </summary>
    public GameObject NewObj;

    public Transform UICavans;

    /// <summary>
    /// 初始玩家数量
    /// </summary>
    private int Startcount_;
    /// <summary>
    /// 主摄像机
    /// </summary>
    private Camera MainCamera_;
    /// <summary>
    /// 单个实例的玩家
    /// </summary>
    private GameObject player_;
    /// <summary>
    /// 下一个玩家数量
    /// </summary>
    public int Nextcount_;
    /// <summary>
    /// 剩余玩家数量
    /// </summary>
    [SerializeField] private int Currentcount;

    private int PlayerChildCount_;

    public float AngleNow;
    public float waitTimeStart;//玩家等待时间
    private Vector3 dis;
    public int RanNum;

    /// <summary>
    /// Per-enemy-slot starting yaw, read by EnemyScript through its parsed slot number.
    /// </summary>
    public float[] Anglestate;
    /// <summary>
    /// Per-enemy-slot start delay, read by EnemyScript with the same index.
    /// </summary>
    public float[] waitTime;


    /// <summary>
    /// Per-enemy-slot holders whose first four children serve as patrol points.
    /// </summary>
    public Transform[] Emytrans;
    /// <summary>
    /// Random.Range below picks an index from 0 to 6, so this needs at least seven entries.
    /// </summary>
    public Transform[] PlayerPos;

    public GameObject[] levelModel;
    private Material currentMaterial;

    /// <summary>
    /// 加载出来模型的父类
    /// </summary>
    private Transform LevelParent;



    private void Awake()
    {
        LevelParent = GameObject.FindWithTag("LevelPar").transform;
        // The level prefab is loaded from Resources at Route.level_1_Path and placed under the
        // LevelPar-tagged object.
        InstantiateObj(Resources.Load<GameObject>(Route.level_1_Path), LevelParent);
        UICavans.GetComponent<CanvasScaler>().referenceResolution = new Vector2(Screen.width, Screen.height);
        // The integer overload excludes its maximum, so RanNum is 0..6.
        RanNum = Random.Range(0, 7);
        player_ = GameObject.FindGameObjectWithTag("Player");//查找物体标签
        MainCamera_ = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        playerOriginObj.transform.parent.position = PlayerPos[RanNum].position;
    }
    void Start()
    {
        waitTimeStart = 3f;
        // Appends the literal "14" to whatever the text already holds.
        UICavans.transform.Find("EnemyCountText").GetComponent<UnityEngine.UI.Text>().text += "14";
        StartSet();
        Nextcount_ = 1;
        _instance = this;
        // Must be set before SetDisable, whose loop bound it is. With 5 entries, indices 1..4 are
        // hidden and only the first stays visible.
        Startcount_ = playerobj.Count;
        SetDisable();
        // WaitStart sets timeScale to 1 after 3 s and cancels every pending Invoke on this
        // component.
        Invoke("WaitStart", 3f);
    }
    public void SetDisable()
    {
        for (int i = 1; i < Startcount_; i++)
        {
            playerobj[i].SetActive(false);
        }
    }
    private void Update()
    {
        // Re-finds the canvas by the name "UICanvas" if the reference is lost.
        if (UICavans == null)
        {
            UICavans = GameObject.Find("UICanvas").transform;
        }
        // Escape toggles between timeScale 0 and 1 and flips the active state of both the ExitGame
        // and NoExit objects.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Time.timeScale > 0) Time.timeScale = 0;
            else if (Time.timeScale == 0) Time.timeScale = 1;
            UICavans.transform.Find("ExitGame").gameObject.SetActive(!UICavans.transform.Find("ExitGame").gameObject.activeSelf);
            UICavans.transform.Find("NoExit").gameObject.SetActive(!UICavans.transform.Find("NoExit").gameObject.activeSelf);
        }
        // N spawns levelModel[1] under LevelParent.
        if (Input.GetKeyDown(KeyCode.N))
        {
            InstantiateObj(levelModel[1], LevelParent);
        }
    }
    /// <summary>
    /// Example with 6 children, Nextcount_ 1 and Currentcount 0: the check passes and Nextcount_
    /// becomes 2. Currentcount is recounted from active PlayerCamera-tagged children, say to 1.
    /// Since 2 &gt; 1, playerobj[1] is shown and gets both components. When the check fails,
    /// NewListObj runs instead and this call returns early.
    /// </summary>
    public void SetEnable()
    {
        PlayerChildCount_ = playerOriginObj.transform.childCount;
        if (Nextcount_ < PlayerChildCount_ - 1 && Currentcount < PlayerChildCount_ - 2)
        {
            Nextcount_++;
            Currentcount = 0;
            foreach (Transform item in playerOriginObj.transform)
            {
                if (item.gameObject.activeSelf && item.gameObject.CompareTag("PlayerCamera"))
                {
                    Currentcount++;
                }
            }
            if (Nextcount_ > Currentcount && Nextcount_ <= PlayerChildCount_)
            {
                playerobj[Nextcount_ - 1].SetActive(true);
                Update();
                playerobj[Nextcount_ - 1].transform.GetChild(0).gameObject.AddComponent<Follow>();
                playerobj[Nextcount_ - 1].transform.GetChild(0).gameObject.AddComponent<ControlAnimator>();
            }
        }
        else
        {
            // The SetEnable that NewListObj calls shows the new member and takes this growth step.
            NewListObj();
            return;
        }
        // Each growth step lifts the camera 1 unit and pulls it back 1 unit on z.
        MainCamera_.transform.position =new Vector3(MainCamera_.transform.position.x,MainCamera_.transform.position.y+1f,MainCamera_.transform.position.z-1f);
        // The scale compounds: three steps give about 1.05³ ≈ 1.158 times the original.
        playerOriginObj.transform.localScale = playerOriginObj.transform.localScale * 1.05f;
    }
    void NewListObj()
    {
        // Needs playerobj to hold at least PlayerChildCount_ - 1 entries; the new member goes 2
        // units behind this one on world z.
        var lastTrans = playerobj[PlayerChildCount_ - 2].transform;
        // The holder is named after Nextcount_, which Follow parses: a name of "7" makes it follow
        // playerobj[6].
        GameObject obj = new GameObject(Nextcount_.ToString());
        playerobj.Add(obj);
        GameObject playerModel = Instantiate(PlayerModlePre);
        playerModel.transform.SetParent(obj.transform);
        // The model's world pose is reset while its holder is still at the origin, then the holder
        // is moved.
        playerModel.transform.position = Vector3.zero;
        playerModel.transform.rotation = Quaternion.identity;
        playerModel.transform.localScale = Vector3.one;

        obj.transform.SetParent(playerOriginObj.transform);
        obj.transform.rotation = Quaternion.identity;
        obj.transform.localScale = Vector3.one;
        obj.transform.position = lastTrans.position + new Vector3(0f, 0f, -2f);
        // SetEnable then shows the new member, moves the camera and scales the band.
        SetEnable();
    }
    /// <summary>
    /// For each child i of EnemyTrans, adds an EnemyScript to that child's first child and creates
    /// five inactive clones named i under child i. Each clone gets an EnemyFollow if it lacks one.
    /// </summary>
    public void StartSet()
    {
        var EnemyChildCount = EnemyTrans.transform.childCount;
        for (int i = 0; i < EnemyChildCount; i++)
        {
            EnemyTrans.transform.GetChild(i).GetChild(0).gameObject.AddComponent<EnemyScript>();//每个点行走的
            for (int j = 0; j < 5; j++)
            {
                // Each clone is made from the previous one, and NewObj ends up referring to the
                // last clone created.
                NewObj = Instantiate(NewObj);
                if (NewObj.GetComponent<EnemyFollow>() == null)
                {
                    NewObj.AddComponent<EnemyFollow>();
                }
                NewObj.name = i.ToString();
                NewObj.transform.SetParent(EnemyTrans.transform.GetChild(i));
                // These are world-space values set after parenting, so each clone sits at the
                // world origin.
                NewObj.transform.position = Vector3.zero;
                NewObj.transform.rotation = Quaternion.identity;
                NewObj.transform.localScale = Vector3.one;
                NewObj.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Same cloning as StartSet, but the clone stays active, is named "Clone" and reassigns NewObj.
    /// </summary>
    public void SetEnemyInstantiate(Transform transform)
    {
        NewObj = Instantiate(NewObj);
        if (NewObj.GetComponent<EnemyFollow>() == null)
        {
            NewObj.AddComponent<EnemyFollow>();
        }
        NewObj.name = "Clone";
        NewObj.transform.SetParent(transform);
        NewObj.SetActive(true);
    }
    /// <summary>
    /// Freezing timeScale also stops scaled-time movement and Invoke timers until a handler
    /// restores it.
    /// </summary>
    public void WinGame()
    {
        Debug.Log("You Win !!!");
        Time.timeScale = 0;
        UICavans.transform.Find("WinGame").gameObject.SetActive(true);
    }
    public void ExitGame()
    {
        Application.Quit();
    }
    /// <summary>
    /// Resumes time and hides both pause objects together.
    /// </summary>
    public void NoExit()
    {
        Time.timeScale = 1;
        UICavans.transform.Find("ExitGame").gameObject.SetActive(false);
        UICavans.transform.Find("NoExit").gameObject.SetActive(false);
    }
    private void WaitStart()
    {
        waitTimeStart -= Time.deltaTime;
        Time.timeScale = 1;
        CancelInvoke();
    }
    /// <summary>
    /// Loads by build index; LoadScene completes on a later frame, so resetting timeScale
    /// afterwards still applies.
    /// </summary>
    public void NextScene(int nextScene)
    {       
        UICavans.transform.Find("WinGame").gameObject.SetActive(false);
        SceneManager.LoadScene(nextScene);
        Time.timeScale = 1;
    }
    public void GoBack()
    {
        UICavans.transform.Find("WinGame").gameObject.SetActive(false);
        SceneManager.LoadScene(0);
        Time.timeScale = 1;
    }
    /// <summary>
    /// SetParent keeps the clone's world pose, so it stays where the prefab placed it.
    /// </summary>
    public void InstantiateObj(GameObject prefab, Transform parentTrans)
    {
        GameObject go = Instantiate(prefab);
        go.transform.SetParent(parentTrans);
    }
    public void SetEnemyEnable()
    {

    }
    public void SetEnemyDisable()
    {

    }
    private void OnApplicationQuit()
    {
        Debug.Log("程序退出，关闭游戏");
    }
}
