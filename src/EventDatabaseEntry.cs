/*
 * Defines the event asset type and the serializable option classes its request blocks hold. The
 * type field picks which block applies: each ConditionalField shows its field in the Inspector
 * only when type matches, and each wrapper struct holds a list of option entries. Each option
 * names an NPC, its rewards and its dialogs. EventDatabase.AddEventsToDatabaseAndSetIds gathers
 * these assets from the "Events" resources folder and gives them ids.
 */
using System;
using System.Collections.Generic;
using MyBox;
using UnityEngine;

/// <summary>
/// This class stores all the information needed from events.
/// </summary>
[CreateAssetMenu(fileName = "New Event", menuName = "Database/Event/Event")]
public class EventDatabaseEntry : ScriptableObject
{
    /// <summary>
    /// Any id of -1 or below counts as unassigned, and the database gives it the first free slot.
    /// For example, with ids 0, -1 and 7 across three assets, 0 keeps its slot, -1 becomes 1, slot
    /// 2 stays empty, and 7 is kept and added last.
    /// </summary>
    public int id = -1;
    public RandomEventType type;

    public int daysToVisit;

    /// <summary>
    /// Shown only while type is ItemDelivery. The false argument keeps the condition as written
    /// rather than inverting it.
    /// </summary>
    [ConditionalField(nameof(type), false, RandomEventType.ItemDelivery)]
    public BulkRequests bulkRequests;


    /// <summary>
    /// This field and actionRequests are shown only for Action events.
    /// </summary>
    [ConditionalField(nameof(type), false, RandomEventType.Action)]
    public EventActionType actionType;

    [ConditionalField(nameof(type), false, RandomEventType.Action)]
    public ActionRequest actionRequests;
    
    
    /// <summary>
    /// Shown only for ItemSeller events.
    /// </summary>
    [ConditionalField(nameof(type), false, RandomEventType.ItemSeller)]
    public MerchantRequest merchantRequests;
    
    
    /// <summary>
    /// This field and pacifistRequests are shown only for PacifistDelivery events.
    /// </summary>
    [ConditionalField(nameof(type), false, RandomEventType.PacifistDelivery)]
    public DialogsDatabaseEntry pacifistFirstEverDialog;
    
    [ConditionalField(nameof(type), false, RandomEventType.PacifistDelivery)]
    public PacifistRequest pacifistRequests;





    public GameObject eventObject;




    /// <summary>
    /// Each wrapper struct holds a single option list. The ConditionalField on the event's field
    /// then shows or hides the whole list at once.
    /// </summary>
    [Serializable]
    public struct BulkRequests
    {
        public List<BulkRequestOption> bulkRequests;
    }
    
    [Serializable]
    public struct ActionRequest
    {
        public List<ActionRequestOption> actionRequests;
    }

    [Serializable]
    public struct MerchantRequest
    {
        public List<MerchantRequestOption> merchantRequests;
    }
    
    [Serializable]
    public struct PacifistRequest
    {
        public List<PacifistRequestOption> pacifistRequest;
    }
}

/// <summary>
/// One item delivery request: the NPC asks for amount units of item. Unlike ActionRequestOption, it
/// has a dialog for partial progress.
/// </summary>
[Serializable]
public class BulkRequestOption
{
    public int id;
    public CharactersDatabaseEntry npc;
    
    public int amount;
    public InventoryItem item;
    public List<Reward> rewards;
    
    [Tooltip("Intro Dialog")]
    public DialogsDatabaseEntry introDialog;
    [Tooltip("Dialog if the request needs delivery and nothing was given to the NPC")]
    public DialogsDatabaseEntry deliverNothingDialog;
    [Tooltip("Dialog if the request needs delivery and something was given to the NPC, but not everything")]
    public DialogsDatabaseEntry deliverProgressDialog;
    [Tooltip("Sucess/End Dialog")]
    public DialogsDatabaseEntry sucessDialog;
}

/// <summary>
/// Has an intro, a nothing-delivered and a success dialog, but no partial-progress dialog.
/// </summary>
[Serializable]
public class ActionRequestOption
{
    public int id;
    public CharactersDatabaseEntry npc;
    public List<Reward> rewards;
    [ConditionalField("actionType", false, EventActionType.DeliverPet)]
    public GameObject critterPrefab;
    public Sprite critterUiImage;
    
    [Tooltip("Intro Dialog")]
    public DialogsDatabaseEntry introDialog;
    [Tooltip("Dialog if the request needs delivery and nothing was given to the NPC")]
    public DialogsDatabaseEntry deliverNothingDialog;
    [Tooltip("Sucess/End Dialog")]
    public DialogsDatabaseEntry sucessDialog;
}

[Serializable]
public class MerchantRequestOption
{
    public int id;
    public MerchantCategory merchantCategory;
    public CharactersDatabaseEntry npc;
    public List<MerchantItem> merchantItems;
    [Tooltip("Intro Dialogs")]
    public List<DialogsDatabaseEntry> introDialogs;
    [Tooltip("Empty Store Dialogs")]
    public List<DialogsDatabaseEntry> emptyStoreDialog;
}

/// <summary>
/// Asks for up to three vegetables, each paired with its own amount field.
/// </summary>
[Serializable]
public class PacifistRequestOption
{
    public int id;
    public CharactersDatabaseEntry npc;
    public BiomeType biome;
    public Database.Scripts.VegetableDatabaseEntry vegetable1;
    public int amountVeg1;
    public Database.Scripts.VegetableDatabaseEntry vegetable2;
    public int amountVeg2;
    public Database.Scripts.VegetableDatabaseEntry vegetable3;
    public int amountVeg3;
    public List<Reward> rewards;
    
    [Tooltip("Intro Dialog")]
    public DialogsDatabaseEntry introDialog;
    [Tooltip("Dialog if the request needs delivery and nothing was given to the NPC")]
    public DialogsDatabaseEntry deliverNothingDialog;
    [Tooltip("Dialog if the request needs delivery and something was given to the NPC, but not everything")]
    public DialogsDatabaseEntry deliverProgressDialog;
    [Tooltip("Sucess/End Dialog")]
    public DialogsDatabaseEntry sucessDialog;
}

/// <summary>
/// One item a merchant offers, with its resource costs and a minAmount to maxAmount quantity bound.
/// </summary>
[Serializable]
public class MerchantItem
{
    public int id;
    public InventoryItem item;
    public List<ResourceCost> cost;
    public int minAmount;
    public int maxAmount;
}
