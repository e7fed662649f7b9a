/*
 * Rebuilds the customizations list from all entry assets under the Customization resources folder
 * when the inspector context menu item is chosen. The list is filled slot by slot from 0 to the
 * asset count, so existing ids stay in order, missing ids are handed out to fill gaps, and
 * oversized ids go last.
 */
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "New Customization Database", menuName = "Database/Customization/Customization Database")]
public class CustomizationDatabase : ScriptableObject
{
    public System.Collections.Generic.List<CustomizationDatabaseEntry> customizations;
    
    [ContextMenu("Add customizations - Set Ids")]
    public void AddCustomizationsToDatabaseAndSetIds()
    {
        customizations = new();

        CustomizationDatabaseEntry[] temp = Resources.LoadAll<CustomizationDatabaseEntry>("Customization");

        // Return if there is no customization in database
        if (temp == null)
        {
            return;
        }

        // Get all customizations
        var customizationsList = temp.OrderBy(i => i.id).ToList();
        var organized = customizationsList.Where(i => i.id != -1 && i.id < customizationsList.Count).OrderBy(i => i.id).ToList();
        var toSetId = customizationsList.Where(i => i.id != -1 && !(i.id < customizationsList.Count)).OrderBy(i => i.id).ToList();
        // Any id of -1 or below counts as missing, and such entries are numbered in their sorted
        // load order.
        var whithoutIds = customizationsList.Where(i => i.id <= -1).ToList();

        var newIdCount = 0;

        // for .... ordered with gap
        for (int i = 0; i < customizationsList.Count; i++)
        {
            var f = organized.Find(e => e.id == i);
            
            if(f != null)
            {
                customizations.Add(f);
            }
            
            else if (newIdCount < whithoutIds.Count)
            {
                // This writes the new id onto the asset itself, not only its position in the list.
                whithoutIds[newIdCount].id = i;
                f = whithoutIds[newIdCount];
                newIdCount++;

                customizations.Add(f);
            }
        }

        // Out-of-range entries come after all numbered slots, in ascending id order.
        foreach (var entry in toSetId)
        {
            customizations.Add(entry);
        }
    }
}
