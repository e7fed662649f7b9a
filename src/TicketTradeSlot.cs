/*
 * Shows one carnival trade offer and buys it when a press-and-hold on it completes. Boxes and the
 * boss box are paid in carnival tickets, and tickets are paid in SoulScrap. PopulateSlot must run
 * first: it stores the window and the offer, sets the sprites and price, and subscribes to the
 * player's Hold action. Hovering sets the selected flag, and a press on the selected slot starts a
 * fill coroutine on the window. A release drains that coroutine, and a completed fill calls
 * PerformHolding to check funds and buy. The slider, its value copy and the coroutine handle live
 * on the window and are shared by every slot.
 */
using System.Collections;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class TicketTradeSlot : MonoBehaviour
{
    public Image slotImage;
    public TextMeshProUGUI costCurrencyText;
    public Image costImage;
    
    public TicketTradeItem ticketTradeItem;
    
    private TicketTradeWindow_Controller ticketTradeWindow;
    private PlayerInput _playerInputActions;
    private InputAction _holdAction;
    public bool selected;
    
    public void PopulateSlot(TicketTradeItem _item, TicketTradeWindow_Controller controller)
    {
        ticketTradeWindow = controller;
        
        ticketTradeItem = _item;
        
        // The slot picture always comes from the resource database by itemResourceType. costImage
        // is swapped for the SoulScrap sprite only for ticket entries; other entries keep the
        // sprite they already had.
        slotImage.sprite = GameController.databasesController.GetResourceByType(_item.itemResourceType).image;
        
        costCurrencyText.text = ticketTradeItem.cost.ToString();
        
        if (_item.itemType == InventoryItem.ItemType.CarnivalTicket)
        {
            costImage.sprite = GameController.databasesController.resourcesDatabase.resources.Find(x => x.resourceType == InventoryItem.ResourceType.SoulScrap).image;
        }
        
        UpdateCostColor();
        
        // Each populated slot hears every press and release of the shared Hold action.
        _playerInputActions = ticketTradeWindow.hud_Controller.playerAssociated.GetComponent<PlayerInput>();
        _holdAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Hold"));
        if (_holdAction == null) return;
        _holdAction.started += StartHolding;
        _holdAction.canceled += CancelHolding;
        _holdAction.Enable();
    }

    public void UpdateCostColor()
    {
        bool hasEnough;
        if (ticketTradeItem.itemType == InventoryItem.ItemType.CarnivalTicket)
        {
            hasEnough = ticketTradeWindow.player.inventory.HasEnoughResource(new ResourceCost
            {
                resource = GameController.databasesController.resourcesDatabase.resources.Find(x => x.resourceType == InventoryItem.ResourceType.SoulScrap),
                amount = ticketTradeItem.cost
            });
        }
        else
        {
            hasEnough = ticketTradeWindow.player.inventory.HasEnoughCarnivalTickets(ticketTradeItem.cost);
        }
        
        if (hasEnough)
        {
            costCurrencyText.color = Color.white;
        }
        else
        {
            costCurrencyText.color = ticketTradeWindow.noCurrencyColor;
        }
    }
    
    public void OnPointerEnterEvent()
    {
        ticketTradeWindow.DisableOver();
        ticketTradeWindow.EnableOver(this);
        selected = true;
    }
    
    public void OnPointerExitEvent()
    {
        ticketTradeWindow.DisableOver();
        selected = false;
    }
    
    private void StartHolding(InputAction.CallbackContext obj)
    {
        if (!selected) return;
        StartHoldAnimation();
    }
    
    /// <summary>
    /// Every release cancels, whatever the player can afford. Since all slots share the window's
    /// one coroutine, any active slot's release stops a running fill.
    /// </summary>
    private void CancelHolding(InputAction.CallbackContext obj)
    {
        CancelHoldAnimation();
    }
    
    private void PerformHolding()
    {
        // Runs when the fill completes, and only while the pointer is still over this slot. Each
        // failed funds check shows its own HUD message and buys nothing.
        if (!selected) return;

        if (ticketTradeItem != null && ticketTradeItem.itemType != InventoryItem.ItemType.CarnivalTicket && !ticketTradeWindow.player.inventory.HasEnoughCarnivalTickets(ticketTradeItem.cost))
        {
            ticketTradeWindow.hud_Controller.EnableNoCarnivalTicketsText();
            return;
        }

        if (ticketTradeItem != null && ticketTradeItem.itemType == InventoryItem.ItemType.CarnivalTicket && !ticketTradeWindow.player.inventory.HasSoulScrapAmount(ticketTradeItem.cost))
        {
            ticketTradeWindow.hud_Controller.EnableNoMaterialsText();
            return;
        }
        
        // The slider is already 0 here, so the started drain ends at once.
        CancelHoldAnimation();
        BuyOneOfThisItem();
    }
    
    public void BuyOneOfThisItem()
    {
        GameController.gameControllerBehaviour.soundController.PlayCompleteAction();
        // The sound plays before any branch, so an item type that matches none of the three
        // branches only plays the sound.
        if (ticketTradeItem.itemType == InventoryItem.ItemType.CarnivalBox)
        {
            InventoryItem itemC = GameController.GetCarnivalBoxInventoryItem(InventoryItem.ResourceType.CarnivalBoxSingle);
            // A stack entry delivers the single-box item with amount 15 instead of 1.
            if (ticketTradeItem.itemResourceType == InventoryItem.ResourceType.CarnivalBoxStack) itemC.amount = 15;
            if (ticketTradeWindow.player.inventory.AddItem(itemC))
            {
                // Tickets are spent only after AddItem succeeds. A full inventory shows its
                // message and costs nothing, and UpdateAfterPurchase runs in both cases.
                ticketTradeWindow.player.inventory.UseOneUnitCarnivalTicket(ticketTradeItem.cost);
                ticketTradeWindow.hud_Controller.AddItemNotification(itemC);
            }
            else
            {
                ticketTradeWindow.hud_Controller.EnableInvFullText();
            }

            ticketTradeWindow.UpdateAfterPurchase();
        }
        else if (ticketTradeItem.itemType == InventoryItem.ItemType.CarnivalBossBox)
        {
            // The boss box takes no inventory space. Tickets are spent, the opening is handed to
            // the game controller, and the window closes.
            ticketTradeWindow.player.inventory.UseOneUnitCarnivalTicket(ticketTradeItem.cost);
            GameController.gameControllerBehaviour.CarnivalOpenBossBox();
            ticketTradeWindow.CloseWindow();
        } 
        else if (ticketTradeItem.itemType == InventoryItem.ItemType.CarnivalTicket)
        {
            // Buys one ticket, charged at cost units of SoulScrap, and only once the ticket fits
            // in the inventory.
            InventoryItem itemC = GameController.GetCarnivalTicketItem(1);
            if (ticketTradeWindow.player.inventory.AddItem(itemC))
            {
                ticketTradeWindow.player.inventory.UseSoulScrap(ticketTradeItem.cost);
                ticketTradeWindow.hud_Controller.AddItemNotification(itemC);
            }
            else
            {
                ticketTradeWindow.hud_Controller.EnableInvFullText();
            }

            ticketTradeWindow.UpdateAfterPurchase();
        }
    }
    
    public void StartHoldAnimation()
    {
        if (ticketTradeWindow.holdButton == null) return;
        ticketTradeWindow.holdButton.SetBool("isHolding", true);
        if (ticketTradeWindow.holdCoroutine != null)
        {
            ticketTradeWindow.StopCoroutine(ticketTradeWindow.holdCoroutine);
        }
        ticketTradeWindow.holdCoroutine = ticketTradeWindow.StartCoroutine(HoldAnimation(GameController.holdTimeInteract));
    }
    
    private IEnumerator HoldAnimation(float time)
    {
        var pct = ticketTradeWindow.holdSlider.value;
        var start = 0f;
        float end = 1;

        // Each frame adds deltaTime/time from the current slider value. For example, with a hold
        // time of 2 s and the slider at 0.5, the fill reaches 1 after about 1 s. The clamped Lerp
        // makes the value exactly 1 for the check below.
        while (ticketTradeWindow.holdSlider.value < 1)
        {
            pct += Time.deltaTime / time;
            ticketTradeWindow.holdSlider.value = Mathf.Lerp(start, end, pct);
            ticketTradeWindow.valorHolded = ticketTradeWindow.holdSlider.value;
            yield return null;
        }

        if (ticketTradeWindow.valorHolded == 1)
        {
            ticketTradeWindow.holdButton.SetBool("isHolding", false);
            ticketTradeWindow.holdSlider.value = 0;
            ticketTradeWindow.valorHolded = 0;
            PerformHolding();
        }
    }
    
    private IEnumerator HoldAnimationReturn(float time)
    {
        var pct = ticketTradeWindow.holdSlider.value;
        var start = 0;
        float end = 1;
        while (ticketTradeWindow.holdSlider.value > 0)
        {
            // Drains at half the fill rate.
            pct -= Time.deltaTime / (time * 2);
            ticketTradeWindow.holdSlider.value = Mathf.Lerp(start, end, pct);
            ticketTradeWindow.valorHolded = ticketTradeWindow.holdSlider.value;
            yield return null;
        }
    }

    public void CancelHoldAnimation()
    {
        // An inactive slot leaves the window's coroutine alone.
        if (!gameObject.activeInHierarchy) return;
        ticketTradeWindow.holdButton.SetBool("isHolding", false);
        if (ticketTradeWindow.holdCoroutine != null)
        {
            ticketTradeWindow.StopCoroutine(ticketTradeWindow.holdCoroutine);
        }
        ticketTradeWindow.holdCoroutine = ticketTradeWindow.StartCoroutine(HoldAnimationReturn(GameController.holdTimeInteract));
    }
    
    private void OnDisable()
    {
        if (_holdAction == null)
        {
            return;
        }
        _holdAction.started -= StartHolding;
        _holdAction.canceled -= CancelHolding;
        _holdAction.Disable();
    }
}

/// <summary>
/// itemType selects the purchase branch, and itemResourceType selects the slot sprite and single
/// versus stacked box. cost is counted in carnival tickets, or in SoulScrap for ticket entries.
/// </summary>
[System.Serializable]
public class TicketTradeItem
{
    public InventoryItem.ItemType itemType;
    public InventoryItem.ResourceType itemResourceType;
    public int cost;
}
