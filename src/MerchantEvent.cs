/*
 * Runs a merchant event whose stock is merchantItems, each with an amount left. At the start
 * stage, interacting plays a random intro dialog and moves the event to ongoing. After that it
 * opens the merchant window on the HUD of whichever player interacted and points that player's
 * camera at the merchant. Once nothing is left, an interaction or CompleteEventAfterBuyEverything
 * plays an empty-store dialog and completes the event. The id, category and item list are what
 * gets saved.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using MyBox;
using Player;
using UnityEngine;


public class MerchantEvent : EventInstance
{
    public int id;
    public MerchantCategory category;
    public List<MerchantItemSerializable> merchantItems;
    public UI_ResourcesInformation ui_Talk;
    public MerchantRequestOption merchantRequest;
    
    /// <summary>
    /// hiddenUI blocks TriggerEnter until DelayOpenPopup runs 4 seconds later.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        hiddenUI = true;
        ui_Talk.merchantEvent = this;
        
        Invoke("PopulateChangeStateEvent", 0.2f);
        Invoke("DelayOpenPopup", 4f);
    }

    public void DelayOpenPopup()
    {
        hiddenUI = false;
        if (eventController.stage == EventStage.EventStart)
        {
            ui_popup.gameObject.SetActive(true);
        }
    }
    
    public void PopulateChangeStateEvent()
    {
        eventController.OnEventStageChanged += OnEventStageChanged;
    }
    
    private void OnEventStageChanged(EventStage newStage)
    {
    }

    public override void StartInteract(PlayerController playerController)
    {
        InteractAction(playerController);
    }

    public override void EndInteract()
    {
     
    }

    public void InteractAction(PlayerController playerController)
    {
        // The sold-out check comes first, so interacting with an empty store completes the event
        // at any stage.
        if (AllTheItemsAreSoldOut())
        {
            CompleteEvent();
            return;
        }
        
        hiddenUI = true;
        ui_Talk.gameObject.SetActive(false);
        if (eventController.stage == EventStage.EventStart)
        {
            // Picks one intro dialog at random; integer Random.Range excludes its top, so any
            // index from 0 to Count - 1 can come up.
            GameController.dialogController.StartDialog(merchantRequest.introDialogs[UnityEngine.Random.Range(0, merchantRequest.introDialogs.Count)], playerController, this, this);
            StartCoroutine(DelayChangeState(EventStage.EventOngoing, false));
        }
        else
        {
            // The main player gets the main HUD window; any other player gets the coop HUD.
            if (GameController.player == playerController)
            {
                GameController.HUD_Controller_Player.OpenMerchantWindow(this);
            }
            else
            {
                GameController.HUD_Controller_Coop.OpenMerchantWindow(this);
            }

            FocusMerchant(playerController);
        }
    }

    public void CompleteEventAfterBuyEverything()
    {
        // Runs CompleteEvent 0.2 seconds later instead of at once.
        Invoke("CompleteEvent", 0.2f);
    }

    public void CompleteEvent()
    {
        hiddenUI = true;
        ui_Talk.gameObject.SetActive(false);

        GameController.dialogController.StartDialog(merchantRequest.emptyStoreDialog[UnityEngine.Random.Range(0, merchantRequest.emptyStoreDialog.Count)], null, null, this);
        eventController.ChangeEventStage(EventStage.EventCompleted);
    }

    private bool AllTheItemsAreSoldOut()
    {
        // Find returns null when no item has amountLeft above zero, which also covers an empty
        // list.
        return merchantItems.Find(x => x.amountLeft > 0) == null;
    }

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
    
    public void FocusMerchant(PlayerController playerController)
    {
        // With a coop player, the offset depends on which player it is; alone, the camera sits at
        // (0, 8, -8) from the merchant. Either way, the camera is then placed at local (0, 0, 25).
        if (GameController.coopPlayer != null)
            playerController.playerCameraFollow.ChangeFocus(gameObject, playerController.isCoopPlayer ? new Vector3(0, -1, 8) : new Vector3(0, 0, 8));
        else
            playerController.playerCameraFollow.ChangeFocus(gameObject, new Vector3(0, 8, -8));

        playerController.playerCamera.transform.localPosition = new Vector3(0, 0, 25);

    }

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

        // The talk prompt appears at both start and ongoing stages, since StartInteract always
        // leads to InteractAction.
        ui_Talk.gameObject.SetActive(true);
    }

    public override void TriggerExit(PlayerController playerLeaving)
    {
        if (GameController.currentTime == (int)TimePeriod.Night)
        {
            return;
        }
        player = null;
        ui_Talk.gameObject.SetActive(false);
        
        // Unlike the talk prompt, the popup returns only at the start stage.
        if (eventController.stage == EventStage.EventStart)
        {
            ui_popup.gameObject.SetActive(true);
        }
    }
    
    public void DeserializeEvent(MerchantItemListSerializable items)
    {
        id = items.id;
        category = items.category;
        // The request data is looked up by the saved id.
        merchantRequest = GameController.databasesController.GetMerchantRequest(id);
        // ToList makes a new list, so the event does not share the list object held by the record;
        // GetEventSerialized copies the same way.
        merchantItems = items.merchantItems.ToList();
        
    }
    
    public MerchantItemListSerializable GetEventSerialized()
    {
        return new MerchantItemListSerializable()
        {
            id = id,
            category = category,
            merchantItems = merchantItems.ToList()
        };
    }
}
