using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out bots to fill the seats that matchmaking left empty.
/// </summary>
public static class BotManager
{
    private static BotProfiles botProfiles;

    /// <summary>
    /// Gives count different bots picked at random from the server's bot profiles (fewer when the server has fewer, none on an
    /// error). With useCache the profiles fetched before are used again; otherwise they are fetched anew.
    /// </summary>
    public static void getBots(int count, bool useCache, Action<Bot[]> callback)
    {
        if (count <= 0)
        {
            callback(new Bot[0]);
            return;
        }
        if (useCache && botProfiles != null)
        {
            callback(pickBots(count));
            return;
        }
        DataStorage.fetchBotsProfiles(NkSessionMgr.mgr._client, (profiles) =>
        {
            botProfiles = profiles;
            callback(pickBots(count));
        }, (error) =>
        {
            MyDebug._logError("BotManager::getBots error " + error.Message);
            callback(new Bot[0]);
        });
    }

    private static Bot[] pickBots(int count)
    {
        List<Bot> pool = botProfiles == null || botProfiles.bots == null ? new List<Bot>() : new List<Bot>(botProfiles.bots);
        List<Bot> picked = new List<Bot>();
        while (picked.Count < count && pool.Count > 0)
        {
            int i = UnityEngine.Random.Range(0, pool.Count);
            picked.Add(pool[i]);
            pool.RemoveAt(i);
        }
        return picked.ToArray();
    }
}
