/*
 * A context-menu command that reloads every weather entry from the Weather resources folder and
 * rebuilds the list in id order, numbering the entries that have none.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "New Weather Database", menuName = "Database/Weather/Weather Database")]
public class WeatherDatabase : ScriptableObject
{
    public List<WeatherDatabaseEntry> weather;

    [ContextMenu("Add Weather - Set Ids")]
    public void AddWeatherToDatabaseAndSetIds()
    {
        weather = new List<WeatherDatabaseEntry>();

        var resources = Resources.LoadAll<WeatherDatabaseEntry>("Weather");
        if(resources == null) return;

        var itemList = resources.OrderBy(i => i.id).ToList();
        var foundItems = itemList.Where(i => i.id != -1 && i.id < itemList.Count).OrderBy(i => i.id).ToList();
        var foundNewItems = itemList.Where(i => i.id != -1 && i.id >= itemList.Count).OrderBy(i => i.id).ToList();
        var newItems = itemList.Where(i => i.id <= -1).ToList();

        var indexOfNewItems = 0;

        // One slot per entry: a slot whose id exists takes that entry, otherwise the next
        // unnumbered entry receives the slot's id. Example: ids 0, 5 and -1 yield 0, then the -1
        // entry as 1; slot 2 stays empty and 5 is appended at the end.
        for (var i = 0; i < itemList.Count; i++)
        {
            var foundItem = foundItems.Find(e => e.id == i);
            if (foundItem != null)
            {
                weather.Add(foundItem);
                continue;
            }

            // Once unnumbered entries run out, gaps left by out-of-range or duplicate ids remain
            // empty.
            if (indexOfNewItems >= newItems.Count) continue;
            newItems[indexOfNewItems].id = i;
            var item = newItems[indexOfNewItems];
            indexOfNewItems++;
            weather.Add(item);
        }
        
        foreach (var foundNewItem in foundNewItems)
        {
            weather.Add(foundNewItem);
        }
    }
}
