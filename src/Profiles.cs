/*
 * Holds a list of profile entries with team logo, name and login id.
 */
using System.Collections.Generic;

public class info
{
    public string team_logo { get; set; }

    public string team_name { get; set; }

    public string login_id { get; set; }
}

public class Profiles
{
    public List<info> info { get; set; }
}
