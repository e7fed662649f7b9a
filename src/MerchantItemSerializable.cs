/*
 * Save records for merchant stock: each item's id and amount left, grouped into per-category
 * lists.
 */
using System.Collections.Generic;

[System.Serializable]
public class MerchantItemSerializable
{
    public int id;
    public int amountLeft;
}

[System.Serializable]
public class MerchantItemListSerializable
{
    public int id;
    public MerchantCategory category;
    public List<MerchantItemSerializable> merchantItems;
}
