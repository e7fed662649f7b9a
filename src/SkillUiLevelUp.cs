/*
 * One skill card in the level-up popup, picked by hovering it and then holding the "Hold" input
 * action until a slider fills. A coroutine fills the slider on unscaled time, and releasing early
 * starts a second coroutine that drains it. A full slider learns the skill, closes the popup and
 * re-runs DeserializeSkillTree on every level row of the skill tree so the new choice shows there.
 * Only one hold coroutine runs at a time, tracked in holdCoroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Database.Scripts;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class SkillUiLevelUp : MonoBehaviour
{
    public LevelUpPopUp levelUpPopUp;
    
    public TextMeshProUGUI skillName;
        
    public TextMeshProUGUI skillDescription;
    
    /// <summary>
    /// Set by PointerEnter and cleared by PointerExit; both starting and finishing a hold require
    /// it.
    /// </summary>
    public bool skillSelected;
    
    public Animator holdButton;

    public Slider holdSlider;
    
    private SkillDatabaseEntry _skill;
    
    private PlayerInput _playerInputActions;
    private InputAction _holdAction;

    public GameObject keyOverGO;

    private Coroutine holdCoroutine;
    
    /// <summary>
    /// If the player's PlayerInput has no action named "Hold", no handlers are attached and the
    /// card cannot be picked by holding.
    /// </summary>
    void OnEnable()
    {
        skillSelected = false;
        
        _playerInputActions = levelUpPopUp.hudController.playerAssociated.GetComponent<PlayerInput>();
        
        _holdAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Hold"));
        if (_holdAction == null)
            return;

        _holdAction.started += StartHolding;
        _holdAction.canceled += CancelHolding;
        _holdAction.performed += PerformHolding;

        _holdAction.Enable();
    }

    /// <summary>
    /// Resets the slider and stops any running coroutine. The handlers must also come off: the
    /// action belongs to the player's PlayerInput, and handlers added on each enable would
    /// otherwise stack and fire several times.
    /// </summary>
    void OnDisable()
    {
        holdButton.SetBool("isHolding", false);
        holdSlider.value = 0;
        valorHolded = 0f;
        if (holdCoroutine != null)
        {
            StopCoroutine(holdCoroutine);
            holdCoroutine = null;
        }

        if (_holdAction == null)
            return;
        
        _holdAction.started -= StartHolding;
        _holdAction.canceled -= CancelHolding;
        _holdAction.performed -= PerformHolding;
        
        _holdAction.Disable();
    }

    /// <summary>
    /// Ignored while the pause menu is shown, or when the card is not hovered.
    /// </summary>
    private void StartHolding(InputAction.CallbackContext obj)
    {
        if (GameController.gameControllerBehaviour.pauseMenu.activeInHierarchy)
            return;
        
        if (!skillSelected)
            return;
            
        StartHoldAnimation();
    }

    private void CancelHolding(InputAction.CallbackContext obj)
    {
        CancelHoldAnimation();
    }
    
    private void PerformHolding(InputAction.CallbackContext obj)
    {
        
    }

    /// <summary>
    /// Checks skillSelected again, because the pointer can leave while the slider is filling.
    /// </summary>
    private void PerformHoldingHOLD()
    {
        if (!skillSelected)
            return;
        
        CancelHoldAnimation();
        ChooseThisSkill();
    }

    public void PopulateSkillInfo(SkillDatabaseEntry skillDatabaseEntry)
    {
        skillName.text = GameStrings.GetUIString(skillDatabaseEntry.skillName);
        
        // The description is looked up under the skill name key with "_Desc" appended.
        skillDescription.text = GameStrings.GetUIString(skillDatabaseEntry.skillName + "_Desc");
        

        _skill = skillDatabaseEntry;
    }

    /// <summary>
    /// Time.timeScale is set back to 1 when the skill is chosen.
    /// </summary>
    public void ChooseThisSkill()
    {
        Time.timeScale = 1f;
        
        levelUpPopUp.playerController.LearnSkill(_skill.id);

        GameController.gameControllerBehaviour.soundController.PlaySkillSelect();
        
        levelUpPopUp.ClosePopup();
        keyOverGO.SetActive(false);

        // Calls each row directly, bypassing the row's deserialized flag, so the rows pick up the
        // newly learned id.
        foreach (SkillTreeLevelContainer skillTreeLevelContainer in levelUpPopUp.hudController.skillTree.levelContainers)
        {
            skillTreeLevelContainer.DeserializeSkillTree();
        }
    }

    public void PointerEnter()
    {
        skillSelected = true;
    }
    
    public void PointerExit()
    {
        skillSelected = false;
    }

    public void StartHoldAnimation()
    {
        holdButton.SetBool("isHolding", true);
        if (holdCoroutine != null)
            StopCoroutine(holdCoroutine);
        holdCoroutine = StartCoroutine(HoldAnimation(GameController.holdTimeInteract));
    }

    /// <summary>
    /// pct starts from the current slider value, so a hold resumed after a partial drain continues
    /// from there. Example: with holdTimeInteract at 1 and the slider at 0.5, about 0.5 seconds
    /// remain. Mathf.Lerp clamps at 1, so the slider ends exactly at 1 and the equality check
    /// passes.
    /// </summary>
    IEnumerator HoldAnimation(float time)
    {
        float pct = holdSlider.value;
        float start = 0;
        float end = 1f;
        while (holdSlider.value < 1)
        {
            pct += Time.unscaledDeltaTime / time;
            holdSlider.value = Mathf.Lerp(start, end, pct);
            valorHolded = holdSlider.value;
            yield return null;
        }

        if (valorHolded == 1)
        {
            holdButton.SetBool("isHolding", false);
            holdSlider.value = 0;
            valorHolded = 0;
            PerformHoldingHOLD();
        }
    }

    
    /// <summary>
    /// Drains at half the fill speed: time * 2 means an empty-to-full distance takes 2 ×
    /// holdTimeInteract. Lerp clamps at 0, which ends the loop.
    /// </summary>
    IEnumerator HoldAnimationReturn(float time)
    {
        float pct = holdSlider.value;
        float start = 0;
        float end = 1f;
        while (holdSlider.value > 0)
        {
            pct -= Time.unscaledDeltaTime / (time * 2);
            holdSlider.value = Mathf.Lerp(start, end, pct);
            valorHolded = holdSlider.value;
            yield return null;
        }
    }

    /// <summary>
    /// Mirrors the slider value and is read only when the fill finishes.
    /// </summary>
    private float valorHolded = 0;
    public void CancelHoldAnimation()
    {
        // StartCoroutine fails on an inactive object, so the drain starts only while the card is
        // shown.
        if (gameObject.activeInHierarchy)
        {
            holdButton.SetBool("isHolding", false);
            if (holdCoroutine != null)
                StopCoroutine(holdCoroutine);
            holdCoroutine = StartCoroutine(HoldAnimationReturn(GameController.holdTimeInteract));
        }

    }
}
