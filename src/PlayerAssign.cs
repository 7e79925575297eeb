/*
 * Singleton that wakes each PlayerSelectionBtn in pal, then refreshes each one by its array index
 * and raises a flag once any listed player is out.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;

public class PlayerAssign : MonoBehaviour
{

    public PlayerSelectionBtn[] pal;
    public static PlayerAssign instance;
    [HideInInspector]
    public bool selectNextBatsmanFromNow;
    void Awake()
    {
        instance = this;

        for(int i=0; i<pal.Length;i++)
        {
            pal[i].MyAwake();
        }
        selectNextBatsmanFromNow = false;

    }
    public void assignPlayerInfo()
    {
        for(int i=0;i<pal.Length;i++)
        {
            pal[i].refreshData(i);

            if (pal[i].p.isOut)
            {
                // The flag is cleared only in Awake, so it stays true after any out.
                selectNextBatsmanFromNow = true;
            }
        }

       
    }

}
