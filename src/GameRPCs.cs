using System;
using System.Collections.Generic;
using Nakama;
using Nakama.TinyJson;
using UnityEngine;

/// <summary>
/// The game's calls to the server's runtime functions: each sends its RPC id with the caller's payload as JSON and hands the
/// parsed reply (a tournament, a configuration or the wallet's coins) to the callback, or the server's error to the errback.
/// </summary>
public class GameRPCs
{
    public static GameRPCs instance = new GameRPCs();

    [Serializable]
    class WalletReply
    {
        public long coins;
    }

    void call(INClient client, string rpcId, string payload, Action<string> callback, Action<INError> error)
    {
        MyDebug._log("GameRPCs:: " + rpcId + " request " + payload);
        var message = new NRuntimeRpcMessage.Builder(rpcId).Payload(payload).Build();
        client.Send(message, (INRuntimeRpc rpc) =>
        {
            MyDebug._log("GameRPCs:: " + rpcId + " replied");
            callback(rpc.Payload);
        }, (INError err) =>
        {
            MyDebug._logError("GameRPCs:: " + rpcId + " error " + err.Code + " " + err.Message);
            error(err);
        });
    }

    void callWallet(INClient client, string rpcId, string payload, Action<string> callback, Action<INError> error)
    {
        call(client, rpcId, payload, reply => callback(reply.FromJson<WalletReply>().coins.ToString()), error);
    }

    public void RPC_JoinTournament(INClient client, TournamentJoinRequest joinRequest, Action<MpTournament> callback, Action<INError> error)
    {
        call(client, "join_tournament", joinRequest.ToJson(), reply => callback(reply.FromJson<MpTournament>()), error);
    }

    public void RPC_StoreConfig(INClient client, Action<StoreConfig> callback, Action<INError> error)
    {
        call(client, "store_config", "", reply => callback(reply.FromJson<StoreConfig>()), error);
    }

    public void RPC_TournamentConfig(INClient client, Action<MpTournamentConfig> callback, Action<INError> error)
    {
        call(client, "tournament_config", "", reply => callback(reply.FromJson<MpTournamentConfig>()), error);
    }

    /// <summary>
    /// onReply, when given, runs after the callback or the errback.
    /// </summary>
    public void RPC_FinishTournament(INClient client, string tournamentId, Action<MpTournament> callback, Action<INError> error, Action onReply)
    {
        var payload = new Dictionary<string, object> { { "tournament_id", tournamentId } };
        call(client, "finish_tournament", payload.ToJson(),
            reply => { callback(reply.FromJson<MpTournament>()); if (onReply != null) onReply(); },
            err => { error(err); if (onReply != null) onReply(); });
    }

    public void RPC_PostToLeaderboard(INClient client, PostToLeaderboard post, Action<MpTournament> callback, Action<INError> error, Action onReply)
    {
        call(client, "post_to_leaderboard", post.ToJson(),
            reply => { callback(reply.FromJson<MpTournament>()); if (onReply != null) onReply(); },
            err => { error(err); if (onReply != null) onReply(); });
    }

    /// <summary>
    /// Credits the coins of a bought coin pack; the callback gets the new wallet balance.
    /// </summary>
    public void RPC_AddPurchase(INClient client, string productId, Action<string> callback, Action<INError> error)
    {
        callWallet(client, "add_purchase", new Dictionary<string, object> { { "product_id", productId } }.ToJson(), callback, error);
    }

    public void RPC_ChargeAmount(INClient client, long amount, Action<string> callback, Action<INError> error)
    {
        callWallet(client, "charge_amount", new Dictionary<string, object> { { "amount", amount } }.ToJson(), callback, error);
    }

    public void RPC_Adjust_Wallet(INClient client, int amount, Action<string> callback, Action<INError> error)
    {
        callWallet(client, "adjust_wallet", new Dictionary<string, object> { { "amount", amount } }.ToJson(), callback, error);
    }
}
