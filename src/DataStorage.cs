/*
 * Reads and writes a player's game data over a Nakama client: team strategy, tournaments, wallet,
 * stats, bot profiles and the player's own account metadata. Each method is static, builds one
 * request, sends it with client.Send and hands the outcome to a success delegate or an error
 * delegate, so results arrive asynchronously rather than as return values. Storage rows hold JSON
 * text, turned into typed objects with JsonFx's JsonReader or read field by field with JSONObject.
 * The team strategy version lives on NakamaManager.instance; both fetchTeamAndStrategy and
 * updateTeamAndStrategy overwrite it, and an update sends whatever version is stored at that
 * moment. Metadata edits fetch the account first, change one field of the parsed JSON, then send
 * the whole metadata string back.
 */
using Nakama;
using System;
using System.Collections.Generic;
using UnityEngine;

using Pathfinding.Serialization.JsonFx;
public class DataStorage : MonoBehaviour
{
    /// <summary>
    /// Serializes the three lists to JSON arrays and writes them into the caller's team strategy
    /// record, readable and writable only by its owner. The update carries
    /// NakamaManager.instance.team_strategy_version, so a preceding fetchTeamAndStrategy or update
    /// decides which version is sent. Success has no callback; only failures are reported, through
    /// error.
    /// </summary>
    public static void updateTeamAndStrategy(INClient client,List<string> bowling_order, List<string> team, List<int> field_arrangement, Action<INError> error)
    {
      
        string temp_1 = JsonHelper.listToJson(bowling_order);
        string temp_2 = JsonHelper.listToJson(team);
        string temp_3 = JsonHelper.listToJson(field_arrangement);

        Debug.LogError(temp_1 + " team "+ temp_2 + " field" + temp_3);

        // Each path gets both Init and Replace with the same value, so the write covers a record
        // where the field does not exist yet as well as one where it already does.
        var updateMessage = new NStorageUpdateMessage.Builder()
           .Update(NakamaManager.Bucket, NakamaManager.Team_Collection, NakamaManager.Team_Strategy_Record, NakamaManager.instance.team_strategy_version, StoragePermissionRead.OwnerRead, StoragePermissionWrite.OwnerWrite, new NStorageUpdateMessage.StorageUpdateBuilder()
                .Init("/bowling_order", temp_1)
                .Init("/team", temp_2)
                .Init("/field_arrangement", temp_3)
                .Replace("/bowling_order", temp_1)
                .Replace("/team", temp_2)
                .Replace("/field_arrangement", temp_3)
                .Build())
           .Build();
        // The update answers with storage keys; storing each row's version means the next update
        // sends the version this write produced.
        client.Send(updateMessage, delegate (INResultSet<INStorageKey> list)
        {
            foreach (var row in list.Results)
            {
                NakamaManager.instance.team_strategy_version = row.Version;
            }
        }, delegate (INError err)
        {
            error(err);
        });
    }
    /// <summary>
    /// Loads the team strategy record of userId and passes it deserialized as TeamStrategy, or null
    /// when no record exists.
    /// </summary>
    public static void fetchTeamAndStrategy(INClient client, string userId, Action<TeamStrategy> callback, Action<INError> error)
    {
        var fetch = new NStorageFetchMessage.Builder().Fetch(NakamaManager.Bucket, NakamaManager.Team_Collection, NakamaManager.Team_Strategy_Record, userId).Build();

        client.Send(fetch, delegate (INResultSet<INStorageData> data)
        {
            if (data.Results.Count > 0)
            {
                Debug.LogError("response " + data.Results[0].Value);
          
                // The version is kept before deserializing so that a later updateTeamAndStrategy
                // sends the version of the record just read.
                NakamaManager.instance.team_strategy_version = data.Results[0].Version;
                TeamStrategy temp = JsonReader.Deserialize<TeamStrategy>(data.Results[0].Value);
                callback(temp);

            }
            else
            {
                callback(null);
            }
        }, delegate (INError err)
        {
            error(err);
        });
    }
     /// <summary>
     /// Lists every row of the active tournament collection for userId and passes back the record
     /// keys, not the values; no rows gives an empty list rather than null.
     /// </summary>
     public static void fetchActiveTournamentsList(INClient client, string userId,Action<List<string>> callback, Action<INError> error)
    {
        var fetch = new NStorageListMessage.Builder().Bucket(NakamaManager.Bucket).Collection(NakamaManager.Active_Tournament_Collection).UserId(userId).Build();

        client.Send(fetch, delegate (INResultSet<INStorageData> list)
        {
             List<string> tournaments  = new List<string>(); 
              foreach (var row in list.Results)
                {
                     tournaments.Add(row.Record);
                }
                  callback(tournaments);

        }, delegate (INError err)
        {
            error(err);
        });
    }
    
     /// <summary>
     /// Fetches one tournament record by id with an empty user id instead of a player's id, and
     /// passes null when nothing is found.
     /// </summary>
     public static void fetchTournament(string tournament_id, INClient client, Action<MpTournament> callback, Action<INError> error)
    {
        var fetch = new NStorageFetchMessage.Builder().Fetch(NakamaManager.Bucket, NakamaManager.Tournament_Collection, tournament_id, "").Build();

        client.Send(fetch, delegate (INResultSet<INStorageData> data)
        {
            if (data.Results.Count > 0)
            {
                MpTournament temp = JsonReader.Deserialize<MpTournament>(data.Results[0].Value);
   
                // The comparator compares p2 against p1, giving descending order: combined_points
                // 10, 30, 20 come back as 30, 20, 10.
                temp.leaderboard.Sort(delegate (Leaderboard p1, Leaderboard p2) {
                    return p2.combined_points.CompareTo(p1.combined_points);
                });
                callback(temp);

            }
            else
            {
                callback(null);
            }
        }, delegate (INError err)
        {
            error(err);
        });
    }

   /// <summary>
   /// Lists all tournament history rows for userId; each row becomes an MpTournament whose
   /// leaderboard is ordered by reward, highest first, so rewards 5, 50, 20 become 50, 20, 5. No
   /// rows gives an empty list.
   /// </summary>
   public static void fetchTournamentHistory(INClient client, string userId,Action<List<MpTournament>> callback, Action<INError> error)
    {
        var fetch = new NStorageListMessage.Builder().Bucket(NakamaManager.Bucket).Collection(NakamaManager.Tournament_History_Collection).UserId(userId).Build();

        client.Send(fetch, delegate (INResultSet<INStorageData> list)
        {
            List<MpTournament> tournaments = new List<MpTournament>();
                foreach (var row in list.Results)
                {
                    MpTournament tournament = JsonReader.Deserialize<MpTournament>(row.Value);
                    tournament.leaderboard.Sort(delegate (Leaderboard p1, Leaderboard p2) {
                        return p2.reward.CompareTo(p1.reward);
                    });
                    tournaments.Add(tournament);
                }
        callback(tournaments);
        }, delegate (INError err)
        {
           error(err);
        });
    }

 /// <summary>
 /// Fetches the wallet record of user_id and passes back only its coins field as text, or null when
 /// the record is missing.
 /// </summary>
 public static void fetchWallet(INClient client, string user_id, Action<string> callback, Action<INError> error)
    {
        var fetch = new NStorageFetchMessage.Builder().Fetch(NakamaManager.Bucket, NakamaManager.Wallet_Collection, NakamaManager.Wallet_Record, user_id).Build();

        client.Send(fetch, delegate (INResultSet<INStorageData> list)
        {
             foreach (var row in list.Results)
                {
                    Debug.LogFormat("Record value '{0}'" , row.Value);
                }
            if (list.Results.Count > 0)
            {
                JSONObject jsonObject = new JSONObject(list.Results[0].Value);
                
                // ToString gives the field's JSON text, so a record {"coins":150} yields the
                // string "150", which callers must parse themselves.
                string coins =jsonObject.GetField("coins").ToString();
   
                callback(coins);
            }
            else
            {
                callback(null);
            }

         }, delegate (INError err)
        {
          error(err);
        });
    }
     
     /// <summary>
     /// Unlike the other single-record fetches, a missing stats record produces
     /// UserHistory.getEmpty() instead of null, so the callback always receives an object.
     /// </summary>
     public static void fetchUserStats(INClient client, string userId, Action<UserHistory> callback, Action<INError> error)
    {
        var fetch = new NStorageFetchMessage.Builder().Fetch(NakamaManager.Bucket, NakamaManager.Users_Stats_Collection, NakamaManager.User_Stats_Record, userId).Build();

        client.Send(fetch, delegate (INResultSet<INStorageData> data)
        {
            if (data.Results.Count > 0)
            {
                Debug.Log("userId" + data.Results[0].UserId + "     " + data.Results[0].Value);
               
                UserHistory user_history = JsonReader.Deserialize<UserHistory>(data.Results[0].Value);    
               
               callback(user_history);
                
            }
            else
            {
                callback(UserHistory.getEmpty());
            }
        }, delegate (INError err)
        {
            error(err);
        });
    }


    /// <summary>
    /// This overload passes the raw INSelf; the metadata editors below use it to read the current
    /// metadata before changing it. C# chooses between the two overloads by the callback's
    /// parameter type.
    /// </summary>
    public static void fetchUserProfile(INClient client, Action<INSelf> callback, Action<INError> error)
    {
         var fetch_user_profile = NSelfFetchMessage.Default();
          DLog("DataStorage:: fetchUserProfile() INSelf request " + fetch_user_profile.Payload.ToString() + " Time: " + Time.realtimeSinceStartup);
         client.Send(fetch_user_profile, delegate (INSelf user)
        { 
            DLog("DataStorage:: fetchUserProfile() INSelf success " + fetch_user_profile.Payload.ToString() + " Time: " + Time.realtimeSinceStartup);
           callback(user);
        }, delegate (INError err)
        {
            DLog("DataStorage:: fetchUserProfile() INSelf error " + err.Code.ToString()+err.Message.ToString() + " Time: " + Time.realtimeSinceStartup);
           error(err);
        });
    }
  /// <summary>
  /// Builds a LocalUserProfile from the account: is_bot, team_logo and google_advert_ids are read
  /// from metadata, and each absent field keeps its default of false, an empty string or an empty
  /// list.
  /// </summary>
  public static void fetchUserProfile(INClient client, Action<LocalUserProfile> callback, Action<INError> error)
    {
        var fetch_user_profile = NSelfFetchMessage.Default();
          DLog("DataStorage:: fetchUserProfile() request " + fetch_user_profile.Payload.ToString() + " Time: " + Time.realtimeSinceStartup);
         client.Send(fetch_user_profile, delegate (INSelf user)
        {
            bool isBot=false;
            // The profile's user id is taken from the account Handle, the same value
            // updateUserName sets to the team name.
            string user_id = user.Handle;
            string logoKey = "";
            List<string> advertIds = new List<string>();

            DLog("DataStorage:: fetchUserProfile() success " + user.ToString() + " Time: " + Time.realtimeSinceStartup);
            JSONObject userInfoObj = new JSONObject(user.Metadata);
            if (userInfoObj.HasField("team_logo"))
            {
                logoKey = userInfoObj.GetField("team_logo").str;
            }
             if (userInfoObj.HasField("is_bot"))
            {
                isBot = (bool)userInfoObj.GetField("is_bot");
            }
            if (userInfoObj.HasField("google_advert_ids"))
            {
               // Each array element contributes its str value; elements that are not strings would
               // add null entries.
               foreach (JSONObject ad_id in userInfoObj["google_advert_ids"].list)
               {
                   advertIds.Add(ad_id.str);
               }
            }
     
            Debug.Log("team log in fetch" + logoKey);
            LocalUserProfile user_profile = new LocalUserProfile(isBot,user_id, logoKey, advertIds);

           callback(user_profile);
        }, delegate (INError err)
        {
           error(err);
        });
    }

    /// <summary>
    /// Logs the message wrapped in Unity rich-text tags so it shows blue and bold in the console.
    /// </summary>
    public static void DLog(string l)
    {
        Debug.Log("<color=blue><b>" + l + "</b></color>");
    }

    /// <summary>
    /// Adds advertId to the account metadata's google_advert_ids and stores fcmTokenId as
    /// firebase_fcm_token, then writes the metadata back. Both the fetch and the update report
    /// failures only to the log; there is no callback.
    /// </summary>
    public static void addGoogleAdvertId(INClient client,string advertId,string fcmTokenId)
    {
       fetchUserProfile(client, delegate (INSelf user)
      {                
           JSONObject userInfoObj = new JSONObject(user.Metadata);
           if(!userInfoObj.HasField("google_advert_ids"))
           {
               JSONObject advertIds = new JSONObject(JSONObject.Type.ARRAY);
               advertIds.Add(advertId);
               userInfoObj.AddField("google_advert_ids", advertIds);
           }
           else
           {
               var ad_ids = userInfoObj.GetField("google_advert_ids");
               // The stored ids are copied into a new array with duplicates dropped, then advertId
               // is appended if absent: stored ["a","a","b"] with advertId "b" becomes ["a","b"].
               List<string> advertIdsInList = new List<string>();
               JSONObject arrayJson = new JSONObject(JSONObject.Type.ARRAY);
               foreach (JSONObject ad_id in ad_ids.list)
               {
               if(!advertIdsInList.Contains(ad_id.str))
               {
                     advertIdsInList.Add(ad_id.str);
                     arrayJson.Add(ad_id.str);
                }
               }
               if(!advertIdsInList.Contains(advertId))
               {
                     advertIdsInList.Add(advertId);
                     arrayJson.Add(advertId);
               }
               userInfoObj.AddField("google_advert_ids", arrayJson);   
               Debug.Log("ggggggggg"+ arrayJson.ToString());         
           }
           // An empty or null token leaves any stored token untouched.
           if(fcmTokenId != "" && fcmTokenId != null )
           {
                if(!userInfoObj.HasField("firebase_fcm_token"))
                {
                    userInfoObj.AddField("firebase_fcm_token",fcmTokenId);
                }
                else
                {
                    // The old field is removed first so the token appears once with the new value.
                    userInfoObj.RemoveField("firebase_fcm_token");
                    userInfoObj.AddField("firebase_fcm_token",fcmTokenId);
                }
           }
           else
           {
                Debug.Log("Either FCM token is null or empty");
           }

            // The whole metadata object is serialized and sent, so every other field read above
            // goes back unchanged alongside the edit.
            string metaData = userInfoObj.ToString();                  
            var updateUserProfileMessage = new NSelfUpdateMessage.Builder()
                .Metadata(metaData)
                .Build();
            client.Send(updateUserProfileMessage, delegate (bool done)
           {
               Debug.Log("Advertising id and FCM token added in user's metadata");
           }, delegate (INError err)
           {
               Debug.Log("Error in updating user's metadata " + err.Message);
           });

             }, delegate (INError err)
             {
                Debug.Log("Error fetching user profile " + err.Message);
             });
    }
    /// <summary>
    /// Sets the is_bot flag in the account metadata by fetch, edit and write-back; failures of
    /// either the fetch or the update go to the same error delegate.
    /// </summary>
    public static void updateUserProfile(INClient client,bool isBot, Action<bool> callback, Action<INError> error)
    {
       fetchUserProfile(client, delegate (INSelf user)
      {
           Debug.Log("meta"+user.Metadata);

           JSONObject userInfoObj = new JSONObject(user.Metadata);
                   if(!userInfoObj.HasField("is_bot"))
                   {
                       userInfoObj.AddField("is_bot", isBot);
                   }
                   else
                   {
                          // Removing before adding keeps a single is_bot field holding the new
                          // value.
                          userInfoObj.RemoveField("is_bot");
            userInfoObj.AddField("is_bot", isBot);
                   }
            string metaData = userInfoObj.ToString();
            Debug.Log("meta"+metaData);
            var updateUserProfileMessage = new NSelfUpdateMessage.Builder().Metadata(metaData).Build();
            client.Send(updateUserProfileMessage, delegate (bool done)
           {
               callback(done);
           }, delegate (INError err)
           {
               error(err);
           });

             }, delegate (INError err)
             {
                error(err);
             });
    }

      /// <summary>
      /// Sets the account Handle to team_name; the LocalUserProfile overload of fetchUserProfile
      /// later reports this handle as the user id.
      /// </summary>
      public static void updateUserName(INClient client,string team_name, Action<bool> callback, Action<INError> error)
    {

          var updateUserNameMessage = new NSelfUpdateMessage.Builder().Handle(team_name).Build();

          DLog("DataStorage:: updateUserName() request " + updateUserNameMessage.Payload.ToString() + " Time: " + Time.realtimeSinceStartup);

          client.Send(updateUserNameMessage, delegate (bool done)
        {
            DLog("DataStorage:: updateUserName() success " + " Done : " + done.ToString() + " Time: " + Time.realtimeSinceStartup);
            callback(done);
        }, delegate (INError err)
        {
            DLog("DataStorage:: updateUserName() error " + " Time: " +Time.realtimeSinceStartup);
            error(err);
        });
    }

    
    /// <summary>
    /// Stores team_logo in the account metadata using the same fetch, edit and write-back steps as
    /// updateUserProfile; the LocalUserProfile overload reads this field back as its logo key.
    /// </summary>
    public static void updateTeamLogo(INClient client,string team_logo, Action<bool> callback, Action<INError> error)
    {
       fetchUserProfile(client, delegate (INSelf user)
      {                
           JSONObject userInfoObj = new JSONObject(user.Metadata);
                   if(!userInfoObj.HasField("team_logo"))
                   {
                       userInfoObj.AddField("team_logo", team_logo);
                   }
                   else
                   {
                          userInfoObj.RemoveField("team_logo");
            userInfoObj.AddField("team_logo", team_logo);
                   }
            string metaData = userInfoObj.ToString();
                    
            var updateUserProfileMessage = new NSelfUpdateMessage.Builder()
                .Metadata(metaData)
                .Build();
            client.Send(updateUserProfileMessage, delegate (bool done)
           {
               callback(done);
           }, delegate (INError err)
           {
               error(err);
           });

             }, delegate (INError err)
             {
                error(err);
             });
    }
    
   
    /// <summary>
    /// Fetches several tournament records in a single request by adding one fetch per id to the
    /// same builder, each with an empty user id.
    /// </summary>
    public static void fetchMultipleTournaments(INClient client,List<string> tournamentsIds, Action<List<MpTournament>> callback, Action<INError> error)
    {
        var fetchMultipleTournament = new NStorageFetchMessage.Builder();

        for(var i =0 ; i < tournamentsIds.Count; i++)
        {
            fetchMultipleTournament.Fetch(NakamaManager.Bucket, NakamaManager.Tournament_Collection, tournamentsIds[i], "");
        }

        var build = fetchMultipleTournament.Build();

        client.Send(build, delegate (INResultSet<INStorageData> list)
        {
            List<MpTournament> tournaments = new List<MpTournament>();
                // The result list has one tournament per returned row, in the order received, so
                // ids without a record add nothing and the list can be shorter than
                // tournamentsIds.
                foreach (var row in list.Results)
                {
                     Debug.LogError(" fetchMultipleTournaments" +row.Value);
                    MpTournament tournament = JsonReader.Deserialize<MpTournament>(row.Value);
                    // Leaderboards are ordered by combined_points descending, matching
                    // fetchTournament.
                    tournament.leaderboard.Sort(delegate (Leaderboard p1, Leaderboard p2) {
                        return p2.combined_points.CompareTo(p1.combined_points);
                    });
                    tournaments.Add(tournament);
                }
                callback(tournaments);
        }, delegate (INError err)
        {
           error(err);
        });
    }


    

     /// <summary>
     /// Loads the bots record with an empty user id and passes it deserialized as BotProfiles, or
     /// null when it is missing.
     /// </summary>
     public static void fetchBotsProfiles(INClient client, Action<BotProfiles> callback, Action<INError> error)
    {
        var fetch = new NStorageFetchMessage.Builder().Fetch(NakamaManager.Bucket, NakamaManager.Bots_Collection, NakamaManager.Bots_Record, "").Build();

        client.Send(fetch, delegate (INResultSet<INStorageData> data)
        {
            if (data.Results.Count > 0)
            {
                Debug.Log("fetchBotsProfiles bot profiles" + data.Results[0].Value);
              
                BotProfiles bot_profiles = JsonReader.Deserialize<BotProfiles>(data.Results[0].Value);

               callback(bot_profiles);
                
            }
            else
            {
                callback(null);
            }
        }, delegate (INError err)
        {
            error(err);
        });
    }
    }
