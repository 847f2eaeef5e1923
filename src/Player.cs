/*
 * Handles hits on the player. Hits count Enemy1-tagged colliders on the struck object and its
 * parents into num. An EnemyWeapon hit adds to num2, hides this object's grandparent and clears
 * BipTrigger's parent reference. The first such hit shows the Defeated panel, and the second or
 * later shows GameOver. Button handlers revive the body, reload the scene or return to scene 0,
 * and BeginBorn asks SystemCaller for panel "1" when IsAdvCallBack returns 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{
    private GameObject DefeatedObj;
    private GameObject GameOverObj;
    public int num;
    [HideInInspector]
    public int num2;
    private static Player _instance;

    public static Player Instance_
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(Player)) as Player;
            }

            return _instance;
        }
    }

    void Start()
    {
        _instance = this;
        if (!DefeatedObj)
        {
            DefeatedObj = Manager.Instance_.UICavans.transform.Find("Defeated").gameObject;
        }
        if (!GameOverObj)
        {
            GameOverObj = Manager.Instance_.UICavans.transform.Find("GameOver").gameObject;
        }
        GameOverObj.SetActive(false);
    }
    /// <summary>
    /// Re-finds the panels whenever a reference is missing.
    /// </summary>
    private void LateUpdate()
    {

        if (!DefeatedObj)
        {
            DefeatedObj = Manager.Instance_.UICavans.transform.Find("Defeated").gameObject;
        }
        if (!GameOverObj)
        {
            GameOverObj = Manager.Instance_.UICavans.transform.Find("GameOver").gameObject;
        }
    }
    private void OnCollisionEnter(Collision collision)
    {

    }
    private void OnTriggerEnter(Collider other)
    {
        // GetComponentsInParent includes the hit object itself; Contains also matches longer tags
        // that include "Enemy1".
        foreach (Collider thisCollider in other.transform.GetComponentsInParent<Collider>())
        {
            if (thisCollider.transform.tag.Contains("Enemy1"))
            {
                num++;
            }
        }

        if (other.gameObject.CompareTag("EnemyWeapon"))
        {
            num2++;
            Debug.Log(num2);
            ///死亡方法
            transform.parent.parent.gameObject.SetActive(false);
            BipTrigger.Instance_.parentTrans = null;
            // Example: num2 1 shows Defeated; num2 2 skips it and the check below shows GameOver.
            if (num2 < 2)
            {
                StopToChoose();
            }
        }
        // Cleared on every trigger, not just weapon hits.
        BipTrigger.Instance_.ThisOnCollider = null;
        if (num2 >= 2)
        {
            GameOverObj.SetActive(true);
        }
    }
    void StopToChoose()
    {
        DefeatedObj.SetActive(true);
        
    }
    public void BeginBorn()
    {
        Debug.LogError("ShowPanel=> Successful");
        if (SingletonNoMono<SystemCaller>.Instance.IsAdvCallBack() == 1)
        {
            SingletonNoMono<SystemCaller>.Instance.ShowADPanel("1");
        }
    }
    public void SetBrnBtnState()
    {
        DefeatedObj.SetActive(false);
        // num2 is kept on revive, so the next weapon hit reaches 2.
        transform.parent.parent.gameObject.SetActive(true);
    }
    public void SetLadBtnState()
    {
        DefeatedObj.SetActive(false);
        // Reloads the current scene by name.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void LoadSceneStart()
    {
        SceneManager.LoadScene(0);
    }
}
