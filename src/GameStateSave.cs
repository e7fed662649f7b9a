/*
 * Holds one complete save as plain serializable data. It contains top-level progress flags and the
 * last-save timestamp. It also nests the world state, host and co-op player information and
 * inventories, farm fields, resource areas, and integer lists of unlocked and seen entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GameStateSave
{
    public GameMode gameMode;
    public string version;
    public bool newGame;
    public bool startedTutorial;
    public bool finishedTutorial;
    public bool finishedTutorialDebt;
    public bool startTutorialAfterDeath;
    public bool finishedTutorialAfterDeath;
    public bool nightIsUnlocked;
    public bool veggiepediaIsUnlocked;
    public bool houseIsUnlocked;
    public bool canAssignDailyMission;
    public bool canAssignWeeklyMission;
    public bool mailboxWithMessageAboutBiome;
    public bool mailboxWithMessageAboutBoss;
    public bool mailboxWithRandomMessageAboutBoss;
    public bool diedInThisSave;
    public bool skipTutorials;
    public string timestampLastSave;
    
    /// <summary>
    /// Every nested object and list is created along with the save, so a fresh instance has no null
    /// collections or nested objects to check before filling or reading them.
    /// </summary>
    public GameStateSerializable gameStateSerializable = new GameStateSerializable();
    
    public PlayerInformationSerializable playerInformation = new PlayerInformationSerializable();
    public PlayerInformationSerializable coopInformation = new PlayerInformationSerializable();
    
    public List<FarmFieldSerializable> listOfFarmFields = new List<FarmFieldSerializable>();
    public InventorySerializable inventory = new InventorySerializable();
    public InventorySerializable coopInventory = new InventorySerializable();
    public List<ResourceAreaSerializable> resourceAreasSerializable = new List<ResourceAreaSerializable>();

    /// <summary>
    /// Unlocked entries and entries seen in the Veggiepedia are kept in separate int lists.
    /// </summary>
    public List<int> listVeggiesUnlocked = new List<int>();
    public List<int> listVeggiesSeenInVeggiepedia = new List<int>();
    public List<int> listEnemiesUnlocked = new List<int>();
    public List<int> listEnemiesSeenInVeggiepedia = new List<int>();
}
