/*
 * Drives a two-tab wardrobe window for one player's HUD, with a costume tab and a class tab, each
 * shown as a grid of slots built from the game databases, owned entries first and purchasable ones
 * after. Rebuilding a tab destroys the old slot objects, then refills _slotsList and the row-major
 * matrix. For a coop player, or a main player using a gamepad, it also highlights the first cell
 * and opens the info panel after a short wait. The info panel shows name, description and a buy or
 * select prompt, and previews the hovered entry on characterImage. GameController events stay
 * subscribed from Start to OnDestroy, while input actions are bound on enable and released on
 * disable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class WardrobeController : MonoBehaviour
{
    public WardrobeSlot prefabSlot;
    public Transform slotsContainerOwned;
    public Transform slotsContainerClasses;
    public GameObject ownedGO;
    public GameObject classesGO;
    public TextMeshProUGUI currencyText;
    public Image characterImage;
    public HUD_Controller hud_Controller;

    public Animator tabsAnimator;

    public GameObject overGO;
    public GameObject over_buyGO;
    public GameObject over_selectGO;
    public TextMeshProUGUI over_buyText;
    public TextMeshProUGUI over_selectText;
    public TextMeshProUGUI over_nameText;
    public TextMeshProUGUI over_descText;
    /// <summary>
    /// Slots of the tab currently shown; each grid rebuild replaces the list, so UpdateSlotSelected
    /// and UpdateCurrencyValues only reach that tab's slots.
    /// </summary>
    private List<WardrobeSlot> _slotsList;
    /// <summary>
    /// True while the costume tab is active and false on the class tab; the tab click and hover
    /// handlers test it to ignore the tab already shown.
    /// </summary>
    private bool _isOnWardrobe;
    /// <summary>
    /// Buy prompt colour when the balance does not cover the hovered entry's cost, and always for
    /// the Default class.
    /// </summary>
    public Color noCurrencyColor;

    public Animator holdButton;
    public Slider holdSlider;
    public Coroutine holdCoroutine;
    public float valorHolded;

    public TextMeshProUGUI titleText;
    public Image buttonCostumesImage;
    public Image buttonClassesImage;
    public TextMeshProUGUI buttonCostumesText;
    public TextMeshProUGUI buttonClassesText;
    public Sprite buttonLeftActive;
    public Sprite buttonLeftInactive;
    public Sprite buttonRightActive;
    public Sprite buttonRightInactive;

    /// <summary>
    /// Mirrors the active tab for the shoulder-button handlers, which toggle on this value rather
    /// than on _isOnWardrobe; OnEnable sets it back to Wardrobe.
    /// </summary>
    private WardrobeGamepadState _gamepadState;
    /// <summary>
    /// Slot clickables stored row by row, _cols wide; cells fill in order, so only the tail of the
    /// last row can be null. Example: 7 slots give a 3 by 3 grid with [2,1] and [2,2] empty.
    /// </summary>
    public UIElement_Clickable[,] matrix;
    private int _rows = 0;
    private int _cols = 0;
    /// <summary>
    /// Row width for both grids; LeftAction uses a literal 3 for the same width, so the two must
    /// change together.
    /// </summary>
    private int _maxPerLine = 3;

    /// <summary>
    /// Cursor cell in matrix; reset to [0,0] whenever a grid is rebuilt, a tab is switched or the
    /// window is disabled.
    /// </summary>
    private int _currentGamepadPositionRow;
    private int _currentGamepadPositionCol;
    /// <summary>
    /// Gate read by every input handler; CanClickDelay clears it for 0.1 s of unscaled time after
    /// enabling and after each A press.
    /// </summary>
    private bool _canClick;

    private PlayerInput _playerInputActions;

    private InputAction _closeAction;
    private InputAction _closeActionWithV;

    private InputAction _upAction;
    private InputAction _downAction;
    private InputAction _rightAction;
    private InputAction _leftAction;

    private InputAction _rsAction;
    private InputAction _lsAction;

    private InputAction _aAction;

    /// <summary>
    /// Subscribing here rather than in OnEnable keeps these handlers attached while the window is
    /// hidden; OnDestroy removes them again.
    /// </summary>
    private void Start()
    {
        GameController.OnCurrencyChanged += CurrencyChangedEvent;
        GameController.OnCostumeChanged += CostumeChangedEvent;
        GameController.OnClassChanged += ClassChangedEvent;
    }

    private void OnEnable()
    {
        // Scale option 2 enlarges the window by 10% only when there is no coop player; EnableOver
        // applies the same test to the info panel.
        if (SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.scaleIndex == 2 && GameController.coopPlayer == null)
        {
            transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        }
        else
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }

        // Input handlers ignore presses for the first 0.1 s of unscaled time after the window
        // appears.
        StartCoroutine(CanClickDelay());

        // The Close action is bound for every player, mouse or gamepad; OnDisable unbinds it, so
        // enabling again does not add a second handler.
        _playerInputActions = hud_Controller.playerAssociated.GetComponent<PlayerInput>();
        _closeAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Close"));
        if (_closeAction != null)
        {
            _closeAction.performed += CloseAction;
            _closeAction.Enable();
        }

        // Navigation actions are bound for a coop player always and for the main player only when
        // a gamepad is in use, after the short realtime wait in WaitForGamepadControls.
        if (hud_Controller.playerAssociated != null)
        {
            if (!hud_Controller.playerAssociated.isCoopPlayer)
            {
                if (GameController.playerIsPlayingWithGamepad)
                {
                    StartCoroutine(WaitForGamepadControls());
                }
            }
            else
            {
                StartCoroutine(WaitForGamepadControls());
            }
        }

        // Every opening starts on the costume tab with a fresh costume grid; CloseWindow has
        // already left ownedGO active and classesGO hidden.
        _gamepadState = WardrobeGamepadState.Wardrobe;
        _isOnWardrobe = true;
        UpdateTabs();
        buttonCostumesImage.sprite = buttonLeftActive;
        buttonClassesImage.sprite = buttonRightInactive;

        currencyText.text = GameController.GetCurrencyAmount().ToString();
        PopulateGrid();
        SetSpriteCharacter();
        titleText.text = GameStrings.GetUIString("Wardrobe_Title");
    }

    #region Tabs

    /// <summary>
    /// Styles both tab buttons from _isOnWardrobe: the active tab gets its active sprite, a white
    /// image and black text; the other gets its inactive sprite, a 90% grey image at 75% alpha and
    /// text at 90% alpha.
    /// </summary>
    private void UpdateTabs()
    {
        if (_isOnWardrobe)
        {
            buttonCostumesImage.sprite = buttonLeftActive;
            buttonClassesImage.sprite = buttonRightInactive;

            buttonCostumesImage.color = Color.white;
            buttonClassesImage.color = new Color(0.9f, 0.9f, 0.9f, 0.75f);

            buttonCostumesText.color = Color.black;
            buttonClassesText.color = new Color(0f, 0f, 0f, 0.9f);
        }
        else
        {
            buttonCostumesImage.sprite = buttonLeftInactive;
            buttonClassesImage.sprite = buttonRightActive;

            buttonCostumesImage.color = new Color(0.9f, 0.9f, 0.9f, 0.75f);
            buttonClassesImage.color = Color.white;

            buttonCostumesText.color = new Color(0f, 0f, 0f, 0.9f);
            buttonClassesText.color = Color.black;
        }
    }

    /// <summary>
    /// Hover feedback for the costume tab button, applied only while the class tab is shown;
    /// entering lifts it to active colours and leaving restores the dimmed ones set by UpdateTabs.
    /// </summary>
    public void OverButtonCostumes(bool isOvering)
    {
        if (_isOnWardrobe) return;

        if (isOvering)
        {
            buttonCostumesImage.color = Color.white;
            buttonCostumesText.color = Color.black;
        }
        else
        {
            buttonCostumesImage.color = new Color(0.9f, 0.9f, 0.9f, 0.75f);
            buttonCostumesText.color = new Color(0f, 0f, 0f, 0.9f);
        }
    }

    /// <summary>
    /// Same hover feedback for the class tab button, applied only while the costume tab is shown.
    /// </summary>
    public void OverButtonClasses(bool isOvering)
    {
        if (!_isOnWardrobe) return;

        if (isOvering)
        {
            buttonClassesImage.color = Color.white;
            buttonClassesText.color = Color.black;
        }
        else
        {
            buttonClassesImage.color = new Color(0.9f, 0.9f, 0.9f, 0.75f);
            buttonClassesText.color = new Color(0f, 0f, 0f, 0.9f);
        }
    }

    /// <summary>
    /// Switching tabs rebuilds that tab's grid from scratch, which replaces matrix and _slotsList
    /// and resets the cursor, then restores the equipped sprite.
    /// </summary>
    public void Costumes_Click()
    {
        if (_isOnWardrobe) return;

        _isOnWardrobe = true;
        UpdateTabs();
        ownedGO.SetActive(true);
        classesGO.SetActive(false);

        PopulateGrid();
        SetSpriteCharacter();
    }

    public void Classes_Click()
    {
        if (!_isOnWardrobe) return;
        _isOnWardrobe = false;
        UpdateTabs();
        ownedGO.SetActive(false);
        classesGO.SetActive(true);

        PopulateGridClasses();
        SetSpriteCharacter();
    }

    #endregion

    #region Populate

    /// <summary>
    /// Costume grid: every unlocked entry becomes an owned slot, default costumes and class skins
    /// included. A locked entry becomes a shop slot unless it is a default costume or a class skin,
    /// which are left out. Example: 4 unlocked and 3 purchasable entries give 7 slots, _rows =
    /// ceil(7 / 3) = 3 and _cols = 3.
    /// </summary>
    private void PopulateGrid() //WARDROBE
    {
        DisableOver();
        _currentGamepadPositionCol = 0;
        _currentGamepadPositionRow = 0;

        int row = 0;
        int col = 0;

        // Unity defers Destroy to the end of the frame, so the old children still exist while the
        // new slots are added.
        foreach (Transform child in slotsContainerOwned)
        {
            Destroy(child.gameObject);
        }

        _slotsList = new List<WardrobeSlot>();

        List<CustomizationDatabaseEntry> owned = new List<CustomizationDatabaseEntry>();
        List<CustomizationDatabaseEntry> notOwned = new List<CustomizationDatabaseEntry>();

        foreach (var custom in GameController.databasesController.customizationDatabase.customizations)
        {
            if (GameController.IsCustomizationUnlocked(custom.id))
            {
                owned.Add(custom);
            }
            else if (!custom.isDefaultCustom && !custom.isClassSkin)
            {
                notOwned.Add(custom);
            }
        }

        _rows = Mathf.CeilToInt((float)(owned.Count + notOwned.Count) / _maxPerLine);
        // Fewer than three slots narrow the grid to that count, so 2 slots give a 1 by 2 matrix;
        // three or more use _maxPerLine columns.
        _cols = (owned.Count + notOwned.Count) > (_maxPerLine - 1) ? _maxPerLine : (owned.Count + notOwned.Count);
        matrix = new UIElement_Clickable[_rows, _cols];

        // Owned slots fill the grid first, and shop slots continue from the same row and col, so
        // they follow directly after them.
        foreach (var custom in owned)
        {
            var slot = Instantiate(prefabSlot, slotsContainerOwned);
            slot.PopulateOwnedSlot(custom, this);
            _slotsList.Add(slot);

            matrix[row, col] = slot.GetComponent<UIElement_Clickable>();

            col++;
            if (col >= _cols)
            {
                col = 0;
                row++;
            }
        }

        foreach (var custom in notOwned)
        {
            var slot = Instantiate(prefabSlot, slotsContainerOwned);
            slot.PopulateShopSlot(custom, this);
            _slotsList.Add(slot);

            matrix[row, col] = slot.GetComponent<UIElement_Clickable>();

            col++;
            if (col >= _cols)
            {
                col = 0;
                row++;
            }
        }

        // Gamepad users get the first cell highlighted at once and the info panel after
        // EnableOverDelayed's wait; mouse users get neither until they hover.
        if (hud_Controller.playerAssociated != null)
        {
            if (!hud_Controller.playerAssociated.isCoopPlayer)
            {
                if (GameController.playerIsPlayingWithGamepad)
                {
                    matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
                    StartCoroutine(EnableOverDelayed());
                }
            }
            else
            {
                matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
                StartCoroutine(EnableOverDelayed());
            }
        }
    }

    /// <summary>
    /// Class grid: the Default class is always the first owned slot. Each database class found in
    /// GameController.classesUnlocked is owned, and any other class except Default becomes a shop
    /// slot. Sizing and placement follow PopulateGrid.
    /// </summary>
    private void PopulateGridClasses()
    {
        DisableOver();
        _currentGamepadPositionCol = 0;
        _currentGamepadPositionRow = 0;

        int row = 0;
        int col = 0;

        foreach (Transform child in slotsContainerClasses)
        {
            Destroy(child.gameObject);
        }

        _slotsList = new List<WardrobeSlot>();

        List<ClassType> owned = new List<ClassType>();
        List<ClassType> notOwned = new List<ClassType>();
        owned.Add(ClassType.Default);

        foreach (var charClass in GameController.databasesController.classDatabase.classes)
        {
            if (GameController.classesUnlocked.Find(x => x.classType == charClass.classType) != null)
            {
                owned.Add(charClass.classType);
            }
            else if (charClass.classType != ClassType.Default)
            {
                notOwned.Add(charClass.classType);
            }
        }

        _rows = Mathf.CeilToInt((float)(owned.Count + notOwned.Count) / _maxPerLine);
        _cols = (owned.Count + notOwned.Count) > (_maxPerLine - 1) ? _maxPerLine : (owned.Count + notOwned.Count);
        matrix = new UIElement_Clickable[_rows, _cols];

        foreach (ClassType custom in owned)
        {
            var slot = Instantiate(prefabSlot, slotsContainerClasses);
            slot.PopulateOwnedSlot(custom, this);
            _slotsList.Add(slot);

            matrix[row, col] = slot.GetComponent<UIElement_Clickable>();

            col++;
            if (col >= _cols)
            {
                col = 0;
                row++;
            }
        }

        foreach (ClassType custom in notOwned)
        {
            var slot = Instantiate(prefabSlot, slotsContainerClasses);
            slot.PopulateShopSlot(custom, this);
            _slotsList.Add(slot);

            matrix[row, col] = slot.GetComponent<UIElement_Clickable>();

            col++;
            if (col >= _cols)
            {
                col = 0;
                row++;
            }
        }

        if (hud_Controller.playerAssociated != null)
        {
            if (!hud_Controller.playerAssociated.isCoopPlayer)
            {
                if (GameController.playerIsPlayingWithGamepad)
                {
                    matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
                    StartCoroutine(EnableOverDelayed());
                }
            }
            else
            {
                matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
                StartCoroutine(EnableOverDelayed());
            }
        }
    }

    /// <summary>
    /// With an entry, previews that entry's sprite. With none, shows the equipped costume of the
    /// player owning this HUD, main or coop; if the HUD player is neither, the image is left as it
    /// was.
    /// </summary>
    private void SetSpriteCharacter(CustomizationDatabaseEntry customization = null)
    {
        if (customization)
        {
            characterImage.sprite = customization.uiSprite;
        }
        else
        {
            if (hud_Controller.playerAssociated == GameController.player)
            {
                var customizationInfo = GameController.databasesController.GetCustomizationById(GameController.currentCustomization);
                characterImage.sprite = customizationInfo.uiSprite;
            }
            else if (GameController.coopPlayer && hud_Controller.playerAssociated == GameController.coopPlayer)
            {
                var customizationInfo = GameController.databasesController.GetCustomizationById(GameController.currentCustomizationCoop);
                characterImage.sprite = customizationInfo.uiSprite;
            }
        }
    }

    #endregion

    /// <summary>
    /// Refreshes each shown slot's selected state and resets the preview to the equipped costume.
    /// </summary>
    public void UpdateSlotSelected()
    {
        foreach (var slot in _slotsList)
        {
            slot.UpdateSelectedText();
        }

        SetSpriteCharacter();
    }

    /// <summary>
    /// Rewrites the balance and has each shown slot recolour its price against it.
    /// </summary>
    public void UpdateCurrencyValues()
    {
        currencyText.text = GameController.GetCurrencyAmount().ToString();
        foreach (var slot in _slotsList)
        {
            slot.UpdateCostColor();
        }
    }

    #region Enable/Disable Over

    /// <summary>
    /// Puts the info panel at the first slot's local position, waits 0.2 s of scaled game time,
    /// places it there again and then opens it on the cursor cell. _slotsList and matrix are read
    /// when the wait ends, so a rebuild during the wait is picked up.
    /// </summary>
    public IEnumerator EnableOverDelayed()
    {
        overGO.transform.localPosition = _slotsList[0].transform.localPosition;
        yield return new WaitForSeconds(0.2f);
        overGO.transform.localPosition = _slotsList[0].transform.localPosition;
        EnableOver(matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].GetComponent<WardrobeSlot>());
    }

    /// <summary>
    /// Fills the info panel for a hovered or selected slot. It moves the panel onto the slot,
    /// scales it to 1.4 under the same condition as OnEnable, and picks class or costume texts. It
    /// then shows a buy prompt for unowned shop slots or a select prompt for owned slots not
    /// currently in use.
    /// </summary>
    public void EnableOver(WardrobeSlot slot)
    {
        overGO.transform.position = slot.transform.position;

        if (SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.scaleIndex == 2 && GameController.coopPlayer == null)
        {
            overGO.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        }
        else
        {
            overGO.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        if (slot.isClass)
        {
            over_buyText.text = GameStrings.GetUIString("Wardrobe_Class_Buy");
            over_selectText.text = GameStrings.GetUIString("Wardrobe_Class_Select");

            // The Default class uses fixed string keys; other classes use their identifier and the
            // identifier plus _Desc.
            if (slot.classType == ClassType.Default)
            {
                over_nameText.text = GameStrings.GetUIString("Default_Class");
                over_descText.text = GameStrings.GetUIString("Default_Class_Desc");
            }
            else
            {
                over_nameText.text = GameStrings.GetUIString(slot.classEntry.classStringIdentifier);
                over_descText.text = GameStrings.GetUIString(slot.classEntry.classStringIdentifier + "_Desc");
            }

            // Each prompt is sized and then shown, hidden and shown again, with a size fix before
            // each toggle, ending active; the same pattern repeats for every prompt below.
            if (slot.isSlotInShop && !slot.isOwned)
            {
                GameController.Fix_Size_For_Content(over_buyGO);
                over_buyGO.SetActive(true);

                GameController.Fix_Size_For_Content(over_buyGO);
                over_buyGO.SetActive(false);

                GameController.Fix_Size_For_Content(over_buyGO);
                over_buyGO.SetActive(true);

                // The Default class always gets noCurrencyColor; any other class shows white text
                // only when the balance covers GetCostAmount.
                if (slot.classType != ClassType.Default && GameController.HasEnoughCurrency(slot.GetCostAmount()))
                {
                    over_buyText.color = Color.white;
                }
                else
                {
                    over_buyText.color = noCurrencyColor;
                }
            }
            else if (!slot.isSlotInShop && hud_Controller.playerAssociated.playerInformation.currentClassType != slot.classType)
            {
                GameController.Fix_Size_For_Content(over_selectGO);
                over_selectGO.SetActive(true);

                GameController.Fix_Size_For_Content(over_selectGO);
                over_selectGO.SetActive(false);

                GameController.Fix_Size_For_Content(over_selectGO);
                over_selectGO.SetActive(true);
            }

            // Default previews the equipped costume; other classes preview the slot's
            // customization.
            if (slot.classType == ClassType.Default)
                SetSpriteCharacter();
            else
                SetSpriteCharacter(slot.customization);
        }
        else
        {
            over_buyText.text = GameStrings.GetUIString("Wardrobe_Buy");
            over_selectText.text = GameStrings.GetUIString("Wardrobe_Select");
            over_nameText.text = GameStrings.GetUIString(slot.customization.customName);
            over_descText.text = GameStrings.GetUIString(slot.customization.customName + "_Desc");

            if (slot.isSlotInShop && !slot.isOwned)
            {
                GameController.Fix_Size_For_Content(over_buyGO);
                over_buyGO.SetActive(true);

                GameController.Fix_Size_For_Content(over_buyGO);
                over_buyGO.SetActive(false);

                GameController.Fix_Size_For_Content(over_buyGO);
                over_buyGO.SetActive(true);

                if (GameController.HasEnoughCurrency(slot.GetCostAmount()))
                {
                    over_buyText.color = Color.white;
                }
                else
                {
                    over_buyText.color = noCurrencyColor;
                }
            }
            else if (!slot.isSlotInShop)
            {
                // The worn costume is checked against the main or coop player's current costume,
                // whichever owns this HUD; for neither player no select prompt appears.
                if (hud_Controller.playerAssociated == GameController.player)
                {
                    if (GameController.GetCurrentCustomization() != slot.customization.id)
                    {
                        GameController.Fix_Size_For_Content(over_selectGO);
                        over_selectGO.SetActive(true);

                        GameController.Fix_Size_For_Content(over_selectGO);
                        over_selectGO.SetActive(false);

                        GameController.Fix_Size_For_Content(over_selectGO);
                        over_selectGO.SetActive(true);
                    }
                }
                else if (GameController.coopPlayer && hud_Controller.playerAssociated == GameController.coopPlayer)
                {
                    if (GameController.GetCurrentCustomizationCoop() != slot.customization.id)
                    {
                        GameController.Fix_Size_For_Content(over_selectGO);
                        over_selectGO.SetActive(true);

                        GameController.Fix_Size_For_Content(over_selectGO);
                        over_selectGO.SetActive(false);

                        GameController.Fix_Size_For_Content(over_selectGO);
                        over_selectGO.SetActive(true);
                    }
                }
            }

            SetSpriteCharacter(slot.customization);
        }


        // Name and description are sized while the panel is toggled on, off and on, so the panel
        // ends visible.
        GameController.Fix_Size_For_Content(over_nameText.gameObject);
        overGO.SetActive(true);

        GameController.Fix_Size_For_Content(over_descText.gameObject);
        overGO.SetActive(false);

        GameController.Fix_Size_For_Content(over_nameText.gameObject);
        overGO.SetActive(true);

        GameController.Fix_Size_For_Content(over_descText.gameObject);
    }

    /// <summary>
    /// Hides the panel and both prompts, resets the buy text colour, and returns any preview to the
    /// equipped costume; each grid rebuild calls it first.
    /// </summary>
    public void DisableOver()
    {
        overGO.SetActive(false);
        over_buyGO.SetActive(false);
        over_selectGO.SetActive(false);
        over_buyText.color = Color.white;

        SetSpriteCharacter();
    }

    #endregion

    #region Other

    /// <summary>
    /// Leaves the costume tab active for the next opening and hands the close to Wardrobe.instance
    /// for this HUD's player.
    /// </summary>
    public void CloseWindow()
    {
        _isOnWardrobe = true;
        ownedGO.SetActive(true);
        classesGO.SetActive(false);
        Wardrobe.instance.CloseWindowAction(hud_Controller.playerAssociated);
    }


    /// <summary>
    /// Hides the panel before recolouring prices, because its buy colour was set from the old
    /// balance.
    /// </summary>
    private void CurrencyChangedEvent()
    {
        DisableOver();
        UpdateCurrencyValues();
    }

    /// <summary>
    /// A costume change rebuilds the costume grid while it is shown, which resets the gamepad
    /// cursor to the first cell.
    /// </summary>
    private void CostumeChangedEvent()
    {
        DisableOver();
        // On the class tab only the panel is hidden.
        if (_isOnWardrobe)
        {
            PopulateGrid();
        }
    }

    /// <summary>
    /// Rebuilds the class grid only when the flag is true, whichever tab is shown; otherwise only
    /// the panel is hidden.
    /// </summary>
    private void ClassChangedEvent(bool unlockedClass)
    {
        DisableOver();
        if (unlockedClass)
        {
            PopulateGridClasses();
        }
    }
    #endregion

    #region GamePad

    /// <summary>
    /// The wait uses unscaled time, so binding still happens when timeScale is 0.
    /// </summary>
    private IEnumerator WaitForGamepadControls()
    {
        yield return new WaitForSecondsRealtime(0.05f);
        SetGamePadControls();
    }

    private IEnumerator CanClickDelay()
    {
        _canClick = false;
        yield return new WaitForSecondsRealtime(0.1f);
        _canClick = true;
    }

    /// <summary>
    /// Looks up each navigation action by name, skips any the PlayerInput lacks, and binds the
    /// rest; OnDisable unbinds the same handlers. It ends by allowing input at once, which at 0.05
    /// s comes before CanClickDelay's 0.1 s.
    /// </summary>
    public void SetGamePadControls()
    {
        _currentGamepadPositionRow = 0;
        _currentGamepadPositionCol = 0;

        _upAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Up"));
        _downAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Down"));
        _rightAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Right"));
        _leftAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Left"));

        _rsAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("RS"));
        _lsAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("LS"));
        _aAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("A"));

        if (_upAction != null)
        {
            _upAction.performed += UpAction;
            _upAction.Enable();
        }

        if (_downAction != null)
        {
            _downAction.performed += DownAction;
            _downAction.Enable();
        }

        if (_rightAction != null)
        {
            _rightAction.performed += RightAction;
            _rightAction.Enable();
        }

        if (_leftAction != null)
        {
            _leftAction.performed += LeftAction;
            _leftAction.Enable();
        }


        if (_rsAction != null)
        {
            _rsAction.performed += RsAction;
            _rsAction.Enable();
        }

        if (_lsAction != null)
        {
            _lsAction.performed += LsAction;
            _lsAction.Enable();
        }

        if (_aAction != null)
        {
            _aAction.performed += AAction;
            _aAction.Enable();
        }

        _currentGamepadPositionRow = 0;
        _currentGamepadPositionCol = 0;
        _canClick = true;
    }

    /// <summary>
    /// Moves the cursor one row up, wrapping from the top to the last row; if that cell is an empty
    /// tail cell, it steps to the row above. Example with 7 slots: from [0,2], row 2 is empty at
    /// column 2, so the cursor lands on [1,2].
    /// </summary>
    private void UpAction(InputAction.CallbackContext obj)
    {
        if (!_canClick) return;

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerExitGamePad();

        if (_currentGamepadPositionRow == 0)
        {
            _currentGamepadPositionRow = _rows - 1;
        }
        else
        {
            _currentGamepadPositionRow--;
        }

        if (matrix[_currentGamepadPositionRow, _currentGamepadPositionCol] == null)
        {
            _currentGamepadPositionRow = _rows - 2;
        }

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
    }

    /// <summary>
    /// Moves down, wrapping to row 0 at the bottom or whenever the next cell is empty. With 7
    /// slots, [1,1] goes to [0,1] because [2,1] is empty.
    /// </summary>
    private void DownAction(InputAction.CallbackContext obj)
    {
        if (!_canClick) return;

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerExitGamePad();

        if (_currentGamepadPositionRow == _rows - 1)
        {
            _currentGamepadPositionRow = 0;
        }
        else
        {
            _currentGamepadPositionRow++;
        }

        if (matrix[_currentGamepadPositionRow, _currentGamepadPositionCol] == null)
        {
            _currentGamepadPositionRow = 0;
        }

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
    }

    /// <summary>
    /// Moves left, wrapping from column 0 to the last column. An empty cell there can only be in
    /// the last row, whose final filled column is count % 3 - 1. Example: with 8 slots, from [2,0]
    /// the cursor wraps to empty [2,2] and lands on column 8 % 3 - 1 = 1.
    /// </summary>
    private void LeftAction(InputAction.CallbackContext obj)
    {
        if (!_canClick) return;

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerExitGamePad();

        if (_currentGamepadPositionCol == 0)
        {
            _currentGamepadPositionCol = _cols - 1;
        }
        else
        {
            _currentGamepadPositionCol--;
        }

        int elementCount = 0;
        foreach (var element in matrix)
        {
            if (element != null) elementCount++;
        }

        if (matrix[_currentGamepadPositionRow, _currentGamepadPositionCol] == null)
        {
            _currentGamepadPositionCol = (elementCount % 3) - 1;
        }

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
    }

    /// <summary>
    /// Moves right, wrapping to column 0 at the edge or when the next cell is empty; with 7 slots,
    /// [2,0] stays at [2,0].
    /// </summary>
    private void RightAction(InputAction.CallbackContext obj)
    {
        if (!_canClick) return;

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerExitGamePad();

        if (_currentGamepadPositionCol == _cols - 1)
        {
            _currentGamepadPositionCol = 0;
        }
        else
        {
            _currentGamepadPositionCol++;
        }

        if (matrix[_currentGamepadPositionRow, _currentGamepadPositionCol] == null)
        {
            _currentGamepadPositionCol = 0;
        }

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerEnterGamePad();
    }

    private void CloseAction(InputAction.CallbackContext obj)
    {
        if (!_canClick) return;
        CloseWindow();
    }

    /// <summary>
    /// The right and left shoulder actions behave the same way: each toggles the tab through its
    /// click handler, which rebuilds that grid, and then hides the panel.
    /// </summary>
    private void RsAction(InputAction.CallbackContext obj)
    {
        if (!_canClick) return;
        _currentGamepadPositionCol = 0;
        _currentGamepadPositionRow = 0;

        switch (_gamepadState)
        {
            case WardrobeGamepadState.Wardrobe:
                Classes_Click();
                _gamepadState = WardrobeGamepadState.Classes;
                break;
            case WardrobeGamepadState.Classes:
                Costumes_Click();
                _gamepadState = WardrobeGamepadState.Wardrobe;
                break;
            default:
                // Only the two tab states exist, so any other value throws.
                throw new ArgumentOutOfRangeException();
        }

        DisableOver();
    }

    private void LsAction(InputAction.CallbackContext obj)
    {
        if (!_canClick) return;
        _currentGamepadPositionCol = 0;
        _currentGamepadPositionRow = 0;

        switch (_gamepadState)
        {
            case WardrobeGamepadState.Wardrobe:
                Classes_Click();
                _gamepadState = WardrobeGamepadState.Classes;
                break;
            case WardrobeGamepadState.Classes:
                Costumes_Click();
                _gamepadState = WardrobeGamepadState.Wardrobe;
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        DisableOver();
    }

    /// <summary>
    /// Presses the cursor cell as a click, then blocks all input for 0.1 s of unscaled time.
    /// </summary>
    private void AAction(InputAction.CallbackContext obj)
    {
        if (!_canClick) return;

        matrix[_currentGamepadPositionRow, _currentGamepadPositionCol].PointerDownGamePad();

        StartCoroutine(CanClickDelay());
    }

    private IEnumerator ClickFirstSlot()
    {
        yield return new WaitForSecondsRealtime(0.01f);
    }

    #endregion

    /// <summary>
    /// Detaches from the static GameController events, which would otherwise keep calling into this
    /// destroyed component.
    /// </summary>
    private void OnDestroy()
    {
        GameController.OnCurrencyChanged -= CurrencyChangedEvent;
        GameController.OnCostumeChanged -= CostumeChangedEvent;
        GameController.OnClassChanged -= ClassChangedEvent;
    }

    /// <summary>
    /// Stops any running hold coroutine and clears the hold animation flag. It unbinds every bound
    /// action so the next OnEnable binds without duplicates, then resets the cursor and the panel.
    /// </summary>
    private void OnDisable()
    {
        if (holdCoroutine != null)
        {
            StopCoroutine(holdCoroutine);
            holdCoroutine = null;
        }

        holdButton.SetBool("isHolding", false);

        if (_closeAction != null)
        {
            _closeAction.performed -= CloseAction;
            _closeAction.Disable();
        }

        if (_upAction != null)
        {
            _upAction.performed -= UpAction;
            _upAction.Disable();
        }

        if (_downAction != null)
        {
            _downAction.performed -= DownAction;
            _downAction.Disable();
        }

        if (_rightAction != null)
        {
            _rightAction.performed -= RightAction;
            _rightAction.Disable();
        }

        if (_leftAction != null)
        {
            _leftAction.performed -= LeftAction;
            _leftAction.Disable();
        }

        if (_rsAction != null)
        {
            _rsAction.performed -= RsAction;
            _rsAction.Disable();
        }

        if (_lsAction != null)
        {
            _lsAction.performed -= LsAction;
            _lsAction.Disable();
        }

        if (_aAction != null)
        {
            _aAction.performed -= AAction;
            _aAction.Disable();
        }

        _currentGamepadPositionRow = 0;
        _currentGamepadPositionCol = 0;
        DisableOver();
    }
}
