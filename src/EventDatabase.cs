using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The EventDatabase stores all events.
/// </summary>
[CreateAssetMenu(fileName = "New Event Database", menuName = "Database/Event/Event Database")]
public class EventDatabase : ScriptableObject
{
    public List<EventDatabaseEntry> events;

    /// <summary>
    /// This method retrieves all the events under the Events folder and stores them inside the Events list.
    /// It also automatically sets the unique entry ids. To keep consistency, always run this method after creating a new entry.
    /// </summary>
    [ContextMenu("Add events - Set Ids")]
    public void AddEventsToDatabaseAndSetIds()
    {
        // Rebuilt from scratch on each run, so the list is never a mix of old and new entries.
        events = new List<EventDatabaseEntry>();
        EventDatabaseEntry[] list = Resources.LoadAll<EventDatabaseEntry>("Events");

        if (list == null)
        {
            return;
        }
        
        // Sorting first makes the assigned ids follow the order of any existing ids; entries
        // without an id keep their load order.
        List<EventDatabaseEntry> eventsList = list.OrderBy(i => i.id).ToList();
        
        // Ids already inside 0..Count-1 keep their slot. Two entries sharing the same id would
        // both land here, and only the first is placed.
        List<EventDatabaseEntry> filledId = eventsList.Where(i => i.id != -1 && i.id < eventsList.Count).OrderBy(i => i.id).ToList();
        
        // Ids at or above the entry count cannot fill a slot, so they keep their id and are
        // appended after the numbered run.
        List<EventDatabaseEntry> missingId = eventsList.Where(i => i.id != -1 && i.id >= eventsList.Count).OrderBy(i => i.id).ToList();
        
        // Any negative id counts as unassigned, not only -1.
        List<EventDatabaseEntry> unfilled =  eventsList.Where(i => i.id <= -1).ToList();
        
        int m = 0; 
        for (int i = 0; i < eventsList.Count; i++)
        {
            // Walks every slot 0..Count-1 and fills gaps with unassigned entries in order.
            // Example: ids {0, 2, -1, -1} give slot 1 to the first -1 entry and slot 3 to the
            // second.
            EventDatabaseEntry quest = filledId.Find(e => e.id == i);
            if (quest != null)
            {
                //found a filled id, aka no gaps
                events.Add(quest);
                continue;
            }
            
            //no filled id - gap
            //so without an id, an id is assigned
            
            if (m >= unfilled.Count)
            {
                continue;
            }
            
            unfilled[m].id = i;
            // The id is written straight onto the asset, so the change persists in the editor.
            quest = unfilled[m];
            m++;
                
            //add the quest with the new id
            events.Add(quest);
        }
        
        //Add all missing id ones too
        foreach (EventDatabaseEntry quest in missingId)
        {
            events.Add(quest);
        }
    }
}
