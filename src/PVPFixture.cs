/*
 * Rewrites both PvP teams' roster stats from their cards before a match. ModifyPvpPlayerInfo takes
 * the teams from Match.mmd and the player objects from PlayerGOholder.pp. For each roster slot it
 * finds the card by key name, builds a PlayerPoints from that card and its base info, and writes
 * the resulting speed, turn, power and accuracy values into the roster info. It then points each
 * player object at its info and hands the player arrays to the teams. Start publishes this
 * component as the static instance.
 */
using UnityEngine;

public class PVPFixture : MonoBehaviour
{
    public PlayerInfo[] YourRosterPLayerInfos;
    public PlayerInfo[] aiRosterPLayerInfos;
    public Player[] yourPlayers;
    public Player[] aiRosterPLayers;
    private Team yourTeam, oppoTeam;

    /// <summary>
    /// Set in Start, so it stays null until this component has started; if several exist, the last
    /// one to start wins.
    /// </summary>
    public static PVPFixture instance;
    void Start () {
        instance = this;
    }
    /// <summary>
    /// Roster slot i is paired with player object i, so each player array must be at least as long
    /// as its team's rosterPlayerInfos, or indexing throws.
    /// </summary>
    public void ModifyPvpPlayerInfo () {
        yourTeam = Match.mmd.yourTeam;
        oppoTeam = Match.mmd.opponentTeam;
        // These arrays are the teams' own arrays, not copies, so writes through them below change
        // Match.mmd's teams directly.
        YourRosterPLayerInfos = Match.mmd.yourTeam.rosterPlayerInfos;
        aiRosterPLayerInfos = Match.mmd.opponentTeam.rosterPlayerInfos;
        yourPlayers = PlayerGOholder.pp.yourPlayers;
        aiRosterPLayers = PlayerGOholder.pp.oppPlayers;

        for (int i = 0; i < YourRosterPLayerInfos.Length; i++) {
            yourPlayers[i].playerCard = PvPManager.instance.getPlayerCardFromKeynameFromCardCollection(yourTeam.rosterPlayerInfos[i].keyName);
            MyDebug._log("yourPlayers[i].info.playerPoints.name\t" + YourRosterPLayerInfos[i].keyName);
            MyDebug._log("yourPlayers[i].info.playerPoints.maxBowlingSpeed\t" + YourRosterPLayerInfos[i].ability.maxBowlingSpeed);
            // The base info comes from the card, not from the roster entry, so PlayerPoints scales
            // the card's base values and ignores what the roster entry held before.
            PlayerInfo pInfo = PvPManager.instance.getPlayerInfoFromCard(PlayerGOholder.pp.yourPlayers[i].playerCard);
            PlayerPoints playerPoints = new PlayerPoints(yourPlayers[i].playerCard, pInfo);
            YourRosterPLayerInfos[i].ability.minBowlingspeed = playerPoints.minBowlingSpeed;
            YourRosterPLayerInfos[i].ability.maxBowlingSpeed = playerPoints.maxBowlingSpeed;
            YourRosterPLayerInfos[i].ability.minTurn = playerPoints.minTurn;
            YourRosterPLayerInfos[i].ability.maxTurn = playerPoints.maxTurn;
            YourRosterPLayerInfos[i].ability.minPower = playerPoints.minPower;
            YourRosterPLayerInfos[i].ability.maxPower = playerPoints.maxPower;
            YourRosterPLayerInfos[i].battingAccuracy = playerPoints.battingAccuracy;
            YourRosterPLayerInfos[i].bowlingAccuracy = playerPoints.bowlingAccuracy;
            // Logs the player's old info, before the reassignment on the next line.
            MyDebug._log("yourPlayers[i].info.ability.maxBowlingSpeed\t" + yourPlayers[i].info.ability.maxBowlingSpeed);
            // Done after the writes above, so the player object gets the updated roster entry.
            yourPlayers[i].info = YourRosterPLayerInfos[i];
        }

        for (int i = 0; i < aiRosterPLayerInfos.Length; i++) {
            // Opponent cards come from the opponent's collection via PvPMatchMaking, while the
            // info lookup below still goes through PvPManager.
            aiRosterPLayers[i].playerCard = PvPMatchMaking.inst.getPlayerCardFromKeynameFromOppoCardCollection(oppoTeam.rosterPlayerInfos[i].keyName);
            MyDebug._log("aiRosterPLayerInfos[i].keyName\t" + aiRosterPLayerInfos[i].keyName);
            MyDebug._log(" aiRosterPLayerInfos[i].ability.maxBowlingSpeed\t" + aiRosterPLayerInfos[i].ability.maxBowlingSpeed);
            PlayerInfo pInfo = PvPManager.instance.getPlayerInfoFromCard(PlayerGOholder.pp.oppPlayers[i].playerCard);
            PlayerPoints playerPoints = new PlayerPoints(aiRosterPLayers[i].playerCard, pInfo);

            aiRosterPLayerInfos[i].ability.minBowlingspeed = playerPoints.minBowlingSpeed;
            aiRosterPLayerInfos[i].ability.maxBowlingSpeed = playerPoints.maxBowlingSpeed;
            aiRosterPLayerInfos[i].ability.minTurn = playerPoints.minTurn;
            aiRosterPLayerInfos[i].ability.maxTurn = playerPoints.maxTurn;
            aiRosterPLayerInfos[i].ability.minPower = playerPoints.minPower;
            aiRosterPLayerInfos[i].ability.maxPower = playerPoints.maxPower;
            aiRosterPLayerInfos[i].battingAccuracy = playerPoints.battingAccuracy;
            aiRosterPLayerInfos[i].bowlingAccuracy = playerPoints.bowlingAccuracy;
            MyDebug._log("aiRosterPLayers[i].info.ability.maxBowlingSpeed\t" + aiRosterPLayers[i].info.ability.maxBowlingSpeed);
            aiRosterPLayers[i].info = aiRosterPLayerInfos[i];
        }

        // The teams' player lists are replaced with the scene's player objects, now tied to the
        // updated infos.
        yourTeam.rosterPlayers = yourPlayers;
        oppoTeam.rosterPlayers = aiRosterPLayers;
    }
}
