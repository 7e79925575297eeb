using UnityEngine;

public class DaySystem
{
    /// <summary>
    /// out of Match.mmd.noOfOvers, not instance
    /// </summary>
    /// <returns></returns>
    public static bool isDayOver()
    {
        // can only be over if no balls in current over, AND noOfBowledOvers % noOfOvers 

        int bof = _getBowledOvers()-1;
        int nO = Match.mmd.noOfOvers;

        // Zero overs would pass the modulo test below, so the match start is never reported as a
        // day end.
        if(bof == 0)
        {
            return false;
        }
        
        // A day can only end between overs, never while the current over holds balls.
        if(Match.mmd.currentInnings != null && Match.mmd.currentInnings.overManager.currentOver.balls.Count != 0)
        {
            return false;
        }

        // check the equivalency
        if(bof % nO == 0)
        {
            return true;
        }

        return false;        
    }
    
    /// <summary>
    /// While a session is happening, returns -1; When sessions finished, last one will become the static int until day change
    /// </summary>
    /// <returns></returns>
    public static int isSessionOver()
    {


        int bof = _getBowledOvers()-1;

        // Session boundaries use integer thirds of noOfOvers; with 90 they fall at 30, 60 and 90
        // overs into each day.
        if(bof < Match.mmd.noOfOvers / 3)          {   return -1; }

        if((bof - (Match.mmd.noOfOvers/3))% Match.mmd.noOfOvers == 0 && Match.mmd.currentInnings.overManager.currentOver.balls.Count == 0 )
        { return 1; }

        if(bof < (Match.mmd.noOfOvers/3)*2)     { return  -1; }

        if((bof - ((Match.mmd.noOfOvers/3)*2))% Match.mmd.noOfOvers == 0  && Match.mmd.currentInnings.overManager.currentOver.balls.Count == 0)
        { return 2; }

        if(bof < (Match.mmd.noOfOvers/3)*3)     { return  -1; }

        if((bof - ((Match.mmd.noOfOvers/3)*3))% Match.mmd.noOfOvers == 0  && Match.mmd.currentInnings.overManager.currentOver.balls.Count == 0)
        { return 3; }

        return -1;       
    }

    public static bool isDayOver(int day)
    {
        // can only be over if no balls in current over, AND noOfBowledOvers % noOfOvers 

        int bof = _getBowledOvers()-1;
        int nO = Match.mmd.noOfOvers;

        if(bof <= 0)
        {
            return false;
        }

        if(Match.mmd.currentInnings != null && Match.mmd.currentInnings.overManager.currentOver.balls.Count != 0)
        {
            return false;
        }

        if(bof % nO == 0)
        {
            // the day is over, but did it just finish??
            if(getDayInt() - 1 == day)          // day is the ending day, so need to say its over
            {
                return true;
            }
            else
            {
                return false;       // the day is not equal to the current day, so must be old day
            }
        }

        return false;
         
    }
    /// <summary>
    /// FROM 0.0 to 2.9. AKA, 1.0 is the start of day 2. 2.0 is the start of day 3. AND 2.9 is the last over of day 3.
    /// </summary>
    /// <returns></returns>
    public static float getDay()
    {
        float nO = Match.mmd.noOfOvers;
        // With noOfOvers 90 and a count of 91, (91-1)/90 = 1.0, the start of day 2.
        return (float)((_getBowledOvers()-1)/ nO);
    }

    public static int getDayInt()
    {
        return Mathf.FloorToInt(getDay())+1;
    }

    public static int getSessionInt()
    {
        int sO = (Match.mmd.noOfOvers/3);
        // The small epsilon keeps an exact boundary in the earlier session; with sO 30 a count of
        // 30 gives session 1 and 31 gives session 2.
        return ((Mathf.FloorToInt(((float)_getBowledOvers()) / (float)sO - 0.000001f ) % 3))+1;
    }

    public static int oversRemainingInDay()
    {
        float nO = (float)(Match.mmd.noOfOvers);
        float bO = _getBowledOvers();

        // With noOfOvers 90 and a count of 100, the day is 2, def is 10 and 80 overs remain.
        float def = bO - (((float)getDayInt()-1)*nO);

        return Mathf.RoundToInt(nO - def);
    }

    

    /// <summary>
    /// Each instance adds totalOvers()+1, so callers subtract 1 to get overs actually bowled; with
    /// one instance at totalOvers()=9 this returns 10.
    /// </summary>
    static int _getBowledOvers()
    {
        int iRet = 0;
        for (int i = 0; i < OverManagement.instances.Length; i++)
        {
            iRet += OverManagement.instances[i].totalOvers()+1;
        }
        return iRet;
    }

    
}
