using UnityEngine;

public class UICommunicator : MonoSingleton<UICommunicator>
{
    public static UICommunicator Instance;
    void Awake()
    {
        if(Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    public void GetAD(string Str)
    {
        Debug.Log("﻿ Str  :  " + Str);
        if(Str == "1")
        {
            Player.Instance_.SetBrnBtnState();
        }
    }
}
