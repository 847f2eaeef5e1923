/*
 * Runs a panel whose customer service button shows a Tips object together with a hide button, and
 * whose hide button hides both again. StartGame activates No1 and No2, waits one second, loads the
 * scene named by NextLevelstr, and deactivates this GameObject half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CustomerService : MonoBehaviour
{
    private Button btnCustomerService;
    private Button btnHideCS;
    private GameObject goTips_CS;

    public GameObject No1;
    public GameObject No2;

    public string NextLevelstr;

    private GameObject imgHealthyAds;

    private void Awake()
    {
        // Awake needs children named btnCustomerService, btnHide and Tips. If one is absent, Find
        // returns null and the chained call throws.
        btnCustomerService = transform.Find("btnCustomerService").GetComponent<Button>();
        btnCustomerService.onClick.AddListener(() =>
        {
            OnBtnClick(btnCustomerService.gameObject);
        });

        btnHideCS = transform.Find("btnHide").GetComponent<Button>();
        btnHideCS.onClick.AddListener(() =>
        {
            OnBtnClick(btnHideCS.gameObject);
        });

        goTips_CS = transform.Find("Tips").gameObject;
    }

    private void OnBtnClick(GameObject go)
    {
        if (btnCustomerService.gameObject == go)
        {
            ShowTips(true);
        }
        else if (btnHideCS.gameObject == go)
        {
            ShowTips(false);
        }
    }

    private void Update()
    {

    }

    /// <summary>
    /// 點擊客服后顯示界面
    /// </summary>
    private void ShowTips(bool isShow)
    {
        goTips_CS.SetActive(isShow);
        btnHideCS.gameObject.SetActive(isShow);
    }
    public void ShowImgHealth()
    {

    }

    public void StartGame()
    {
        StartCoroutine(CloseThisObj(NextLevelstr));

    }

    private IEnumerator CloseThisObj(string nextLevelName)
    {
        No1.SetActive(true);
        No2.SetActive(true);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(nextLevelName);
        yield return new WaitForSeconds(0.5f);

        gameObject.SetActive(false);
    }
}
