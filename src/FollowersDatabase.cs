using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The FollowersDatabase stores all Followers.
/// </summary>
[CreateAssetMenu(fileName = "New Followers Database", menuName = "Database/Followers/Followers Database")]
public class FollowersDatabase : ScriptableObject
{
    public List<FollowersDatabaseEntry> followers;
    
    /// <summary>
    /// This method retrieves all the followers under the Followers folder and stores them inside the Followers list.
    /// It also automatically sets the unique entry ids. To keep consistency, always run this method after creating a new entry.
    /// </summary>
    [ContextMenu("Add Followers - Set Ids")]
    public void AddFollowersToDatabaseAndSetIds()
    {
        // Cleared first, so entries that are no longer under Followers drop out of the list.
        followers = new List<FollowersDatabaseEntry>();
        FollowersDatabaseEntry[] list = Resources.LoadAll<FollowersDatabaseEntry>("Followers");

        if (list == null)
        {
            return;
        }
        
        // Sorted by id so the ids already given keep their relative order.
        List<FollowersDatabaseEntry> followersList = list.OrderBy(i => i.id).ToList();
        
        // Only ids below the count can fill a slot; two entries with the same id mean only the
        // first is placed.
        List<FollowersDatabaseEntry> filledId = followersList.Where(i => i.id != -1 && i.id < followersList.Count).OrderBy(i => i.id).ToList();
        
        // Ids past the count stay as they are and go to the end of the list.
        List<FollowersDatabaseEntry> missingId = followersList.Where(i => i.id != -1 && i.id >= followersList.Count).OrderBy(i => i.id).ToList();
        
        // Any negative id is treated as unassigned.
        List<FollowersDatabaseEntry> unfilled =  followersList.Where(i => i.id <= -1).ToList();
        
        int m = 0; 
        for (int i = 0; i < followersList.Count; i++)
        {
            // Fills slots 0..Count-1. Example: ids {1, -1, 5} give the -1 entry id 0, 1 stays put
            // and 5 is appended, so the list is 0, 1, 5.
            FollowersDatabaseEntry quest = filledId.Find(e => e.id == i);
            if (quest != null)
            {
                //found a filled id, aka no gaps
                followers.Add(quest);
                continue;
            }
            
            //no filled id - gap
            //so without an id, an id is assigned
            
            if (m >= unfilled.Count)
            {
                continue;
            }
            
            unfilled[m].id = i;
            quest = unfilled[m];
            m++;
                
            //add the quest with the new id
            followers.Add(quest);
        }
        
        //Add all missing id ones too
        foreach (FollowersDatabaseEntry quest in missingId)
        {
            followers.Add(quest);
        }
    }
}
