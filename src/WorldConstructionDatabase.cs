/*
 * A context-menu command that rebuilds the construction list from the World Constructions
 * resources folder, keeping existing ids in their slots and numbering entries that have none.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "New World Construction Database", menuName = "Database/Constructions/World Constructions Database")]
public class WorldConstructionDatabase : ScriptableObject
{
    public List<WorldConstructionDatabaseEntry> constructions;

    [ContextMenu("Add Constructions - Set Ids")]
    public void AddConstructionsToDatabaseAndSetIds()
    {
        constructions = new List<WorldConstructionDatabaseEntry>();

        var resources = Resources.LoadAll<WorldConstructionDatabaseEntry>("World Constructions");
        if(resources == null) return;

        var itemList = resources.OrderBy(i => i.id).ToList();
        var foundItems = itemList.Where(i => i.id != -1 && i.id < itemList.Count).OrderBy(i => i.id).ToList();
        // Ids at or above the entry count have no slot in the walk, so they are appended after it
        // in id order; ids 0, 7 and -1 end up as 0, 1 (formerly -1), then 7.
        var foundNewItems = itemList.Where(i => i.id != -1 && i.id >= itemList.Count).OrderBy(i => i.id).ToList();
        var newItems = itemList.Where(i => i.id <= -1).ToList();

        var indexOfNewItems = 0;

        for (var i = 0; i < itemList.Count; i++)
        {
            // For duplicate ids, Find returns only the first, so later copies are not listed.
            var foundItem = foundItems.Find(e => e.id == i);
            if (foundItem != null)
            {
                constructions.Add(foundItem);
                continue;
            }

            // Once unnumbered entries run out, the remaining gaps are left empty.
            if (indexOfNewItems >= newItems.Count) continue;

            // Each missing index goes to the next entry without an id, while any remain. Example:
            // with ids 0, 2 and -1, the -1 entry becomes id 1.
            newItems[indexOfNewItems].id = i;
            var item = newItems[indexOfNewItems];
            indexOfNewItems++;
            constructions.Add(item);
        }
        
        foreach (var foundNewItem in foundNewItems)
        {
            constructions.Add(foundNewItem);
        }
    }
}
