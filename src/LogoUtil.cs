/*
 * Finds logo sprites in a Logos resources folder: first the single cached sprite, then the array
 * filled by getLogos, and otherwise a load by name, whose result replaces the cache.
 */
using UnityEngine;

public class LogoUtil
{
    public static Sprite[] allLogos;
    public static Sprite logo;

    public static Sprite[] getLogos()
    {
        allLogos = Resources.LoadAll<Sprite>("Logos/");
        return allLogos;
    }

    public static string[] getLogoNames()
    {
        // Stays null until getLogos has filled allLogos, so callers get null rather than an empty
        // array.
        string[] names = null;
        if(allLogos != null)
        {
            names = new string[allLogos.Length];
            for(int i=0;i< allLogos.Length;i++)
            {
                names[i] = allLogos[i].name;
            }
        }
        return names;
    }

    public static Sprite getLogo(string logoSpriteName)
    {

        if(logoSpriteName == "logoSpriteName")
        {
            Debug.Log("THIS SHOULD NOT BE REACHED");
        }
        
        if(logo != null && logo.name == logoSpriteName)
        {
            return logo;
        }

        if(allLogos != null)
        {
            for (int i = 0; i < allLogos.Length; i++)
            {
                if (allLogos[i] != null && allLogos[i].name == logoSpriteName)
                {
                    return allLogos[i];
                }
            }
        }
       
        // A failed load stores null, so the cache check above is skipped on the next call.
        logo = Resources.Load<Sprite>("Logos/" + logoSpriteName);
        return logo;
    }
}
