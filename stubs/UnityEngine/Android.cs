// Stand-in for the Unity engine's Android bridge. currentActivity stands for the game's Android
// activity and its ad service, which are not rebuilt: each call is logged and answered here.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal bool activity;

        public void Call(string methodName, params object[] args) => Call<object>(methodName, args);

        public T Call<T>(string methodName, params object[] args)
        {
            // Only the object GetStatic returns for currentActivity answers; any other gives
            // default and logs nothing, whereas Unity would call into Java.
            if (!activity) return default;
            Debug.Log("Android activity: " + methodName + "(" + string.Join(", ", args.Select(a => "" + a)) + ")");
            switch (methodName)
            {
                case "IsAdvCallBack": return (T)(object)1;
                case "IsAdvTableScreen":
                case "QuitGameCtr": return (T)(object)0;
                case "ShowADPanel": GameObject.Find("UICommunicator").SendMessage("GetAD", args[0]); break;
                case "ShowADTableScreen":
                case "Shake": break;
                case "QuitGame": Application.Quit(); break;
                default: throw new MissingMethodException("No method " + methodName + " in the activity");
            }
            return default;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName) =>
            className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity"
                ? (T)(object)new AndroidJavaObject { activity = true } : default;
    }
}
