using Database.Scripts;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "New Resource Database", menuName = "Database/Resource/Resource Database")]
public class ResourceDatabase : ScriptableObject
{
    public List<ResourceDatabaseEntry> resources;

    // tool to add all resources from the Resources/Resource folder and set their ids
    [ContextMenu("Add Resources - Set Ids")]
    public void AddResourcesToDatabaseAndSetIds()
    {
        resources = new List<ResourceDatabaseEntry>();
        ResourceDatabaseEntry[] res = Resources.LoadAll<ResourceDatabaseEntry>("Resource");
        // LoadAll returns an empty array when nothing is found, so this check does not protect the
        // loop.
        if (res == null) return;

        var resourcesList = res.OrderBy(i => i.id).ToList();
        var resourcesWithIndex = resourcesList.Where(i => i.id != -1 && i.id < resourcesList.Count).OrderBy(i => i.id).ToList();
        var resourcesWithLargerIndex = resourcesList.Where(i => i.id != -1 && i.id >= resourcesList.Count).OrderBy(i => i.id).ToList();
        // Assets holding the default id -1 fill any index that no asset already claims.
        var resourcesWithoutIndex = resourcesList.Where(i => i.id <= -1).ToList();

        // For the current index, it will be checked if it is available.
        // If we can assign that index, it will be placed at asset's id otherwise an asset without id gets that index
        // Assets with an id beyond the list size are appended after the first loop
        var count = 0;
        for (var i = 0; i < resourcesList.Count; i++)
        {
            var obj = resourcesWithIndex.Find(e => e.id == (i));

            // We found an element with index i
            if (obj != null)
            {
                resources.Add(obj);
            }
            else if (count < resourcesWithoutIndex.Count)
            {
                // Skipped once no unassigned asset is left, for example when more indices are free
                // because two assets share one id.
                resourcesWithoutIndex[count].id = i;
                obj = resourcesWithoutIndex[count];
                count++;
                resources.Add(obj);
            }
        }
        // Ids at or above the count go at the end in id order, so their list position no longer
        // matches their id.
        foreach (var obj in resourcesWithLargerIndex)
        {
            resources.Add(obj);
        }
    }
}
