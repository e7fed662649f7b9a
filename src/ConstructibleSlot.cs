/*
 * Shows one cell of the construction picker, either locked with a currency unlock price or owned
 * with its resource costs, and acts on a press-and-hold. PopulateSlot must run first: it stores
 * the entry and the window, and subscribes the slot to the player's Hold action. Hovering sets the
 * selected flag. A press on the selected slot starts a fill coroutine hosted by the window, and a
 * release can turn that coroutine into a drain. A completed fill places an owned entry on the
 * window's current constructible, or unlocks a locked one. The slider, its value copy and the
 * coroutine handle live on the window and are shared by every slot.
 */
using System;
using System.Collections;
using System.Linq;
using MyBox;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class ConstructibleSlot : MonoBehaviour
{
    public Image slotImage;
    public GameObject lockedGOs;
    public GameObject costsGOs;
    public TextMeshProUGUI costCurrencyText;
    public TextMeshProUGUI nameText;
    public Image bgImage;
    public TextMeshProUGUI cost1Text;
    public Image cost1Image;
    public TextMeshProUGUI cost2Text;
    public Image cost2Image;
    
    public ConstructiblesDatabaseEntry construction;
    public bool isOwned;
    private ConstructibleWindow_Controller constructibleWindow;
    private PlayerInput _playerInputActions;
    private InputAction _holdAction;
    /// <summary>
    /// True while the pointer is over this slot. It gates hold starts, so only the hovered slot
    /// reacts to a press.
    /// </summary>
    public bool selected;
    
    public void PopulateSlot(ConstructiblesDatabaseEntry entry, ConstructibleWindow_Controller controller)
    {
        construction = entry;
        constructibleWindow = controller;
        // Every slot subscribes to the same Hold action, so each press and release reaches all
        // populated slots. If the player has no action named Hold, the method returns here and
        // none of the visuals below are set.
        _playerInputActions = constructibleWindow.hud_Controller.playerAssociated.GetComponent<PlayerInput>();
        _holdAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Hold"));
        if (_holdAction == null) return;
        _holdAction.started += StartHolding;
        _holdAction.canceled += CancelHolding;
        _holdAction.Enable();
        
        // El slot sale inicialmente bloqueado
        slotImage.color = new Color(0.5f, 0.5f, 0.5f);
        
        slotImage.sprite = construction.constructionGridSprite;
        nameText.text = GameStrings.GetUIString(construction.constructionName);
        if (GameController.IsConstructionUnlocked(entry.id))
        {
            isOwned = true;
        }
        else
        {
            isOwned = false;
        }
        // Owned entries show resource costs. resourcesCost must hold at least one element, because
        // index 0 is read without a check.
        if (isOwned)
        {
            slotImage.color = Color.white;
            costsGOs.SetActive(true);
            cost1Text.text = construction.resourcesCost[0].amount.ToString();
            cost1Image.sprite = construction.resourcesCost[0].resource.image;
            // Check if contruction cost has more than one resource cost
            if (construction.resourcesCost.Count > 1)
            {
                cost2Text.gameObject.SetActive(true);
                cost2Image.gameObject.SetActive(true);
                cost2Text.text = construction.resourcesCost[1].amount.ToString();
                cost2Image.sprite = construction.resourcesCost[1].resource.image;
            }
            else
            {
                cost2Text.gameObject.SetActive(false);
                cost2Image.gameObject.SetActive(false);
            }
        }
        else
        {
            lockedGOs.SetActive(true);
            costCurrencyText.text = construction.unlockCost.ToString();
            UpdateCostColor();
        }
    }

    public void UpdateCostColor()
    {
        // Only locked slots show a currency price, so owned slots are left untouched.
        // activeInHierarchy is also false while any parent is inactive.
        if (lockedGOs.activeInHierarchy)
        {
            if (GameController.HasEnoughCurrency(construction.unlockCost))
            {
                costCurrencyText.color = Color.white;
            }
            else
            {
                costCurrencyText.color = constructibleWindow.noCurrencyColor;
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
        // Releases reach every slot, and they all act on the window's one coroutine. The hovered
        // owned slot always cancels; otherwise, when the unlock cost can't be paid, the release is
        // ignored and a running fill still completes.
        if (!(isOwned && selected) && !GameController.HasEnoughCurrency(construction.unlockCost)) return;
        CancelHoldAnimation();
    }
    
    public void StartHoldAnimation()
    {
        // Coroutines run on the window rather than on the slot. Stopping the previous handle keeps
        // a single fill or drain running across all slots.
        if (constructibleWindow.holdButton == null) return;
        constructibleWindow.holdButton.SetBool("isHolding", true);
        if (constructibleWindow.holdCoroutine != null)
        {
            constructibleWindow.StopCoroutine(constructibleWindow.holdCoroutine);
        }
        constructibleWindow.holdCoroutine = constructibleWindow.StartCoroutine(HoldAnimation(GameController.holdTimeInteract));
    }
    
    private IEnumerator HoldAnimation(float time)
    {
        // Starting from the current slider value lets a press after a partial drain continue from
        // there. Each frame adds deltaTime/time. With a hold time of 1 s and the slider at 0.4,
        // the fill ends after about 0.6 s. Lerp clamps the step at 1, which ends the loop and lets
        // the equality check below match.
        var pct = constructibleWindow.holdSlider.value;
        var start = 0f;
        float end = 1;

        while (constructibleWindow.holdSlider.value < 1)
        {
            pct += Time.deltaTime / time;
            constructibleWindow.holdSlider.value = Mathf.Lerp(start, end, pct);
            constructibleWindow.valorHolded = constructibleWindow.holdSlider.value;
            yield return null;
        }

        // The slider and animator are reset before the action, so the next press starts from zero.
        // The slot that started the fill decides between placing and unlocking.
        if (constructibleWindow.valorHolded == 1)
        {
            constructibleWindow.holdButton.SetBool("isHolding", false);
            constructibleWindow.holdSlider.value = 0;
            constructibleWindow.valorHolded = 0;
            if (isOwned)
            {
                SelectConstruction();
            }
            else
            {
                UnlockConstruction();
            }
        }
    }
    
    private IEnumerator HoldAnimationReturn(float time)
    {
        var pct = constructibleWindow.holdSlider.value;
        var start = 0;
        float end = 1;
        while (constructibleWindow.holdSlider.value > 0)
        {
            // The drain moves at half the fill rate. With a hold time of 1 s, a full slider takes
            // about 2 s to return to 0.
            pct -= Time.deltaTime / (time * 2);
            constructibleWindow.holdSlider.value = Mathf.Lerp(start, end, pct);
            constructibleWindow.valorHolded = constructibleWindow.holdSlider.value;
            yield return null;
        }
    }

    public void CancelHoldAnimation()
    {
        // Unity will not start a coroutine on an inactive object, which is why the window's state
        // is checked before the drain starts.
        if (!gameObject.activeInHierarchy) return;
        constructibleWindow.holdButton.SetBool("isHolding", false);
        if (constructibleWindow.holdCoroutine != null)
        {
            constructibleWindow.StopCoroutine(constructibleWindow.holdCoroutine);
        }
        if (constructibleWindow.gameObject.activeInHierarchy)
            constructibleWindow.holdCoroutine = constructibleWindow.StartCoroutine(HoldAnimationReturn(GameController.holdTimeInteract));
    }
    
    public void UnlockConstruction()
    {
        // When the check fails, only the HUD message is shown and nothing is spent.
        if (!GameController.HasEnoughCurrency(construction.unlockCost))
        {
            constructibleWindow.hud_Controller.EnableNoMoreSoulstoneText();
            return;
        }
        GameController.gameControllerBehaviour.soundController.PlayCompleteAction();
        // Currency is spent before UpdateCurrencyValues, so the window shows the new balance. The
        // slot switches to owned visuals before the grid is rebuilt.
        GameController.UseCurrency(construction.unlockCost);
        GameController.UnlockConstruction(construction.id);
        UnlockThisSlot();
        constructibleWindow.UpdateCurrencyValues();
        constructibleWindow.DisableOver();
        constructibleWindow.PopulateGrid();
    }

    public void SelectConstruction()
    {
        GameController.gameControllerBehaviour.soundController.PlayCompleteAction();
        // The prefab is spawned at the window's current constructible and parented to it with its
        // local rotation zeroed. It is then handed over in the UnderConstruction stage, and the
        // window closes.
        var newConstruction =
            Instantiate(construction.constructionPrefab,
                constructibleWindow.currentConstructible.gameObject.transform.position, Quaternion.identity);
        newConstruction.transform.SetParent(constructibleWindow.currentConstructible.gameObject.transform);
        newConstruction.transform.localRotation = Quaternion.identity;
        constructibleWindow.currentConstructible.InstantiateNewConstruction(ConstructibleStage.UnderConstruction, newConstruction.GetComponent<ConstructibleWorldInstance>(), 0, 0, 0, false, false, true, false);
        constructibleWindow.CloseWindow();
    }
    
    private void UnlockThisSlot()
    {
        // Repeats the owned branch of PopulateSlot for a slot that was just unlocked, with the
        // same need for at least one resource cost.
        isOwned = true;
        lockedGOs.SetActive(false);
        costsGOs.SetActive(true);
        cost1Text.text = construction.resourcesCost[0].amount.ToString();
        cost1Image.sprite = construction.resourcesCost[0].resource.image;
        if (construction.resourcesCost.Count > 1)
        {
            cost2Text.gameObject.SetActive(true);
            cost2Image.gameObject.SetActive(true);
            cost2Text.text = construction.resourcesCost[1].amount.ToString();
            cost2Image.sprite = construction.resourcesCost[1].resource.image;
        }
        else
        {
            cost2Text.gameObject.SetActive(false);
            cost2Image.gameObject.SetActive(false);
        }
    }

    public void OnPointerEnterEvent()
    {
        selected = true;
        constructibleWindow.DisableOver();
        constructibleWindow.EnableOver(this);
    }
    
    public void OnPointerExitEvent()
    {
        constructibleWindow.DisableOver();
        selected = false;
    }

    private void OnDisable()
    {
        // The handle stays null if PopulateSlot never ran or found no Hold action, so there is
        // nothing to unsubscribe.
        if (_holdAction == null)
        {
            return;
        }
        _holdAction.started -= StartHolding;
        _holdAction.canceled -= CancelHolding;
        _holdAction.Disable();
    }
}
