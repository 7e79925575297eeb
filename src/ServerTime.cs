using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The server's clock in epoch milliseconds, ticking once a second. While the game-server session is connected each tick takes
/// the server's time from its client; otherwise the clock runs on from the last value (the device's clock at start). The
/// registered listeners run on every tick.
/// </summary>
public class ServerTime : MonoBehaviour
{
    public static ServerTime instance;

    public long serverTimeEpoc;

    private UnityEvent onUpdate = new UnityEvent();

    void Awake()
    {
        instance = this;
        serverTimeEpoc = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        syncWithServer();
    }

    void Start()
    {
        StartCoroutine(tick());
    }

    IEnumerator tick()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            serverTimeEpoc += 1000;
            syncWithServer();
            onUpdate.Invoke();
        }
    }

    void syncWithServer()
    {
        if (NkSessionMgr.mgr != null && NkSessionMgr.mgr._session != null)
        {
            serverTimeEpoc = NkSessionMgr.mgr._client.ServerTime;
        }
    }

    public void registerForUpdate(UnityAction listener)
    {
        onUpdate.AddListener(listener);
    }

    public void deRegisterForUpdate(UnityAction listener)
    {
        onUpdate.RemoveListener(listener);
    }
}
