using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Database.Scripts
{
    [CreateAssetMenu(fileName = "New Vegetable Database", menuName = "Database/Vegetables/Vegetable Database")]
    public class VegetableDatabase : ScriptableObject
    {
        public List<VegetableDatabaseEntry> items;
        /// <summary>
        /// Rebuilds items from Resources/Vegetables so that list index equals itemID for every id
        /// below the count, as long as there are enough unset-id assets to fill the gaps.
        /// </summary>
        [ContextMenu("Add Vegetables - Set Ids")]
    
        public void AddvegetablesToDatabaseAndSetIds()
        {
            // The list is replaced, not merged, so entries not in the folder are dropped.
            items = new List<VegetableDatabaseEntry>();
            
            VegetableDatabaseEntry[] allVegetablesInFolder = Resources.LoadAll<VegetableDatabaseEntry>("Vegetables");

            if (allVegetablesInFolder == null)
            {
                return;
            }
            
            var vegetablesList = allVegetablesInFolder.OrderBy(i => i.itemID).ToList();
			
            // Ids that fit inside the list keep their slot; ids at or above the count are appended
            // after it in id order.
            var notOutsideIDs = vegetablesList.Where(i => i.itemID != -1 && i.itemID < vegetablesList.Count).OrderBy(i => i.itemID).ToList();
            var outsideIds = vegetablesList.Where(i => i.itemID != -1 && i.itemID >= vegetablesList.Count).OrderBy(i => i.itemID).ToList();
            var nonDefinedIds = vegetablesList.Where(i => i.itemID <= -1).ToList();
            
            int index = 0;
            
            // Each gap is filled by the next asset whose id is -1 or lower, and its itemID is
            // rewritten. With fewer such assets than gaps, for example from two assets sharing an id,
            // the remaining gaps are skipped.
            for (int i = 0; i < vegetablesList.Count; i++)
            {
                var item = notOutsideIDs.Find(e => e.itemID == i);

                if (item != null)
                {
                    items.Add(item);

                    continue;
                }
                
                if (index >= nonDefinedIds.Count)
                {
                    continue;
                }

                nonDefinedIds[index].itemID = i;
                item = nonDefinedIds[index];
                index++;
                
                items.Add(item);
            }

            foreach (var outsideItem in outsideIds)
            {
                items.Add(outsideItem);
            }
		}
    }
}
