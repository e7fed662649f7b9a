/*
 * Runs a bulk delivery event. At the start stage, talking plays the intro dialog and moves the
 * event to ongoing; while ongoing, the player hands over the requested item across as many visits
 * as needed. Each delivery removes items from the inventory and adds to amountDelivered. Once the
 * total reaches request.amount it grants rewards, plays the success dialog and completes the
 * event, which unlocks an achievement. hiddenUI and the popup, talk and deliver prompts are
 * switched by delayed Invoke calls, the stage-change subscription and the trigger callbacks.
 */
using MyBox;
using Player;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BulkEvent : EventInstance
{
    public BulkRequestOption request;
    /// <summary>
    /// Running count of items handed over across visits; it is saved and restored, so progress
    /// survives reloads.
    /// </summary>
    public int amountDelivered;
    public UI_ResourcesInformation ui_Talk;
    public UI_ResourcesInformation ui_deliver;
    public Sprite spritePopup;
    public Image ui_popupImage;

    public List<Reward> rewardItems;
    public int randomAmountReward;

    /// <summary>
    /// hiddenUI stays true until DelayOpenPopup runs 4 seconds later, so TriggerEnter shows nothing
    /// before that; the popup image is set at 0.1 seconds and the stage-change subscription at 0.2
    /// seconds.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        hiddenUI = true;
        ui_Talk.bulkEvent = this;
        ui_deliver.bulkEvent = this;
        
        Invoke("PopulateChangeStateEvent", 0.2f);
        Invoke("UpdatePopupImage", 0.1f);
        Invoke("DelayOpenPopup", 4f);
    }

    public void NewDay()
    {
        Invoke("UpdatePopupImage", 0.1f);
        Invoke("DelayOpenPopup", 5.5f);
        
    }

    /// <summary>
    /// While ongoing, the popup shows the requested item's image so the player sees what to bring;
    /// at any other stage it shows the generic spritePopup.
    /// </summary>
    public void UpdatePopupImage()
    {
        if (eventController.stage == EventStage.EventOngoing)
        {
            ui_popupImage.sprite = request.item.GetImage();
        }
        else
        {
            ui_popupImage.sprite = spritePopup;
        }
    }

    /// <summary>
    /// Clears hiddenUI so triggers work again; the popup opens only at the start or ongoing stage,
    /// never after completion.
    /// </summary>
    public void DelayOpenPopup()
    {
        hiddenUI = false;
        if (eventController.stage == EventStage.EventStart)
        {
            ui_popup.gameObject.SetActive(true);
        }
        
        if (eventController.stage == EventStage.EventOngoing)
        {
            ui_popup.gameObject.SetActive(true);
        }
    }
    
    
    public void PopulateChangeStateEvent()
    {
        // Undone in OnDisable; because this runs 0.2 seconds after OnEnable, a stage change before
        // then is not seen here.
        eventController.OnEventStageChanged += OnEventStageChanged;
    }
    
    private void OnEventStageChanged(EventStage newStage)
    {
        if (newStage == EventStage.EventOngoing)
        {
            UpdatePopupImage();
        }

    }

    /// <summary>
    /// At the start stage, interacting talks at once; while ongoing it only starts the hold
    /// animation on the deliver prompt, which EndInteract cancels when the interaction ends.
    /// </summary>
    public override void StartInteract(PlayerController playerController)
    {
        if (eventController.stage == EventStage.EventStart)
        {
            InteractAction(playerController);
        }
        else
        {
            if (eventController.stage == EventStage.EventOngoing)
            {
                ui_deliver.StartHoldAnimation();
            }
        }
    }

    public override void EndInteract()
    {
        if (eventController.stage == EventStage.EventOngoing)
        {
            ui_deliver.CancelHoldAnimation();
        }
    }

    public void InteractAction(PlayerController playerController)
    {
        if (eventController.stage == EventStage.EventStart)
        {
            hiddenUI = true;
            ui_Talk.gameObject.SetActive(false);
            GameController.dialogController.StartDialog(request.introDialog, null, null, this, this);
            // enableUIAfter is false, so hiddenUI stays true after the stage change while the
            // dialog is open.
            StartCoroutine(DelayChangeState(EventStage.EventOngoing, false));
        }
        else if (eventController.stage == EventStage.EventOngoing)
        {
            int amountInInventory = playerController.inventory.HowMuchAmountHasOfThisItem(request.item);
            // An empty inventory changes nothing and only plays the deliver-nothing dialog.
            if (amountInInventory == 0)
            {
                hiddenUI = true;
                ui_deliver.gameObject.SetActive(false);
                GameController.dialogController.StartDialog(request.deliverNothingDialog, null, null, this, this);
                return;
            }
            // Partial delivery: with amount 10, 3 delivered and 4 held, 3 + 4 = 7 is below 10, so
            // all 4 are removed and amountDelivered becomes 7.
            if (amountDelivered + amountInInventory < request.amount)
            {
                amountDelivered += amountInInventory;

                // The removal call depends on the item type: seeds and vegetables are removed by
                // vegetable, while resources and bait are used through the resource looked up by
                // type.
                switch (request.item.itemType)
                {
                    case InventoryItem.ItemType.Seed:
                    playerController.inventory.RemoveSeedAmount(request.item.vegetable, amountInInventory);
                    break;
                    case InventoryItem.ItemType.Vegetable:
                    playerController.inventory.RemoveVegetableAmount(request.item.vegetable, amountInInventory);
                    break;
                    case InventoryItem.ItemType.Resource:
                    playerController.inventory.UseResourceAmount(GameController.databasesController.GetResourceByType(request.item.resourceType), amountInInventory);
                    break;
                    case InventoryItem.ItemType.Bait:
                    playerController.inventory.UseBaitAmount(GameController.databasesController.GetResourceByType(request.item.resourceType), amountInInventory);
                    break;
                }
                
                hiddenUI = true;
                ui_deliver.gameObject.SetActive(false);
                GameController.dialogController.StartDialog(request.deliverProgressDialog, null, null, this, this);
            }
            else if (amountDelivered + amountInInventory >= request.amount)
            {
                // Only the missing part is taken: with amount 10, 7 delivered and 5 held,
                // amountThatWeNeed is 3, so 3 are removed and the player keeps 2.
                int amountThatWeNeed = request.amount - amountDelivered;
                amountDelivered += amountInInventory;
                switch (request.item.itemType)
                {
                    case InventoryItem.ItemType.Seed:
                    playerController.inventory.RemoveSeedAmount(request.item.vegetable, amountThatWeNeed);
                    break;
                    case InventoryItem.ItemType.Vegetable:
                    playerController.inventory.RemoveVegetableAmount(request.item.vegetable, amountThatWeNeed);
                    break;
                    case InventoryItem.ItemType.Resource:
                    playerController.inventory.UseResourceAmount(GameController.databasesController.GetResourceByType(request.item.resourceType), amountThatWeNeed);
                    break;
                    case InventoryItem.ItemType.Bait:
                    playerController.inventory.UseBaitAmount(GameController.databasesController.GetResourceByType(request.item.resourceType), amountThatWeNeed);
                    break;
                }
                
                rewardItems = new List<Reward>();
                // The reward is the experience entry plus one random non-experience entry; Find
                // returns null when there is no experience entry, and then none is added.
                Reward experienceReward = request.rewards.Find(x => x.rewardType == RewardType.Experience);
                if (experienceReward != null)
                {
                    rewardItems.Add(experienceReward);
                }
                // All non-experience rewards form the pool; integer Random.Range excludes its
                // upper bound, so the index runs from 0 to Count - 1.
                List<Reward> listBeforeRandom = request.rewards.FindAll(x => x.rewardType != RewardType.Experience);
                rewardItems.Add(listBeforeRandom[UnityEngine.Random.Range(0, listBeforeRandom.Count)]);

                hiddenUI = true;
                ui_deliver.gameObject.SetActive(false);
                foreach (var reward in rewardItems)
                {
                    // For flagged rewards, amount is the inclusive top of the roll: MinAmount 2
                    // and amount 5 give Range(2, 6), so 2 to 5.
                    if (reward.amountIsMaxForRandom)
                    {
                        randomAmountReward = UnityEngine.Random.Range(reward.MinAmount, reward.amount + 1);
                        GameController.GiveReward(reward, playerController, false, randomAmountReward);
                    }
                    else
                    {
                        GameController.GiveReward(reward, playerController, false);
                    }
                }
                GameController.dialogController.StartDialog(request.sucessDialog, null, null, this, this);
                StartCoroutine(DelayChangeState(EventStage.EventCompleted, false));
                
            }
        }
    }

    /// <summary>
    /// Waits 0.05 seconds before changing the stage; when enableUIAfter is true, the UI is hidden
    /// during the wait and shown again afterwards. Reaching completed unlocks the achievement right
    /// after the stage change.
    /// </summary>
    private IEnumerator DelayChangeState(EventStage newStage, bool enableUIAfter = true)
    {
        if (enableUIAfter)
        {
            hiddenUI = true;
        }
        yield return new WaitForSeconds(0.05f);
        eventController.ChangeEventStage(newStage);
        if (enableUIAfter)
        {
            hiddenUI = false;
        }
        if (newStage == EventStage.EventCompleted)
        {
            SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.ELGA);
        }
    }

    /// <summary>
    /// Ignored at night and while hiddenUI is set. The player is stored before the showUI check, so
    /// it is recorded even when UI display is off. The popup is then replaced by the talk prompt at
    /// the start stage or by the deliver prompt otherwise; once completed, nothing shows.
    /// </summary>
    public override void TriggerEnter(PlayerController playerThatDoesAction)
    {
        if (GameController.currentTime == (int)TimePeriod.Night)
        {
            return;
        }
        
        if (hiddenUI)
        {
            return;
        }
        
        player = playerThatDoesAction;
        
        if (!GameController.showUI)
        {
            return;
        }

        ui_popup.gameObject.SetActive(false);
        
        if (eventController.stage == EventStage.EventCompleted)
        {
            return;
        }
        
        if (eventController.stage == EventStage.EventStart)
        {
            ui_Talk.gameObject.SetActive(true);
        }
        else
        {
            // Any stage besides the start and completed shows the deliver prompt.
            ui_deliver.gameObject.SetActive(true);
        }


        
    }

    /// <summary>
    /// Also ignored at night. Clears the player, hides both prompts and brings the popup back while
    /// the event is at start or ongoing.
    /// </summary>
    public override void TriggerExit(PlayerController playerLeaving)
    {
        if (GameController.currentTime == (int)TimePeriod.Night)
        {
            return;
        }
        
        player = null;
        ui_Talk.gameObject.SetActive(false);
        ui_deliver.gameObject.SetActive(false);
        
        if (eventController.stage == EventStage.EventStart)
        {
            ui_popup.gameObject.SetActive(true);
        }
        
        if (eventController.stage == EventStage.EventOngoing)
        {
            ui_popup.gameObject.SetActive(true);
        }
    }

    
    
    
    
    
    
    public void DeserializeEvent(BulkRequestSerializable bulkRequest)
    {
        // The request is looked up in the database by the saved id; the stage is not restored
        // here.
        request = GameController.databasesController.GetBulkRequest(bulkRequest.id);
        amountDelivered = bulkRequest.amountDelivered;
    }
    
    /// <summary>
    /// Only the request id and delivered amount are written; rewards and stage are not part of this
    /// record.
    /// </summary>
    public BulkRequestSerializable GetEventSerialized()
    {
        return new BulkRequestSerializable()
        {
            id = request.id,
            amountDelivered = amountDelivered
        };
    }
    
    private void OnDisable()
    {
        // Matches the subscription in PopulateChangeStateEvent, so a disabled event stops reacting
        // to stage changes.
        eventController.OnEventStageChanged -= OnEventStageChanged;
    }
}
