/*
 * Holds one mission requirement: what action is needed, on which target, and how many times. The
 * ConditionalField attributes show each target field in the Inspector only for the action types
 * listed. MissionsDatabase.ExportToCsv reads missionActionType, amountRequested,
 * vegetablesRequested and item.
 */
using System;
using Database.Scripts;
using MyBox;
using UnityEngine;

[Serializable] 
public class Request
{
    public MissionRequestType missionRequestType;
    public MissionActionType missionActionType;
    
    /// <summary>
    /// FishSomething and Dig show both vegetablesRequested and item. When both are set, the CSV
    /// export prints only the vegetable.
    /// </summary>
    [ConditionalField(nameof(missionActionType), false, MissionActionType.Deliver, MissionActionType.Plant, 
                      MissionActionType.ConsumeAVegetable, MissionActionType.Harvest, MissionActionType.FishSomething, 
                      MissionActionType.Dig, MissionActionType.Water, MissionActionType.GatherSeedFromBush)]
    public VegetableDatabaseEntry vegetablesRequested;
    
    [ConditionalField(nameof(missionActionType), false, MissionActionType.FishSomething, 
                      MissionActionType.Dig, MissionActionType.Collect, MissionActionType.Craft)]
    public InventoryItem item;
    
    [ConditionalField(nameof(missionActionType), false, MissionActionType.UseResource, 
                      MissionActionType.FishingUsingBait)]
    public InventoryItem.ResourceType resource;
    
    public RewardItemDatabaseEntry rewardItem;
    public EnemyDatabaseEntry enemyDatabaseEntry;
    
    public int amountRequested;
    public string questStringIdentifier;
    
    [ConditionalField(nameof(missionActionType), false, MissionActionType.Collect)]
    public bool verifyInventoryFirst;
}
