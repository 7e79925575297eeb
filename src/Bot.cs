/*
 * Serializable pair of public strings linking a user id to a login id.
 */
using System;
[Serializable]
public class Bot
{
    public string user_id;
    public string login_id;
}
