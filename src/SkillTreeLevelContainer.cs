/*
 * One level row of the skill tree. Class rows use only option 1 and follow
 * skillTree.classCurrentLevel. Regular rows offer three options and need both
 * GameController.gameControllerBehaviour.skillLevelUnlocked and the player's level. The row
 * enforces one choice per level: when an option is taken, SkillUnlocked disables and dims the
 * other two. Saved choices are restored once on activation through DeserializeSkillTree. Gamepad
 * navigation reaches the options through an index from 0 to 2.
 */
using MyBox;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SkillTreeLevelContainer : MonoBehaviour
{

    public bool isClassLevel;
    public SkillTree skillTree;
    public Color enableColor;
    public Color disableColor;
    /// <summary>
    /// Compared against classCurrentLevel, skillLevelUnlocked and the player's level to decide
    /// whether the row is open.
    /// </summary>
    public int skillTreeLevel;

    public Image levelImage;
    public TextMeshProUGUI levelNumberText;

    /// <summary>
    /// Each optionNText is the label for optionNElement. Every option element must also carry a
    /// SkillButton, because the row reaches it through GetComponent.
    /// </summary>
    public TextMeshProUGUI option1Text;
    public TextMeshProUGUI option2Text;
    public TextMeshProUGUI option3Text;

    public UIElement_Clickable option1Element;
    public UIElement_Clickable option2Element;
    public UIElement_Clickable option3Element;

    public HUD_Controller hudController;

    /// <summary>
    /// Class rows refill their label on every enable. Regular rows restore saved choices only on
    /// the first enable.
    /// </summary>
    private void OnEnable()
    {
        if (isClassLevel)
        {
            PopulateUI();
         
        }
        else
        {
            if(!deserialized)
            {
                
                deserialized = true;
                DeserializeSkillTree();
            }
        }
    }

    /// <summary>
    /// Set before the call, so OnEnable and Start together run DeserializeSkillTree at most once.
    /// The direct calls from SkillUiLevelUp.ChooseThisSkill do not check this flag.
    /// </summary>
    private bool deserialized;
    void Start()
    {
        if (isClassLevel)
        {
            PopulateUI();
        }
        else
        {
            if(!deserialized)
            {
                
                deserialized = true;
                DeserializeSkillTree();
            }
            PopulateUI();
        }
    }

    /// <summary>
    /// Options are compared by reference, so the chosen element is skipped. Example: option2 taken
    /// means options 1 and 3 become non-interactive, get skillFromThisLevelUnlocked and are dimmed.
    /// Class rows and rows above skillLevelUnlocked are ignored.
    /// </summary>
    public void SkillUnlocked(UIElement_Clickable skillButton)
    {
        if (!isClassLevel)
        {
            if (skillTreeLevel > GameController.gameControllerBehaviour.skillLevelUnlocked)
                return;
            if (option1Element != skillButton)
            {
                option1Element.SetInteractBool(false);
                option1Element.GetComponent<SkillButton>().skillFromThisLevelUnlocked = true;
                option1Element.GetComponent<SkillButton>().DisableText();
            }

            if (option2Element != skillButton)
            {
                option2Element.SetInteractBool(false);
                option2Element.GetComponent<SkillButton>().skillFromThisLevelUnlocked = true;
                option2Element.GetComponent<SkillButton>().DisableText();
            }

            if (option3Element != skillButton)
            {
                option3Element.SetInteractBool(false);
                option3Element.GetComponent<SkillButton>().skillFromThisLevelUnlocked = true;
                option3Element.GetComponent<SkillButton>().DisableText();
            }
        }
    }

    /// <summary>
    /// Both branches skip rows above skillLevelUnlocked, class rows included. true picks
    /// enableColor and false picks disableColor.
    /// </summary>
    internal void ChangeLevelContainerColor(bool unlocked)
    {
        if (isClassLevel)
        {
            if (skillTreeLevel > GameController.gameControllerBehaviour.skillLevelUnlocked)
                return;
            levelImage.color = unlocked ? enableColor : disableColor;
        }
        else
        {
            if (skillTreeLevel > GameController.gameControllerBehaviour.skillLevelUnlocked)
                return;
            levelImage.color = unlocked ? enableColor : disableColor;
        }
    }

    /// <summary>
    /// Class example: with classCurrentLevel 3, row 5 is greyed and locked, while row 2 goes
    /// through SetInteractable and is marked unlocked. The level number is shown in both cases.
    /// </summary>
    public void UpdateSkillButtons()
    {
        if (isClassLevel)
        {
            if (skillTreeLevel > skillTree.classCurrentLevel)
            {
                ChangeLevelContainerColor(false);
                option1Element.GetComponent<SkillButton>().EnableLock();
            }
            else
            {
                option1Element.GetComponent<SkillButton>().SetInteractable();
            }

            levelNumberText.gameObject.SetActive(true);
            levelNumberText.text = skillTreeLevel.ToString();
        }
        else
        {
            // Regular rows stay untouched until both the global unlock and the player's level
            // reach them. SetInteractable then skips any option whose row already has a choice.
            if (skillTreeLevel > GameController.gameControllerBehaviour.skillLevelUnlocked)
                return;
            if (hudController.playerAssociated.playerInformation.playerLevel < skillTreeLevel)
                return;
            levelNumberText.gameObject.SetActive(true);
            option1Element.GetComponent<SkillButton>().SetInteractable();
            option2Element.GetComponent<SkillButton>().SetInteractable();
            option3Element.GetComponent<SkillButton>().SetInteractable();
        }
        
       
    }

    /// <summary>
    /// Clears both flags on all three options and then reopens them. No level gate is checked here.
    /// </summary>
    public void ResetSkillButtons()
    {
        option1Element.GetComponent<SkillButton>().skillFromThisLevelUnlocked = false;
        option1Element.GetComponent<SkillButton>().skillUnlocked = false;
        option1Element.GetComponent<SkillButton>().SetInteractable();
        option2Element.GetComponent<SkillButton>().skillFromThisLevelUnlocked = false;
        option2Element.GetComponent<SkillButton>().skillUnlocked = false;
        option2Element.GetComponent<SkillButton>().SetInteractable();
        option3Element.GetComponent<SkillButton>().skillFromThisLevelUnlocked = false;
        option3Element.GetComponent<SkillButton>().skillUnlocked = false;
        option3Element.GetComponent<SkillButton>().SetInteractable();
    }

    /// <summary>
    /// Order matters. If option1 is the saved one, its DeserializeButton first marks options 2 and
    /// 3 as siblings, and their later EnableText sees (true, false) and stays at 0.3 alpha. If
    /// option3 is the saved one, options 1 and 2 are first shown at full alpha and are then dimmed
    /// by its SkillUnlocked.
    /// </summary>
    public void DeserializeSkillTree()
    {
        if (!isClassLevel)
        {
            if (skillTreeLevel > GameController.gameControllerBehaviour.skillLevelUnlocked)
                return;
            // The level number appears only once the player's level reaches this row. Example:
            // player level 4 shows rows 1 to 4 and keeps row 6 hidden.
            if(hudController.playerAssociated.playerInformation.playerLevel >= skillTreeLevel)
                levelNumberText.gameObject.SetActive(true);

            if (hudController.playerAssociated.playerInformation.idSkills.Contains(option1Element
                .GetComponent<SkillButton>().idSkill))
            {
                option1Element.GetComponent<SkillButton>().DeserializeButton();
            }
            else
            {
                if(hudController.playerAssociated.playerInformation.playerLevel >= skillTreeLevel)
                    option1Element.GetComponent<SkillButton>().EnableText();
            }

            if (hudController.playerAssociated.playerInformation.idSkills.Contains(option2Element
                .GetComponent<SkillButton>().idSkill))
            {
                option2Element.GetComponent<SkillButton>().DeserializeButton();
            }
            else
            {
                if(hudController.playerAssociated.playerInformation.playerLevel >= skillTreeLevel)
                    option2Element.GetComponent<SkillButton>().EnableText();
            }

            if (hudController.playerAssociated.playerInformation.idSkills.Contains(option3Element
                .GetComponent<SkillButton>().idSkill))
            {
                option3Element.GetComponent<SkillButton>().DeserializeButton();
            }
            else
            {
                if(hudController.playerAssociated.playerInformation.playerLevel >= skillTreeLevel)
                    option3Element.GetComponent<SkillButton>().EnableText();
            }
        }
    }

    /// <summary>
    /// Class rows label only option 1, and only once classCurrentLevel reaches them. Regular rows
    /// label all three once the global unlock reaches them.
    /// </summary>
    public void PopulateUI()
    {
        if (isClassLevel)
        {
            if (skillTreeLevel > skillTree.classCurrentLevel)
                return;
            option1Element.GetComponent<SkillButton>().PopulateInfo(option1Text, this);
        }
        else
        {
            if (skillTreeLevel > GameController.gameControllerBehaviour.skillLevelUnlocked)
                return;
            option1Element.GetComponent<SkillButton>().PopulateInfo(option1Text, this);
            option2Element.GetComponent<SkillButton>().PopulateInfo(option2Text, this);
            option3Element.GetComponent<SkillButton>().PopulateInfo(option3Text, this);
        }
    }

    /// <summary>
    /// Indexes 1 and 2 are ignored on class rows, which have a single option. Any other index does
    /// nothing. moveScroll is passed on to the skill tree's selector placement.
    /// </summary>
    public void SelectSkill(int i, bool moveScroll)
    {
        switch (i)
        {
            case 0:
                option1Element.PointerEnterGamePad();
                if (isClassLevel)
                {
                    skillTree.SetClassSelectorPosition(option1Element.gameObject, moveScroll);
                }
                else
                {
                    skillTree.SetSelectorPosition(option1Element.gameObject, moveScroll);
                }

                break;
            
            case 1:
                if (isClassLevel)
                    break;
                option2Element.PointerEnterGamePad();
                skillTree.SetSelectorPosition(option2Element.gameObject, moveScroll);

                break;
            
            case 2:
                if (isClassLevel)
                    break;
                option3Element.PointerEnterGamePad();
                skillTree.SetSelectorPosition(option3Element.gameObject, moveScroll);

                break;
        }
    }

    
    /// <summary>
    /// Uses the same index mapping as SelectSkill, with the same class-row limit.
    /// </summary>
    public void DeselectSkill(int i)
    {
        switch (i)
        {
            case 0:
                option1Element.PointerExitGamePad();

                break;
            
            case 1:
                if (isClassLevel)
                    break;
                option2Element.PointerExitGamePad();
                
                break;
            
            case 2:
                if (isClassLevel)
                    break;
                option3Element.PointerExitGamePad();
                
                break;
        }
    }

    /// <summary>
    /// Index 0 to 2 maps to options 1 to 3. Any other index is ignored.
    /// </summary>
    public void ClickOnSkill(int i)
    {
        switch (i)
        {
            case 0:
                option1Element.PointerDownGamePad();
                break;
            
            case 1:
                option2Element.PointerDownGamePad();
                break;
            
            case 2:
                option3Element.PointerDownGamePad();
                break;
        }
    }
}
