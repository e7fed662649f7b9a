/*
 * A context-menu command that rebuilds the reward list from every entry in the Rewards resources
 * folder and numbers the entries that lack an id. Ids from 0 up to the entry count fill their own
 * slots, unnumbered entries take the remaining gaps in order, and higher ids are appended
 * afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;

[CreateAssetMenu(fileName = "New Reward Item Database", menuName = "Database/Reward Item/Reward Database")]
public class RewardItemDatabase : ScriptableObject
{
    public List<RewardItemDatabaseEntry> rewards;

    [ContextMenu("Add Rewards - Set Ids")]
    public void AddRewardsToDatabaseAndSetIds()
    {
        rewards = new List<RewardItemDatabaseEntry>();

        var resources = Resources.LoadAll<RewardItemDatabaseEntry>("Rewards");
        if(resources == null) return;

        var itemList = resources.OrderBy(i => i.id).ToList();
        var foundItems = itemList.Where(i => i.id != -1 && i.id < itemList.Count).OrderBy(i => i.id).ToList();
        var foundNewItems = itemList.Where(i => i.id != -1 && i.id >= itemList.Count).OrderBy(i => i.id).ToList();
        var newItems = itemList.Where(i => i.id <= -1).ToList();

        var indexOfNewItems = 0;

        for (var i = 0; i < itemList.Count; i++)
        {
            // With duplicate ids, Find returns the first match, so the other copy is left out of
            // the list.
            var foundItem = foundItems.Find(e => e.id == i);
            if (foundItem != null)
            {
                rewards.Add(foundItem);
                continue;
            }

            if (indexOfNewItems >= newItems.Count) continue;
            // Writes the id onto the loaded entry itself.
            newItems[indexOfNewItems].id = i;
            var item = newItems[indexOfNewItems];
            indexOfNewItems++;
            rewards.Add(item);
        }
        
        foreach (var foundNewItem in foundNewItems)
        {
            rewards.Add(foundNewItem);
        }
    }
}
