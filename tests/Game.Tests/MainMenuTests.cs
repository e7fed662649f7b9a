/*
 * MenuTestsWorld builds the main menu in code. Off and Hidden make inactive objects, Fill gives
 * unset GameObject and component fields fresh objects, and MainMenu wires the menu, its buttons,
 * its input and the first save slot, activating them last. WriteSave writes a save file for a
 * slot. MainMenuTests records each loaded scene's name and drives the menu through new game,
 * continue, the tutorial popup, gamepad navigation and exit, checking menu states, written saves
 * and when the game scene loads.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.MenuTestsWorld;

namespace Game.Tests
{
    // What the menu scenes hold, made in code: the references that the inspector sets, and (Fill) a
    // fresh object for each engine object or GameObject field left unset.
    internal static class MenuTestsWorld
    {
        // A component on an inactive object: nothing of it wakes until the test activates it.
        internal static T Off<T>(string name = null) where T : Component
        {
            var go = new GameObject(name ?? typeof(T).Name);
            go.SetActive(false);
            return go.AddComponent<T>();
        }

        /// <summary>
        /// An inactive GameObject for a panel that starts hidden.
        /// </summary>
        internal static GameObject Hidden(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        internal static T Fill<T>(T component) where T : Component
        {
            // Only public instance fields are visited; a field already set, one whose type lies
            // outside the engine assembly, or a PlayerInput is left alone, so the caller's
            // references stay and no second PlayerInput is made.
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.GetValue(component) != null || f.FieldType.Assembly != typeof(GameObject).Assembly || f.FieldType == typeof(PlayerInput)) continue;
                // A GameObject field gets a new active object named after it, and a component
                // field gets a new object with that component, which wakes as it is added; other
                // engine types, such as assets, stay null.
                if (f.FieldType == typeof(GameObject)) f.SetValue(component, new GameObject(f.Name));
                else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(component, new GameObject(f.Name).AddComponent(f.FieldType));
            }
            return component;
        }

        // The main menu: the save state kept from the boot, the camera rig, the menu and its buttons
        // (its PlayerInput's controls changes and lost devices wired to the menu), and save slot one
        // under the hidden save slots panel.
        internal static (MainMenuController menu, ButtonMenu buttons, SaveSlot slot) MainMenu()
        {
            new GameObject("SaveState").AddComponent<SaveStateBehaviour>();
            // Tagged MainCamera so Camera.main finds it; it hangs under a rig with an Animator.
            var camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();
            camera.transform.SetParent(new GameObject("CameraRig").AddComponent<Animator>().transform);

            // Kept inactive until its actions are set, so it never wakes without them.
            var input = Off<PlayerInput>("MenuInput");
            input.actions = new GameControlsInputActions().asset;
            input.gameObject.SetActive(true);
            var buttons = Off<ButtonMenu>();
            buttons.playerInput = input;
            buttons.menuTutorialPopup = Off<MenuTutorialPopup>();
            buttons.saveSlots = Hidden("SaveSlots");
            buttons.gameModePicker = Hidden("GameModePicker");
            // Run after the explicit fields, so Fill only fills what is still unset.
            Fill(buttons);

            var menu = Off<MainMenuController>();
            menu.buttonMenu = buttons;
            menu.menuInput = menu.menuPlayerInput = input;
            // Control-scheme changes and lost devices on the menu input reach the menu's handlers.
            input.onControlsChanged += menu.OnDeviceChange;
            input.onDeviceLost += menu.OnDeviceLost;
            menu.menuElements = new List<UIElement_Clickable> { Off<UIElement_Clickable>("NewGame"), Off<UIElement_Clickable>("Options"), Off<UIElement_Clickable>("Exit") };
            menu.optionsElements = new List<GameObject> { Off<UIElement_Clickable>("Video").gameObject };
            menu.closeButton = Off<UIElement_Clickable>("Close");
            // Three mode buttons; the tests read the first and third to see whether the extra
            // modes are locked.
            menu.gameModes = new List<UIElement_Clickable> { Off<UIElement_Clickable>(), Off<UIElement_Clickable>(), Off<UIElement_Clickable>() };
            Fill(menu);

            var slot = Off<SaveSlot>("SaveSlotOne");
            slot.slot = 1;
            slot.saveName = "SaveSlotOne";
            // The slot is filled while inactive, then parented under the hidden panel and
            // activated, so it stays hidden until the panel shows.
            Fill(slot);
            slot.transform.SetParent(buttons.saveSlots.transform);
            slot.gameObject.SetActive(true);

            // The menu wakes before the buttons, once everything it refers to exists.
            menu.gameObject.SetActive(true);
            buttons.gameObject.SetActive(true);
            return (menu, buttons, slot);
        }

        // A press and release of a control through the Input System stand-in.
        internal static void Press(string control)
        {
            InputSystem.SetControl(control, 1);
            InputSystem.SetControl(control, 0);
        }

        internal static void WriteSave(string slotName, GameMode mode, int day)
        {
            // Marked as having finished the tutorial, with the given mode and day.
            var save = new GameStateSave { gameMode = mode, finishedTutorial = true };
            save.gameStateSerializable.currentDay = day;
            SaveSystem.SaveGameStateWithJson(save, slotName);
        }
    }

    public class MainMenuTests : EngineTest
    {
        string loaded;

        public MainMenuTests()
        {
            // Records the name of each scene loaded, so the tests can tell whether and when the
            // game scene came.
            SceneManager.sceneLoaded += (scene, mode) => loaded = scene.name;
            // A static shared across tests; each test starts on keyboard.
            GameController.playerIsPlayingWithGamepad = false;
        }

        [Fact]
        public void NewGameInAnEmptySlotWritesTheSaveAndLoadsGameSceneAfterTheIntro()
        {
            var (menu, buttons, slot) = MainMenu();
            // With no save at all, the extra game modes are locked and their buttons disabled.
            EngineLoop.Run(1f);
            Assert.True(menu.gameModesLocked);
            Assert.False(menu.gameModes[0].enabled || menu.gameModes[2].enabled);

            buttons.Continue();
            Assert.Equal(MenuState.SaveSlots, menu.currentState);
            Assert.True(slot.slotEmpty.gameObject.activeSelf);
            slot.ClickOnThisSlot();
            Assert.Equal(MenuState.GameModePicker, menu.currentState);
            Assert.True(buttons.gameModePicker.activeSelf);
            EngineLoop.Run(0.3f);
            // Even from position 1, moving right stays at 1 while the other modes are locked.
            menu._currentPosition = 1;
            menu.RightClicked();
            Assert.Equal(1, menu._currentPosition);

            buttons.StartNormalMode();
            Assert.Equal(MenuState.Loading, menu.currentState);
            // The new save is already written when loading starts, as a new game that keeps the
            // tutorials.
            GameStateSave save = SaveSystem.LoadGameStateWithJson("SaveSlotOne");
            Assert.True(save.newGame);
            Assert.False(save.skipTutorials);

            // Time so far is 1.3 seconds; at 24.3 no scene has loaded, and the load comes within
            // two more, with the clock between 25.4 and 25.5.
            EngineLoop.Run(23f);
            Assert.Null(loaded);
            Assert.True(EngineLoop.RunUntil(() => loaded != null, 2f));
            Assert.Equal("GameScene", loaded);
            Assert.InRange(Time.time, 25.4f, 25.5f);
        }

        [Fact]
        public void ContinuingASavedSlotLoadsItsSaveAndModeAndTheSkipKeyCutsTheIntroShort()
        {
            WriteSave("SaveSlotOne", GameMode.Pacifist, 5);
            GameController.GameMode = GameMode.Normal;
            var (menu, buttons, slot) = MainMenu();
            EngineLoop.Run(1f);
            // With a save present, the modes are unlocked.
            Assert.False(menu.gameModesLocked);
            Assert.True(menu.gameModes[0].enabled && menu.gameModes[2].enabled);

            buttons.Continue();
            Assert.False(buttons.layoutButtons.activeSelf);
            // The slot labels end with the saved day, 5, and the Pacifist mode name.
            Assert.EndsWith(" 5", slot.slotCurrentDay.text);
            Assert.EndsWith(GameStrings.GetUIString("MainMenu_GameMode_Pacifist"), slot.slotName.text);
            // Clicking a saved slot skips the mode picker and loads straight away with the slot's
            // mode and day.
            slot.ClickOnThisSlot();
            Assert.Equal(MenuState.Loading, menu.currentState);
            Assert.Equal(GameMode.Pacifist, GameController.GameMode);
            Assert.Equal(5, SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.currentDay);

            EngineLoop.Run(1f);
            // A space press one second in cuts the intro, so the scene loads within 2.2 seconds.
            Press("<Keyboard>/space");
            Assert.True(EngineLoop.RunUntil(() => loaded != null, 2.2f));
            Assert.Equal("GameScene", loaded);
        }

        [Fact]
        public void ANormalGameBesideAnotherSavedSlotOffersToSkipTheTutorials()
        {
            // Slot one is empty but another slot holds a save, so a new normal game asks about the
            // tutorials before writing anything.
            WriteSave("SaveSlotTwo", GameMode.Normal, 3);
            var (menu, buttons, slot) = MainMenu();
            EngineLoop.Run(1f);
            buttons.Continue();
            slot.ClickOnThisSlot();
            buttons.StartNormalMode();
            Assert.Equal(MenuState.TutorialPopup, menu.currentState);
            Assert.True(buttons.menuTutorialPopup.gameObject.activeSelf);
            Assert.False(File.Exists(DataPath + "/SaveSlotOne.sav"));

            // Skipping writes slot one as finished, skipping tutorials, with the house unlocked,
            // and closes the popup.
            buttons.menuTutorialPopup.StartWithoutTutorials();
            GameStateSave save = SaveSystem.LoadGameStateWithJson("SaveSlotOne");
            Assert.True(save.skipTutorials && save.finishedTutorial && save.houseIsUnlocked);
            Assert.False(buttons.menuTutorialPopup.gameObject.activeSelf);
        }

        [Fact]
        public void AGamepadMovesToOptionsOpensThemAndBackClosesThemOnceTheMenuTakesInput()
        {
            // Added before the menu is built, so the menu finds a gamepad from the start.
            Gamepad pad = InputSystem.AddDevice<Gamepad>();
            var (menu, _, _) = MainMenu();
            // The relay receives the Menu map's Down, Select and Back actions.
            var relay = new GameObject("MenuInputRelay").AddComponent<MenuInputWithController>();
            relay.menuController = menu;
            InputActionAsset actions = menu.menuInput.actions;
            actions["Menu/Down"].performed += relay.Down;
            actions["Menu/Select"].performed += relay.Select;
            actions["Menu/Back"].performed += relay.Back;
            actions.FindActionMap("Menu").Enable();

            // After 0.6 seconds the menu has taken the pad: gamepad scheme, gamepad rebind panel,
            // and the pad kept as the menu's device.
            EngineLoop.Run(0.6f);
            Assert.Equal("Gamepad", menu.menuInput.currentControlScheme);
            Assert.True(menu.rebindGamepad.activeSelf && !menu.rebindKeyboard.activeSelf);
            Assert.Same(pad, SaveStateBehaviour.instance.deviceFromMenu);
            // This first press comes too soon and leaves the position at 0; after another 0.5
            // seconds the same press moves to 1, Options.
            Press("<Gamepad>/dpad/down");
            Assert.Equal(0, menu._currentPosition);

            EngineLoop.Run(0.5f);
            Press("<Gamepad>/dpad/down");
            Assert.Equal(1, menu._currentPosition);
            EngineLoop.Run(0.3f);
            // South selects Options and hides the social buttons; east then goes back to the menu
            // at position 0 and shows them again.
            Press("<Gamepad>/buttonSouth");
            Assert.Equal(MenuState.Options, menu.currentState);
            Assert.False(menu.socialButtonsLayout.activeSelf);

            EngineLoop.Run(0.3f);
            Press("<Gamepad>/buttonEast");
            Assert.Equal(MenuState.Menu, menu.currentState);
            Assert.Equal(0, menu._currentPosition);
            Assert.True(menu.socialButtonsLayout.activeSelf);

            // A keyboard key switches to keyboard with the mouse cursor, a pad press switches
            // back, and removing the pad returns to keyboard.
            Press("<Keyboard>/downArrow");
            Assert.True(menu.rebindKeyboard.activeSelf && !menu.rebindGamepad.activeSelf && Cursor.visible && !GameController.playerIsPlayingWithGamepad);
            Press("<Gamepad>/dpad/down");
            Assert.True(menu.rebindGamepad.activeSelf && !menu.rebindKeyboard.activeSelf && !Cursor.visible && GameController.playerIsPlayingWithGamepad);
            InputSystem.RemoveDevice(pad);
            Assert.True(menu.rebindKeyboard.activeSelf && !menu.rebindGamepad.activeSelf && Cursor.visible && !GameController.playerIsPlayingWithGamepad);
        }

        [Fact]
        public void ExitAsksTheApplicationToQuit()
        {
            // The buttons object never wakes; Exit alone sets the quit request.
            var buttons = Off<ButtonMenu>();
            Assert.False(Application.quitRequested);
            buttons.Exit();
            Assert.True(Application.quitRequested);
        }
    }
}
