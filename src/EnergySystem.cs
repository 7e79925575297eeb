/// <summary>
/// The player's match energy. nextRefillAt and lastRefillAt are milliseconds since 1970 (UTC).
/// </summary>
[System.Serializable]
public class EnergySystem
{
    public int availableEnergy;
    public long nextRefillAt;
    public long lastRefillAt;
    public int refillAmount;
}
