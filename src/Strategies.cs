/*
 * Wraps a list of bot strategies under a bot_strategy property.
 */
using System.Collections.Generic;


public class Strategies
{
    public List<BotStrategy> bot_strategy { get; set; }
}
