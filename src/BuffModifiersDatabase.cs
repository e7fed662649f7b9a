/*
 * Editor context-menu command that rebuilds buffModifiers from every BuffModifiersDatabaseEntry
 * asset under a Resources "BuffModifiers" folder, so that an entry's list index matches its id.
 * Entries whose id already lies in 0..Count-1 take their own slot. Unnumbered entries (id -1 or
 * lower) get the free slots in turn and have their id overwritten. Entries with ids that are too
 * large are appended at the end.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "New Buff Modifiers Database", menuName = "Database/Buff Modifiers/Buff Modifiers Database")]
public class BuffModifiersDatabase : ScriptableObject
{
    public List<BuffModifiersDatabaseEntry> buffModifiers;
    
    [ContextMenu("Add buffModifiers - Set Ids")]
    public void AddbuffModifiersToDatabaseAndSetIds()
    {
        buffModifiers = new List<BuffModifiersDatabaseEntry>();


        var buffModifiersEntries = Resources.LoadAll<BuffModifiersDatabaseEntry>("BuffModifiers");

        if (buffModifiersEntries == null) return;
        var buffModifiersList = buffModifiersEntries.OrderBy(i => i.id).ToList();

        var withId = buffModifiersList.Where(i => i.id != -1 && i.id < buffModifiersList.Count).OrderBy(i => i.id)
            .ToList();
        var withIdButOutOfRange =
            buffModifiersList.Where(i => i.id != -1 && !(i.id < buffModifiersList.Count)).OrderBy(i => i.id).ToList();
        // Gaps that outnumber unnumbered entries, for example when two entries share an id or some
        // ids are out of range, are left unfilled.
        var withoutId = buffModifiersList.Where(i => i.id <= -1).ToList();

        int count = 0;
        for (int i = 0; i < buffModifiersList.Count; i++)
        {
            // Example: ids 0, 2, -1, 5 give Count 4; slot 1 goes to the -1 entry and it becomes id
            // 1, slot 3 stays empty, and 5 is appended, so the final ids are 0, 1, 2, 5.
            BuffModifiersDatabaseEntry occurrence = withId.Find(e => e.id == i);
            if (occurrence != null)
            {
                buffModifiers.Add(occurrence);
            }
            else if (count < withoutId.Count)
            {
                withoutId[count].id = i;
                occurrence = withoutId[count];
                count++;
                buffModifiers.Add(occurrence);
            }
        }

        foreach (var item in withIdButOutOfRange)
        {
            buffModifiers.Add(item);
        }
    }
}
