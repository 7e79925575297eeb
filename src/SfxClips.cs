/*
 * Holds the game's commentary, footstep, drum and UI sound clips in one component reached through
 * the static sp.
 */
using UnityEngine;

public class SfxClips : MonoBehaviour
{
    public static SfxClips sp;

    public AudioClip commFour, commSix, commOut, commGoneRunOut, commCatch, commBowled, BatHit, BodyHit, Missed
        , commPowerFulMagnitudeHitCouldBeSixOrFour, commNoBallSignal, commWide, commFirstWalkin, FielderCatch
        , commGoodBall, commBouncer, commGoodShot, commGoodPlacement, commClassyShot, commNicelyPlayed
        , commControlledShot, commEdged, commHalfCentury, commCentury, commPowerShot, commStraightDrive
        , commWhatAShot, commSavedCloseRunOut, step1, step2, step3, stepL, stepR, teamWalkin, keeperCaught,
           keeperStumps;

    public AudioClip[] Drums;

    public AudioClip FielderSaysCatchIt;

    public AudioClip btnPress;

    public AudioClip bellChime;

    public AudioClip piano;

    void Awake()
    {
        // A later copy destroys itself and its GameObject, so sp stays on the first instance,
        // which DontDestroyOnLoad keeps across scene loads.
        if (sp != null)
        {
            if (sp != this)
            {
                Destroy(this);
                DestroyImmediate(gameObject);
                return;
            }
        }
        DontDestroyOnLoad(this);
        sp = this;
    }
}
