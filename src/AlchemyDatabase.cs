using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "New Alchemy Database", menuName = "Database/Alchemy/Alchemy Database")]
public class AlchemyDatabase : ScriptableObject
{
    public List<AlchemyDatabaseEntry> alchemyRecipes;

    // tool to add all recipes from the Resources/Alchemy Recipes folder and set their ids
    [ContextMenu("Add Alchemy Recipes - Set Ids")]
    public void AddAlchemyRecipesToDatabaseAndSetIds()
    {
        alchemyRecipes = new List<AlchemyDatabaseEntry>();
        AlchemyDatabaseEntry[] res = Resources.LoadAll<AlchemyDatabaseEntry>("Alchemy Recipes");
        // An empty folder still yields an empty array, not null.
        if (res == null) return;

        var resourcesList = res.OrderBy(i => i.id).ToList();
        var resourcesWithIndex = resourcesList.Where(i => i.id != -1 && i.id < resourcesList.Count).OrderBy(i => i.id).ToList();
        var resourcesWithLargerIndex = resourcesList.Where(i => i.id != -1 && i.id >= resourcesList.Count).OrderBy(i => i.id).ToList();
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
                alchemyRecipes.Add(obj);
            }
            else if (count < resourcesWithoutIndex.Count)
            {
                // Skipped when there are more free indices than -1 assets, for example when two
                // recipes share an id; it also writes the new id into the asset.
                resourcesWithoutIndex[count].id = i;
                obj = resourcesWithoutIndex[count];
                count++;
                alchemyRecipes.Add(obj);
            }
        }
        // Ids at or above the count are appended in order, so their list position is not their id.
        foreach (var obj in resourcesWithLargerIndex)
        {
            alchemyRecipes.Add(obj);
        }
    }
}
