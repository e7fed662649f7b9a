/*
 * Runs a treasure chest at an enemy camp. The chest starts locked. SetTreasureNotLocked unlocks it
 * and points each player's HUD treasure indicator at it. Entering the trigger shows a prompt and
 * lets the player interact, and a held interaction ends in InteractAction. That method either
 * reports the chest as locked or opens it and spawns numberOfDrops weighted-random rewards. The
 * chest subscribes to the daytime event, and at time 0 it goes back to closed and locked. Rewards
 * come from a weighted roll over items, whose total weight is summed once on first use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Linq;
using Player;
using UnityEngine.SceneManagement;

public class TreasureEnemyCamp : InteractableSlot
{
    public UI_ResourcesInformation ui_info;

    /// <summary>
    /// Last player to enter the trigger or to interact. TriggerExit clears it, and OnDisable resets
    /// its interaction flag.
    /// </summary>
    public PlayerController player;
    public Animator animator;
    public SpriteRenderer treasureImage;

    public Sprite openedChest;
    public Sprite lockedChest;

    public int numberOfDrops;
    public GameObject prefabVegetableDrop;

    /// <summary>
    /// Stays true until SetTreasureNotLocked runs; InteractAction will not open the chest while it
    /// is set.
    /// </summary>
    private bool _locked;

    /// <summary>
    /// Once set, the trigger and interaction handlers return early until ResetState clears it at
    /// daytime 0.
    /// </summary>
    private bool _opened;

    public EnemyCamp enemyCamp;

    [SerializeField]
    private List<WeightedRewardItem> items;

    /// <summary>
    /// Guards the one-time sum in Initialize.
    /// </summary>
    [NonSerialized]
    private bool _isInitialized = false;

    /// <summary>
    /// Sum of all item weights, used as the upper bound of the roll in GetRandomItem.
    /// </summary>
    private float _totalWeight;

    //only the prefab changes between the types of camps
    //for now it will stay as a list here to have different drops based on biome
    public List<GameObject> spawnableObjects;

    public GameObject prefabCommonBaitDrop;
    public GameObject prefabUncommonBaitDrop;
    public GameObject prefabRareBaitDrop;

    public GameObject prefabVegetables;

    /// <summary>
    /// Sums the weights only on the first call, so later changes to items never reach _totalWeight.
    /// </summary>
    private void Initialize()
    {
        if (!_isInitialized)
        {
            _totalWeight = items.Sum(item => item.weight);
            _isInitialized = true;
        }
    }

    private void Start()
    {
        // Paired with the unsubscribe in OnDestroy, so the static event keeps no reference to a
        // destroyed chest.
        GameController.OnDaytimeChanged += ChangeTime;

        _locked = true;

        ui_info.treasureEnemyCamp = this;
    }

    private void OnDestroy()
    {
        GameController.OnDaytimeChanged -= ChangeTime;
    }

    #region INTERACTIONS

    /// <summary>
    /// An opened chest ignores entering players. Otherwise the player is remembered, and the prompt
    /// text is chosen from the lock state.
    /// </summary>
    public override void TriggerEnter(PlayerController playerThatDoesAction)
    {
        if (_opened)
        {
            return;
        }

        base.TriggerEnter(playerThatDoesAction);

        player = playerThatDoesAction;

        // The player is stored before this check, so hidden UI suppresses only the prompt and the
        // interaction flag.
        if (!GameController.showUI)
        {
            return;
        }

        ui_info.interactionActionText.text = _locked ? GameStrings.GetUIString("ActionOpenTreasureLocked") : GameStrings.GetUIString("ActionOpenTreasure");
        ui_info.gameObject.SetActive(true);
        player.thisPlayerCanInteractWithTreasure = true;
    }

    /// <summary>
    /// Daytime 0 puts the chest back to closed and locked, so it must be unlocked again before it
    /// can reopen.
    /// </summary>
    private void ChangeTime(int time)
    { 
        if(time == 0)
        {

            ResetState();
        }
    }

    /// <summary>
    /// Works on the stored player field. If none is stored, only the base handler runs.
    /// </summary>
    public override void TriggerExit(PlayerController playerLeaving)
    {
        base.TriggerExit(player);

        if (player == null)
        {
            return;
        }

        player.thisPlayerCanInteractWithTreasure = false;
        player = null;
        ui_info.gameObject.SetActive(false);
    }

    /// <summary>
    /// Starts the prompt's hold animation unless the chest is already opened; EndInteract cancels
    /// it.
    /// </summary>
    public override void StartInteract(PlayerController playerController)
    {
        if (_opened)
        {
            return;
        }

        ui_info.StartHoldAnimation(false);
    }

    public override void EndInteract()
    {
        ui_info.CancelHoldAnimation(false);
    }

    /// <summary>
    /// Completes an interaction. A locked chest shows a locked message, and an unlocked one opens
    /// and drops its rewards. In both cases the hold animation is cancelled and the prompt hidden.
    /// </summary>
    public void InteractAction(PlayerController playerDidAction)
    {
        if (_opened)
        {
            return;
        }

        base.Interact(playerDidAction);

        // base.Interact has already run by the time a pause makes this return.
        if (GameStateManager.Instance.CurrentGameState == GameState.Pause)
        {
            return;
        }

        player = playerDidAction;

        if (!_locked)
        {
            // _locked is set again together with _opened, so after ResetState the chest needs a
            // new SetTreasureNotLocked.
            _locked = true;
            _opened = true;
            treasureImage.sprite = openedChest;

            for (int i = 0; i < numberOfDrops; i++)
            {
                SpawnDroppableItem();
            }

            GameController.PlayerDidAnAction(MissionActionType.OpenChest, playerDidAction);
        }
        else
        {
            // The locked message goes to the HUD of the player who acted.
            if (playerDidAction.isCoopPlayer)
            {
                GameController.HUD_Controller_Coop.EnableLockedText();
            }
            else
            {
                GameController.HUD_Controller_Player.EnableLockedText();
            }
        }

        EndInteract();
        ui_info.gameObject.SetActive(false);
    }

    #endregion

    #region MANAGE

    /// <summary>
    /// For each of numberOfDrops it drops one currency item or one random vegetable, 3 units above
    /// the chest.
    /// </summary>
    public void DropItems()
    {
        for (int i = 0; i < numberOfDrops; i++)
        {
            // Integer Range(1, 100) yields 1 to 99, so 20 of 99 values (about 20%) produce
            // currency.
            if (UnityEngine.Random.Range(1, 100) <= 20)
            {
                GameObject drop = UnityEngine.Object.Instantiate(GameController.databasesController.resourcesDatabase.resources.Find(x => x.resourceType == InventoryItem.ResourceType.Currency).resourcePrefab);
                drop.transform.position = new Vector3(transform.position.x, transform.position.y + 3, transform.position.z);
                drop.transform.GetChild(0).GetComponent<ItemWorld>().SetItem(1);
                GameController.RandomizeSpawnPosWithRandomDirectionFromBushes(drop, gameObject);
            }
            else
            {
                GameController.InstantiateRandomVegetable(new Vector3(transform.position.x, transform.position.y + 3, transform.position.z));
            }
        }

    }

    /// <summary>
    /// Moves the object by up to ±5 on local x and z, lifts it 1 unit and pushes it up with force
    /// 100. The object needs a Rigidbody.
    /// </summary>
    private void RandomizeSpawnPos(GameObject obj)
    {
        float _randomSpawnX = UnityEngine.Random.Range(obj.transform.localPosition.x - 5, obj.transform.localPosition.x + 5);
        float _randomSpawnZ = UnityEngine.Random.Range(obj.transform.localPosition.z - 5, obj.transform.localPosition.z + 5);
        obj.transform.localPosition = new Vector3(_randomSpawnX, obj.transform.localPosition.y + 1, _randomSpawnZ);
        obj.GetComponent<Rigidbody>().AddForce(obj.transform.up * 100);
    }

    /// <summary>
    /// Unlocks the chest and wires each HUD indicator to this chest and to that player's cameras
    /// and canvas.
    /// </summary>
    public void SetTreasureNotLocked()
    {
        _locked = false;

        GameController.HUD_Controller_Player.treasureIndicator.gameObject.SetActive(true);
        GameController.HUD_Controller_Player.treasureIndicator.treasure = this;
        GameController.HUD_Controller_Player.treasureIndicator.playerAssociated = GameController.player;
        GameController.HUD_Controller_Player.treasureIndicator.camera = GameController.player.playerCamera;
        GameController.HUD_Controller_Player.treasureIndicator.cameraAuxForPerspective = GameController.player.playerHelpPerspectiveCamera;
        GameController.HUD_Controller_Player.treasureIndicator.canvas = GameController.player.playerCanvas;

        // The co-op indicator is set up only when a co-op player exists.
        if (GameController.coopPlayer != null)
        {
            GameController.HUD_Controller_Coop.treasureIndicator.gameObject.SetActive(true);
            GameController.HUD_Controller_Coop.treasureIndicator.treasure = this;
            GameController.HUD_Controller_Coop.treasureIndicator.playerAssociated = GameController.coopPlayer;
            GameController.HUD_Controller_Coop.treasureIndicator.camera = GameController.coopPlayer.playerCamera;
            GameController.HUD_Controller_Coop.treasureIndicator.cameraAuxForPerspective = GameController.coopPlayer.playerHelpPerspectiveCamera;
            GameController.HUD_Controller_Coop.treasureIndicator.canvas = GameController.coopPlayer.playerCanvas;
        }
    }

    private void ResetState()
    {
        _locked = true;
        _opened = false;
        treasureImage.sprite = lockedChest;
    }

    /// <summary>
    /// Stops a player from staying able to interact with a chest that has been disabled.
    /// </summary>
    private void OnDisable()
    {
        if (player != null)
        {
            player.thisPlayerCanInteractWithTreasure = false;
        }
    }

    public bool IsLocked()
    {
        return _locked;
    }

    public void SetTreasureLocked()
    {
        _locked = true;
    }
    #endregion

    #region MODERN_GENERATION

    /// <summary>
    /// Rolls one weighted reward. Then, for each item in it, it picks a prefab and spawns the
    /// rolled quantity.
    /// </summary>
    private void SpawnDroppableItem()
    {
        GameObject chosenPrefab = null;

        var rewardItem = GetRandomItem();

        // chosenPrefab is declared outside this loop, so an entry with no matching prefab reuses
        // the one chosen for an earlier entry.
        foreach(var toGive in rewardItem.itemsToGive)
        {
            if(toGive.inventoryType == InventoryItem.ItemType.Vegetable)
            {
                chosenPrefab = prefabVegetables;
            }
            else
            {
                foreach (var obj in spawnableObjects)
                {
                    ItemWorld script = obj.transform.GetChild(0).GetComponent<ItemWorld>();

                    if (toGive.inventoryType == script.itemType)
                    {
                        // Resources must match the resource type and seeds the vegetable entry,
                        // while any currency object matches. A later match replaces an earlier
                        // one.
                        if (toGive.inventoryType == InventoryItem.ItemType.Resource && script.resourceType == toGive.resourceType ||
                            toGive.inventoryType == InventoryItem.ItemType.Seed && toGive.vegetable == script.vegetableDatabaseEntry ||
                            toGive.inventoryType == InventoryItem.ItemType.Currency)
                        {
                            chosenPrefab = obj;
                        }
                    }

                }
            }

            int totalQuantityToSpawn = 0;

            if (toGive.amountIsMaxForRandom)
            {
                // The upper bound is exclusive, hence the +1. MinAmount 1 and amount 3 give 1, 2
                // or 3.
                totalQuantityToSpawn = new System.Random().Next(toGive.MinAmount, toGive.amount + 1);
            }
            else
            {
                totalQuantityToSpawn = toGive.amount;
                
            }

            // Unity's null check. Without a prefab, nothing spawns for this entry.
            if (chosenPrefab)
            { 
                for (int a = 0; a < totalQuantityToSpawn; a++)
                {
                    GameObject instance = Instantiate(chosenPrefab);
                    ItemWorld script = instance.transform.GetChild(0).GetComponent<ItemWorld>();
                    script.itemType = toGive.inventoryType;
                    script.resourceType = toGive.resourceType;

                    script.vegetableDatabaseEntry = toGive.vegetable;

                    // Each instance holds a single unit, and quantity comes from the number of
                    // instances.
                    script.SetItem(1);
                    instance.transform.position = new Vector3(transform.position.x, transform.position.y + 3, transform.position.z);
                    GameController.RandomizeSpawnPosWithRandomDirection(instance, gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Walks the items, subtracting each weight from the roll until a weight covers what remains.
    /// With weights 5, 3, 2 and a roll of 7.5, the first leaves 2.5 and the second (3) is returned.
    /// An empty list throws.
    /// </summary>
    public RewardItemDatabaseEntry GetRandomItem()
    {
        if (!_isInitialized)
        {
            Initialize();
        }

        float randomValue = UnityEngine.Random.Range(0f, _totalWeight);

        foreach (var item in items)
        {
            if (item.weight >= randomValue)
            {
                return item.item;
            }
            randomValue -= item.weight;
        }

        // This should never happen if weights are set up correctly
        throw new Exception("Reward generation failed!");
    }

    /// <summary>
    /// Returns 0, 1 or 2 for common, uncommon or rare, with weights 50, 8, 1 out of 59. A roll of
    /// 55 passes 50, leaving 5, so index 1 (uncommon) is returned.
    /// </summary>
    public int GetRandomItemBait()
    {
        // This local list hides the items field inside this method.
        List<int> items = new List<int>();

        items.Add(50); //common
        items.Add(8); //uncommon
        items.Add(1); //rare

        int totalWeight = 0;

        foreach (var item in items)
        {
            totalWeight += item;
        }

        float randomValue = UnityEngine.Random.Range(0f, totalWeight);

        foreach (var item in items)
        {
            if (item >= randomValue)
            {
                return items.IndexOf(item);
            }
            randomValue -= item;
        }

        // This should never happen if weights are set up correctly
        throw new Exception("Reward generation failed!");
    }

    #endregion
}
