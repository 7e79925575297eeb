/*
 * Turns a card and a base PlayerInfo into effective stats. Each accuracy is the card's first value
 * times the base value. Power, bowling speed and turn keep the base minimum and set the maximum by
 * Lerp between base min and max, using the card's first value as the fraction.
 */
using System;


[Serializable]
public class PlayerPoints {
    public string keyname;
    public int level;
    public string cardType;
    public string upgradeClass;
    public float battingAccuracy;
    public float bowlingAccuracy;
    public float minPower;
    public float maxPower;
    public float minBowlingSpeed;
    public float maxBowlingSpeed;
    public float minTurn;
    public float maxTurn;
    public int skillPoints;

    public PlayerPoints(Card card, PlayerInfo playerInfo) {
        keyname = card.keyname;
        level = card.level;
        // Example: card batting accuracy 0.8 with base 0.9 gives 0.72.
        battingAccuracy = card.battingAccuracy[0] * playerInfo.battingAccuracy;
        bowlingAccuracy = card.bowlingAccuracy[0] * playerInfo.bowlingAccuracy;
        cardType = card.cardType;
        minPower = playerInfo.ability.minPower;
        // Mathf.Lerp clamps the fraction to 0..1; with base 10..20, a fraction of 0.5 gives 15,
        // and any value above 1 gives 20.
        maxPower = UnityEngine.Mathf.Lerp(playerInfo.ability.minPower, playerInfo.ability.maxPower, card.maxPower[0]);
        minBowlingSpeed = playerInfo.ability.minBowlingspeed;
        maxBowlingSpeed = UnityEngine.Mathf.Lerp(playerInfo.ability.minBowlingspeed, playerInfo.ability.maxBowlingSpeed, card.maxBowlingSpeed[0]);
        // Both values feed only the log line below.
        float min = UnityEngine.Mathf.Abs(playerInfo.ability.minTurn);
        float max = playerInfo.ability.maxTurn;
        MyDebug._log("min::::" + min + "\tmax::::" + max);
        MyDebug._log("leg");
        // minTurn keeps its sign, unlike the absolute value logged above.
        minTurn = playerInfo.ability.minTurn;
        maxTurn = UnityEngine.Mathf.Lerp(playerInfo.ability.minTurn, playerInfo.ability.maxTurn, card.maxTurn[0]);
    }


}
