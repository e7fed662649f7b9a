/*
 * A clickable option in one level of the skill tree, with two modes chosen by isClassSkill. Class
 * skills follow skillTree.classCurrentLevel. Regular skills need the player's level, the global
 * skillLevelUnlocked and a database entry for idSkill. The parent SkillTreeLevelContainer and the
 * UIElement_Clickable on this object are looked up lazily, because several public entry points can
 * run before OnEnable. UnlockSkill, DeserializeButton and the class branch of SetInteractable
 * finish the same way: the container locks the sibling options, the row is colored, the button is
 * highlighted and made non-interactive, both flags are set and the label is shown. Hovering fills
 * the skill tree's shared tooltip and records this button as skillTree.skillButton.
 */
using System.Collections;
using Database.Scripts;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SkillButton : MonoBehaviour
{
    public bool isClassSkill;
    /// <summary>
    /// True only on the option the player actually took.
    /// </summary>
    public bool skillUnlocked;
    /// <summary>
    /// True on the option that was taken and also on the siblings the container locked because of
    /// it. Together with skillUnlocked this decides the label alpha in EnableText.
    /// </summary>
    public bool skillFromThisLevelUnlocked;
    public TextMeshProUGUI text;
    public GameObject lockedIcon;
    public int idSkill;

    private SkillTreeLevelContainer _skillTreeLevelContainer;
    private UIElement_Clickable _uiElementClickable;

    /// <summary>
    /// Class skills always start non-interactive, and a delayed check then either highlights the
    /// button or resets it through OnEnableButton. Regular skills are only switched off here, for a
    /// low player level or an unknown id; they are never switched on here.
    /// </summary>
    private void OnEnable()
    {
        if (isClassSkill)
        {
            if (_skillTreeLevelContainer == null)
            {
                _skillTreeLevelContainer = transform.parent.GetComponent<SkillTreeLevelContainer>();
            }

            if (_uiElementClickable == null)
            {
                _uiElementClickable = GetComponent<UIElement_Clickable>();
            }
            _uiElementClickable.SetInteractBool(false);
            StartCoroutine(CheckIfUnlocked());
        }
        else
        {
            if (_skillTreeLevelContainer == null)
            {
                _skillTreeLevelContainer = transform.parent.GetComponent<SkillTreeLevelContainer>();
            }

            if (_uiElementClickable == null)
            {
                _uiElementClickable = GetComponent<UIElement_Clickable>();
            }
            
            if (_skillTreeLevelContainer.hudController.playerAssociated.playerInformation.playerLevel < _skillTreeLevelContainer.skillTreeLevel)
            {
                _uiElementClickable.SetInteractBool(false);
            }

            if(GameController.databasesController.GetSkillById(idSkill) == null)
            {
                _uiElementClickable.SetInteractBool(false);
            }
            
            if (skillUnlocked)
            {
                StartCoroutine(SetColorHighlighted());
            }
        }
    }
    
    /// <summary>
    /// WaitForSeconds runs on scaled time, so with Time.timeScale at 0 the highlight waits until
    /// time resumes.
    /// </summary>
    public IEnumerator SetColorHighlighted()
    {
        yield return new WaitForSeconds(0.02f);
        _uiElementClickable.SetHighlightedColor();
    }

    /// <summary>
    /// Chooses between the highlighted look for a taken class skill and the clickable's reset
    /// state.
    /// </summary>
    public IEnumerator CheckIfUnlocked()
    {
        yield return new WaitForSeconds(0.02f);

        if (skillUnlocked)
        {
            _uiElementClickable.SetHighlightedColor();
        }
        else
        {
            _uiElementClickable.OnEnableButton();
        }
    }

    /// <summary>
    /// Does nothing unless the player's LearnSkill accepts the id. On success the container locks
    /// the siblings first, and this button is passed so it is skipped. The flags are set before
    /// EnableText, so it sees (true, true) and shows the label at full alpha.
    /// </summary>
    public void UnlockSkill()
    {
        if (_skillTreeLevelContainer.hudController.playerAssociated.LearnSkill(idSkill))
        {
            _skillTreeLevelContainer.SkillUnlocked(_uiElementClickable);
            _skillTreeLevelContainer.ChangeLevelContainerColor(true);
            _uiElementClickable.SetInteractBool(false);
            _uiElementClickable.SetHighlightedColor();
            skillUnlocked = true;
            skillFromThisLevelUnlocked = true;
            EnableText();
        }
    }

    /// <summary>
    /// Class branch: UpdateSkillButtons calls this once the class level is reached, so reaching the
    /// level counts as unlocking it.
    /// </summary>
    public void SetInteractable()
    {
        if (isClassSkill)
        {
            _skillTreeLevelContainer.SkillUnlocked(_uiElementClickable);
            _skillTreeLevelContainer.ChangeLevelContainerColor(true);
            _uiElementClickable.SetInteractBool(false);
            _uiElementClickable.SetHighlightedColor();
            skillUnlocked = true;
            skillFromThisLevelUnlocked = true;
            EnableText();
        }
        else
        {
            // Stops if this option or one of its siblings is already taken, so a locked row is not
            // reopened. ResetSkillButtons clears both flags first so that all three can become
            // clickable again.
            if(skillUnlocked || skillFromThisLevelUnlocked)
                return;
            
            if(GameController.databasesController.GetSkillById(idSkill) == null)
                return;
            
            if (_uiElementClickable == null)
            {
                _uiElementClickable = GetComponent<UIElement_Clickable>();
            }
            
            if (_skillTreeLevelContainer == null)
            {
                _skillTreeLevelContainer = transform.parent.GetComponent<SkillTreeLevelContainer>();
            }
            
            _uiElementClickable.SetInteractBool(true);
            _uiElementClickable.SetNormalColor();
            // Uses disableColor for the row, marking a level that is open but not chosen yet.
            _skillTreeLevelContainer.ChangeLevelContainerColor(false);
            
            // Both flags are false at this point, so the label is shown at full alpha.
            EnableText();
        }
    }

    /// <summary>
    /// Rebuilds the taken state from saved data; the container calls it only for ids in the
    /// player's idSkills. References are fetched again unconditionally, because this can run before
    /// OnEnable has cached them.
    /// </summary>
    public void DeserializeButton()
    {
        if (isClassSkill)
        {
            _skillTreeLevelContainer = transform.parent.GetComponent<SkillTreeLevelContainer>();
            _uiElementClickable = GetComponent<UIElement_Clickable>();

            if (_skillTreeLevelContainer.skillTree.classCurrentLevel < _skillTreeLevelContainer.skillTreeLevel)
            {
               _uiElementClickable.SetInteractBool(false);
            }
            _skillTreeLevelContainer.SkillUnlocked(_uiElementClickable);
            _skillTreeLevelContainer.ChangeLevelContainerColor(true);
            _uiElementClickable.SetInteractBool(false);
            _uiElementClickable.SetHighlightedColor();
            skillUnlocked = true;
            skillFromThisLevelUnlocked = true;
            EnableText();
        }
        else
        {
            // An id with no database entry leaves the button untouched.
            if(GameController.databasesController.GetSkillById(idSkill) == null)
                return;
            _skillTreeLevelContainer = transform.parent.GetComponent<SkillTreeLevelContainer>();
            _uiElementClickable = GetComponent<UIElement_Clickable>();
            
            if (_skillTreeLevelContainer.hudController.playerAssociated.playerInformation.playerLevel < _skillTreeLevelContainer.skillTreeLevel)
            {
                _uiElementClickable.SetInteractBool(false);
            }
            
            _skillTreeLevelContainer.SkillUnlocked(_uiElementClickable);
            _skillTreeLevelContainer.ChangeLevelContainerColor(true);
            _uiElementClickable.SetInteractBool(false);
            _uiElementClickable.SetHighlightedColor();
            skillUnlocked = true;
            skillFromThisLevelUnlocked = true;
            EnableText();
        }
    }

    /// <summary>
    /// Also stores the container passed in, so later calls don't need the parent lookup.
    /// </summary>
    public void PopulateInfo(TextMeshProUGUI optionText, SkillTreeLevelContainer skillTreeLevelContainer)
    {
        _skillTreeLevelContainer = skillTreeLevelContainer;
        
        if (isClassSkill)
        {
            // Class skills are matched by level, not by idSkill: the first database entry whose
            // skillLevel equals this row's level is used. If none matches, the label is left
            // blank.
            SkillDatabaseEntry skill = _skillTreeLevelContainer.skillTree.skillDatabase.skills.Find(x =>
                x.skillLevel == _skillTreeLevelContainer.skillTreeLevel);
            
            optionText.text = skill == null ? "" : GameStrings.GetUIString(skill.skillName);
        }
        else
        {
            SkillDatabaseEntry skill = GameController.databasesController.GetSkillById(idSkill);
            
            optionText.text = skill == null ? "" : GameStrings.GetUIString(skill.skillName);
        }
    }

    /// <summary>
    /// Uses the cached clickable, so one of the methods that assign it must have run first.
    /// </summary>
    public void EnableLock()
    {
        skillUnlocked = false;
        text.gameObject.SetActive(false);
        lockedIcon.SetActive(true);
        _uiElementClickable.OnEnableButton();
    }

    /// <summary>
    /// Alpha rule: a sibling taken (true, false) gives 0.3; this option taken (true, true) or
    /// nothing taken (false, false) gives 1.
    /// </summary>
    public void EnableText()
    {
        text.gameObject.SetActive(true);
        lockedIcon.SetActive(false);
        
        if (skillFromThisLevelUnlocked && !skillUnlocked)
        {
            text.color = new Color(1, 1, 1, 0.3f);
        }
        else
        {
            text.color = new Color(1, 1, 1, 1);
        }
    }
    
    /// <summary>
    /// Dims the label only; its visibility and the lock icon stay as they are.
    /// </summary>
    public void DisableText()
    {
        text.color = new Color(1, 1, 1, 0.3f);
    }

    /// <summary>
    /// Class branch: levels above classCurrentLevel show no tooltip. The entry passed to
    /// PopulateOverClass is found by level, so it is null when no entry matches.
    /// </summary>
    public void OnPointerEnter()
    {
        if (isClassSkill)
        {
            if (_skillTreeLevelContainer == null)
            {
                _skillTreeLevelContainer = transform.parent.GetComponent<SkillTreeLevelContainer>();
            }

            if (_skillTreeLevelContainer.skillTree.classCurrentLevel < _skillTreeLevelContainer.skillTreeLevel)
            {
               return;
            }
            _skillTreeLevelContainer.skillTree.skillButton = this;
            
            
            _skillTreeLevelContainer.skillTree.PopulateOverClass(_skillTreeLevelContainer.skillTree.skillDatabase.skills.Find(x =>
            x.skillLevel == _skillTreeLevelContainer.skillTreeLevel));
                
            _skillTreeLevelContainer.skillTree.EnableOver(transform, true);
        }
        else
        {
            if (_skillTreeLevelContainer == null)
            {
                _skillTreeLevelContainer = transform.parent.GetComponent<SkillTreeLevelContainer>();
            }

            // Regular skills need both gates: the player's level and the global
            // skillLevelUnlocked. If either is below this row, nothing is shown.
            if (_skillTreeLevelContainer.hudController.playerAssociated.playerInformation.playerLevel < _skillTreeLevelContainer.skillTreeLevel)
            {
                return;
            }
            
            if (_skillTreeLevelContainer.skillTreeLevel > GameController.gameControllerBehaviour.skillLevelUnlocked)
                return;

            _skillTreeLevelContainer.skillTree.skillButton = this;
            
            _skillTreeLevelContainer.skillTree.PopulateOver(idSkill);
            
            // The flag tells the tooltip whether this row already has a choice.
            _skillTreeLevelContainer.skillTree.EnableOver(transform, skillFromThisLevelUnlocked);
        }
    }

    /// <summary>
    /// Always sets the tree's hovered-button reference to null and hides the tooltip, whatever the
    /// level.
    /// </summary>
    public void OnPointerExit()
    {
        if (isClassSkill)
        {
            _skillTreeLevelContainer.skillTree.skillButton = null;
            _skillTreeLevelContainer.skillTree.DisableOver();
            
            if (_skillTreeLevelContainer == null)
            {
                _skillTreeLevelContainer = transform.parent.GetComponent<SkillTreeLevelContainer>();
            }
            
            
        }
        else
        {
            _skillTreeLevelContainer.skillTree.skillButton = null;
            _skillTreeLevelContainer.skillTree.DisableOver();
            
            if (_skillTreeLevelContainer == null)
            {
                _skillTreeLevelContainer = transform.parent.GetComponent<SkillTreeLevelContainer>();
            }

            if (_skillTreeLevelContainer.hudController.playerAssociated.playerInformation.playerLevel <
                _skillTreeLevelContainer.skillTreeLevel)
            {
                return;
            }
        }
    }

    /// <summary>
    /// Closes this button's tooltip and resets the clickable's pointer state with null event data,
    /// so a button hidden while hovered does not come back looking hovered.
    /// </summary>
    private void OnDisable()
    {
        OnPointerExit();

        UIElement_Clickable uiElementClickable = GetComponent<UIElement_Clickable>();
        if (uiElementClickable)
        {
            uiElementClickable.OnPointerExit(null);
            uiElementClickable.OnEnableButton();
        }
    }
}
