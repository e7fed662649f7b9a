using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class stores all the information needed from merchant sales.
/// </summary>
[CreateAssetMenu(fileName = "New Merchant Sale", menuName = "Database/Merchant/Sale")]
public class MerchantDatabaseEntry : ScriptableObject
{
    /// <summary>
    /// -1 means not yet numbered by the merchant database.
    /// </summary>
    public int id = -1;
    public InventoryItem saleItem;
    /// <summary>
    /// Each option pairs an amount sold with its cost.
    /// </summary>
    public List<SaleAmountAndCost> possibleCosts;
}

[Serializable]
public class SaleAmountAndCost
{
    public int saleAmount;
    public AlchemyCost cost;
}
