/*
 * Mission asset holding its level range, requests, immediate and later rewards, dialog flags and
 * tutorial unlocks.
 */
using System.Collections.Generic;
using Database.Scripts;
using MyBox;
using UnityEngine;


[CreateAssetMenu(fileName = "New Mission", menuName = "Database/Missions/Mission")]
public class MissionsDatabaseEntry : ScriptableObject
{
    /// <summary>
    /// Starts at -1, the value the database builders treat as having no id.
    /// </summary>
    public int id = -1;
    public string missionName;
    public string description;
    public int minimumLevel;
    public int maximumLevel;
    public bool tutorialMission;
    public bool weeklyMission;
    public List<Request> missionRequest;
    public List<Reward> instantRewards, rewards;

    public bool hasDialogAftherThisMissionIsCompleted;

    /// <summary>
    /// The dialog field appears in the inspector only while the flag above is true.
    /// </summary>
    [ConditionalField("hasDialogAftherThisMissionIsCompleted", false, true)]
    public DialogsDatabaseEntry dialogsDatabaseEntry;

    public bool hasRandomDialogBefore;
    public bool hasRandomDialogBeforeReceiveReward;

    [Separator("Tutorial")]
    public bool unlockVeggiepedia;
    public bool unlockHouse;
    
    [ContextMenu("Mission - Change ")]
    public void ChangeName()
    {
        // Renames the asset from its id, so id 3 gives "Mission 3".
        name = "Mission " + id.ToString();
    }
}
