/*
 * Context-menu command that rebuilds buffVegetables from the BuffVegetableDatabaseEntry assets in
 * the Resources "Vegetables/CloseBuffs" folder and renumbers them. Each index 0..Count-1 takes the
 * entry already holding that id, or else the next entry with id -1 or lower, whose id is
 * rewritten. Entries with ids of Count or more follow in id order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "New Buff Vegetables Database", menuName = "Database/Vegetables/Buff Vegetables Database")]
public class BuffVegetableDatabase : ScriptableObject
{
    public List<BuffVegetableDatabaseEntry> buffVegetables;
    
    [ContextMenu("Add Buff Vegetables - Set Ids")]
    public void AddvegetablesToDatabaseAndSetIds()
    {
        // Starting from a new list means running the command again rebuilds the database rather
        // than adding to it.
        buffVegetables = new List<BuffVegetableDatabaseEntry>();


        var vegetablesEntries = Resources.LoadAll<BuffVegetableDatabaseEntry>("Vegetables/CloseBuffs");

        if (vegetablesEntries == null) return;
        var vegetablesList = vegetablesEntries.OrderBy(i => i.id).ToList();

        var withId = vegetablesList.Where(i => i.id != -1 && i.id < vegetablesList.Count).OrderBy(i => i.id)
            .ToList();
        var withIdButOutOfRange =
            vegetablesList.Where(i => i.id != -1 && !(i.id < vegetablesList.Count)).OrderBy(i => i.id).ToList();
        // If gaps outnumber unnumbered entries, the remaining gaps are left unfilled. Duplicate ids
        // leave such gaps.
        var withoutId = vegetablesList.Where(i => i.id <= -1).ToList();

        int count = 0;
        for (int i = 0; i < vegetablesList.Count; i++)
        {
            BuffVegetableDatabaseEntry occurrence = withId.Find(e => e.id == i);
            if (occurrence != null)
            {
                buffVegetables.Add(occurrence);
            }
            else if (count < withoutId.Count)
            {
                withoutId[count].id = i;
                occurrence = withoutId[count];
                count++;
                buffVegetables.Add(occurrence);
            }
        }

        // Appended entries keep their ids, so their index in the list may differ from their id.
        foreach (var item in withIdButOutOfRange)
        {
            buffVegetables.Add(item);
        }
    }
}
