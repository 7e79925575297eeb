using Nakama;

/// <summary>
/// The signed-in player's link to the game server's client.
/// </summary>
public class MlUser
{
    public INClient _client;
}
