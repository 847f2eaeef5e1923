/*
 * Bridges to Android Java code through the current Unity activity, with one shared instance from
 * SingletonNoMono. The constructor looks up the activity and several Java classes and swallows any
 * failure, so where the lookup fails the fields stay null. The query methods return a default when
 * the Java call throws: 1 for QuitGameCtr and 0 for the ad checks. AndroidExit and QuitGame call
 * the activity outside a try block, so their exceptions reach the caller.
 */
using UnityEngine;

public class SystemCaller : SingletonNoMono<SystemCaller>
{
    private AndroidJavaClass mJavaClass;
    private AndroidJavaObject mJavaObject;
    private AndroidJavaClass mOrderListClass;
    private AndroidJavaClass mUmengClass;
    private AndroidJavaClass mTelephoneClass;
    public SystemCaller()
    {
        try
        {
            mJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // Every method below sends its calls to this activity object.
            mJavaObject = mJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
            mOrderListClass = new AndroidJavaClass("com.Unity.Purchase.OrderItemMap");
            mUmengClass = new AndroidJavaClass("com.Funny.UMeng_SDK");
            mTelephoneClass = new AndroidJavaClass("com.Funny.TelephoneUtils");
        }
        catch
        {
   
        }
    }

    // 游戏退出与广告图
    // 退出游戏
    public void ShowQuitPanel()
    {
        AndroidExit();
    }
    public void AndroidExit()
    {
        mJavaObject.Call("QuitGame");
    }
    private void OnQuitConfirm(GameObject go)
    {
        Application.Quit();
    }

    //退出广告
    public int QuitGameCtr()
    {
        // A failed call leaves state at 1.
        int state = 1;
        try
        {
            state = mJavaObject.Call<int>("QuitGameCtr");
        }
        catch
        {
        }
        return state;
    }
    public void QuitGame()
    {
        mJavaObject.Call("QuitGame");
    }
    //判断是否有广告图
    public int IsAdvCallBack()
    {
        // A failed call leaves this at 0, the same value as having no ad.
        int state = 0;
        try
        {
            state = mJavaObject.Call<int>("IsAdvCallBack");
        }
        catch
        {
        }
        // 0:没有广告 1:有广告
        return state;
    }
    //显示图片广告
    public void ShowADPanel(string str)
    {
        try
        {
            mJavaObject.Call("ShowADPanel", str);
        }
        catch
        {
        }
    }

    //判断是否有开屏广告图
    public int IsAdvTableScreen()
    {
        int state = 0;
        try
        {
            state = mJavaObject.Call<int>("IsAdvTableScreen");
        }
        catch
        {
        }
        // 0:没有开屏广告 1:有开屏广告
        return state;
    }
    //显示开屏图片广告
    public void ShowADTableScreen(string str)
    {
        try
        {
            mJavaObject.Call("ShowADTableScreen", str);
        }
        catch
        {
        }
    }
    //android手机振动
    public void VIBRATE()
    {
        try
        {
            mJavaObject.Call("Shake");
        }
        catch
        {
        }
    }
}
