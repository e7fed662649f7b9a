/*
 * Drives one upgrade slot on a boon screen. It shows the next step of a boon chain with its cost
 * and lock state, and buys that step when the player holds the Hold input long enough over it.
 * PopulateInfo must run first: it stores the chain position and the controller, sets the visuals
 * and subscribes to the owning player's Hold action, which OnDisable unsubscribes. Pointer enter
 * marks the slot selected, pressing Hold fills the controller's slider by coroutine and releasing
 * drains it. A full slider leads to a currency check and then UnlockNextBoon, which charges the
 * cost and moves to the next link. The slider and the coroutine handle live on Boon_Controller, so
 * all slots share one fill.
 */
using System.Collections;
using System.Linq;
using MyBox;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class BoonSlot : MonoBehaviour
{
    /// <summary>
    /// Set by pointer enter and exit; hold start, release and completion all do nothing unless it
    /// is true, so only the hovered slot reacts to Hold.
    /// </summary>
    public bool slotSelected;
    public Boon_Controller boonController;
    [SerializeField] private PlayerInput _playerInputActions;
    private InputAction _holdAction;
    /// <summary>
    /// The chain step already owned; null means none has been bought yet, which the label shows as
    /// 0 on the left of the slash.
    /// </summary>
    public BuffModifiersDatabaseEntry _currentBoon;
    /// <summary>
    /// The step that a completed hold buys; null once the chain is exhausted, which blocks buying.
    /// </summary>
    public BuffModifiersDatabaseEntry _nextBoon;
    public BuffModifierType boonType;
    public Image slotImg;
    public UIElement_Clickable clickableComponent;
    public Color normalColor; // Normal color
    public Color lockedColor;
    public TextMeshProUGUI slotName;

    public Image slotBoonImg;
    public TextMeshProUGUI boonLevelText;
    public TextMeshProUGUI costText;
    public GameObject manaIcon;
    public GameObject unlockedGos;
    public GameObject lockedGos;
    /// <summary>
    /// Not the boon's own cap: PopulateInfo sets it to the highest level among the player and every
    /// unlocked class, and each step's playerLevelThatUnlocks is compared with it. E.g., player
    /// level 3 with a class at level 7 gives 7, so a step needing 6 is open.
    /// </summary>
    public int maxLevel;

    public void PopulateInfo(BuffModifiersDatabaseEntry currentBoon, BuffModifiersDatabaseEntry nextBoon,
        Boon_Controller controller, BuffModifierType type)
    {
        boonType = type;
        boonController = controller;
        _nextBoon = nextBoon;
        _currentBoon = currentBoon;
        maxLevel = boonController.hud_Controller.playerAssociated.playerInformation.playerLevel;
        foreach (Player.ClassUnlocked item in GameController.classesUnlocked)
        {
            if (item.currentLevel > maxLevel)
            {
                maxLevel = item.currentLevel;
            }
        }
        // Four cases follow: nothing owned with a next step, a step owned with a next step, a step
        // owned at the end of the chain, and neither, which leaves the visuals unchanged.
        if (_currentBoon == null)
        {
            if (_nextBoon!= null)
            {
                slotBoonImg.sprite = _nextBoon.boonSprite;
                slotName.text = 0 + "/" + _nextBoon.maxLevel;
                costText.text = _nextBoon.cost.ToString();
                // Reaching the step's unlock level opens the slot; otherwise it takes the locked
                // color and canUnlock is cleared, which also makes UpdateUi hide the cost.
                if (maxLevel >= _nextBoon.playerLevelThatUnlocks)
                {
                    slotName.text = 0 + "/" + _nextBoon.maxLevel;
                    lockedGos.SetActive(false);
                    unlockedGos.SetActive(true);
                    canUnlock = true;
                    clickableComponent.normalColor = normalColor;
                    slotImg.color = normalColor;
                    slotBoonImg.color = Color.white;
                }
                else
                {
                    lockedGos.SetActive(true);
                    unlockedGos.SetActive(false);
                    canUnlock = false;
                    clickableComponent.normalColor = lockedColor;
                    slotImg.color = lockedColor;
                    // The locked icon is drawn at 60% opacity.
                    slotBoonImg.color = new Color(1,1,1,0.6f);
                }
            }

            
        }
        else
        {
            if (_nextBoon!= null)
            {
                slotBoonImg.sprite = _nextBoon.boonSprite;
                costText.text = _nextBoon.cost.ToString();
                slotName.text = currentBoon.level + "/" + _nextBoon.maxLevel;
                if (maxLevel >= _nextBoon.playerLevelThatUnlocks)
                {
                    slotName.text = currentBoon.level + "/" + _nextBoon.maxLevel;
                    lockedGos.SetActive(false);
                    unlockedGos.SetActive(true);
                    canUnlock = true;
                    clickableComponent.normalColor = normalColor;
                    slotImg.color = normalColor;
                    slotBoonImg.color = Color.white;
                }
                else
                {
                    lockedGos.SetActive(true);
                    unlockedGos.SetActive(false);
                    canUnlock = false;
                    clickableComponent.normalColor = lockedColor;
                    slotImg.color = lockedColor;
                    slotBoonImg.color = new Color(1,1,1,0.6f);
                }
            }
            else
            {
                // At the end of the chain the label uses the owned step's own maxLevel and the
                // cost is hidden; canUnlock stays true, but buying is still blocked because
                // _nextBoon is null.
                slotName.text = currentBoon.level + "/" + currentBoon.maxLevel;
                costText.gameObject.SetActive(false);
                lockedGos.SetActive(false);
                unlockedGos.SetActive(true);
                canUnlock = true;
                slotBoonImg.sprite = currentBoon.boonSprite;
            }
        }
        
        
        // These run after the lock state is set because UpdateUi reads canUnlock through
        // CanUnlockBoon.
        UpdateCostColor();
        UpdateUi();
        // Looked up on the owning player's object, replacing the serialized reference, so the Hold
        // action belongs to that player.
        _playerInputActions = boonController.hud_Controller.playerAssociated.GetComponent<PlayerInput>();
        // First throws if the player's actions contain none named Hold.
        _holdAction = _playerInputActions.actions.First(x => x.name.Equals("Hold"));

        // Started begins filling the slider and canceled drains it.
        _holdAction.started += StartHolding;
        _holdAction.canceled += CancelHolding;
        _holdAction.Enable();


    }


    /// <summary>
    /// Dark crystals pay for permanent passives and the regular currency pays for everything else.
    /// The text is white when the cost is affordable and noCurrencyColor otherwise, including when
    /// there is no next step.
    /// </summary>
    public void UpdateCostColor()
    {
        if (_nextBoon!= null && _nextBoon.isPermanentPassive)
        {
            if (_nextBoon != null && GameController.HasEnoughDarkCrystals(_nextBoon.cost))
            {
                costText.color = Color.white;
            }
            else
            {
                costText.color = boonController.noCurrencyColor;
            }
        }
        else
        {
            if (_nextBoon != null && GameController.HasEnoughCurrency(_nextBoon.cost))
            {
                costText.color = Color.white;
            }
            else
            {
                costText.color = boonController.noCurrencyColor;
            }
        }
    }

    private void OnDisable()
    {
        _holdAction.started -= StartHolding;
        _holdAction.canceled -= CancelHolding;
        _holdAction.Disable();
    }

    /// <summary>
    /// Calling DisableOver before EnableOver clears any highlight left by another slot before this
    /// one is shown.
    /// </summary>
    public void OnPointerEnterEvent()
    {
        boonController.currentBoonSlot = this;
        boonController.DisableOver();
        boonController.EnableOver(this);
        slotSelected = true;
    }

    public void OnPointerExitEvent()
    {
        boonController.currentBoonSlot = null;
        boonController.DisableOver();
        slotSelected = false;
        // Cancelling starts the drain coroutine, which runs to its first yield at once. Resetting
        // the slider to 0 right after ends its loop on the next frame, so leaving the slot drops
        // progress immediately.
        CancelHoldAnimation();
        boonController.holdSlider.value = 0;
    }

    void StartHolding(InputAction.CallbackContext obj)
    {
        if (!slotSelected)
        {
            return;
        }
        if (_nextBoon == null)
        {
            return;
        }
        if (!canUnlock)
        {
            return;
        }

        // Only devices paired with this slot's player can start the fill, so another player's Hold
        // press is ignored.
        if (boonController.hud_Controller.playerAssociated.GetComponent<PlayerInput>()
            .devices.Contains(obj.control.device))
        {
            StartHoldAnimation();
        }

    }

    void CancelHolding(InputAction.CallbackContext obj)
    {
        if (!slotSelected)
        {
            return;
        }
        if (_nextBoon == null)
        {
            return;
        }
        //Check if there is no buff to unlock
        if (!canUnlock)
        {
            return;
        }
        if (boonController.hud_Controller.playerAssociated.GetComponent<PlayerInput>()
            .devices.Contains(obj.control.device))
        {
            CancelHoldAnimation();
        }
        
    }
    /// <summary>
    /// Runs when the fill reaches full. If the balance is short, it shows the matching HUD message
    /// and buys nothing; otherwise it plays the completion sound, starts the drain and buys the
    /// step.
    /// </summary>
    private void PerformHoldingNEW()
    {
        if (_nextBoon == null)
        {
            return;
        }
        if (!slotSelected)
        {
            return;
        }

        if (!CanUnlockBoon())
        {
            return;
        }
        
        if (CanUnlockBoon() && canUnlock)
        {
            if (_nextBoon.isPermanentPassive)
            {
                if (!GameController.HasEnoughDarkCrystals(_nextBoon.cost))
                {
                    boonController.hud_Controller.EnableNoDarkCrystalsText();
                    return;
                }
            }
            else
            {
                if (!GameController.HasEnoughCurrency(_nextBoon.cost))
                {
                    boonController.hud_Controller.EnableNoMoreSoulstoneText();
                    return;
                }
            }
            GameController.gameControllerBehaviour.soundController.PlayCompleteAction();
            CancelHoldAnimation();
            UnlockNextBoon();
            
        }
    }

    public void StartHoldAnimation()
    {
        // The coroutine handle is kept on Boon_Controller, so stopping it here also stops a fill
        // or drain started by another slot; only one runs at a time.
        boonController.holdButton.SetBool("isHolding", true);
        if (boonController.holdCoroutine != null)
        {
            StopCoroutine(boonController.holdCoroutine);
        }

        boonController.holdCoroutine = StartCoroutine(HoldAnimation(GameController.holdTimeInteract));
    }

    IEnumerator HoldAnimation(float time)
    {
        // Starting from the slider's current value resumes a partly drained hold: with
        // holdTimeInteract 1 and the slider at 0.4, the fill completes in about 0.6 seconds.
        float pct = boonController.holdSlider.value;
        float start = 0;
        float end = 1;
        while (boonController.holdSlider.value < 1)
        {
            pct += Time.deltaTime / time;
            // Mathf.Lerp clamps pct to 0..1, so the value lands exactly on 1, which ends the loop
            // and passes the exact equality check below.
            boonController.holdSlider.value = Mathf.Lerp(start, end, pct);
            boonController.valorHolded = boonController.holdSlider.value;
            yield return null;
        }

        if (boonController.valorHolded == 1)
        {
            // The animator flag, the slider and the stored value are reset before the purchase, so
            // the next hold starts from empty.
            boonController.holdButton.SetBool("isHolding", false);
            boonController.holdSlider.value = 0;
            boonController.valorHolded = 0;
            PerformHoldingNEW();
        }
    }

    IEnumerator HoldAnimationReturn(float time)
    {
        float pct = boonController.holdSlider.value;
        int start = 0;
        float end = 1;
        while (boonController.holdSlider.value > 0)
        {
            // Draining uses twice the hold time, so a full slider with holdTimeInteract 1 empties
            // in about 2 seconds.
            pct -= Time.deltaTime / (time * 2);
            boonController.holdSlider.value = Mathf.Lerp(start, end, pct);
            boonController.valorHolded = boonController.holdSlider.value;
            yield return null;
        }
    }

    public void CancelHoldAnimation()
    {
        // Unity does not start a coroutine on an inactive object, so nothing is done while the
        // slot is hidden.
        if (this.gameObject.activeInHierarchy)
        {
            boonController.holdButton.SetBool("isHolding", false);
            if (boonController.holdCoroutine != null)
            {
                StopCoroutine(boonController.holdCoroutine);
            }

            boonController.holdCoroutine = StartCoroutine(HoldAnimationReturn(GameController.holdTimeInteract));
        }
    }

    /// <summary>
    /// Records the unlock first, then charges the cost in the currency that matches
    /// isPermanentPassive, then advances _nextBoon along the nextBuff chain. _currentBoon becomes
    /// the boon just bought, so the level shown on the left of the slash is the new one.
    /// </summary>
    private void UnlockNextBoon()
    {
        GameController.UnlockCurrentBoon(_nextBoon);
        if (_nextBoon.isPermanentPassive)
        {
            GameController.UseCrystals(_nextBoon.cost);
        }
        else
        {
            GameController.UseCurrency(_nextBoon.cost);
        }

        _currentBoon = _nextBoon;
        _nextBoon = _nextBoon.nextBuff;
        // The new next step gets the same level check as in PopulateInfo, against the maxLevel
        // stored there, which is not recomputed.
        if (_nextBoon != null)
        {
            if (_currentBoon == null)
            {
                slotName.text = 0 + "/" + _nextBoon.maxLevel;
            }
            else
            {
                slotName.text = _currentBoon.level + "/" + _nextBoon.maxLevel;
            }
            
            costText.text = _nextBoon.cost.ToString();
            if (maxLevel >= _nextBoon.playerLevelThatUnlocks)
            {
                if (_currentBoon== null)
                {
                    slotName.text = 0 +  "/" + _nextBoon.maxLevel;
                }else
                {
                    slotName.text = _currentBoon.level + "/" + _nextBoon.maxLevel;
                }
               
                lockedGos.SetActive(false);
                unlockedGos.SetActive(true);
                canUnlock = true;
                clickableComponent.normalColor = normalColor;
                slotImg.color = normalColor;
                slotBoonImg.color = Color.white;
            }
            else
            {
                lockedGos.SetActive(true);
                unlockedGos.SetActive(false);
                canUnlock = false;
                clickableComponent.normalColor = lockedColor;
                slotImg.color = lockedColor;
                slotBoonImg.color = new Color(1,1,1,0.6f);
            }
        }
        else
        {
            
            // The end of the chain has been reached; _currentBoon is the boon just bought.
            slotName.text = _currentBoon.level + "/" + _currentBoon.maxLevel;
            costText.text = "";
            unlockedGos.SetActive(true);
            canUnlock = true;
        }
        // Re-highlighting the slot and marking it selected keep it ready for another hold without
        // the pointer having to leave and re-enter.
        boonController.DisableOver();
        boonController.EnableOver(this);
        slotSelected = true;
        // Refreshes the currency displays after the charge above.
        boonController.UpdateCurrencyValues();

        UpdateUi();
    }

    /// <summary>
    /// The mana icon's sprite follows the controller's isOnBoons flag: sousltoneSprite when true,
    /// darkCrystalSprite otherwise.
    /// </summary>
    void UpdateUi()
    {
        // This only hides: no code in this class turns the cost text or mana icon back on once
        // CanUnlockBoon has been false.
        if (!CanUnlockBoon())
        {
            manaIcon.SetActive(false);
            costText.gameObject.SetActive(false);
        }
        //Update mana icon
        manaIcon.GetComponent<Image>().sprite = boonController.isOnBoons ? boonController.sousltoneSprite : boonController.darkCrystalSprite;
    }
    /// <summary>
    /// True when a next step exists and the slot is open, and either that step has a further link
    /// or, as the last link, its id is exactly one above the id GameController reports as unlocked
    /// for its buff type; e.g., a final step with id 5 needs unlocked id 4.
    /// </summary>
    public bool CanUnlockBoon()
    {
        //Check if is null return false
        if (_nextBoon == null)
        {
            return false;
        }
        //Check if is not interactible
        if (!canUnlock)
        {
            return false;
        }
        
        if (_nextBoon.nextBuff!= null)
        {
            return true;
        }
        
        //Check if not unlock the current buff
        if (GameController.GetCurrentUnlockedBoonId(_nextBoon.buffModifierType) == _nextBoon.id - 1)
        {
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Defaults to true until PopulateInfo or UnlockNextBoon applies the level check; hold input
    /// and CanUnlockBoon both require it.
    /// </summary>
    public bool canUnlock = true;
}
