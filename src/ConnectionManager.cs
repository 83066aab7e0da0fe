using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// While switched on, checks the internet every checkInterval seconds and calls back once, with
/// the reason, when it is gone.
/// </summary>
public class ConnectionManager : MonoBehaviour
{
    public static ConnectionManager instace;
    public float checkInterval = 2f;
    Action<string> onConnectionLost;

    void Awake()
    {
        instace = this;
        DontDestroyOnLoad(gameObject);
    }

    public void toggleConnectionCheckRoutine(bool isOn, Action<string> callback = null)
    {
        StopCoroutine("CheckConnection");
        onConnectionLost = callback;
        if (isOn)
        {
            StartCoroutine("CheckConnection");
        }
    }

    IEnumerator CheckConnection()
    {
        while (Application.internetReachability != NetworkReachability.NotReachable)
        {
            yield return new WaitForSeconds(checkInterval);
        }
        LogHandller.LogWarning("Internet connection lost");
        if (onConnectionLost != null)
        {
            onConnectionLost("Internet connection lost");
        }
    }
}
