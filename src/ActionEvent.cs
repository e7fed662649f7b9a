/*
 * Runs a deliver-pet request event placed in the world. A popup and talk panel invite the player,
 * and the first interaction plays an intro dialog and activates one hidden dig slot. After
 * CatchPet records the caught critter, the next interaction grants rewards and completes the
 * event. Progress is held both in the shared eventController stage and in the local actionStage.
 * DelayChangeState updates actionStage first, so the stage-changed handler redraws the popup from
 * the new value. DeserializeEvent and GetEventSerialized restore and store the request id, type
 * and stage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Enemies;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class ActionEvent : EventInstance
{

    /// <summary>
    /// Holds the request's dialogs, rewards, critter prefab and image; DeserializeEvent looks it up
    /// by id and GetEventSerialized writes that id back.
    /// </summary>
    public ActionRequestOption actionRequest;
    /// <summary>
    /// Local progress through the request, kept in step with the controller stage by
    /// DelayChangeState; CatchPet sets it to AlreadyCompletedButRewardUnclaimed.
    /// </summary>
    public ActionStage actionStage;
    public EventActionType eventActionType;

    public UI_ResourcesInformation ui_Talk;

    public Sprite startSpritePopup;
    public Sprite completeSpritePopup;
    public Image ui_popupImage;

    /// <summary>
    /// The caught or restored critter; DialogEnded destroys it one second after a dialog closes.
    /// </summary>
    public GameObject pet;


    public List<Reward> rewardItems;

    /// <summary>
    /// Amount rolled for a reward whose amount is a random maximum; it is overwritten for each such
    /// reward in InteractAction.
    /// </summary>
    public int randomAmountReward;



    /// <summary>
    /// The delayed calls run at 0.1 s (popup sprite), 0.2 s (stage subscription) and 4 s (popup
    /// shown). Until the last one, the inherited hiddenUI flag stays true, so TriggerEnter ignores
    /// the player.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        hiddenUI = true;
        ui_Talk.actionEvent = this;
        Invoke("PopulateChangeStateEvent", 0.2f);
        Invoke("UpdatePopupImage", 0.1f);
        Invoke("DelayOpenPopup", 4F);
    }

    /// <summary>
    /// Only DeliverPet events change the sprite. CompletedAndRewardClaimed has no case, so in that
    /// stage the sprite keeps its last value.
    /// </summary>
    public void UpdatePopupImage()
    {
        if (eventActionType == EventActionType.DeliverPet)
        {
            if (actionStage == ActionStage.NeverInteracted)
            {
                ui_popupImage.sprite = startSpritePopup;
            }
            else if (actionStage == ActionStage.AlreadyInteracted)
            {
                ui_popupImage.sprite = actionRequest.critterUiImage;
            }
            else if (actionStage == ActionStage.AlreadyCompletedButRewardUnclaimed)
            {
                ui_popupImage.sprite = completeSpritePopup;
            }
        }
    }



    /// <summary>
    /// Clears hiddenUI whatever the stage, but shows the popup only while the event is starting or
    /// ongoing.
    /// </summary>
    public void DelayOpenPopup()
    {
        hiddenUI = false;
        if (eventController.stage == EventStage.EventStart || eventController.stage == EventStage.EventOngoing)
        {
            ui_popup.gameObject.SetActive(true);
        }
    }

    public void PopulateChangeStateEvent()
    {
        // After this subscription, every controller stage change refreshes the popup sprite.
        eventController.OnEventStageChanged += OnEventStageChanged;
    }

    void OnEventStageChanged(EventStage newStage)
    {
        if (eventActionType == EventActionType.DeliverPet)
        {
            UpdatePopupImage();
        }
    }


    /// <summary>
    /// Only DeliverPet events react to interaction; other types do nothing.
    /// </summary>
    public override void StartInteract(Player.PlayerController playerController)
    {
        if (eventActionType == EventActionType.DeliverPet)
        {
            InteractAction(playerController);
        }
    }

    public override void EndInteract()
    {
        //nothing needed here
    }

    /// <summary>
    /// Order matters here. player is recorded before the showUI check, so it is set even when the
    /// panel stays closed. The popup is hidden before the completed check, so a completed event
    /// shows neither the popup nor the panel.
    /// </summary>
    public override void TriggerEnter(Player.PlayerController playerThatDoesAction)
    {
        //return if time is over
        if (GameController.currentTime == (int)TimePeriod.Night) return;

        if (hiddenUI) return;

        player = playerThatDoesAction;

        //don't open ui if it's hidden
        if (GameController.showUI == false) return;

        //close popup, no more need for it
        ui_popup.gameObject.SetActive(false);

        //completed objective - don't open dialog
        if (eventController.stage == EventStage.EventCompleted) return;

        //enable UI
        ui_Talk.gameObject.SetActive(true);
    }

    /// <summary>
    /// Undoes TriggerEnter: clears player, closes the panel and restores the popup while the event
    /// is still running. Both trigger methods do nothing at night.
    /// </summary>
    public override void TriggerExit(Player.PlayerController playerLeaving)
    {
        //return if time is over
        if (GameController.currentTime == (int)TimePeriod.Night) return;

        //undatify event and UI
        player = null;
        ui_Talk.gameObject.SetActive(false);

        if (eventController.stage is EventStage.EventStart or EventStage.EventOngoing)
        {
            ui_popup.gameObject.SetActive(true);
        }
    }



    /// <summary>
    /// Picks one of three steps from the controller stage and actionStage. At start it plays the
    /// intro. When ongoing but not yet caught, it replays the deliver-nothing dialog. When ongoing
    /// and caught, it pays out rewards. Any other combination does nothing, and each step first
    /// raises hiddenUI and closes the panel.
    /// </summary>
    public void InteractAction(Player.PlayerController playerController)
    {
        if (eventActionType == EventActionType.DeliverPet)
        {
            //Start event, open dialog and change stage
            if (eventController.stage == EventStage.EventStart)
            {
                hiddenUI = true;
                ui_Talk.gameObject.SetActive(false);

                GameController.dialogController.StartDialog(actionRequest.introDialog,
                                                            null,
                                                            null,
                                                            this);

                // Because enableUIAfter is false, DelayChangeState leaves hiddenUI raised. After
                // 0.05 s, actionStage becomes AlreadyInteracted and the controller moves to
                // EventOngoing.
                StartCoroutine(DelayChangeState(EventStage.EventOngoing, false));

                // Activates the dig slot the player must search; DeserializeEvent repeats this for
                // a saved AlreadyInteracted event.
                RandomizeDigSlot();

            }
            //Event Ongoing, open try doing action again dialog
            else if (eventController.stage == EventStage.EventOngoing &&
                     actionStage == ActionStage.AlreadyInteracted)
            {
                hiddenUI = true;
                ui_Talk.gameObject.SetActive(false);
                GameController.dialogController.StartDialog(actionRequest.deliverNothingDialog,
                                                            null,                                                            
                                                            null,
                                                            this);
            }
            else if (eventController.stage == EventStage.EventOngoing
                     && actionStage == ActionStage.AlreadyCompletedButRewardUnclaimed)
            {
                hiddenUI = true;
            
                ui_Talk.gameObject.SetActive(false);
                // Built fresh on each payout: at most one experience reward plus exactly one
                // randomly chosen non-experience reward.
                rewardItems = new List<Reward>();
                // Find returns null if the rewards have no Experience entry, so only a found entry
                // is added.
                var experienceReward = actionRequest.rewards.Find(x => x.rewardType == RewardType.Experience);
                if (experienceReward != null)
                {
                    rewardItems.Add(experienceReward);
                }


                var foundItemRewards = actionRequest.rewards.FindAll(x => x.rewardType != RewardType.Experience);
                // The int overload of Random.Range excludes its upper bound, so the index runs
                // from 0 to Count - 1; with three item rewards it is 0, 1 or 2.
                rewardItems.Add(foundItemRewards[Random.Range(0, foundItemRewards.Count)]);

                GameController.dialogController.StartDialog(actionRequest.sucessDialog,
                                                            null,                                                            
                                                            null,
                                                            this,
                                                            null,
                                                            this);

                foreach (var rewardItem in rewardItems)
                {
                    if (rewardItem.amountIsMaxForRandom == true)
                    {
                        // The int overload excludes its maximum, so amount + 1 makes amount itself
                        // reachable: MinAmount 2 with amount 5 gives 2 to 5.
                        randomAmountReward = Random.Range(rewardItem.MinAmount, rewardItem.amount + 1);

                        GameController.GiveReward(rewardItem, playerController, false, randomAmountReward);
                    }
                    else
                    {
                        GameController.GiveReward(rewardItem, playerController);
                    }
                }

                // Rewards are handed out before this call. After 0.05 s, actionStage becomes
                // CompletedAndRewardClaimed and the controller moves to EventCompleted.
                StartCoroutine(DelayChangeState(EventStage.EventCompleted, false));
            }
        }
    }

    /// <summary>
    /// Takes the first resource area in the current biome that has dig slots and keeps only its
    /// slots that are inactive in the hierarchy. It then turns one at random into the event's slot
    /// by flagging it, linking the request and activating it.
    /// </summary>
    void RandomizeDigSlot()
    {
        var digSlots = GameController.currentBiomePrefab.resourceAreas
            .Find(x => x.digSlots.Count > 0).digSlots.FindAll(x => x.gameObject.activeInHierarchy == false);
        var slotIndex = Random.Range(0, digSlots.Count);
        digSlots[slotIndex].eventDig = true;
        digSlots[slotIndex].actionRequestOption = actionRequest;
        digSlots[slotIndex].gameObject.SetActive(true);
    }


    /// <summary>
    /// Receives the caught critter. Moving actionStage to the unclaimed-reward step lets the next
    /// InteractAction pay out, and the popup switches to completeSpritePopup.
    /// </summary>
    public void CatchPet(GameObject eventCritter)
    {
        actionStage = ActionStage.AlreadyCompletedButRewardUnclaimed;
        UpdatePopupImage();
        pet = eventCritter.gameObject;
        SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.WIGGLES);
    }

    IEnumerator DelayChangeState(EventStage newStage, bool enableUIAfter = true)
    {
        //in some cases, like after a dialog, we want to enable UI back at the last moment to prevent just a single frame of the ui being re-enabled again
        if (enableUIAfter == true)
        {
            hiddenUI = true;
        }
        yield return new WaitForSeconds(0.05F);


        if (eventActionType == EventActionType.DeliverPet)
        {
            // actionStage is set before ChangeEventStage so that OnEventStageChanged, through
            // UpdatePopupImage, reads the new value; EventStart maps back to NeverInteracted.
            switch (newStage)
            {
                case EventStage.EventStart:
                    actionStage = ActionStage.NeverInteracted;
                    break;
                case EventStage.EventOngoing:
                    actionStage = ActionStage.AlreadyInteracted;
                    break;
                case EventStage.EventCompleted:
                    actionStage = ActionStage.CompletedAndRewardClaimed;
                    break;
            }
        }
        
        eventController.ChangeEventStage(newStage);

        if (enableUIAfter == true)
        {
            hiddenUI = false;
        }
    }

    /// <summary>
    /// pet is set only by CatchPet or DeserializeEvent, so dialogs that end before a catch leave
    /// nothing to destroy.
    /// </summary>
    public override void DialogEnded(bool endDialog)
    {
        base.DialogEnded(endDialog);
        //destroy pet game object after dialog
        if (pet != null)
        {
            Destroy(pet, 1F);
        }
    }

    /// <summary>
    /// Only id, type and stage are saved, so world state tied to the stage is rebuilt here.
    /// AlreadyInteracted gets a new random dig slot, and both completed stages get a spawned
    /// critter.
    /// </summary>
    public void DeserializeEvent(ActionRequestSerializable action)
    {
        actionRequest = GameController.databasesController.GetActionRequest(action.id);
        eventActionType = action.actionType;
        actionStage = action.actionStage;

        switch (eventActionType)
        {
            case EventActionType.DeliverPet:
                switch (actionStage)
                {
                    case ActionStage.NeverInteracted:
                        break;
                    case ActionStage.AlreadyInteracted:
                        RandomizeDigSlot();
                        break;
                    case ActionStage.AlreadyCompletedButRewardUnclaimed:
                    case ActionStage.CompletedAndRewardClaimed:
                        // The spawned critter gets the same pet assignment and achievement unlock
                        // as in CatchPet, so DialogEnded later removes it too.
                        var go = Instantiate(actionRequest.critterPrefab);
                    
                        //this sets the critter position near the event
                        go.GetComponent<NavMeshAgent>().Warp(transform.position + new Vector3(4, 0, -3));
                        go.GetComponent<Animator>().SetBool("Moving", true);
                        //this disables the critter behaviour, as it only needs to sit in the plot till it gets picked again
                        Destroy(go.GetComponent<Critter>());
                        Destroy(go.GetComponent<Collider>());
                    
                        pet = go;
                        SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.WIGGLES);
                        break;
                }

                break;
        }
        
    }

    /// <summary>
    /// Counterpart of DeserializeEvent; pet and dig slot are not stored, because loading rebuilds
    /// them from the stage.
    /// </summary>
    public ActionRequestSerializable GetEventSerialized()
    {
        return new ActionRequestSerializable()
        {
            id = actionRequest.id,
            actionStage = actionStage,
            actionType = eventActionType
        };
    }
}
