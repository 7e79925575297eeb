/*
 * Loads player role icons from a PlayerRoleSprite resources folder and caches one sprite per known
 * role. getSprite loads a known role's sprite on first request and returns the cached field
 * afterwards, while an unknown role string is logged and loaded again on every call without
 * caching. getLogos loads the whole folder into allTypes, which getSprite does not consult.
 */
using UnityEngine;

public class PlayerRoleSpriteUtil
{
    /// <summary>
    /// These role strings are also the resource file names inside the folder.
    /// </summary>
    public const string BATSMAN = "BATSMAN";
    public const string BOWLER = "BOWLER";
    public const string KEEPER = "KEEPER";
    public const string ALL_ROUNDER = "ALL_ROUNDER";

    
    public static Sprite BATSMAN_spr;
    public static Sprite BOWLER_spr;
    public static Sprite KEEPER_spr;
    public static Sprite ALL_ROUNDER_spr;

    public static Sprite[] allTypes;
 



    public static Sprite[] getLogos()
    {
        allTypes = Resources.LoadAll<Sprite>("PlayerRoleSprite/");
        return allTypes;
    }

    

    public static Sprite getSprite(string playerRole)
    {
        switch (playerRole)
        {
            case BATSMAN:
                // A failed load leaves the field null, so the load is tried again on the next
                // request.
                if (BATSMAN_spr == null)
                {
                   BATSMAN_spr = Resources.Load<Sprite>("PlayerRoleSprite/" + playerRole);
                }
                return BATSMAN_spr;

            case BOWLER:
                if (BOWLER_spr == null)
                {
                    BOWLER_spr = Resources.Load<Sprite>("PlayerRoleSprite/" + playerRole);
                }
                return BOWLER_spr;

            case KEEPER:
                if (KEEPER_spr == null)
                {
                    KEEPER_spr = Resources.Load<Sprite>("PlayerRoleSprite/" + playerRole);
                }
                return KEEPER_spr;

            case ALL_ROUNDER:
                if (ALL_ROUNDER_spr == null)
                {
                    ALL_ROUNDER_spr = Resources.Load<Sprite>("PlayerRoleSprite/" + playerRole);
                }
                return ALL_ROUNDER_spr;

            default:
                Debug.Log("NOT A PLAYER ROLE "+ playerRole);
                return Resources.Load<Sprite>("PlayerRoleSprite/" + playerRole);
        }
        
        
    }


}
