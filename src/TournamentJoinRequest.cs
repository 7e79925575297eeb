using System;
using System.Collections.Generic;

/// <summary>
/// Asks the server to form a tournament for the matched table: the players' and bots' user ids, the room's name and the
/// tournament id every client of the table sends alike.
/// </summary>
[Serializable]
public class TournamentJoinRequest
{
    public List<string> user_ids;
    public string tournament_name;
    public string tournament_id;

    public TournamentJoinRequest(List<string> user_ids, string tournament_name, string tournament_id)
    {
        this.user_ids = user_ids;
        this.tournament_name = tournament_name;
        this.tournament_id = tournament_id;
    }
}
