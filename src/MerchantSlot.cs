/*
 * Shows one merchant offer with its image, name, price and remaining stock, and buys one unit when
 * a press-and-hold on it completes. PopulateSlot must run first: it stores the window, resolves
 * the offer by id and subscribes to the player's Hold action. Hovering sets the selected flag, and
 * a press on the selected slot starts a fill coroutine on the window. A release may turn that
 * coroutine into a drain. A completed fill calls PerformHolding, which checks the price and buys.
 */
using System;
using System.Collections;
using System.Linq;
using MyBox;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class MerchantSlot : MonoBehaviour
{
    public Image slotImage;
    public TextMeshProUGUI costCurrencyText;
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI amountLeftText;
    
    public MerchantItemSerializable itemSerializable;
    /// <summary>
    /// Resolved by the serializable entry's id. It supplies the image, name and price, and only
    /// cost[0] is ever read.
    /// </summary>
    public MerchantItem merchantItem;
    
    private MerchantWindowController merchantWindow;
    private PlayerInput _playerInputActions;
    private InputAction _holdAction;
    public bool selected;
    
    public void PopulateSlot(MerchantItemSerializable _itemSerializable, MerchantWindowController controller)
    {
        merchantWindow = controller;
        
        itemSerializable = _itemSerializable;
        // List.Find returns null when no request item has this id. The lines after it dereference
        // the result, so a matching id is required.
        merchantItem = controller.merchant.merchantRequest.merchantItems.Find(x => x.id == _itemSerializable.id);
        
        slotImage.sprite = merchantItem.item.GetImage();
        nameText.text = merchantItem.item.GetName();
        costCurrencyText.text = merchantItem.cost[0].amount.ToString();
        amountLeftText.text = itemSerializable.amountLeft.ToString();
        
        UpdateCostColor();
        
        // Input wiring comes after the visuals, so a missing Hold action still leaves the slot
        // drawn.
        _playerInputActions = merchantWindow.hud_Controller.playerAssociated.GetComponent<PlayerInput>();
        _holdAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Hold"));
        if (_holdAction == null) return;
        _holdAction.started += StartHolding;
        _holdAction.canceled += CancelHolding;
        _holdAction.Enable();
    }

    public void UpdateCostColor()
    {
        if (GameController.HasEnoughCurrency(merchantItem.cost[0].amount))
        {
            costCurrencyText.color = Color.white;
        }
        else
        {
            costCurrencyText.color = merchantWindow.noCurrencyColor;
        }
    }
    
    public void OnPointerEnterEvent()
    {
        merchantWindow.DisableOver();
        merchantWindow.EnableOver(this);
        selected = true;
    }
    
    public void OnPointerExitEvent()
    {
        merchantWindow.DisableOver();
        selected = false;
    }
    
    private void StartHolding(InputAction.CallbackContext obj)
    {
        if (!selected) return;
        StartHoldAnimation();
    }
    
    private void CancelHolding(InputAction.CallbackContext obj)
    {
        // Releases reach every slot, and all of them act on the window's one coroutine. A slot
        // whose item is unaffordable ignores the release. Any other slot, hovered or not, turns
        // the fill into a drain. A fill therefore completes only when every slot ignores the
        // release.
        if (merchantItem != null && !GameController.HasEnoughCurrency(merchantItem.cost[0].amount)) return;
        CancelHoldAnimation();
    }
    
    private void PerformHolding()
    {
        // Runs when the fill completes, and only while the pointer is still over this slot. An
        // unaffordable item gets the HUD message instead of a purchase.
        if (!selected) return;

        if (merchantItem != null && !GameController.HasEnoughCurrency(merchantItem.cost[0].amount))
        {
            merchantWindow.hud_Controller.EnableNoMoreSoulstoneText();
            return;
        }
        
        // The slider is already back at 0 when this runs from the fill, so the drain started here
        // ends on its first step.
        CancelHoldAnimation();
        BuyOneOfThisItem();
    }
    
    public void BuyOneOfThisItem()
    {
        GameController.gameControllerBehaviour.soundController.PlayCompleteAction();
        // Currency items take a separate path: one unit is credited and announced. The method then
        // returns before the inventory, charge and stock steps below.
        if (merchantItem.item.itemType == InventoryItem.ItemType.Currency)
        {
            GameController.AddCurrency(1);
            var itemC = new InventoryItem() { itemType = InventoryItem.ItemType.Currency, amount = 1 };
            merchantWindow.hud_Controller.AddItemNotification(itemC);
            SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.YLGA);
            return;
        }
        var item = new InventoryItem()
        {
            itemType = merchantItem.item.itemType,
            amount = 1
        };
        // Seeds and vegetables copy the vegetable; resources and bait copy the resource type. Any
        // other type keeps only its type and an amount of 1.
        switch (merchantItem.item.itemType)
        {
            case InventoryItem.ItemType.Seed :
                item.vegetable = merchantItem.item.vegetable;
                break;
            case InventoryItem.ItemType.Vegetable :
                item.vegetable = merchantItem.item.vegetable;
                break;
            case InventoryItem.ItemType.Resource :
                item.resourceType = merchantItem.item.resourceType;
                break;
            case InventoryItem.ItemType.Bait :
                item.resourceType = merchantItem.item.resourceType;
                break;
        }
        // AddItem's result gates the rest. When it returns false, nothing is charged and the stock
        // is unchanged.
        if (merchantWindow.hud_Controller.playerAssociated.inventory.AddItem(item))
        {
            // Remove currency of player
            GameController.UseCurrency(merchantItem.cost[0].amount);
            merchantWindow.hud_Controller.AddItemNotification(item);
            merchantWindow.UpdateCurrencyValues();
            OnPointerEnterEvent();
            // Stock is tracked on the merchant's own list, matched by id. For example, amountLeft
            // 1 drops to 0, so PopulateGrid receives true.
            merchantWindow.merchant.merchantItems.Find(x=>x.id == merchantItem.id).amountLeft--;
            merchantWindow.DisableOver();
            merchantWindow.PopulateGrid(merchantWindow.merchant.merchantItems.Find(x=>x.id == merchantItem.id).amountLeft == 0);
            SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.YLGA);
        }
    }
    
    public void StartHoldAnimation()
    {
        if (merchantWindow.holdButton == null) return;
        merchantWindow.holdButton.SetBool("isHolding", true);
        if (merchantWindow.holdCoroutine != null)
        {
            merchantWindow.StopCoroutine(merchantWindow.holdCoroutine);
        }
        merchantWindow.holdCoroutine = merchantWindow.StartCoroutine(HoldAnimation(GameController.holdTimeInteract));
    }
    
    private IEnumerator HoldAnimation(float time)
    {
        var pct = merchantWindow.holdSlider.value;
        var start = 0f;
        float end = 1;

        // Each frame adds deltaTime/time, starting from the current slider value. The clamped Lerp
        // lets the value land exactly on 1 for the check below.
        while (merchantWindow.holdSlider.value < 1)
        {
            pct += Time.deltaTime / time;
            merchantWindow.holdSlider.value = Mathf.Lerp(start, end, pct);
            merchantWindow.valorHolded = merchantWindow.holdSlider.value;
            yield return null;
        }

        if (merchantWindow.valorHolded == 1)
        {
            merchantWindow.holdButton.SetBool("isHolding", false);
            merchantWindow.holdSlider.value = 0;
            merchantWindow.valorHolded = 0;
            PerformHolding();
        }
    }
    
    private IEnumerator HoldAnimationReturn(float time)
    {
        var pct = merchantWindow.holdSlider.value;
        var start = 0;
        float end = 1;
        while (merchantWindow.holdSlider.value > 0)
        {
            // Drains at half the fill rate, taking twice the hold time to go from full to empty.
            pct -= Time.deltaTime / (time * 2);
            merchantWindow.holdSlider.value = Mathf.Lerp(start, end, pct);
            merchantWindow.valorHolded = merchantWindow.holdSlider.value;
            yield return null;
        }
    }

    public void CancelHoldAnimation()
    {
        // An inactive slot leaves the window's coroutine alone.
        if (!gameObject.activeInHierarchy) return;
        merchantWindow.holdButton.SetBool("isHolding", false);
        if (merchantWindow.holdCoroutine != null)
        {
            merchantWindow.StopCoroutine(merchantWindow.holdCoroutine);
        }
        merchantWindow.holdCoroutine = merchantWindow.StartCoroutine(HoldAnimationReturn(GameController.holdTimeInteract));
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
