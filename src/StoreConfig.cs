/*
 * Serializable store settings: a list of products, each holding a name, product id and integer
 * reward.
 */
using System;
using System.Collections.Generic;
[Serializable]
public class Product
{
    public string name;
    public string product_id;
    public int reward;
}

[Serializable]
public class StoreConfig
{
    public List<Product> product { get; set; }
}
