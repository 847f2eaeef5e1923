/*
 * Drives the player from a touch joystick made of two UI rects. Pressing the button places the
 * outer ring at the press point. While held, the inner knob follows the pointer, clamped to 100
 * units, and the player walks forward while turning toward the knob direction. The camera is kept
 * 3 units behind the player's MainPos child. Releasing hides the ring and recentres the knob.
 * Update keeps animator layers 1 and 2 at full weight, picks the speed from the Attack bool, runs
 * the joystick, and on key A calls Manager.Instance_.SetEnable().
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Controller_ : MonoBehaviour
{
    private static Controller_ _instance;
    public static Controller_ Instance_
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(Controller_)) as Controller_;
            }
            return _instance;
        }
    }
    public RectTransform bigRect;
    public RectTransform smallRect;
    public GameObject snakeObj;
    public GameObject PlayerObj;
    private Animator animator_;
    private float Speed = 2f;
    private Camera MainCamera_;
    private bool isTouching = false;
    /// <summary>
    /// Scale from screen pixels to UI units; Start sets it to 1.
    /// </summary>
    float biLv;
    public Vector3 dis;
    /// <summary>
    /// Fraction of the remaining turn applied each frame, so 1 snaps to the stick direction at once
    /// and 0 never turns.
    /// </summary>
    public float smoothing;
    Vector2 startSmallPoint;
    void Awake()
    {
        MainCamera_ = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        // The knob's rest position, used only by GetAngle.
        startSmallPoint = smallRect.anchoredPosition;
        bigRect.gameObject.SetActive(true);
    }
    void Start()
    {
        animator_ = PlayerObj.GetComponent<Animator>();
        biLv = 1;
        animator_.Play("Idle");
        animator_.SetLayerWeight(1, 1f);
        animator_.SetLayerWeight(2, 1f);
    }
    // Update is called once per frame
    void Update()
    {
        if (animator_.GetLayerWeight(1) != 1f || animator_.GetLayerWeight(2) != 1f)
        {
            animator_.SetLayerWeight(1, 1);
            animator_.SetLayerWeight(2, 1);
        }

        // Attack is set true on every frame while touching, so a held stick moves at 1.5, and the
        // frame after release goes back to 2.
        if (animator_.GetBool("Attack") == true)
        {
            Speed = 1.5f;
        }
        else if (animator_.GetBool("Attack") == false)
        {
            Speed = 2f;
        }
        UpdateJoystick();
        if (Input.GetKeyDown(KeyCode.A))
        {
            Manager.Instance_.SetEnable();
        }


    }
    //角度获取 無用
    public float GetAngle()
    {
        Vector2 mouseFormal = startSmallPoint - new Vector2(0, smallRect.anchoredPosition.y);
        Vector2 mouseLength1 = new Vector2(smallRect.anchoredPosition.x, 0) - new Vector2(0, smallRect.anchoredPosition.y);
        Vector2 mouseLength2 = new Vector2(smallRect.anchoredPosition.x, 0) - startSmallPoint;
        float length1 = Vector2.Distance(smallRect.anchoredPosition, new Vector2(0, smallRect.anchoredPosition.y));
        float length2 = Vector2.Distance(Vector2.zero, new Vector2(0, smallRect.anchoredPosition.y));
        float length3 = Vector2.Distance(smallRect.anchoredPosition, startSmallPoint);
        return 0f;
    }
    private void AttackTimer()
    {
        animator_.SetBool("Attack", true);
    }
    private IEnumerator WaitToAtt()
    {
        yield return new WaitForSeconds(0.5f);
        animator_.SetBool("Attack", true);
        yield return new WaitForSeconds(0.5f);
    }
    void UpdateJoystick()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Debug.Log("MouseDown!");
            animator_.SetBool("Walk", true);
            isTouching = true;
            bigRect.gameObject.SetActive(true);
            // Mouse coordinates start at the bottom-left; subtracting half the screen size
            // re-centres them. Example: a press at (900, 500) on a 1600x900 screen gives (100,
            // 50).
            bigRect.anchoredPosition = Input.mousePosition * biLv - new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        }
        if (isTouching == true)
        {
            animator_.SetBool("Attack", true);
            // The knob offset is the pointer relative to the ring, that is pointer minus (ring
            // position plus half the screen).
            smallRect.anchoredPosition = Input.mousePosition * biLv - (bigRect.anchoredPosition3D + new Vector3(Screen.width / 2f, Screen.height / 2f, 0));
            dis = smallRect.anchoredPosition;
            // Example: an offset of (60, 80) has magnitude 100 and is kept, while (120, 160) is
            // scaled down to (60, 80).
            if (dis.magnitude > 100)
            {
                dis = smallRect.anchoredPosition.normalized * 100;
                smallRect.anchoredPosition = dis;
            }
            // Stick x maps to world x and stick y to world z, so pushing up on screen turns the
            // player toward +z.
            Vector3 dirPos = new Vector3(dis.x, 0, dis.y);
            // Movement follows the current facing rather than the stick, so the player keeps
            // walking while the rotation below catches up.
            PlayerObj.transform.Translate(PlayerObj.transform.forward * Time.deltaTime * Speed, Space.World);
            MainCamera_.transform.position = Player.Instance_.transform.Find("MainPos").position + new Vector3(0, 0, -3f);
            // A zero stick keeps the current heading.
            Quaternion targetRotation = dirPos == Vector3.zero ? PlayerObj.transform.rotation : Quaternion.LookRotation(dirPos.normalized);
            PlayerObj.transform.rotation = Quaternion.Lerp(PlayerObj.transform.rotation, targetRotation, smoothing);
        }

        if (Input.GetMouseButtonUp(0))
        {
            animator_.SetBool("Attack", false);
            animator_.SetBool("Walk", false);
            Debug.Log("MouseUp!");
            isTouching = false;
            bigRect.gameObject.SetActive(false);
            smallRect.anchoredPosition = Vector2.zero;
        }

    }

}
