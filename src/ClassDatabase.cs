/*
 * Context-menu command that refills classes from the ClassDatabaseEntry assets in a Resources
 * "Classes" folder, ordered so that each entry's index equals its id where possible. Entries keep
 * an id that lies in 0..Count-1. Entries with a negative id receive the lowest free ids. Larger
 * ids are put after all of them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "New Classes Database", menuName = "Database/Classes/Classes Database")]
public class ClassDatabase : ScriptableObject
{
    public List<ClassDatabaseEntry> classes;
    
    [ContextMenu("Add classes - Set Ids")]
    public void AddClassesToDatabaseAndSetIds()
    {
        classes = new List<ClassDatabaseEntry>();


        var classesEntries = Resources.LoadAll<ClassDatabaseEntry>("Classes");

        if (classesEntries == null) return;
        var classesList = classesEntries.OrderBy(i => i.id).ToList();

        var withId = classesList.Where(i => i.id != -1 && i.id < classesList.Count).OrderBy(i => i.id)
            .ToList();
        var withIdButOutOfRange =
            classesList.Where(i => i.id != -1 && !(i.id < classesList.Count)).OrderBy(i => i.id).ToList();
        // If there are fewer unnumbered entries than free slots, the remaining slots stay empty.
        var withoutId = classesList.Where(i => i.id <= -1).ToList();

        int count = 0;
        for (int i = 0; i < classesList.Count; i++)
        {
            // Find scans withId from the start for each slot, so slot i is filled by the first
            // entry, in id order, that holds id i.
            ClassDatabaseEntry occurrence = withId.Find(e => e.id == i);
            if (occurrence != null)
            {
                classes.Add(occurrence);
            }
            else if (count < withoutId.Count)
            {
                withoutId[count].id = i;
                occurrence = withoutId[count];
                count++;
                classes.Add(occurrence);
            }
        }

        foreach (var item in withIdButOutOfRange)
        {
            classes.Add(item);
        }
    }
}
