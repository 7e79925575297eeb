/*
 * Serializable containers for coin-pack records holding a serial number, pack name, coin amount
 * and store key. StoreDataConfig is the only one with a constructor and is what IAPStoreManager
 * builds from the server catalogue; RootObjectStoreData exposes a static list of StoreData.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class RootObjectStoreData
{
    public static List<StoreData> store { get; set; }
}
[System.Serializable]
public class StoreDataConfig
{
    public int serialNumber;
    public string packName;
    public int coinAmount;
    public string iapKeyName;

    public StoreDataConfig(int serialNumber, string packName, int coinAmount, string iapKeyName)
    {
        this.serialNumber = serialNumber;
        this.packName = packName;
        this.coinAmount = coinAmount;
        this.iapKeyName = iapKeyName;
    }
}
[System.Serializable]
public class StoreData
{
    public  int serialNumber { get; set; }
    public  string packName { get; set; }
    public  int coinAmount { get; set; }
    public  string iapKeyName { get; set; }
}



[System.Serializable]
public class CurrenStoreIAPConfig
{
    public int serialNumber;
    public string packName;
    public int coinAmount;
    public string iapKeyName;
}
