using System;
using System.Collections.Generic;

/// <summary>
/// The bot accounts the server offers to fill a tournament table.
/// </summary>
[Serializable]
public class BotProfiles
{
    public List<Bot> bots;
}
