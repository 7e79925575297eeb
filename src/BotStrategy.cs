/*
 * Holds one bot's bowling order, field arrangement numbers and team names as lists.
 */
using System.Collections.Generic;


public class BotStrategy
{
    public List<string> bowling_order { get; set; }
    public List<int> field_arrangement { get; set; }
    public List<string> team { get; set; }
}
