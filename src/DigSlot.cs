/*
 * Runs a diggable spot that grows in when enabled and shrinks and deactivates itself when night
 * begins or after a successful dig. A dig by the player that claimed the spot through TriggerEnter
 * spends energy. It reports a mission action and then either spawns an event critter or scatters
 * drops. Those drops are one weighted reward from _items, a soul dust pile and one or more baits
 * of weighted rarity. Night blocks both claiming and digging, and the daytime event clears any
 * pending event dig. The shared UI panel is shown on claim and hidden on exit or after an
 * interaction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Enemies;
using Player;
using UnityEngine;
using UnityEngine.AI;
using Random = System.Random;

public class DigSlot : InteractableSlot
{
    private Animator _animator;
    
    /// <summary>
    /// Reward table used by GetRandomItem; entries with weight 0 can never be picked.
    /// </summary>
    [SerializeField] private List<WeightedRewardItem> _items;
    /// <summary>
    /// Not serialized, so every loaded instance starts false and sums its weights on first use.
    /// </summary>
    [NonSerialized] private bool _isInitialized;
    
    /// <summary>
    /// Cached sum of all weights in _items, computed once by Initialize; edits to _items after the
    /// first roll are not reflected.
    /// </summary>
    private float _totalWeight;
    
    public UI_ResourcesInformation ui_info;
    /// <summary>
    /// The player currently holding the slot; while set, other players cannot trigger or dig it.
    /// </summary>
    public PlayerController playerTrigger;
    public List<GameObject> spawnableObjects;
    public GameObject prefabCommonBaitDrop;
    public GameObject prefabUncommonBaitDrop;
    public GameObject prefabRareBaitDrop;
    public GameObject prefabVegetables;

    public GameObject prefabChest;

    /// <summary>
    /// When set, the next successful dig spawns actionRequestOption's critter instead of normal
    /// drops.
    /// </summary>
    public bool eventDig;
    public ActionRequestOption actionRequestOption;
    
    
    
    /* Initial drop */
    [MyBox.Separator("Souldust", false)]
    public GameObject prefabSouldustDrop;

    private void Initialize()
    {
        if (_isInitialized)
            return;

        _totalWeight = _items.Sum(item => item.weight);
        _isInitialized = true;
    }

    private void Start()
    {
        ui_info.digSlot = this;
        // Subscribed here and removed only in OnDestroy, so a deactivated slot still receives
        // daytime changes.
        GameController.OnDaytimeChanged += OnDaytimeChanged;
    }

    private void OnDestroy()
    {
        GameController.OnDaytimeChanged -= OnDaytimeChanged;
    }

    private void OnEnable()
    {
        // StartCoroutine needs an active object, hence the activeInHierarchy guard before growing.
        _animator = GetComponent<Animator>();

        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(Grow());
        }
    }
    
    private void OnDaytimeChanged(int time)
    {
        // Only the switch to night matters: it cancels any pending event dig and retracts the
        // slot.
        if (time != (int)TimePeriod.Night)
            return;
        
        if (eventDig)
        {
            eventDig = false;
        }

        if (actionRequestOption != null)
        {
            actionRequestOption = null;
        }

        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(Shrink());
        }
    }

    private void AltInitialize()
    {
        if (_isInitialized)
            return;

        _totalWeight = 0;
        foreach (var listItem in _items)
        {
            _totalWeight += listItem.weight;
        }
        _isInitialized = true;
    }

    /// <summary>
    /// Both the pause and the night checks return before the UI is hidden and EndInteract runs, so
    /// in those cases the panel and hold animation stay as they were.
    /// </summary>
    public void InteractAction(PlayerController playerDidAction)
    {
        if (playerTrigger != null && playerTrigger != playerDidAction)
            return;

        Interact(playerDidAction);

        if (GameStateManager.Instance.CurrentGameState == GameState.Pause)
            return;

        if (GameController.currentTime == (int)TimePeriod.Night)
            return;
            
        {
            PlayerController playerController = playerDidAction;

            // Without enough energy nothing is spent or spawned; the too-hungry text goes to the
            // coop HUD or the main HUD depending on who dug.
            if (playerController.PlayerHasEnoughEnergy(PlayerActions.Dig))
            {
                playerController.ConsumeThirstOnAction(PlayerActions.Dig, transform.position);

                GameController.PlayerDidAnAction(MissionActionType.Dig, playerDidAction);
                
                if (eventDig)
                {
                    // Requires actionRequestOption to be set whenever eventDig is true, since its
                    // critter prefab is instantiated.
                    SpawnPetForEvent();
                    eventDig = false;
                    actionRequestOption = null;
                }
                else
                {
                    SpawnDroppableItem();
                    
                    //Spawns Souldust
                    int soulDustQuantity = UnityEngine.Random.Range(2, 7);
                    
                    GameObject newPrefabUnitySouldust = Instantiate(prefabSouldustDrop);
                    ItemWorld itemSouldust = newPrefabUnitySouldust.transform.GetChild(0).GetComponent<ItemWorld>();
						
                    itemSouldust.itemType = InventoryItem.ItemType.Resource;
                    itemSouldust.resourceType = InventoryItem.ResourceType.SoulDust;
                    itemSouldust.SetItem(soulDustQuantity);
                    
                    // Drops start 3 units above the slot before GameController scatters them
                    // outward.
                    newPrefabUnitySouldust.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 3, this.transform.position.z);

					GameController.RandomizeSpawnPosWithRandomDirection(newPrefabUnitySouldust, gameObject);

                    //Spawn baits
                    int numberOfBaitsToSpawn = UnityEngine.Random.Range(1, 3);
                    numberOfBaitsToSpawn += (int) GameController.increaseDropBaitsModifier;
					
                    for (int j = 0; j < numberOfBaitsToSpawn; j++)
                    {
                        // Index 0, 1 and 2 map to common, uncommon and rare both for the prefab
                        // and for the resource type set below.
                        int randomBaitID = GetRandomItemBait();
						
                        GameObject newPrefabUnityBait = null;

                        if (randomBaitID == 0)
                        {
                            newPrefabUnityBait = Instantiate(prefabCommonBaitDrop);
                        }
                        if (randomBaitID == 1)
                        {
                            newPrefabUnityBait = Instantiate(prefabUncommonBaitDrop);
                        }
                        if (randomBaitID == 2)
                        {
                            newPrefabUnityBait = Instantiate(prefabRareBaitDrop);
                        }
						
                        ItemWorld itemBait = newPrefabUnityBait.transform.GetChild(0).GetComponent<ItemWorld>();

                        itemBait.itemType = InventoryItem.ItemType.Bait;
                        if (randomBaitID == 0)
                        {
                            itemBait.resourceType = InventoryItem.ResourceType.CommonBait;  
                        }
                        if (randomBaitID == 1)
                        {
                            itemBait.resourceType = InventoryItem.ResourceType.UncommonBait;  
                        }
                        if (randomBaitID == 2)
                        {
                            itemBait.resourceType = InventoryItem.ResourceType.RareBait;  
                        }
						
                        itemBait.SetItem(1);

                        newPrefabUnityBait.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 3, this.transform.position.z);
						
                        GameController.RandomizeSpawnPosWithRandomDirection(newPrefabUnityBait, gameObject);
                    }
                }

                // Shrink deactivates the slot about 1.1 seconds later; OnEnable makes it grow
                // again when reactivated.
                StartCoroutine(Shrink());
                GameController.StartTutorialIfNeeded(10);
            }
            else
            {
                if (playerController.isCoopPlayer)
                {
                    GameController.HUD_Controller_Coop.EnableTooHungryText();
                }
                else
                {
                    GameController.HUD_Controller_Player.EnableTooHungryText();
                }
            }
        }
        
        ui_info.gameObject.SetActive(false);
        EndInteract();
    }
    
    private void SpawnDroppableItem()
    {
        // Declared outside the reward loop and never reset, so a reward that matches no spawnable
        // keeps the prefab picked for the previous reward.
        GameObject prefab = null;

        RewardItemDatabaseEntry rewardItem = GetRandomItem();
    
        //To check if it is random with the chest
        if (rewardItem.name == "ChestDig")
        {
            GameObject newPrefabUnityChest = Instantiate(prefabChest);
            newPrefabUnityChest.transform.position = new Vector3(transform.position.x, 0.75f, transform.position.z);
            
            return;
        }
        
        foreach (Reward reward in rewardItem.itemsToGive)
        {
            if (reward.inventoryType == InventoryItem.ItemType.Vegetable)
            {
                prefab = prefabVegetables;
            }
            else
            {
                // The whole list is scanned, so when several prefabs match, the last one wins; a
                // Currency reward matches any Currency prefab.
                foreach (GameObject item in spawnableObjects)
                {
                    ItemWorld prefabitem = item.transform.GetChild(0).GetComponent<ItemWorld>();

                    if (reward.inventoryType == prefabitem.itemType)
                    {
                        if ((reward.inventoryType == InventoryItem.ItemType.Resource && reward.resourceType == prefabitem.resourceType) ||
                            reward.inventoryType == InventoryItem.ItemType.Seed && (reward.vegetable == prefabitem.vegetableDatabaseEntry) ||
                            (reward.inventoryType == InventoryItem.ItemType.Currency))
                        {
                            prefab = item; //Here is the item already defined for reward
                        }
                    }
                }
            }

            int amountToDrop = 0;
            if (reward.amountIsMaxForRandom)
            {
                // Next's upper bound is exclusive, so +1 makes reward.amount reachable: MinAmount
                // 1, amount 3 gives 1 to 3. MinAmount above amount + 1 makes Next throw
                // ArgumentOutOfRangeException.
                amountToDrop = (new Random()).Next(reward.MinAmount, reward.amount + 1);
            }
            else
            {
                amountToDrop = reward.amount;
            }
            
            if(prefab)
            {
                // Each unit is its own world object holding a count of 1, so an amount of 3 spawns
                // three pickups.
                for (int i = 0; i < amountToDrop; i++)
                {
                    //Spawn with amount
                    GameObject newPrefabUnity = Instantiate(prefab);

                    ItemWorld item = newPrefabUnity.transform.GetChild(0).GetComponent<ItemWorld>();
						
                    item.itemType = reward.inventoryType;
                    item.resourceType = reward.resourceType;
                    item.vegetableDatabaseEntry = reward.vegetable;
                    item.SetItem(1);

                    //Here it will spawns the item...
                    newPrefabUnity.transform.position = new Vector3(transform.position.x, transform.position.y + 3, transform.position.z);

					GameController.RandomizeSpawnPosWithRandomDirection(newPrefabUnity, gameObject);
                }
            }
        }
    }

    private void SpawnPetForEvent()
    {
        GameObject petSpawned = Instantiate(actionRequestOption.critterPrefab);
        // Warp moves the agent onto the navmesh at the slot's ground position instead of setting
        // the transform directly.
        petSpawned.GetComponent<NavMeshAgent>().Warp(new Vector3(transform.position.x, 0.75f, transform.position.z));
    }

    private void RandomizeSpawnPos(GameObject obj)
    {
        // Picks a point within ±5 units on x and z of the current local position, raises it by 1,
        // then pushes the rigidbody upward with force 100.
        float xSpawnPos = UnityEngine.Random.Range(obj.transform.localPosition.x - 5, obj.transform.localPosition.x + 5);
        float zSpawnPos = UnityEngine.Random.Range(obj.transform.localPosition.z - 5, obj.transform.localPosition.z + 5);
        
        obj.transform.localPosition = new Vector3(xSpawnPos, obj.transform.localPosition.y + 1, zSpawnPos);
        obj.GetComponent<Rigidbody>().AddForce(obj.transform.up * 100);
    }

    /// <summary>
    /// Weighted pick by walking the table and subtracting each weight from the roll until one
    /// covers the rest. With weights 3 and 1 (total 4) a roll of 3.5 passes the first (3 &lt; 3.5),
    /// leaves 0.5 and returns the second. An empty or all-zero table rolls 0, matches nothing and
    /// throws.
    /// </summary>
    public RewardItemDatabaseEntry GetRandomItem()
    {
        Initialize();

        var randomValue = UnityEngine.Random.Range(0, _totalWeight);

        foreach (var weightedRewardItem in _items)
        {
            if (weightedRewardItem.weight == 0) continue;
            
            if (weightedRewardItem.weight >= randomValue)
                return weightedRewardItem.item;

            randomValue -= weightedRewardItem.weight;
        }

        throw new Exception("Reward generation failed!");
    }

    public int GetRandomItemBait()
    {
        // Relative chances of common, uncommon and rare bait, about 50/59, 8/59 and 1/59.
        List<int> prob = new List<int>()
        {
            50, 8, 1
        };

        int maxPossibleValue = 0;
        foreach (int probValue in prob)
        {
            maxPossibleValue += probValue;
        }
        
        // Float Range includes both ends; a roll of 55 skips 50, leaves 5, and 8 >= 5 returns
        // index 1. IndexOf works only because the three values differ.
        float randomValue = UnityEngine.Random.Range(0f, (float) maxPossibleValue);
        
        foreach (var v in prob)
        {
            if (v >= randomValue)
                return prob.IndexOf(v);

            randomValue -= v;
        }
        
        throw new Exception("Reward generation failed!");
    }

    public override void TriggerEnter(PlayerController playerThatDoesAction)
    {
        // A slot claimed by one player ignores everyone else until TriggerExit clears the claim.
        if(playerTrigger != null && playerTrigger != playerThatDoesAction)
            return;

        if (GameController.currentTime == (int)TimePeriod.Night)
        {
            return;
        }
        
        base.TriggerEnter(playerThatDoesAction);
        playerTrigger = playerThatDoesAction;

        if (!GameController.showUI)
            return;
        
        ui_info.gameObject.SetActive(true);
    }

    public override void TriggerExit(PlayerController playerLeaving)
    {
        if (GameController.currentTime == (int)TimePeriod.Night)
        {
            return;
        }
        
        // The base receives the claiming player rather than the one leaving, and the claim is
        // dropped whichever player leaves.
        base.TriggerExit(playerTrigger);
        playerTrigger = null;
        
        ui_info.gameObject.SetActive(false);
    }

    public override void StartInteract(PlayerController playerController)
    {
        ui_info.StartHoldAnimation();
    }

    public override void EndInteract()
    {
        ui_info.CancelHoldAnimation();
    }

    /// <summary>
    /// The animator flag is held for 0.1 seconds and then cleared, so it acts as a one-shot
    /// trigger; clearing the opposite flag keeps a pending Shrink from firing.
    /// </summary>
    private IEnumerator Grow()
    {
        _animator.SetBool("Grow", true);
        _animator.SetBool("Shrink", false);
        yield return new WaitForSeconds(0.1f);
        _animator.SetBool("Grow", false);
    }

    private IEnumerator Shrink()
    {
        _animator.SetBool("Shrink", true);
        _animator.SetBool("Grow", false);
        yield return new WaitForSeconds(0.1f);
        _animator.SetBool("Shrink", false);
        yield return new WaitForSeconds(1f);
        gameObject.SetActive(false);
    }
}
