/*
 * A plain key and name pair, not a Unity component, so it is created with new.
 */
using UnityEngine;

public class TestingRunTime
{
    public int keyName;
    public string name;

    /// <summary>
    /// Leaves keyName at 0 and name null.
    /// </summary>
    public TestingRunTime()
    {
    }

    public TestingRunTime(int keyName, string name)
    {
        this.keyName = keyName;
        this.name = name;
    }
}
