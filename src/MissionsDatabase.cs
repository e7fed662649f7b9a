/*
 * Editor context-menu tools for the mission list. One rebuilds missions from the "Missions"
 * resources folder, keeping valid ids and giving unassigned entries the free slots. The other
 * writes the list to Missions.csv in the project's data folder, one row per mission. The export
 * reads only the serialized missions list, so it reflects whatever the last rebuild or manual edit
 * left there.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The MissionsDatabase stores all missions.
/// </summary>
[CreateAssetMenu(fileName = "New Missions Database", menuName = "Database/Missions/Missions Database")]
public class MissionsDatabase : ScriptableObject
{
    public List<MissionsDatabaseEntry> missions;
    
    /// <summary>
    /// This method retrieves all the missions under the Missions folder and stores them inside the missions list.
    /// It also automatically sets the unique entry ids. To keep consistency, always run this method after creating a new mission.
    /// </summary>
    [ContextMenu("Add Missions - Set Ids")]
    public void AddMissionsToDatabaseAndSetIds()
    {
        // The list is replaced before loading, so assets removed from the folder also disappear
        // from it.
        missions = new List<MissionsDatabaseEntry>();
        MissionsDatabaseEntry[] list = Resources.LoadAll<MissionsDatabaseEntry>("Missions");

        if (list == null)
        {
            return;
        }
        
        // Sorting by id keeps unassigned entries in a stable order, so they get slots the same way
        // on each run.
        List<MissionsDatabaseEntry> missionsList = list.OrderBy(i => i.id).ToList();
        
        // Ids in 0..Count-1 keep their slot. Ids at or above Count are not renumbered and are
        // added after the loop, in ascending order.
        List<MissionsDatabaseEntry> filledId = missionsList.Where(i => i.id != -1 && i.id < missionsList.Count).OrderBy(i => i.id).ToList();
        
        List<MissionsDatabaseEntry> missingId = missionsList.Where(i => i.id != -1 && i.id >= missionsList.Count).OrderBy(i => i.id).ToList();
        
        // Entries with id -1 or below get the gaps, in order.
        List<MissionsDatabaseEntry> unfilled =  missionsList.Where(i => i.id <= -1).ToList();
        
        // m points at the next unassigned entry to hand out.
        int m = 0; 
        // Worked example with four assets whose ids are -1, -1, 1 and 9. Slot 0 has no owner, so
        // the first -1 becomes 0. Slot 1 keeps id 1. The second -1 becomes 2. Slot 3 has nothing
        // left to fill. Then 9 is appended, giving 0, 1, 2, 9.
        for (int i = 0; i < missionsList.Count; i++)
        {
            MissionsDatabaseEntry quest = filledId.Find(e => e.id == i);
            if (quest != null)
            {
                //found a filled id, aka no gaps
                missions.Add(quest);
                continue;
            }
            
            //no filled id - gap
            //so without an id, an id is assigned
            
            if (m >= unfilled.Count)
            {
                // When gaps outnumber unassigned entries, the slot stays empty and no mission gets
                // that id.
                continue;
            }
            
            // This writes the new id onto the asset itself, not just onto the list entry.
            unfilled[m].id = i;
            quest = unfilled[m];
            m++;
                
            //add the quest with the new id
            missions.Add(quest);
        }
        
        //Add all missing id ones too
        foreach (MissionsDatabaseEntry quest in missingId)
        {
            missions.Add(quest);
        }
    }

    /// <summary>
    /// Writes the header first, then one comma-separated row per mission. Values inside a cell are
    /// joined with " / ".
    /// </summary>
    [ContextMenu("Export to CSV")]
    public void ExportToCsv()
    {
        // With no missions the method returns before touching the file, so any earlier CSV stays
        // as it was.
        if (missions.Count <= 0)
        {
            return;
        }
        
        // In the editor, Application.dataPath is the project's Assets folder.
        string filePath = Application.dataPath + "/Missions.csv";
        
        //Overwrite existing.
        TextWriter writer = new StreamWriter(filePath, false);
        // The header has nine columns. The first Amount is the requested amount, and the second
        // holds the reward amounts.
        writer.WriteLine("Id, Action, Amount, Item, Reward, Amount, Instant Reward, Tutorial Mission, Weekly Mission");
        // The file is truncated and the header written first. It is then reopened in append mode
        // for the rows.
        writer.Close();
        
        //Append into csv.
        writer = new StreamWriter(filePath, true);
        
        foreach (MissionsDatabaseEntry i in missions)
        {
            string exportString = "";
            
            exportString += i.id + ",";

            // Comparing IndexOf with the last index adds a separator after every request except
            // the last.
            foreach (Request request in i.missionRequest)
            {
                exportString += request.missionActionType.ToString();

                if (i.missionRequest.IndexOf(request) != i.missionRequest.Count - 1)
                {
                    exportString += " / ";
                }
            }
            exportString += ",";

            foreach (Request request in i.missionRequest)
            {
                exportString += request.amountRequested;

                if (i.missionRequest.IndexOf(request) != i.missionRequest.Count - 1)
                {
                    exportString += " / ";
                }
            }
            exportString += ",";

            foreach (Request request in i.missionRequest)
            {
                // A set vegetablesRequested takes priority over item. If both are null, this
                // request adds no text, but its separator is still added.
                if (request.vegetablesRequested != null)
                {
                    exportString += request.vegetablesRequested.itemName;
                }
                else if (request.item != null)
                {
                    // Seeds and vegetables print the linked vegetable's name. Resources, currency
                    // and bait print the resourceType name. Any other item type prints nothing.
                    switch (request.item.itemType)
                    {
                        case InventoryItem.ItemType.Seed:
                            exportString += request.item.vegetable.itemName;
                            break;
                        case InventoryItem.ItemType.Vegetable:
                            exportString += request.item.vegetable.itemName;
                            break;
                        case InventoryItem.ItemType.Resource:
                            exportString += request.item.resourceType.ToString();
                            break;
                        case InventoryItem.ItemType.Currency:
                            exportString += request.item.resourceType.ToString();
                            break;
                        case InventoryItem.ItemType.Bait:
                            exportString += request.item.resourceType.ToString();
                            break;
                    }
                }
                
                if (i.missionRequest.IndexOf(request) != i.missionRequest.Count - 1)
                {
                    exportString += " / ";
                }
            }
            exportString += ",";

            // Instant rewards go first in the reward cell, each followed by " / ", with the
            // regular rewards after them.
            foreach (Reward reward in i.instantRewards)
            {
                switch (reward.rewardType)
                {
                    // Experience prints "XP". Reward types other than Experience and InventoryItem
                    // print nothing but still get a separator.
                    case RewardType.Experience:
                        exportString += "XP";
                        break;
                    case RewardType.InventoryItem:
                        switch (reward.inventoryType)
                        {
                            case InventoryItem.ItemType.Seed:
                                exportString += reward.vegetable.itemName;
                                break;
                            case InventoryItem.ItemType.Vegetable:
                                exportString += reward.vegetable.itemName;
                                break;
                            case InventoryItem.ItemType.Resource:
                                exportString += reward.resourceType.ToString();
                                break;
                            case InventoryItem.ItemType.Currency:
                                // Currency rewards print the inventory type name itself, which is
                                // "Currency".
                                exportString += reward.inventoryType.ToString();
                                break;
                            case InventoryItem.ItemType.Bait:
                                exportString += reward.resourceType.ToString();
                                break;
                        }

                        break;
                }

                exportString += " / ";
            }

            foreach (Reward reward in i.rewards)
            {
                switch (reward.rewardType)
                {
                    case RewardType.Experience:
                        exportString += "XP";
                        break;
                    case RewardType.InventoryItem:
                        switch (reward.inventoryType)
                        {
                            case InventoryItem.ItemType.Seed:
                                exportString += reward.vegetable.itemName;
                                break;
                            case InventoryItem.ItemType.Vegetable:
                                exportString += reward.vegetable.itemName;
                                break;
                            case InventoryItem.ItemType.Resource:
                                exportString += reward.resourceType.ToString();
                                break;
                            case InventoryItem.ItemType.Currency:
                                exportString += reward.inventoryType.ToString();
                                break;
                            case InventoryItem.ItemType.Bait:
                                exportString += reward.resourceType.ToString();
                                break;
                        }

                        break;
                }

                if (i.rewards.IndexOf(reward) != i.rewards.Count - 1)
                {
                    exportString += " / ";
                }
            }
            exportString += ",";

            // Amounts follow the same order as the reward names. For example, one instant reward
            // of 50 and regular rewards of 3 and 5 give "50 / 3 / 5".
            foreach (Reward reward in i.instantRewards)
            {
                exportString += reward.amount + " / ";
            }
            foreach (Reward reward in i.rewards)
            {
                exportString += reward.amount;
                if (i.rewards.IndexOf(reward) != i.rewards.Count - 1)
                {
                    exportString += " / ";
                }
            }
            exportString += ",";

            // Marks each reward position: X for instant, - for regular. For the example above,
            // this gives "X / - / -".
            foreach (Reward reward in i.instantRewards)
            {
                exportString += "X / ";
            }
            foreach (Reward reward in i.rewards)
            {
                exportString += "-";
                if (i.rewards.IndexOf(reward) != i.rewards.Count - 1)
                {
                    exportString += " / ";
                }
            }
            exportString += ",";
            
            // The tutorial and weekly columns hold X when the flag is set and - otherwise.
            if(i.tutorialMission)
                exportString += "X";
            else
                exportString += "-";

            exportString += ",";
            
            if(i.weeklyMission)
                exportString += "X";
            else
                exportString += "-";

            // One line is written per mission, in list order.
            writer.WriteLine(exportString);
        }
            
        // Closing the writer flushes the appended rows to the file.
        writer.Close();
    }
}
