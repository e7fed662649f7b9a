/*
 * Drives the main menu's start flow: choosing a save slot, choosing a game mode, creating or
 * loading the save through SaveStateBehaviour, and playing the intro before switching to
 * GameScene. A slot click arrives at SaveSlotClicked. If the slot's .sav file exists, it loads
 * that file. If not, it either opens the tutorial popup or calls NewGame directly. Both routes
 * start LoadingScreenToScene, which plays 22 seconds of intro and then hands off to LoadGameLevel
 * for a 2.1 second fade and a synchronous scene load. While the intro runs, canSkipLoading lets
 * the SkipLoading input jump straight to LoadGameLevel, and the hover and lock methods restyle the
 * three mode-picker cards through parallel sets of Image and text fields.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using MyBox;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class ButtonMenu : MonoBehaviour
{
    /// <summary>
    /// Mode chosen in the picker by the Start...Mode methods. SaveSlotClicked reads it only for a
    /// slot with no save file, because a loaded save carries its own mode.
    /// </summary>
    public GameMode gameMode;
    
    public ParticleSystem Glow;
    public ParticleSystem Bats01;
    public ParticleSystem Bats02;
    public Animator MenuAnim;
    public Animator MenuAnim02;
    public Animator CamAnim;
    public GameObject PlayerOBJ;
    public GameObject EyesOBJ;
    
    public GameObject layoutButtons;
    public GameObject logo;
    public GameObject version;
    public GameObject tipSkip;
    public GameObject loadingTextAfterAnimation;
    public GameObject loadingScreen;
    public GameObject saveSlots;
    public UIElement_Clickable continueButton;

    public PlayerInput playerInput;
    /// <summary>
    /// Looked up by name from playerInput in OnEnable. SkipAction only acts on it while
    /// canSkipLoading is true.
    /// </summary>
    InputAction _skipAction;

    public Slider sliderLoading;
    public TextMeshProUGUI textLoading;
    /// <summary>
    /// Set true when LoadingScreenToScene starts and cleared by SkipAction after it acts.
    /// </summary>
    private bool canSkipLoading;
    /// <summary>
    /// Handle to the running LoadingScreenToScene coroutine, kept so that SkipAction can stop it
    /// before its 22 second wait ends.
    /// </summary>
    private Coroutine loadingCoroutine;
    private AsyncOperation loadingOperation;

    public MenuTutorialPopup menuTutorialPopup;
    public GameObject gameModePicker;
    
    [Separator("Game Mode Objects")]
    public Sprite bossBgSprite;
    public Sprite classicBgSprite;
    public Sprite pacifistBgSprite;
    public Sprite greyBgSprite;
    
    public Sprite bossImageSprite_on;
    public Sprite bossImageSprite_off;
    public Sprite classicImageSprite_on;
    public Sprite pacifistImageSprite_on;
    public Sprite pacifistImageSprite_off;
    
    public Image frameBoss;
    public Image imageBoss;
    public TextMeshProUGUI titleBoss;
    public TextMeshProUGUI descBoss;
    public Image decor1Boss;
    public Image decor2Boss;
    public GameObject selectKeyBoss;
    public GameObject lockedBoss;
    public GameObject lockedTextBoss;
    
    public Image frameClassic;
    public Image imageClassic;
    public TextMeshProUGUI titleClassic;
    public TextMeshProUGUI descClassic;
    public Image decor1Classic;
    public Image decor2Classic;
    public GameObject selectKeyClassic;
    
    public Image framePacifist;
    public Image imagePacifist;
    public TextMeshProUGUI titlePacifist;
    public TextMeshProUGUI descPacifist;
    public Image decor1Pacifist;
    public Image decor2Pacifist;
    public GameObject selectKeyPacifist;
    public GameObject lockedPacifist;
    public GameObject lockedTextPacifist;
    
    private void OnEnable()
    {
        // The PlayerInput action set must contain an action named exactly SkipLoading, because
        // FirstOrDefault yields null when no name matches and the subscription below needs a real
        // action.
        _skipAction = playerInput.actions.FirstOrDefault(x => x.name.Equals("SkipLoading"));
        _skipAction.performed += SkipAction;
        _skipAction.Enable();
    }

    private void OnDisable()
    {
        // Removes the same handler that OnEnable added, so a disabled menu no longer reacts to
        // skip presses.
        _skipAction.performed -= SkipAction;
        _skipAction.Disable();
    }

    /// <summary>
    /// Stops the intro coroutine before its wait finishes and starts the fade and scene load at
    /// once, cutting the rest of the 22 second intro. Clearing the flag afterwards keeps a second
    /// press from starting another load.
    /// </summary>
    private void SkipAction(InputAction.CallbackContext obj)
    {
        if (canSkipLoading)
        {
            StopCoroutine(loadingCoroutine);
            StartCoroutine(LoadGameLevel("GameScene"));
            canSkipLoading = false;
        }
    }

    private void Start()
    {
        var save = SaveStateBehaviour.instance.gameStateSave;
        if (save is {newGame: true})
        {
        }
    }
    
    /// <summary>
    /// Creates the save for the current slot through SaveStateBehaviour, with the given mode and
    /// tutorial flag, then starts the intro and loading sequence. Called from SaveSlotClicked for
    /// empty slots and from MenuTutorialPopup.
    /// </summary>
    public void NewGame(bool withTutorials, GameMode gameMode)
    {
        saveSlots.SetActive(false);
        SaveStateBehaviour.instance.CreateNewFile(gameMode, withTutorials);
        loadingCoroutine = StartCoroutine(LoadingScreenToScene("GameScene"));
        // Needs Camera.main to have a parent object that carries an Animator component.
        Camera.main.transform.parent.GetComponent<Animator>().speed = 1; // back to normal time
    }
    
    /// <summary>
    /// Swaps the main button layout for the save slot list, records the SaveSlots state in
    /// MainMenuController and hides its social buttons.
    /// </summary>
    public void Continue()
    {
        layoutButtons.SetActive(false);
        saveSlots.gameObject.SetActive(true);
        MainMenuController.instance.currentState = MenuState.SaveSlots;
        MainMenuController.instance.socialButtonsLayout.SetActive(false);
    }

    /// <summary>
    /// Reached from SaveSlot.ClickOnThisSlot when the slot's file exists, and from the Start...Mode
    /// methods after a mode is picked. In both cases SaveStateBehaviour.currentSaveStateName must
    /// already hold the slot's save name.
    /// </summary>
    public void SaveSlotClicked()
    {
        gameModePicker.SetActive(false);
        
        // The path is the save name plus .sav in the persistent data folder, the same form that
        // SaveSlot uses. For example, the name SaveSlotTwo maps to SaveSlotTwo.sav.
        if (System.IO.File.Exists(Application.persistentDataPath + "/" + SaveStateBehaviour.instance.currentSaveStateName + ".sav"))
        {
            saveSlots.gameObject.SetActive(false);
            SaveStateBehaviour.instance.Load();
            loadingCoroutine = StartCoroutine(LoadingScreenToScene("GameScene"));
            Camera.main.transform.parent.GetComponent<Animator>().speed = 1; // back to normal time
            
            MainMenuController.instance.currentState = MenuState.Loading;

            // An existing save keeps the mode it was created with, so the mode is read from the
            // loaded save data and not from the gameMode field. That data is read after Load has
            // run.
            switch (SaveStateBehaviour.instance.gameStateSave.gameMode)
            {
                case GameMode.Normal:
                    GameController.SetUpNormalMode();
                    break;
            
                case GameMode.Pacifist:
                    GameController.SetUpPacifistMode();
                    break;

                case GameMode.BossRush:
                    GameController.SetUpBossRushMode();
                    break;
            }
        }
        else
        {
            // For an empty slot in Normal mode, the tutorial question is asked only when at least
            // one of the three slot files already exists. With no save files at all, or in the
            // other modes, the game starts at once.
            if (ExistsAnotherSaveFile() && gameMode is GameMode.Normal)
            {
                menuTutorialPopup.gameObject.SetActive(true);
                // The popup calls back into this instance's NewGame with Normal mode and the
                // player's tutorial choice.
                menuTutorialPopup.buttonMenu = this;
                MainMenuController.instance.currentState = MenuState.TutorialPopup;
            }
            else
            {
                MainMenuController.instance.currentState = MenuState.Loading;
                // Pacifist and Boss Rush always start without tutorials. Normal reaches this
                // switch only when no slot file exists, and it then starts with tutorials.
                switch (gameMode)
                {
                    case GameMode.Normal:
                        NewGame(true, gameMode);
                        break;
                    case GameMode.Pacifist:
                    case GameMode.BossRush:
                        NewGame(false, gameMode);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Checks the three fixed slot file names and returns on the first one found. The caller has
    /// already found the current slot's file missing.
    /// </summary>
    private bool ExistsAnotherSaveFile()
    {
        
        string path = Application.persistentDataPath + "/SaveSlotOne.sav";
        string path2 = Application.persistentDataPath + "/SaveSlotTwo.sav";
        string path3 = Application.persistentDataPath + "/SaveSlotThree.sav";
        if (File.Exists(path)) return true;
        if (File.Exists(path2)) return true;
        if (File.Exists(path3)) return true;

        return false;
    }
    
    public void Exit()
    {
        Application.Quit();
    }
    
    /// <summary>
    /// Sets up the intro: the version label is hidden, the skip tip shown, the menu particles
    /// stopped, the player and eyes objects shown, and the intro and fade animations triggered. The
    /// progress display is reset to 0 percent. Skipping is allowed from the first frame of this
    /// coroutine.
    /// </summary>
    IEnumerator LoadingScreenToScene(string nameScene)
    {
        canSkipLoading = true;
        version.SetActive(false);
        tipSkip.SetActive(true);
        Glow.Stop();
        Bats01.Stop();
        Bats02.Stop();
        PlayerOBJ.SetActive(true);
        EyesOBJ.SetActive(true);
        MenuAnim.SetBool("PlayIntro", true);
        MenuAnim02.SetBool("FadeOut", true);
        CamAnim.SetBool("PlayIntro", true);
        textLoading.text = "0%";
        sliderLoading.value = 0;
        // This 22 second wait is the span during which SkipAction can cut in. When it ends, the
        // same fade and load that a skip would trigger are started here.
        yield return new WaitForSeconds(22f);
        StartCoroutine(LoadGameLevel(nameScene));
    }
    
    /// <summary>
    /// Fades the menu like LoadGameLevel, then follows an already started async load, showing its
    /// progress on the slider and text every frame until it finishes.
    /// </summary>
    IEnumerator LoadGameScene(string nameScene, AsyncOperation loadingOperation)
    {
        tipSkip.SetActive(false);
        loadingTextAfterAnimation.SetActive(true);
        MenuAnim.SetBool("FadeOut", true);
        MenuAnim02.SetBool("FadeOut", true);
        yield return new WaitForSeconds(2.1f);
        while (!loadingOperation.isDone)
        {
            // An async load that is holding activation reports progress up to 0.9, so dividing by
            // 0.9 and clamping maps that range onto 0 to 1. For example, progress 0.45 shows 50%.
            float progress = Mathf.Clamp01(loadingOperation.progress / 0.9f);
            textLoading.text = Mathf.Round(progress*100).ToString()+"%";
            sliderLoading.value = progress;
            if (loadingOperation.progress == 0.9f)
            {
                loadingOperation.allowSceneActivation = true;
            } 
            yield return null;
        }
    }
    
    /// <summary>
    /// Common end of both the timed intro and the skip. It swaps the skip tip for the loading text,
    /// fades both menu animators, waits 2.1 seconds for the fade and then loads the scene
    /// synchronously.
    /// </summary>
    IEnumerator LoadGameLevel(string nameScene)
    {
        tipSkip.SetActive(false);
        loadingTextAfterAnimation.SetActive(true);
        MenuAnim.SetBool("FadeOut", true);
        MenuAnim02.SetBool("FadeOut", true);
        yield return new WaitForSeconds(2.1f);
        SceneManager.LoadScene(nameScene);
    }
    
    /// <summary>
    /// Starts a background load with activation held back, waits 2.1 seconds, then lets the scene
    /// activate once progress reaches the 0.9 hold point.
    /// </summary>
    IEnumerator LoadYourAsyncScene(string nameScene)
    {
        var asyncLoad = SceneManager.LoadSceneAsync(nameScene);
        asyncLoad.allowSceneActivation = false;

        yield return new WaitForSeconds(2.1f);

        while (!asyncLoad.isDone)
        {
            if (asyncLoad.progress >= 0.9f)
            {
                asyncLoad.allowSceneActivation = true;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Opened for a slot with no save file. The chosen mode then returns through one of the
    /// Start...Mode methods to SaveSlotClicked.
    /// </summary>
    public void PickGameMode()
    {
        gameModePicker.SetActive(true);
        MainMenuController.instance.GameModePicker();
    }
    
    /// <summary>
    /// The mode field is set before SaveSlotClicked runs, because an empty slot starts its new game
    /// with that field. Only Normal mode also turns on the background objects listed by
    /// MainMenuController.
    /// </summary>
    public void StartNormalMode()
    {
        foreach (var obj in MainMenuController.instance.objectsBackgroundGameModes)
        {
            obj.SetActive(true);
        }
        gameMode = GameMode.Normal;
        GameController.SetUpNormalMode();
        SaveSlotClicked();
    }

    /// <summary>
    /// Same order as StartNormalMode: mode field first, then GameController setup, then
    /// SaveSlotClicked.
    /// </summary>
    public void StartPacifistMode()
    {
        gameMode = GameMode.Pacifist;
        GameController.SetUpPacifistMode();
        SaveSlotClicked();
    }

    public void StartBossRushMode()
    {
        gameMode = GameMode.BossRush;
        GameController.SetUpBossRushMode();
        SaveSlotClicked();
    }

    /// <summary>
    /// Hover highlight for a mode card, chosen by card number: 1 is Boss Rush, 2 is the classic
    /// story card and 3 is Pacifist. Any other number changes nothing.
    /// </summary>
    public void EnableOver(int gameMode)
    {
        ColorOver(true, gameMode);
    }

    private void ColorOver(bool isOnOver, int gameMode)
    {
        switch (gameMode)
        {
            case 1:
                OverBoss(isOnOver);
                break;
            case 2:
                OverStory(isOnOver);
                break;
            case 3:
                OverPacifist(isOnOver);
                break;
        }
    }
    
    /// <summary>
    /// A hovered card gets its mode's background sprite, a frame alpha of 0.3, white content and a
    /// visible select key. An unhovered card gets the grey sprite, alpha 0.1, 50 percent grey
    /// content and a hidden key. OverStory and OverPacifist apply the same values to their own
    /// cards.
    /// </summary>
    private void OverBoss(bool isOver)
    {
        if (isOver)
        {
            frameBoss.sprite = bossBgSprite;
            frameBoss.color = new Color(0.7f, 0.7f, 0.7f, 0.3f);
            imageBoss.color = Color.white;
            titleBoss.color = Color.white;
            descBoss.color = Color.white;
            decor1Boss.color = Color.white;
            decor2Boss.color = Color.white;
            selectKeyBoss.SetActive(true);
        }
        else
        {
            frameBoss.sprite = greyBgSprite;
            frameBoss.color = new Color(0.7f, 0.7f, 0.7f, 0.1f);
            imageBoss.color = new Color(0.5f, 0.5f, 0.5f);
            titleBoss.color = new Color(0.5f, 0.5f, 0.5f);
            descBoss.color = new Color(0.5f, 0.5f, 0.5f);
            decor1Boss.color = new Color(0.5f, 0.5f, 0.5f);
            decor2Boss.color = new Color(0.5f, 0.5f, 0.5f);
            selectKeyBoss.SetActive(false);
        }
    }
    
    private void OverStory(bool isOver)
    {
        if (isOver)
        {
            frameClassic.sprite = classicBgSprite;
            frameClassic.color = new Color(0.7f, 0.7f, 0.7f, 0.3f);
            imageClassic.color = Color.white;
            titleClassic.color = Color.white;
            descClassic.color = Color.white;
            decor1Classic.color = Color.white;
            decor2Classic.color = Color.white;
            selectKeyClassic.SetActive(true);
        }
        else
        {
            frameClassic.sprite = greyBgSprite;
            frameClassic.color = new Color(0.7f, 0.7f, 0.7f, 0.1f);
            imageClassic.color = new Color(0.5f, 0.5f, 0.5f);
            titleClassic.color = new Color(0.5f, 0.5f, 0.5f);
            descClassic.color = new Color(0.5f, 0.5f, 0.5f);
            decor1Classic.color = new Color(0.5f, 0.5f, 0.5f);
            decor2Classic.color = new Color(0.5f, 0.5f, 0.5f);
            selectKeyClassic.SetActive(false);
        }
    }

    private void OverPacifist(bool isOver)
    {
        if (isOver)
        {
            framePacifist.sprite = pacifistBgSprite;
            framePacifist.color = new Color(0.7f, 0.7f, 0.7f, 0.3f);
            imagePacifist.color = Color.white;
            titlePacifist.color = Color.white;
            descPacifist.color = Color.white;
            decor1Pacifist.color = Color.white;
            decor2Pacifist.color = Color.white;
            selectKeyPacifist.SetActive(true);
        }
        else
        {
            framePacifist.sprite = greyBgSprite;
            framePacifist.color = new Color(0.7f, 0.7f, 0.7f, 0.1f);
            imagePacifist.color = new Color(0.5f, 0.5f, 0.5f);
            titlePacifist.color = new Color(0.5f, 0.5f, 0.5f);
            descPacifist.color = new Color(0.5f, 0.5f, 0.5f);
            decor1Pacifist.color = new Color(0.5f, 0.5f, 0.5f);
            decor2Pacifist.color = new Color(0.5f, 0.5f, 0.5f);
            selectKeyPacifist.SetActive(false);
        }
    }

    /// <summary>
    /// When locked, the boss and pacifist cards are restyled here; unlocking swaps both images on,
    /// shows the descriptions and resets all three cards to unhovered.
    /// </summary>
    public void LockedModes(bool areLocked)
    {
        if (areLocked)
        {
            // Boss Mode locked
            frameBoss.sprite = greyBgSprite;
            // Locked cards keep the grey sprite but use the brighter 0.3 frame alpha and white
            // content, showing the off image and the lock overlays in place of a description and
            // select key.
            frameBoss.color = new Color(0.7f, 0.7f, 0.7f, 0.3f);
            imageBoss.sprite = bossImageSprite_off;
            imageBoss.color = Color.white;
            titleBoss.color = Color.white;
            descBoss.color = Color.white;
            descBoss.gameObject.SetActive(false);
            decor1Boss.color = Color.white;
            decor2Boss.color = Color.white;
            selectKeyBoss.SetActive(false);
            lockedBoss.SetActive(true);
            lockedTextBoss.SetActive(true);

            // Pacifist Mode locked
            framePacifist.sprite = greyBgSprite;
            framePacifist.color = new Color(0.7f, 0.7f, 0.7f, 0.3f);
            imagePacifist.sprite = pacifistImageSprite_off;
            imagePacifist.color = Color.white;
            titlePacifist.color = Color.white;
            descPacifist.color = Color.white;
            descPacifist.gameObject.SetActive(false);
            decor1Pacifist.color = Color.white;
            decor2Pacifist.color = Color.white;
            selectKeyPacifist.SetActive(false);
            lockedPacifist.SetActive(true);
            lockedTextPacifist.SetActive(true);
        }
        else
        {
            // unlock images
            imageBoss.sprite = bossImageSprite_on;
            imagePacifist.sprite = pacifistImageSprite_on;
            
            lockedBoss.SetActive(false);
            lockedTextBoss.SetActive(false);
            lockedPacifist.SetActive(false);
            lockedTextPacifist.SetActive(false);
            
            descBoss.gameObject.SetActive(true);
            descPacifist.gameObject.SetActive(true);
            DisableOver(1);
            DisableOver(2);
            DisableOver(3);
        }
    }

    /// <summary>
    /// Counterpart of EnableOver, using the same card numbers, that returns a card to the unhovered
    /// grey style.
    /// </summary>
    public void DisableOver(int gameMode)
    {
        ColorOver(false, gameMode);
    }
}
