/*
 * Collects every dialog entry asset under the Dialogs resources folder into the dialogs list,
 * ordered by id, from an inspector context menu command. Slots 0 to count-1 take the matching
 * entry, or else the next entry without an id, which is renumbered to that slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "New Dialog Database", menuName = "Database/Dialogs/Dialogs Database")]
public class DialogsDatabase : ScriptableObject
{
    public List<DialogsDatabaseEntry> dialogs;
    
    [ContextMenu("Add dialogs - Set Ids")]
    public void AddDialogsToDatabaseAndSetIds()
    {
        dialogs = new();

        DialogsDatabaseEntry[] temp = Resources.LoadAll<DialogsDatabaseEntry>("Dialogs");

        // Return if there is no dialog in database
        if (temp == null)
        {
            return;
        }

        // Get list of dialogs ordered by Ids, split into organized, out of range and without Ids
        var customersList = temp.OrderBy(i => i.id).ToList();
        var organized = customersList.Where(i => i.id != -1 && i.id < customersList.Count).OrderBy(i => i.id).ToList();
        var toSetId = customersList.Where(i => i.id != -1 && !(i.id < customersList.Count)).OrderBy(i => i.id).ToList();
        // Entries here receive ids from the free slots in the loop below, first entry first.
        var whithoutIds = customersList.Where(i => i.id <= -1).ToList();

        var newIdCount = 0;

        // for .... ordered with gap
        for (int i = 0; i < customersList.Count; i++)
        {
            // If no entry holds id i and no id-less entries remain, slot i is skipped, so the list
            // can be shorter than count before the appended entries.
            var f = organized.Find(e => e.id == i);

            if (f != null)
            {
                dialogs.Add(f);
            }
            
            else if (newIdCount < whithoutIds.Count)
            {
                whithoutIds[newIdCount].id = i;
                f = whithoutIds[newIdCount];
                newIdCount++;

                dialogs.Add(f);
            }
        }

        // Entries with ids at or past the asset count keep those ids.
        foreach (var i in toSetId)
        {
            dialogs.Add(i);
        }
        
    }
}
