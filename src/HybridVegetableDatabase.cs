using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The HybridVegetableDatabase stores all HybridVegetableDatabaseEntry.
/// </summary>
[CreateAssetMenu(fileName = "New Hybrid Vegetables Database", menuName = "Database/Vegetables/Hybrid Vegetables Database")]
public class HybridVegetableDatabase : ScriptableObject
{
    public List<HybridVegetableDatabaseEntry> hybridVegetables;
    
    /// <summary>
    /// This method retrieves all the Hybrid Vegetables under the Hybrid Vegetables folder and stores them inside the HybridVegetables list.
    /// It also automatically sets the unique entry ids. To keep consistency, always run this method after creating a new entry.
    /// </summary>
    [ContextMenu("Add Hybrid Vegetables - Set Ids")]
    public void AddvegetablesToDatabaseAndSetIds()
    {
        // Rebuilt on each run from the HybridVegetables resources folder.
        hybridVegetables = new List<HybridVegetableDatabaseEntry>();
        HybridVegetableDatabaseEntry[] list = Resources.LoadAll<HybridVegetableDatabaseEntry>("HybridVegetables");

        if (list == null)
        {
            return;
        }
        
        // The sort keeps the order of any ids already given; entries without one keep their load
        // order.
        List<HybridVegetableDatabaseEntry> vegetablesList = list.OrderBy(i => i.id).ToList();
        
        // Ids inside 0..Count-1 keep their slot. If two entries share an id, only the first keeps
        // it; the others are treated as unassigned.
        List<HybridVegetableDatabaseEntry> filledId = vegetablesList.Where(i => i.id != -1 && i.id < vegetablesList.Count).OrderBy(i => i.id).ToList();
        
        // Ids at or past the count keep their value and are appended after the run.
        List<HybridVegetableDatabaseEntry> missingId = vegetablesList.Where(i => i.id != -1 && i.id >= vegetablesList.Count).OrderBy(i => i.id).ToList();
        
        // Negative ids, not just -1, count as unassigned. The entry class starts id at 0, so a new
        // asset lands in slot 0 instead of here.
        List<HybridVegetableDatabaseEntry> unfilled =  vegetablesList.Where(i => i.id <= -1).ToList();
        unfilled.AddRange(filledId.GroupBy(e => e.id).SelectMany(g => g.Skip(1)));
        
        int m = 0; 
        for (int i = 0; i < vegetablesList.Count; i++)
        {
            // Example: with three entries and ids {0, 0, -1}, slot 0 takes one of the two id-0
            // entries and slot 1 takes the -1 entry.
            HybridVegetableDatabaseEntry quest = filledId.Find(e => e.id == i);
            if (quest != null)
            {
                //found a filled id, aka no gaps
                hybridVegetables.Add(quest);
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
            hybridVegetables.Add(quest);
        }
        
        //Add all missing id ones too
        foreach (HybridVegetableDatabaseEntry quest in missingId)
        {
            hybridVegetables.Add(quest);
        }
    }
}
