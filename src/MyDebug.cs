// The game's logging helpers: every variant prints its arguments through Debug.
using UnityEngine;

public static class MyDebug
{
    /// <summary>
    /// Joins the arguments with single spaces and prints a null argument as "Null"; a null array
    /// prints "Null". For example, _log("a", null, 3) prints "a Null 3".
    /// </summary>
    static string Join(object[] args)
    {
        return string.Join(" ", System.Array.ConvertAll(args ?? new object[] { null }, a => a == null ? "Null" : a.ToString()));
    }

    public static void _log(params object[] args) { Debug.Log(Join(args)); }
    public static void _logError(params object[] args) { Debug.LogError(Join(args)); }
    /// <summary>
    /// These variants put a fixed tag in front of the joined text.
    /// </summary>
    public static void _aLog(params object[] args) { Debug.Log("[ads] " + Join(args)); }
    public static void _aLogError(params object[] args) { Debug.LogError("[ads] " + Join(args)); }
    public static void _cashModeLog(params object[] args) { Debug.Log("[cash] " + Join(args)); }
    public static void _cashModeLogError(params object[] args) { Debug.LogError("[cash] " + Join(args)); }
    public static void _savemodeLog(params object[] args) { Debug.Log("[save] " + Join(args)); }
    public static void LogCM(params object[] args) { Debug.Log(Join(args)); }
    /// <summary>
    /// The colour names add no markup; these print exactly like _log.
    /// </summary>
    public static void LogRed(params object[] args) { Debug.Log(Join(args)); }
    public static void LogGreen(params object[] args) { Debug.Log(Join(args)); }
    public static void LogBlue(params object[] args) { Debug.Log(Join(args)); }

    // The last argument names the colour.
    public static void LogColor(params object[] args)
    {
        // Takes all but the last argument, so the colour itself is never printed and one argument
        // alone prints an empty line.
        Debug.Log(Join(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Take(args, args.Length - 1))));
    }
}
