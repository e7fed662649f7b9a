/*
 * Drives one slot of a wardrobe screen, which shows either a cosmetic customization or a character
 * class, either as a shop item to buy or as an owned item to equip. One of the four Populate
 * methods fills the slot's fields and visuals. About 0.2 seconds later the slot subscribes to the
 * player's "Hold" input action. While the pointer is over the slot, holding that action runs a
 * coroutine on the WardrobeController that fills the controller's shared hold slider, and a full
 * slider calls BuyCustomSlot; releasing the action drains the slider again. Clicking an owned slot
 * equips it through the static GameController, which also holds currency, unlocks and the current
 * selections.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MyBox;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Color = UnityEngine.Color;

public class WardrobeSlot : MonoBehaviour
{
    public Image slotImage;
    public GameObject costGOs;
    public TextMeshProUGUI costText;
    public TextMeshProUGUI levelText;
    public Image bgImage;
    public Sprite spriteDefaultClass;

    public GameObject ownedText;
    public GameObject selectedText;

    /// <summary>
    /// Set for customization slots and also for non-Default class slots, where it holds the class's
    /// costume; its id is what selection and unlocking use for customizations.
    /// </summary>
    public CustomizationDatabaseEntry customization;
    public ClassType classType;
    public ClassDatabaseEntry classEntry;

    /// <summary>
    /// True for shop slots and false for owned-list slots; purchase needs it true, and
    /// customization selection is only shown or changed when it is false.
    /// </summary>
    public bool isSlotInShop;
    public bool isOwned;

    private WardrobeController wardrobeController;

    private PlayerInput _playerInputActions;
    private InputAction _holdAction;
    /// <summary>
    /// True while the pointer is over this slot; the shared hold action reaches every subscribed
    /// slot, and only the slot with this flag set reacts.
    /// </summary>
    public bool selected;

    /// <summary>
    /// Picks the class code paths over the customization paths in every method below; only the
    /// ClassType overloads set it.
    /// </summary>
    public bool isClass;

    /// <summary>
    /// OnDisable and OnDestroy undo EnableHoldAction's subscription; the null check covers a slot
    /// whose delayed EnableHoldAction has not run yet or found no "Hold" action.
    /// </summary>
    private void OnDisable()
    {
        if (_holdAction == null) return;
        _holdAction.started -= StartHolding;
        _holdAction.canceled -= CancelHolding;
        _holdAction.Disable();
    }

    private void OnDestroy()
    {
        if (_holdAction == null) return;
        _holdAction.started -= StartHolding;
        _holdAction.canceled -= CancelHolding;
        _holdAction.Disable();
    }
    
    /// <summary>
    /// Sets isOwned from GameController's unlock record, then shows either the owned label or the
    /// price with its affordability colour.
    /// </summary>
    public void PopulateShopSlot(CustomizationDatabaseEntry entry, WardrobeController controller)
    {
        isSlotInShop = true;
        customization = entry;
        wardrobeController = controller;
        // The hold action is wired 0.2 seconds later, so a hold pressed before then does not reach
        // this slot.
        Invoke(nameof(EnableHoldAction), 0.2f);

        // Shop images are tinted to half grey; owned slots keep their normal tint.
        slotImage.color = new Color(0.5f, 0.5f, 0.5f);
        slotImage.sprite = customization.wardrobeSprite;

        if (GameController.IsCustomizationUnlocked(entry.id))
            isOwned = true;
        else
            isOwned = false;

        if (isOwned)
        {
            ownedText.SetActive(true);
        }
        else
        {
            costGOs.SetActive(true);
            costText.text = GetCostAmount().ToString();
            UpdateCostColor();
        }
    }

    public void PopulateOwnedSlot(CustomizationDatabaseEntry entry, WardrobeController controller)
    {
        isSlotInShop = false;
        isOwned = true;
        customization = entry;
        wardrobeController = controller;

        // Only the alpha changes, to 0.2, and the clickable component's normalColor gets the same
        // faded colour so both match.
        bgImage.color = new Color(bgImage.color.r, bgImage.color.g, bgImage.color.b, 0.2f);
        bgImage.GetComponent<UIElement_Clickable>().normalColor = new Color(
            bgImage.color.r, 
            bgImage.color.g, 
            bgImage.color.b, 
            0.2f);
        
        Invoke(nameof(EnableHoldAction), 0.2f);

        slotImage.sprite = customization.wardrobeSprite;

        UpdateSelectedText();
    }

    /// <summary>
    /// Unlike the customization overload, this one does not set isOwned, so the owned or price
    /// branch below depends on the value the field already holds.
    /// </summary>
    public void PopulateShopSlot(ClassType entry, WardrobeController controller)
    {
        isClass = true;
        isSlotInShop = true;
        classType = entry;
        classEntry = GameController.databasesController.GetClassByType(classType);
        customization = classEntry.costume;
        wardrobeController = controller;
        Invoke(nameof(EnableHoldAction), 0.2f);

        slotImage.color = new Color(0.5f, 0.5f, 0.5f);
        if (classType != ClassType.Default)
        {
            slotImage.sprite = customization.wardrobeSprite;
        }
        else
        {
            slotImage.sprite = spriteDefaultClass;
        }

        if (isOwned)
        {
            levelText.gameObject.SetActive(true);
            // The Default class has no class level, so it shows the player's level.
            if (classType == ClassType.Default)
            {
                levelText.text = GameStrings
                    .GetUIString("Wardrobe_Classes_Level")
                    .Replace("[X]", wardrobeController.hud_Controller.playerAssociated.playerInformation.playerLevel.ToString());
            }
            else 
            {
                levelText.text = GameStrings
                    .GetUIString("Wardrobe_Classes_Level")
                    .Replace("[X]", GameController.GetCurrentClassLevel(classType).ToString());
            }

            ownedText.SetActive(true);
        }
        else
        {
            costGOs.SetActive(true);
            // The Default class has no price text; only its colour is updated.
            if (classType != ClassType.Default)
            {
                // GetCostAmount prefers classEntry when it is non-null, so class slots show the
                // class price, not the costume price.
                costText.text = GetCostAmount().ToString();
            }
            UpdateCostColor();
        }
    }

    /// <summary>
    /// Always treated as owned, with the level label shown and the selected label refreshed for
    /// this HUD's player.
    /// </summary>
    public void PopulateOwnedSlot(ClassType entry, WardrobeController controller)
    {
        isClass = true;
        isSlotInShop = false;
        isOwned = true;
        classType = entry;
        
        // The Default class has no database entry, so classEntry and customization keep whatever they
        // held before.
        if (classType != ClassType.Default)
        {
            classEntry = GameController.databasesController.GetClassByType(classType);
            customization = classEntry.costume;
        }
        
        wardrobeController = controller;

        bgImage.color = new Color(bgImage.color.r, bgImage.color.g, bgImage.color.b, 0.2f);
        bgImage.GetComponent<UIElement_Clickable>().normalColor = new Color(
            bgImage.color.r, 
            bgImage.color.g, 
            bgImage.color.b, 
            0.2f);

        Invoke(nameof(EnableHoldAction), 0.2f);

        if (classType != ClassType.Default)
        {
            slotImage.sprite = customization.wardrobeSprite;
        }
        else
        {
            slotImage.sprite = spriteDefaultClass;
        }

        levelText.gameObject.SetActive(true);
        
        if (classType == ClassType.Default)
        {
            levelText.text = GameStrings
                .GetUIString("Wardrobe_Classes_Level")
                .Replace("[X]", wardrobeController.hud_Controller.playerAssociated.playerInformation.playerLevel.ToString());
        }
        else 
        {
            levelText.text = GameStrings
                .GetUIString("Wardrobe_Classes_Level")
                .Replace("[X]", GameController.GetCurrentClassLevel(classType).ToString());
        }

        UpdateSelectedText();
    }
    
    /// <summary>
    /// Looks up the action named exactly "Hold" in the player's PlayerInput; if FirstOrDefault
    /// finds none, the slot never subscribes and hold-to-buy does nothing for it.
    /// </summary>
    private void EnableHoldAction()
    {
        _playerInputActions = wardrobeController.hud_Controller.playerAssociated.GetComponent<PlayerInput>();
        _holdAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Hold"));
        
        if (_holdAction == null) return;
        
        _holdAction.started += StartHolding;
        _holdAction.canceled += CancelHolding;
        // Enabling the action acts on the player's own action instance, which every slot of this
        // wardrobe shares.
        _holdAction.Enable();
    }

    /// <summary>
    /// Returns early when the cost objects are not active in the hierarchy, as for owned slots;
    /// otherwise the price is white when affordable and the controller's noCurrencyColor when not.
    /// </summary>
    public void UpdateCostColor()
    {
        if (!costGOs.activeInHierarchy) return;
        
        if (isClass)
        {
            if (GameController.HasEnoughCurrency(GetCostAmount()))
            {
                costText.color = Color.white;
            }
            else
            {
                costText.color = wardrobeController.noCurrencyColor;
            }
        }
        else
        {
            if (GameController.HasEnoughCurrency(GetCostAmount()))
            {
                costText.color = Color.white;
            }
            else
            {
                costText.color = wardrobeController.noCurrencyColor;
            }
        }
    }

    /// <summary>
    /// Class slots compare against this HUD player's current class. Customization slots compare
    /// against the main or co-op player's current customization, and only when not in the shop. If
    /// the HUD's player matches neither, the label is left unchanged.
    /// </summary>
    public void UpdateSelectedText()
    {
        if (isClass)
        {
            if (wardrobeController.hud_Controller.playerAssociated.playerInformation.currentClassType == classType)
            {
                selectedText.SetActive(true);
            }
            else
            {
                selectedText.SetActive(false);
            }
        }
        else
        {
            if (!isSlotInShop)
            {
                if (wardrobeController.hud_Controller.playerAssociated == GameController.player)
                {
                    if (GameController.GetCurrentCustomization() == customization.id)
                    {
                        selectedText.SetActive(true);
                    }
                    else
                    {
                        selectedText.SetActive(false);
                    }
                }
                else if (GameController.coopPlayer &&
                         wardrobeController.hud_Controller.playerAssociated == GameController.coopPlayer)
                {
                    if (GameController.GetCurrentCustomizationCoop() == customization.id)
                    {
                        selectedText.SetActive(true);
                    }
                    else
                    {
                        selectedText.SetActive(false);
                    }
                }
            }
        }
    }

    private void StartHolding(InputAction.CallbackContext obj)
    {
        if (!selected) return;
        
        StartHoldAnimation();
    }
    
    private void CancelHolding(InputAction.CallbackContext obj)
    {
        if (!selected) return;
        
        CancelHoldAnimation();
    }

    /// <summary>
    /// Does nothing without a hold button or for an owned slot. Starting stops the controller's
    /// previous hold coroutine, so only one fill or drain runs at a time across all slots.
    /// </summary>
    public void StartHoldAnimation()
    {
        if (wardrobeController.holdButton == null) return;
        
        if (isOwned)
            return;
        
        wardrobeController.holdButton.SetBool("isHolding", true);

        if (wardrobeController.holdCoroutine != null)
            wardrobeController.StopCoroutine(wardrobeController.holdCoroutine);

        wardrobeController.holdCoroutine = 
            wardrobeController.StartCoroutine(HoldAnimation(GameController.holdTimeInteract));
    }

    /// <summary>
    /// pct starts from the slider's current value, so a partly drained hold resumes where it is.
    /// Example with time 1: from 0 it rises by deltaTime each frame and reaches 1 after about a
    /// second; from 0.4 it takes about 0.6 seconds.
    /// </summary>
    private IEnumerator HoldAnimation(float time)
    {
        float pct = wardrobeController.holdSlider.value;
        float start = 0;
        float end = 1;

        while (wardrobeController.holdSlider.value < 1)
        {
            pct += Time.deltaTime / time;
            // Mathf.Lerp clamps pct to 0..1, so the slider lands on exactly 1, the loop ends, and
            // the equality check below can hold.
            wardrobeController.holdSlider.value = Mathf.Lerp(start, end, pct);
            wardrobeController.valorHolded = wardrobeController.holdSlider.value;
            yield return null;
        }

        // A full hold resets the button, slider and stored value before buying, so the next hold
        // starts from zero.
        if (wardrobeController.valorHolded == 1)
        {
            wardrobeController.holdButton.SetBool("isHolding", false);
            wardrobeController.holdSlider.value = 0;
            wardrobeController.valorHolded = 0;
            BuyCustomSlot();
        }
    }

    /// <summary>
    /// Drains the slider at half the fill rate: with time 1, a full slider takes about two seconds
    /// to reach 0, where Lerp's clamping ends the loop.
    /// </summary>
    private IEnumerator HoldAnimationReturn(float time)
    {
        float pct = wardrobeController.holdSlider.value;
        int start = 0;
        float end = 1;

        while (wardrobeController.holdSlider.value > 0)
        {
            pct -= Time.deltaTime / (time * 2);
            wardrobeController.holdSlider.value = Mathf.Lerp(start, end, pct);
            wardrobeController.valorHolded = wardrobeController.holdSlider.value;
            yield return null;
        }
    }
    /// <summary>
    /// Skipped for slots inactive in the hierarchy and for owned slots; otherwise it swaps any
    /// running fill for a drain from the slider's current value.
    /// </summary>
    public void CancelHoldAnimation()
    {
        if (gameObject.activeInHierarchy)
        {
            if (isOwned)
                return;
            
            wardrobeController.holdButton.SetBool("isHolding", false);

            if (wardrobeController.holdCoroutine != null)
                wardrobeController.StopCoroutine(wardrobeController.holdCoroutine);

            wardrobeController.holdCoroutine =
                wardrobeController.StartCoroutine(HoldAnimationReturn(GameController.holdTimeInteract));
        }
    }

    /// <summary>
    /// Only owned slots react. Re-clicking the already equipped class or customization returns
    /// before any refresh; otherwise it equips, refreshes every slot's selected label and
    /// re-highlights this slot.
    /// </summary>
    public void ClickSlot()
    {
        if (!isOwned) return;
        
        if (isClass)
        {
            if (wardrobeController.hud_Controller.playerAssociated.playerInformation.currentClassType == classType)
            {
                return;
            }

            if (classType == ClassType.Default)
            {
                // The Default class is equipped by passing no class entry.
                GameController.EquipClass(wardrobeController.hud_Controller.playerAssociated, null, false);
            }
            else
            {
                GameController.EquipClass(
                    wardrobeController.hud_Controller.playerAssociated, 
                    classEntry,
                    false);
            }
            
            wardrobeController.UpdateSlotSelected();
            wardrobeController.DisableOver();
            wardrobeController.EnableOver(this);
        }
        else
        {
            // Shop customization slots never equip on click, even when owned; only owned-list
            // slots do.
            if (!isSlotInShop)
            {
                if (wardrobeController.hud_Controller.playerAssociated == GameController.player)
                {
                    if (GameController.GetCurrentCustomization() == customization.id)
                    {
                        return;
                    }

                    GameController.SetCurrentCustomization(customization.id);
                
                    wardrobeController.UpdateSlotSelected();
                    wardrobeController.DisableOver();
                    wardrobeController.EnableOver(this);
                }
                else if (GameController.coopPlayer &&
                         wardrobeController.hud_Controller.playerAssociated == GameController.coopPlayer)
                {
                    if (GameController.GetCurrentCustomizationCoop() == customization.id)
                    {
                        return;
                    }

                    GameController.SetCurrentCustomizationCoop(customization.id);
                
                    wardrobeController.UpdateSlotSelected();
                    wardrobeController.DisableOver();
                    wardrobeController.EnableOver(this);
                }
            }
        }
    }

    /// <summary>
    /// Class purchases check shop, ownership and then funds. Customization purchases check funds
    /// first, so an unaffordable customization slot shows the no-currency text even when it is
    /// owned or not in the shop.
    /// </summary>
    public void BuyCustomSlot()
    {
        if (isClass)
        {
            if (isSlotInShop)
            {
                if (!isOwned)
                {
                    if (!GameController.HasEnoughCurrency(GetCostAmount()))
                    {
                        wardrobeController.hud_Controller.EnableNoMoreSoulstoneText();
                        return;
                    }
                    
                    if (GameController.HasEnoughCurrency(GetCostAmount()))
                    {
                        GameController.gameControllerBehaviour.soundController.PlayCompleteAction();
                        // Currency is spent before the unlock is recorded; class unlocks are
                        // recorded for this HUD's player, customization unlocks without a player.
                        GameController.UseCurrency(GetCostAmount());
                        GameController.UnlockClass(classEntry.id, wardrobeController.hud_Controller.playerAssociated);
                        UnlockThisSlot();
                        wardrobeController.UpdateCurrencyValues();
                        wardrobeController.DisableOver();
                        wardrobeController.EnableOver(this);
                    }
                }
            }
        }
        else
        {
            if (!GameController.HasEnoughCurrency(GetCostAmount()))
            {
                wardrobeController.hud_Controller.EnableNoMoreSoulstoneText();
                return;
            }

            if (isSlotInShop)
            {
                if (!isOwned)
                {
                    if (GameController.HasEnoughCurrency(GetCostAmount()))
                    {
                        GameController.gameControllerBehaviour.soundController.PlayCompleteAction();
                        GameController.UseCurrency(GetCostAmount());
                        GameController.UnlockCustomization(customization.id);
                        UnlockThisSlot();
                        wardrobeController.UpdateCurrencyValues();
                        wardrobeController.DisableOver();
                        wardrobeController.EnableOver(this);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Changes only this slot's state and labels; the lasting unlock is the GameController call
    /// made just before.
    /// </summary>
    void UnlockThisSlot()
    {
        isOwned = true;
        ownedText.SetActive(true);
        costGOs.SetActive(false);
    }

    /// <summary>
    /// Subtracts the permanent wardrobe cost boon from the class price when classEntry is set, else
    /// from the customization price, with a floor of 0. Example: price 100 and boon 30 gives 70;
    /// boon 130 gives 0. The boon is cast to int, dropping any fraction, only in the subtraction,
    /// so 100 and 30.6 gives 70.
    /// </summary>
    public int GetCostAmount()
    {
        if (classEntry != null)
        {
            if (classEntry.costAmount - GameController.GetPermanentBoonValue(BuffModifierType.Perm_ReducedWardrobeCost) < 0)
                return 0;
            return classEntry.costAmount -
                (int)GameController.GetPermanentBoonValue(BuffModifierType.Perm_ReducedWardrobeCost);
        }
        else
        {
            if (customization.cost - GameController.GetPermanentBoonValue(BuffModifierType.Perm_ReducedWardrobeCost) < 0)
                return 0;
            return customization.cost -
                   (int)GameController.GetPermanentBoonValue(BuffModifierType.Perm_ReducedWardrobeCost);
        }
    }

    /// <summary>
    /// Moves the controller's highlight to this slot and marks it selected, which lets the shared
    /// hold action start a purchase here.
    /// </summary>
    public void OnPointerEnterEvent()
    {
        wardrobeController.DisableOver();
        wardrobeController.EnableOver(this);
        selected = true;
    }
    
    public void OnPointerExitEvent()
    {
        wardrobeController.DisableOver();
        // A hold in progress on this slot drains away when the pointer leaves, so leaving mid-hold
        // does not finish a purchase.
        if (selected) CancelHoldAnimation();
        selected = false;
    }
}
