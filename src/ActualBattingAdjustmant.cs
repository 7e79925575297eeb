/*
 * Each frame moves this object to its parent's world position, mirrored across x = 0 when the
 * current batsman is left-handed.
 */
using UnityEngine;

public class ActualBattingAdjustmant : MonoBehaviour
{
    public static ActualBattingAdjustmant aba;

    public void Awake ()
    {
        aba = this;
    }

    Vector3 pos;
    bool rightHanded;

    public void Update(){
        try {
            rightHanded = Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded;
        } catch {
            rightHanded = true;
        }
        if (rightHanded) {
            transform.position = transform.parent.position;
            return;
        }
        pos = transform.parent.position;
        pos.x = -pos.x;
        transform.position = pos;
    }

}
