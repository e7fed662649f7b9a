/*
 * A diggable treasure chest that opens once for a player in range and then drops rewards rolled
 * from weighted tables. Trigger callbacks show the prompt and set the player's treasure flag.
 * StartInteract and EndInteract run and cancel a hold animation on the UI, and InteractAction
 * opens the chest and spawns the loot. Loot comes from the weighted table for the current biome,
 * looked up once and cached with its total weight, plus a one-in-twelve roll for soul dust or
 * scrap. Nightfall or a biome change plays a destroy animation and removes the chest one second
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using Player;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class ChestDig : InteractableSlot
{
    public UI_ResourcesInformation ui_info;
    /// <summary>
    /// The player in range or the one who opened the chest; cleared on trigger exit.
    /// </summary>
    public PlayerController player;
    public Animator animator;
    public SpriteRenderer treasureImage;
    public Sprite openedChest;
    public Sprite lockedChest;
    /// <summary>
    /// How many weighted reward rolls InteractAction makes, and how many currency-or-vegetable
    /// rolls DropItems makes.
    /// </summary>
    public int numberOfDrops;
    public GameObject prefabVegetableDrop;
    public GameObject prefabSouldustDrop;
    public GameObject prefabSoulfragmentDrop;
    /// <summary>
    /// Set once the chest is opened; TriggerEnter, StartInteract and InteractAction return early
    /// when it is true, so loot spawns only once.
    /// </summary>
    bool _opened;

    [SerializeField] private List<WeightedRewardItem> items;
    /// <summary>
    /// Per-biome weighted reward tables; Initialize picks the one whose biomeType matches the
    /// current biome.
    /// </summary>
    [SerializeField] private List<BiomeRewardsTreasure> NewItemsList;
    /// <summary>
    /// Not serialized, so the cached table and total are always built at runtime on the first roll.
    /// </summary>
    [System.NonSerialized] private bool _isInitialized;
    /// <summary>
    /// Sum of the chosen table's weights, used as the upper bound of GetRandomItem's roll.
    /// </summary>
    float _totalWeight;

    /// <summary>
    /// Prefabs searched by SpawnDroppableItem; each one must carry an ItemWorld on its child at
    /// index 0.
    /// </summary>
    public List<GameObject> spawnableObjects;
    public GameObject prefabCommonBaitDrop;
    public GameObject prefabUncommonBaitDrop;
    public GameObject prefabRareBaitDrop;

    public GameObject prefabVegetables;

    private BiomeRewardsTreasure currentBiomeRewards;
    
    /// <summary>
    /// Pairs a biome with its weighted reward list.
    /// </summary>
    [System.Serializable]
    public class BiomeRewardsTreasure
    {
        public BiomeType biomeType;
        public List<WeightedRewardItem> listItems;
    }
    /// <summary>
    /// Looks up the table for the current biome; if no entry matches, Find yields null and the Sum
    /// below throws. GetRandomItem calls this only while uninitialized, so the table stays fixed
    /// for the chest's lifetime, and a biome change destroys the chest anyway.
    /// </summary>
    void Initialize()
    {
        currentBiomeRewards = NewItemsList.Find(x => x.biomeType == GameController.currentBiome.type);
        if (!_isInitialized)
        {
            _totalWeight = currentBiomeRewards.listItems.Sum(item => item.weight);
            _isInitialized = true;
        }
    }
    /// <summary>
    /// Subscribes to the static clock and biome events, which OnDestroy undoes, and registers this
    /// chest with the shared UI panel.
    /// </summary>
    void Start()
    {
        
        GameController.OnDaytimeChanged += ChangeTime;
        GameController.OnBiomeChanged += ChangeBiome;
        ui_info.chestDig = this;
    }

    /// <summary>
    /// Only the night period removes the chest; other periods are ignored.
    /// </summary>
    void ChangeTime(int time)
    {
        if(time == (int)TimePeriod.Night)
        {
            StartCoroutine(DestroyThis());
        }
    }

    void ChangeBiome()
    {
        StartCoroutine(DestroyThis());
    }

    #region Interactables
    /// <summary>
    /// The base trigger runs and the player is stored even when UI is hidden; only the prompt text,
    /// the panel and the player's treasure flag depend on showUI.
    /// </summary>
    public override void TriggerEnter(PlayerController playerThatDoesAction)
    {
        if (_opened) return;
        base.TriggerEnter(playerThatDoesAction);
        player = playerThatDoesAction;
        if(!GameController.showUI) return;
        ui_info.interactionActionText.text = GameStrings.GetUIString("ActionOpenTreasure");
        ui_info.gameObject.SetActive(true);
        player.thisPlayerCanInteractWithTreasure = true;
    }

    public override void TriggerExit(PlayerController playerLeaving)
    {
        base.TriggerExit(player);
        // With no stored player, the method stops here and the panel is left as it is.
        if(player == null) return;
        player.thisPlayerCanInteractWithTreasure = false;
        player = null;
        
        ui_info.gameObject.SetActive(false);
    }

    public override void StartInteract(PlayerController playerController)
    {
        // An opened chest starts no hold animation.
        if(_opened) return;
        ui_info.StartHoldAnimation(false);
    }

    public override void EndInteract()
    {
        ui_info.CancelHoldAnimation(false);
    }

    /// <summary>
    /// Returns at once if the chest is already open, and after the base interaction it also returns
    /// without opening while the game is paused.
    /// </summary>
    public void InteractAction(PlayerController playerDidAction)
    {
        if(_opened) return;

        base.Interact(playerDidAction);
        if (GameStateManager.Instance.CurrentGameState == GameState.Pause) return;
        player = playerDidAction;
        
        // Set before any loot spawns, so later calls return early.
        _opened = true;
        
        treasureImage.sprite = openedChest;
        // Each iteration rolls one weighted reward entry, which may spawn several objects.
        for (var i = 0; i < numberOfDrops; i++)
        {
            SpawnDroppableItem();
        }

        // About one opening in twelve also drops soul parts, split three to one between dust and
        // scrap.
        if (WillDropSoulDustOrFrag())
        {
            var whichItem = GetRandomItemSoulParts();
            GameObject soulParts = null;
            if(whichItem == 0) soulParts = Instantiate(prefabSouldustDrop);
            if(whichItem == 1) soulParts = Instantiate(prefabSoulfragmentDrop);

            // The ItemWorld sits on the prefab's first child; its type and amount are set here
            // rather than taken from the prefab.
            var itemToEdit = soulParts.transform.GetChild(0).GetComponent<ItemWorld>();
            itemToEdit.itemType = InventoryItem.ItemType.Resource;
            int randomAmount = 0;
            if (whichItem == 0)
            {
                itemToEdit.resourceType = InventoryItem.ResourceType.SoulDust;
                // Integer Random.Range excludes its max, so dust is 1 to 50 and scrap is 1 to 5.
                randomAmount = Random.Range(1, 51);
            }

            if (whichItem == 1)
            {
                itemToEdit.resourceType = InventoryItem.ResourceType.SoulScrap;
                randomAmount = Random.Range(1, 6);
            }
            
            itemToEdit.SetItem(randomAmount);
            
            // Spawned three units above the chest, then scattered in a random direction.
            soulParts.transform.position = new Vector3(transform.position.x, transform.position.y + 3f,
                transform.position.z);
            GameController.RandomizeSpawnPosWithRandomDirection(soulParts, gameObject);
        }
        GameController.PlayerDidAnAction(MissionActionType.OpenChest, playerDidAction);
        
        // Cancels the hold animation and hides the prompt, since an opened chest takes no further
        // interaction.
        EndInteract();
        ui_info.gameObject.SetActive(false);
    }

    /// <summary>
    /// Weighted walk over 11 and 1 with a float roll from 0 to 12: a roll up to 11 hits the first
    /// weight and returns false. Otherwise 11 is subtracted and the remainder, at most 1, hits the
    /// second; for example, 11.4 leaves 0.4 and returns true.
    /// </summary>
    public bool WillDropSoulDustOrFrag()
    {
        List<int> chances = new List<int>
        {
            11, //will NOT Drop
            1 //will Drop
        };
            
        var sum = 0;
        foreach (var value in chances)
        {
            sum += value;
        }
            
        var size = Random.Range(0f, sum);

        foreach (var spawn in chances)
        {
            if(spawn >= size)
            {
                // IndexOf looks up by value, so the weights must stay distinct for this to be the
                // index being walked.
                if(chances.IndexOf(spawn) == 0) return false;
                return true;
            }
                
            size -= spawn;
        }
            
        throw new System.Exception("Reward generation failed!");
    }
    #endregion

    /// <summary>
    /// Sets the Destroy animator flag when an Animator is present, then waits one second so the
    /// animation can play before the object is removed.
    /// </summary>
    IEnumerator DestroyThis()
    {
        if (GetComponent<Animator>())
        {
            GetComponent<Animator>().SetBool("Destroy", true);
        }

        yield return new WaitForSeconds(1f);
        
        Destroy(gameObject);
    }

    /// <summary>
    /// For each drop, integer Random.Range(1, 100) yields 1 to 99, so 20 of 99 values give a single
    /// currency item and the rest give a random vegetable, both spawned three units above the
    /// chest.
    /// </summary>
    public void DropItems()
    {
        for(int i = 0; i < numberOfDrops; i++)
        {
            if(Random.Range(1, 100) <= 20)
            {
                var currency = Instantiate(GameController.databasesController.resourcesDatabase.resources.Find(x => x.resourceType == InventoryItem.ResourceType.Currency).resourcePrefab);
                currency.transform.position = new Vector3(transform.position.x, transform.position.y + 3f, transform.position.z);
                currency.transform.GetChild(0).GetComponent<ItemWorld>().SetItem(1);
                GameController.RandomizeSpawnPosWithRandomDirectionFromBushes(currency, gameObject);
            }
            else
            {
                GameController.InstantiateRandomVegetable(new Vector3(transform.position.x, transform.position.y + 3f, transform.position.z));
            }
        }
    }

    /// <summary>
    /// Rolls one reward entry and spawns every Reward it lists, choosing a prefab for each reward
    /// and instantiating it once per unit.
    /// </summary>
    private void SpawnDroppableItem()
    {
        
        GameObject itemGameObjectToGive = null;

        foreach (var item in GetRandomItem().itemsToGive)
        {
            if (item.inventoryType == InventoryItem.ItemType.Vegetable)
            {
                // All vegetables share one prefab; the concrete vegetable is written onto each
                // instance below.
                itemGameObjectToGive = prefabVegetables;
            }
            else
            {
                // Matches on item type, then on resource type for resources, on vegetable for
                // seeds, or on type alone for currency; when several prefabs match, the last one
                // in the list wins.
                foreach (var objs in spawnableObjects)
                {
                    var itemChest = objs.transform.GetChild(0).GetComponent<ItemWorld>();
                    if (item.inventoryType == itemChest.itemType)
                    {
                        // && binds tighter than ||, so this reads as (resource with the same
                        // resource type) or (seed with the same vegetable) or currency.
                        if (item.inventoryType == InventoryItem.ItemType.Resource &&
                            item.resourceType == itemChest.resourceType || (item.inventoryType == InventoryItem.ItemType.Seed &&
                                                                            item.vegetable ==
                                                                            itemChest.vegetableDatabaseEntry ||
                                                                            item.inventoryType ==
                                                                            InventoryItem.ItemType.Currency))
                        {
                            itemGameObjectToGive = objs;
                        }
                    }
                }
            }

            int amount = 0;
            
            // System.Random.Next excludes its upper bound, hence amount + 1: MinAmount 2 and
            // amount 5 give 2 to 5.
            if (item.amountIsMaxForRandom)
            {
                var rand = new System.Random();
                amount = rand.Next(item.MinAmount, item.amount + 1);
            }
            else
            {
                amount = item.amount;
            }

            if (itemGameObjectToGive)
            {
                // One instance per unit, each set to a count of one and given this reward's type,
                // resource and vegetable.
                for (int i = 0; i < amount; i++)
                {
                    var instantiatedItem = Instantiate(itemGameObjectToGive);
                    var itemGetter = instantiatedItem.transform.GetChild(0).GetComponent<ItemWorld>();
                    itemGetter.itemType = item.inventoryType;
                    itemGetter.resourceType = item.resourceType;
                    itemGetter.vegetableDatabaseEntry = item.vegetable;
                    itemGetter.SetItem(1);
           
                    instantiatedItem.transform.position = new Vector3(transform.position.x,
                        transform.position.y + 3f, transform.position.z);
                    GameController.RandomizeSpawnPosWithRandomDirection(instantiatedItem, gameObject);
                }
            }
               
        }

    }
    
    /// <summary>
    /// Cumulative weighted pick over the current biome's table that skips zero-weight entries.
    /// Example: weights 1 and 3 total 4, and a roll of 2.5 exceeds 1, drops to 1.5, and 3 &gt;= 1.5
    /// returns the second entry.
    /// </summary>
    public RewardItemDatabaseEntry GetRandomItem()
    {
        if (!_isInitialized) Initialize();

        var randomValue = Random.Range(0f, _totalWeight);
        foreach (var item in currentBiomeRewards.listItems)
        {
            if(item.weight != 0)
            {
                if (item.weight >= randomValue)
                {
                    return item.item;
                }
                
                randomValue -= item.weight;
            }
        }
            
        // Reached when the walk finds no entry, for example when the table is empty or every
        // weight is zero.
        throw new System.Exception("Reward generation failed!");
    }

    /// <summary>
    /// Same walk over 50, 8 and 1 (sum 59), returning index 0, 1 or 2; for example, a roll of 55
    /// passes 50, leaves 5, and 8 &gt;= 5 returns 1.
    /// </summary>
    public int GetRandomItemBait()
    {
        List<int> chances = new List<int>
        {
            50, //Common
            8, //Uncomon
            1  //Rare
        };
            
        var sum = 0;
        foreach (var value in chances)
        {
            sum += value;
        }
            
        var size = Random.Range(0f, sum);

        foreach (var spawn in chances)
        {
            if(spawn >= size)
            {
                return chances.IndexOf(spawn);
            }
                
            size -= spawn;
        }
            
        throw new System.Exception("Reward generation failed!");
    }
    /// <summary>
    /// Same walk over 3 and 1: a roll up to 3 in the range 0 to 4 returns 0 for dust, otherwise 1
    /// for scrap.
    /// </summary>
    public int GetRandomItemSoulParts()
    {
        List<int> chances = new List<int>
        {
            3, //SoulDust
            1 //SoulScrap
        };
            
        var sum = 0;
        foreach (var value in chances)
        {
            sum += value;
        }
            
        var size = Random.Range(0f, sum);

        foreach (var spawn in chances)
        {
            if(spawn >= size)
            {
                return chances.IndexOf(spawn);
            }
                
            size -= spawn;
        }
            
        throw new System.Exception("Reward generation failed!");
    }

    /// <summary>
    /// Clears the player's treasure flag when the chest is disabled or destroyed while that player
    /// is still stored.
    /// </summary>
    private void OnDisable()
    {
        if (player != null)
        {
            player.thisPlayerCanInteractWithTreasure = false;
        }
    }

    /// <summary>
    /// Unsubscribes from the static events so they stop calling into a destroyed chest.
    /// </summary>
    private void OnDestroy()
    {
        GameController.OnDaytimeChanged -= ChangeTime;
        GameController.OnBiomeChanged -= ChangeBiome;
    }
}
