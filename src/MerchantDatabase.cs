using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The MerchantDatabase stores all sales.
/// </summary>
[CreateAssetMenu(fileName = "New Merchant Database", menuName = "Database/Merchant/Merchant Database")]
public class MerchantDatabase : ScriptableObject
{
    public List<MerchantDatabaseEntry> merchantSales;
    
    /// <summary>
    /// This method retrieves all the sales under the Merchant Sales folder and stores them inside the merchantSales list.
    /// It also automatically sets the unique entry ids. To keep consistency, always run this method after creating a new sale.
    /// </summary>
    [ContextMenu("Add Merchant Sales - Set Ids")]
    public void AddMerchantSalesToDatabaseAndSetIds()
    {
        // Cleared first so assets that have been removed from "Merchant Sales" drop out.
        merchantSales = new List<MerchantDatabaseEntry>();
        MerchantDatabaseEntry[] list = Resources.LoadAll<MerchantDatabaseEntry>("Merchant Sales");

        if (list == null)
        {
            return;
        }
        
        // Sorting keeps the order of existing ids.
        List<MerchantDatabaseEntry> merchantSalesList = list.OrderBy(i => i.id).ToList();
        
        // Ids below the count keep their slot; duplicates place only the first.
        List<MerchantDatabaseEntry> filledId = merchantSalesList.Where(i => i.id != -1 && i.id < merchantSalesList.Count).OrderBy(i => i.id).ToList();
        
        // Out-of-range ids keep their value and are appended last.
        List<MerchantDatabaseEntry> missingId = merchantSalesList.Where(i => i.id != -1 && i.id >= merchantSalesList.Count).OrderBy(i => i.id).ToList();
        
        // Every negative id is filled from here, in load order.
        List<MerchantDatabaseEntry> unfilled =  merchantSalesList.Where(i => i.id <= -1).ToList();
        
        int m = 0; 
        for (int i = 0; i < merchantSalesList.Count; i++)
        {
            // Example: ids {-1, 0, 3} give slot 0 to the id-0 entry and slot 1 to the -1 entry,
            // then 3 is appended.
            MerchantDatabaseEntry quest = filledId.Find(e => e.id == i);
            if (quest != null)
            {
                //found a filled id, aka no gaps
                merchantSales.Add(quest);
                continue;
            }
            
            //no filled id - gap
            //so without an id, an id is assigned
            
            if (m >= unfilled.Count)
            {
                continue;
            }
            
            unfilled[m].id = i;
            quest = unfilled[m];
            m++;
                
            //add the quest with the new id
            merchantSales.Add(quest);
        }
        
        //Add all missing id ones too
        foreach (MerchantDatabaseEntry quest in missingId)
        {
            merchantSales.Add(quest);
        }
    }
}
