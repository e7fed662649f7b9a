/*
 * A fishing spot that players claim by entering its trigger and then start a fishing game from.
 * TriggerEnter claims the spot through playerTrigger and shows ui_info; TriggerExit releases it,
 * and both are skipped during the Night period. InteractAction checks the claim, pause state and
 * time, spends energy and hands the player to the HUD fishing game. GetRandomItem draws a reward
 * by weight from _items, and CatchItem turns a reward into currency or an inventory item.
 * ShrinkAndDestroy closes the spot and can ask its FishingSpotSpawner to enable a replacement.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class WaterOrbit : InteractableSlot
{
    [SerializeField] private System.Collections.Generic.List<RewardItem> _items;

    /// <summary>
    /// Guards the one-time weight sum; once set, later changes to _items are not reflected in
    /// _totalWeight.
    /// </summary>
    [NonSerialized] private bool isInitialized = false;
    
    private float _totalWeight = default;

    public UI_ResourcesInformation ui_info;
    public Player.PlayerController playerTrigger;
    public Animator animator;
    public FishingSpotSpawner fishingSpotSpawner;
    public int indexSpot;
    public GameObject activateWildFishing;

    private void Initialize()
    {
        if (!this.isInitialized)
        {
            // The sum of all weights is the upper bound of the roll in GetRandomItem.
            this._totalWeight = this._items.Sum(item => item.weight);

            this.isInitialized = true;
        }
    }

    private void Start()
    {
        // Back-reference so the information UI can reach this spot; ui_info must be assigned.
        ui_info.waterOrbit = this;
    }

    private void AltInitialize()
    {
        if (!this.isInitialized)
        {
            this._totalWeight = 0;
            foreach (var item in _items)
            {
                _totalWeight += item.weight;
            }

            this.isInitialized = true;
        }
    }
 
    public void InteractAction(Player.PlayerController playerDidAction)
    {
        // Only the claiming player, or anyone while unclaimed, may start fishing.
        if(playerTrigger != null && playerTrigger != playerDidAction)
        {
            return;
        }
        base.Interact(playerDidAction);

        if(GameStateManager.Instance.CurrentGameState == GameState.Pause)
        {
            return;
        }
        if (GameController.currentTime == (int)TimePeriod.Night)
        {
            return;
        }
      
        Player.PlayerController p = playerDidAction;

        if (p.PlayerHasEnoughEnergy(Player.PlayerActions.Fishing))
        {
            // The camera focus runs as a coroutine on this object, so it stops if the spot is
            // destroyed.
            StartCoroutine(playerDidAction.playerCameraFollow.FocusFishing(this.gameObject.transform, playerDidAction));
            
            if (playerDidAction.isCoopPlayer)
            {
                GameController.HUD_Controller_Coop.EnableFishingGame(playerDidAction, this);
                animator.SetBool("IsFishing", true);
                activateWildFishing.SetActive(true);
            }
            else
            {
                GameController.HUD_Controller_Player.EnableFishingGame(playerDidAction, this);
                animator.SetBool("IsFishing", true);
                activateWildFishing.SetActive(true);
            }
            // Player control is removed and the hover UI hidden once the fishing game opens.
            GameController.RemovePlayerControl(playerDidAction);
            ui_info.gameObject.SetActive(false);

            GameController.StartTutorialIfNeeded(10);
        }
        else
        {
            if (p.isCoopPlayer)
            {
                GameController.HUD_Controller_Coop.EnableTooHungryText();
            }
            else
            {
                GameController.HUD_Controller_Player.EnableTooHungryText();
            }
        }

        // Runs on every path past the claim, pause and night checks, cancelling the hold
        // animation.
        this.EndInteract();
    }

    /// <summary>
    /// Weighted pick: a number in 0–_totalWeight is walked through _items in order, subtracting
    /// each weight it exceeds. Example with weights 70, 25, 5: 80 passes 70, leaves 10, which fits
    /// in 25, so the second item is returned.
    /// </summary>
    public RewardItem GetRandomItem()
    {
        Initialize();
        
        var number = UnityEngine.Random.Range(0, _totalWeight);

        foreach (var item in _items)
        {
            if (item.weight >= number)
            {
                return item;
            }
            else
                number -= item.weight;
        }

        throw new System.Exception("Reward generation failed!");
    }

    
    private void CatchItem(Player.PlayerController playerController, RewardItem item)
    {
        InventoryItem inventoryItem = new InventoryItem();

        int _amount = item.amount;

        if (item.amountisMaxForRandom)
        {
            // Next's upper bound is exclusive, so an amount of 3 gives 1, 2 or 3.
            _amount = new System.Random().Next(1, item.amount + 1);
        }

        inventoryItem = new InventoryItem
        {
            itemType = item.itemType,
            vegetable = item.vegetable,
            resourceType = item.resourceType,
            amount = _amount
        };

        // Currency skips the inventory and shows no notification.
        if (item.itemType == InventoryItem.ItemType.Currency)
        {
            GameController.AddCurrency(_amount);
            return;
        }

        // The item always goes to the main player's inventory; the notification goes to the
        // catcher's HUD, and only if AddItem succeeded.
        if (GameController.player.inventory.AddItem(inventoryItem, false))
        {
            if (playerController.isCoopPlayer)
            {
                GameController.HUD_Controller_Coop.AddItemNotification(inventoryItem);
            }
            else
            {
                GameController.HUD_Controller_Player.AddItemNotification(inventoryItem);
            }
        }
    }
    public override void TriggerEnter(Player.PlayerController playerThatDoesAction)
    {
        if (playerTrigger != null && playerTrigger != playerThatDoesAction)
        {
            return;
        }

        if (GameController.currentTime == (int)TimePeriod.Night)
        {
            return;
        }

        // Base applies the tint and highlight; its resource handling does nothing while
        // resourceSource is unset.
        base.TriggerEnter(playerThatDoesAction);

        // The claim read by InteractAction and SlotHitObject to ignore other players.
        playerTrigger = playerThatDoesAction;

        if (!GameController.showUI)
        {
            return;
        }

        ui_info.gameObject.SetActive(true);

    }

    public override void TriggerExit(Player.PlayerController playerLeaving)
    {
        if (GameController.currentTime == (int)TimePeriod.Night)
        {
            return;
        }

        base.TriggerExit(playerTrigger);

        // Releases the claim whichever player triggered the exit.
        playerTrigger = null;

        ui_info.gameObject.SetActive(false);
    }


    public override void StartInteract(Player.PlayerController playerController)
    {
        // No base call: only the hold animation is driven for this spot.
        ui_info.StartHoldAnimation(false);
    }
    public override void EndInteract()
    {
        ui_info.CancelHoldAnimation(false);
    }

    /// <summary>
    /// Non-null while ShrinkAndDestroy runs; cleared just before destroying.
    /// </summary>
    public Coroutine coroutineShrinking = null;
    public void CoroutineShrink(bool enableNewSpot = false)
    {
        coroutineShrinking = StartCoroutine(ShrinkAndDestroy(enableNewSpot));
    }

    public IEnumerator ShrinkAndDestroy(bool enableNewSpot = false)
    {
        activateWildFishing.SetActive(false);
        animator.SetBool("Close", true);
        yield return new WaitForSeconds(1f);
        if (enableNewSpot)
        {
            // A replacement is enabled only if a spawner is set and the time value is 0 when the
            // close animation ends.
            if(fishingSpotSpawner != null && GameController.currentTime == 0)
            {
            fishingSpotSpawner.EnableSpot(indexSpot, true);
            }
        }
        // References are cleared before Destroy, which takes effect at the end of the frame.
        fishingSpotSpawner = null;
        coroutineShrinking = null;
        Destroy(this.gameObject);
    }
    public void DestroyNow()
    {
        Destroy(this.gameObject);

    }
}
