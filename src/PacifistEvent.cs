/*
 * Runs an event that asks for three vegetables, each with its own required and delivered count. At
 * the start stage, interacting plays a one-time first-meeting dialog, or the request intro after
 * that, and moves the event to ongoing. While ongoing, each delivery takes only what each
 * vegetable still lacks. If every target can be met, it grants rewards (currency is spawned as
 * physical pickups), plays the success dialog and completes the event. Otherwise it plays a
 * progress dialog and refreshes the three popup images, with checkmarks for finished vegetables.
 */
using MyBox;
using Player;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PacifistEvent : EventInstance
{
    public PacifistRequestOption request;

    /// <summary>
    /// Counts already handed over per vegetable; deliveries never add more than is still missing
    /// for that vegetable.
    /// </summary>
    public int amountDeliveredVegetable1;
    public int amountDeliveredVegetable2;
    public int amountDeliveredVegetable3;

    /// <summary>
    /// Targets per vegetable, restored from the save record in DeserializeEvent.
    /// </summary>
    public int amountToDeliverVegetable1;
    public int amountToDeliverVegetable2;
    public int amountToDeliverVegetable3;

    public UI_ResourcesInformation ui_Talk;
    public UI_ResourcesInformation ui_deliver;
    public Sprite spritePopup; 
    /// <summary>
    /// Shown in a popup slot once that vegetable's target is met.
    /// </summary>
    public Sprite spriteCheckmarkPopup; 
    public Image ui_popupImage1;
    public Image ui_popupImage2;
    public Image ui_popupImage3;
    /// <summary>
    /// Second and third popups, hidden at the start stage and shown together with the first while
    /// ongoing.
    /// </summary>
    public GameObject ui_popup2;
    public GameObject ui_popup3;

    public List<Reward> rewardItems;
    public int randomAmountReward;

    /// <summary>
    /// hiddenUI blocks TriggerEnter until DelayOpenPopup runs after 4 seconds; the image update and
    /// the stage-change subscription come earlier, at 0.1 and 0.2 seconds.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        hiddenUI = true;
        ui_Talk.pacifistEvent = this;
        ui_deliver.pacifistEvent = this;
        
        Invoke("PopulateChangeStateEvent", 0.2f);
        Invoke("UpdatePopupImage", 0.1f);
        Invoke("DelayOpenPopup", 4f);
    }

    /// <summary>
    /// A new day redraws the images and reopens the popups after 5.5 seconds.
    /// </summary>
    public void NewDay()
    {
        Invoke("UpdatePopupImage", 0.1f);
        Invoke("DelayOpenPopup", 5.5f);
        
    }

    public void UpdatePopupImage()
    {
        if (eventController.stage == EventStage.EventOngoing)
        {
            // The slots are crossed: image 2 tracks vegetable 1, image 1 tracks vegetable 2, and
            // image 3 tracks vegetable 3. A met target shows the checkmark; otherwise the slot
            // shows the vegetable's inventory image.
            if(amountDeliveredVegetable1 == amountToDeliverVegetable1)
                ui_popupImage2.sprite = spriteCheckmarkPopup;
            else
                ui_popupImage2.sprite = request.vegetable1.inventoryImage;

            if(amountDeliveredVegetable2 == amountToDeliverVegetable2)
                ui_popupImage1.sprite = spriteCheckmarkPopup;
            else
                ui_popupImage1.sprite = request.vegetable2.inventoryImage;

            if(amountDeliveredVegetable3 == amountToDeliverVegetable3)
                ui_popupImage3.sprite = spriteCheckmarkPopup;
            else
                ui_popupImage3.sprite = request.vegetable3.inventoryImage;
        }
        else
        {
            // Outside the ongoing stage, only image 2 gets the generic sprite; DelayOpenPopup
            // hides popups 2 and 3 at the start stage.
            ui_popupImage2.sprite = spritePopup;
        }
    }
    
    /// <summary>
    /// Clears hiddenUI. At start only the first popup shows, while ongoing all three do; after
    /// completion none are opened.
    /// </summary>
    public void DelayOpenPopup()
    {
        hiddenUI = false;
        if (eventController.stage == EventStage.EventStart)
        {
            ui_popup.SetActive(true);
            ui_popup2.SetActive(false);
            ui_popup3.SetActive(false);
        }
        
        if (eventController.stage == EventStage.EventOngoing)
        {
            ui_popup.SetActive(true);
            ui_popup2.SetActive(true);
            ui_popup3.SetActive(true);
        }
    }
    
    
    public void PopulateChangeStateEvent()
    {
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
    /// At start, interacting talks at once; while ongoing it starts the deliver hold animation,
    /// which EndInteract cancels.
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

            // The flag lives in the game save state, so the first-meeting dialog plays once per
            // save and later starts use the request intro.
            if (!SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.alreadyTalkedWithViktorFirstTime)
            {
                SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.alreadyTalkedWithViktorFirstTime = true;
                GameController.dialogController.StartDialog(eventEntry.pacifistFirstEverDialog, null, null, this, null, null, this);
            }
            else
            {
                GameController.dialogController.StartDialog(request.introDialog, null, null, this, null, null, this);
            }
            
            // enableUIAfter is false, so hiddenUI stays true while the dialog runs.
            StartCoroutine(DelayChangeState(EventStage.EventOngoing, false));
        }
        else if (eventController.stage == EventStage.EventOngoing)
        {
            // These one-unit items serve only as lookups for how many of each vegetable the player
            // holds.
            InventoryItem itemToDeliver1 = GameController.GetVegetableInventoryItem(request.vegetable1, 1);
            InventoryItem itemToDeliver2 = GameController.GetVegetableInventoryItem(request.vegetable2, 1);
            InventoryItem itemToDeliver3 = GameController.GetVegetableInventoryItem(request.vegetable3, 1);
            int amountInInventory1 = playerController.inventory.HowMuchAmountHasOfThisItem(itemToDeliver1);
            int amountInInventory2 = playerController.inventory.HowMuchAmountHasOfThisItem(itemToDeliver2);
            int amountInInventory3 = playerController.inventory.HowMuchAmountHasOfThisItem(itemToDeliver3);
            // Nothing can be handed over when, for each of the three, the player holds none or its
            // target is already met. For example, holding only vegetable 1 after its target is met
            // leads here.
            if (amountInInventory1 == 0 || amountDeliveredVegetable1 == amountToDeliverVegetable1)
            {
                if (amountInInventory2 == 0 || amountDeliveredVegetable2 == amountToDeliverVegetable2)
                {
                    if (amountInInventory3 == 0 || amountDeliveredVegetable3 == amountToDeliverVegetable3)
                    {
                        hiddenUI = true;
                        ui_deliver.gameObject.SetActive(false);
                        GameController.dialogController.StartDialog(request.deliverNothingDialog, null, null, this, null, null, this);
                        return;
                    }
                }
            }

            // All three targets are reachable with what is held, so this delivery finishes the
            // event.
            if (amountDeliveredVegetable1 + amountInInventory1 >= amountToDeliverVegetable1 && amountDeliveredVegetable2 + amountInInventory2 >= amountToDeliverVegetable2 && amountDeliveredVegetable3 + amountInInventory3 >= amountToDeliverVegetable3)
            {
                // Each vegetable takes the smaller of what is held and what is missing. With
                // target 5, 2 delivered and 10 held, amountThatWeNeed is 3, so 3 are removed;
                // holding only 1 removes that 1.
                if (amountDeliveredVegetable1 < amountToDeliverVegetable1)
                {
                    int amountThatWeNeed = amountToDeliverVegetable1 - amountDeliveredVegetable1;
                    // A held count of zero skips the removal call entirely.
                    if (amountInInventory1 > 0)
                    {
                        if (amountInInventory1 < amountThatWeNeed)
                        {
                            amountDeliveredVegetable1 += amountInInventory1;
                            playerController.inventory.RemoveVegetableAmount(request.vegetable1, amountInInventory1);
                        }
                        else
                        {
                            amountDeliveredVegetable1 += amountThatWeNeed;
                            playerController.inventory.RemoveVegetableAmount(request.vegetable1, amountThatWeNeed);
                        }
                    }
                }
                if (amountDeliveredVegetable2 < amountToDeliverVegetable2)
                {
                    int amountThatWeNeed = amountToDeliverVegetable2 - amountDeliveredVegetable2;
                    if (amountInInventory2 > 0)
                    {
                        if (amountInInventory2 < amountThatWeNeed)
                        {
                            amountDeliveredVegetable2 += amountInInventory2;
                            playerController.inventory.RemoveVegetableAmount(request.vegetable2, amountInInventory2);
                        }
                        else
                        {
                            amountDeliveredVegetable2 += amountThatWeNeed;
                            playerController.inventory.RemoveVegetableAmount(request.vegetable2, amountThatWeNeed);
                        }
                    }
                }
                if (amountDeliveredVegetable3 < amountToDeliverVegetable3)
                {
                    int amountThatWeNeed = amountToDeliverVegetable3 - amountDeliveredVegetable3;
                    if (amountInInventory3 > 0)
                    {
                        if (amountInInventory3 < amountThatWeNeed)
                        {
                            amountDeliveredVegetable3 += amountInInventory3;
                            playerController.inventory.RemoveVegetableAmount(request.vegetable3, amountInInventory3);
                        }
                        else
                        {
                            amountDeliveredVegetable3 += amountThatWeNeed;
                            playerController.inventory.RemoveVegetableAmount(request.vegetable3, amountThatWeNeed);
                        }
                    }
                }
                
                rewardItems = new List<Reward>();
                // Same reward rule as the bulk request: experience plus one random other reward;
                // Find returns null when there is no experience entry, and then none is added.
                Reward experienceReward = request.rewards.Find(x => x.rewardType == RewardType.Experience);
                if (experienceReward != null)
                {
                    rewardItems.Add(experienceReward);
                }
                List<Reward> listBeforeRandom = request.rewards.FindAll(x => x.rewardType != RewardType.Experience);
                // Integer Random.Range excludes its top, so any index of the pool can be drawn.
                rewardItems.Add(listBeforeRandom[UnityEngine.Random.Range(0, listBeforeRandom.Count)]);

                hiddenUI = true;
                ui_deliver.gameObject.SetActive(false);
                foreach (var reward in rewardItems)
                {
                    if (reward.amountIsMaxForRandom)
                    {
                        // amount is the inclusive top of the roll: MinAmount 1 and amount 3 give
                        // Range(1, 4), so 1 to 3.
                        randomAmountReward = UnityEngine.Random.Range(reward.MinAmount, reward.amount + 1);
                        // Currency rewards are not put into the inventory; InstantiateCurrency
                        // spawns them as pickups near the event instead.
                        if (reward.rewardType == RewardType.InventoryItem && reward.inventoryType == InventoryItem.ItemType.Currency)
                        {
                            InstantiateCurrency(randomAmountReward);
                        }
                        else
                        {
                            GameController.GiveReward(reward, playerController, false, randomAmountReward);
                        }
                    }
                    else
                    {
                        if (reward.rewardType == RewardType.InventoryItem && reward.inventoryType == InventoryItem.ItemType.Currency)
                        {
                            InstantiateCurrency(reward.amount);
                        }
                        else
                        {
                            GameController.GiveReward(reward, playerController, false);
                        }
                    }
                }
                GameController.dialogController.StartDialog(request.sucessDialog, null, null, this, null, null, this);
                // The stage changes 0.05 seconds later, after the success dialog has started.
                StartCoroutine(DelayChangeState(EventStage.EventCompleted, false));
                
            }
            else if (amountDeliveredVegetable1 + amountInInventory1 < amountToDeliverVegetable1 || amountDeliveredVegetable2 + amountInInventory2 < amountToDeliverVegetable2 || amountDeliveredVegetable3 + amountInInventory3 < amountToDeliverVegetable3)
            {

                // At least one target is still out of reach. Each vegetable hands over whatever it
                // can toward its target, using the same smaller-of-held-and-missing rule, and the
                // event stays ongoing.
                if (amountDeliveredVegetable1 < amountToDeliverVegetable1)
                {
                    int amountThatWeNeed = amountToDeliverVegetable1 - amountDeliveredVegetable1;
                    if (amountInInventory1 > 0)
                    {
                        if (amountInInventory1 < amountThatWeNeed)
                        {
                            amountDeliveredVegetable1 += amountInInventory1;
                            playerController.inventory.RemoveVegetableAmount(request.vegetable1, amountInInventory1);
                        }
                        else
                        {
                            amountDeliveredVegetable1 += amountThatWeNeed;
                            playerController.inventory.RemoveVegetableAmount(request.vegetable1, amountThatWeNeed);
                        }
                    }
                }
                if (amountDeliveredVegetable2 < amountToDeliverVegetable2)
                {
                    int amountThatWeNeed = amountToDeliverVegetable2 - amountDeliveredVegetable2;
                    if (amountInInventory2 > 0)
                    {
                        if (amountInInventory2 < amountThatWeNeed)
                        {
                            amountDeliveredVegetable2 += amountInInventory2;
                            playerController.inventory.RemoveVegetableAmount(request.vegetable2, amountInInventory2);
                        }
                        else
                        {
                            amountDeliveredVegetable2 += amountThatWeNeed;
                            playerController.inventory.RemoveVegetableAmount(request.vegetable2, amountThatWeNeed);
                        }
                    }
                }
                if (amountDeliveredVegetable3 < amountToDeliverVegetable3)
                {
                    int amountThatWeNeed = amountToDeliverVegetable3 - amountDeliveredVegetable3;
                    if (amountInInventory3 > 0)
                    {
                        if (amountInInventory3 < amountThatWeNeed)
                        {
                            amountDeliveredVegetable3 += amountInInventory3;
                            playerController.inventory.RemoveVegetableAmount(request.vegetable3, amountInInventory3);
                        }
                        else
                        {
                            amountDeliveredVegetable3 += amountThatWeNeed;
                            playerController.inventory.RemoveVegetableAmount(request.vegetable3, amountThatWeNeed);
                        }
                    }
                }

                hiddenUI = true;
                ui_deliver.gameObject.SetActive(false);
                // Redraws the popup images so any vegetable finished by this delivery now shows
                // the checkmark.
                UpdatePopupImage();
                GameController.dialogController.StartDialog(request.deliverProgressDialog, null, null, this, null, null, this);
            }
        }
    }

    /// <summary>
    /// Waits 0.05 seconds, then changes the stage; with enableUIAfter true, the UI is hidden during
    /// the wait and shown afterwards.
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
    }
    
    /// <summary>
    /// Spawns one pickup per unit of currency, each carrying 1. The amount is first raised by the
    /// dropped-currency modifier and a permanent boon value, each cast to int: 3 base with
    /// modifiers totalling 2 spawns 5 objects. A total of zero or less spawns nothing.
    /// </summary>
    public void InstantiateCurrency(int amount)
    {
        amount += (int)GameController.currencyDroppedModifier + (int)GameController.GetPermanentBoonValue(BuffModifierType.Perm_SoulstonesDropped);
        for (int i = 0; i < amount; i++)
        {
            // The currency prefab is looked up in the resources database by resource type on every
            // pass.
            GameObject currencyObject = Instantiate(GameController.databasesController.resourcesDatabase.resources.Find(x => x.resourceType == InventoryItem.ResourceType.Currency).resourcePrefab);
            ItemWorld currencyItemWorld = currencyObject.transform.GetChild(0).GetComponent<ItemWorld>();
            currencyItemWorld.itemType = InventoryItem.ItemType.Currency;
            currencyItemWorld.SetItem(1);
            // Each pickup starts 3 units above the event before RandomizeSpawnPos scatters it.
            currencyObject.transform.position = new Vector3(transform.position.x, transform.position.y + 3, transform.position.z);
            RandomizeSpawnPos(currencyObject);
        }
    }

    /// <summary>
    /// Shifts the object by up to 5 units either way on x and z and raises it by 1, then pushes its
    /// Rigidbody. The pushes are 16000 along the event's up and 6000 to 9000 against its forward.
    /// Because randomForceX2 runs from -5000 to 0 and is applied along -right, the sideways push is
    /// 0 to 5000 along the event's right.
    /// </summary>
    private void RandomizeSpawnPos(GameObject obj)
    {
        float randomForceX = UnityEngine.Random.Range(obj.transform.localPosition.x - 5f, obj.transform.localPosition.x + 5f);
        float randomForceZ = UnityEngine.Random.Range(obj.transform.localPosition.z - 5f, obj.transform.localPosition.z + 5f);

        obj.transform.localPosition = new Vector3(randomForceX, obj.transform.localPosition.y + 1f, randomForceZ);
        
        float randomForceX2 = UnityEngine.Random.Range(-5000f, 0f);
        float randomForceForward = UnityEngine.Random.Range(6000f, 9000f);
        Rigidbody rb = obj.GetComponent<Rigidbody>();
        rb.AddForce(transform.up * 16000);
        rb.AddForce(-transform.forward * randomForceForward);
        rb.AddForce(-transform.right * randomForceX2);
    }








    /// <summary>
    /// Same gating as the bulk event: ignored at night and while hiddenUI is set, with the player
    /// stored before the showUI check. All three popups are hidden; then the talk prompt shows at
    /// start and the deliver prompt otherwise, and nothing shows once completed.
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
        ui_popup2.gameObject.SetActive(false);
        ui_popup3.gameObject.SetActive(false);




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
            ui_deliver.gameObject.SetActive(true);
        }


        
    }

    /// <summary>
    /// Ignored at night. Clears the player, hides both prompts and restores the popups to their
    /// start or ongoing layout.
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
            ui_popup.SetActive(true);
            ui_popup2.SetActive(false);
            ui_popup3.SetActive(false);
        }
        
        if (eventController.stage == EventStage.EventOngoing)
        {
            ui_popup.SetActive(true);
            ui_popup2.SetActive(true);
            ui_popup3.SetActive(true);
        }
    }

    
    
    
    
    
    
    public void DeserializeEvent(PacifistRequestSerializable pacifistRequest)
    {
        // The request is chosen by the current biome type, not by anything in the record, so the
        // vegetables follow the biome loaded when this runs.
        request = GameController.databasesController.GetPacifistRequest(GameController.currentBiomePrefab.biomeType);
        amountDeliveredVegetable1 = pacifistRequest.amountDeliveredVegetable1;
        amountDeliveredVegetable2 = pacifistRequest.amountDeliveredVegetable2;
        amountDeliveredVegetable3 = pacifistRequest.amountDeliveredVegetable3;
        amountToDeliverVegetable1 = pacifistRequest.amountToDeliverVegetable1;
        amountToDeliverVegetable2 = pacifistRequest.amountToDeliverVegetable2;
        amountToDeliverVegetable3 = pacifistRequest.amountToDeliverVegetable3;
    }
    
    /// <summary>
    /// Only the six counts are stored; the request identity is not part of the record.
    /// </summary>
    public PacifistRequestSerializable GetEventSerialized()
    {
        return new PacifistRequestSerializable()
        {
            amountDeliveredVegetable1 = amountDeliveredVegetable1,
            amountDeliveredVegetable2 = amountDeliveredVegetable2,
            amountDeliveredVegetable3 = amountDeliveredVegetable3,
            amountToDeliverVegetable1 = amountToDeliverVegetable1,
            amountToDeliverVegetable2 = amountToDeliverVegetable2,
            amountToDeliverVegetable3 = amountToDeliverVegetable3,
        };
    }
    
    private void OnDisable()
    {
        // Undoes the subscription made in PopulateChangeStateEvent.
        eventController.OnEventStageChanged -= OnEventStageChanged;
    }
}
