/// <summary>
/// A coin pack on sale: the store's product id and the coins it credits.
/// </summary>
[System.Serializable]
public class CoinPack
{
    public string productId;
    public string name;
    public int price;
    public string priceTag;
    public int noOfCoins;
}
