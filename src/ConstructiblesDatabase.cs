/*
 * Rebuilds the constructions list from every entry asset under the Constructibles resources
 * folder, run from the inspector context menu. Entries with in-range ids keep their slot, entries
 * without an id fill the lowest free slots, and entries whose id is at or beyond the asset count
 * are appended unchanged.
 */
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "New Constructible Database", menuName = "Database/Constructibles/Constructibles Database")]
public class ConstructiblesDatabase : ScriptableObject
{
    public System.Collections.Generic.List<ConstructiblesDatabaseEntry> constructions;

    [ContextMenu("Add Constructions - Set Ids")]
    public void AddConstructionsToDatabaseAndSetIds()
    {
        constructions = new();

        ConstructiblesDatabaseEntry[] temp = Resources.LoadAll<ConstructiblesDatabaseEntry>("Constructibles");

        // Return if there is no construction in database
        if (temp == null)
        {
            return;
        }

        // Get all constructions
        var constructionsList = temp.OrderBy(i => i.id).ToList();
        // Ids from 0 to count-1 are placed by slot, while ids at or past count are kept aside and
        // never renumbered.
        var organized = constructionsList.Where(i => i.id != -1 && i.id < constructionsList.Count).OrderBy(i => i.id).ToList();
        var toSetId = constructionsList.Where(i => i.id != -1 && !(i.id < constructionsList.Count)).OrderBy(i => i.id).ToList();
        var whithoutIds = constructionsList.Where(i => i.id <= -1).ToList();

        var newIdCount = 0;

        // for .... ordered with gap
        for (int i = 0; i < constructionsList.Count; i++)
        {
            // With ids 0, 2, -1 and 7, count is 4, so the -1 entry becomes 1, slot 3 stays empty
            // and 7 is appended, giving 0, 1, 2, 7.
            var f = organized.Find(e => e.id == i);

            if (f != null)
            {
                constructions.Add(f);
            }

            else if (newIdCount < whithoutIds.Count)
            {
                whithoutIds[newIdCount].id = i;
                f = whithoutIds[newIdCount];
                newIdCount++;

                constructions.Add(f);
            }
        }

        foreach (var entry in toSetId)
        {
            constructions.Add(entry);
        }
    }
}
