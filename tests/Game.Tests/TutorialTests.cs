/*
 * Checks tutorial sections opened through GameController.StartTutorialIfNeeded, using a HUD, a
 * holder of two sections and a dialog controller pointing at that holder, all built in the
 * constructor. Opening a section pauses the game, removes player control and records the section
 * as seen in the save. Closing it, by the skip key or CloseTutorialHolder, only works after a
 * wait, and it undoes the pause. A section already seen stays shut, and so does section 4 in a
 * game started without tutorials.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Game.Tests
{
    public class TutorialTests : EngineTest
    {
        readonly TutorialHolder holder;

        TutorialSection Section(int number, int tutorials)
        {
            // Sections are children of the holder, found by their number and given their tutorial
            // count.
            TutorialSection section = FunScene.Make<TutorialSection>(null, holder.transform);
            section.tutorialSectionNumber = number;
            section.numberOfTutorials = tutorials;
            return section;
        }

        // The holder, inactive as the scene keeps it, with a section of one tutorial (4) and one of three (5).
        public TutorialTests()
        {
            FunScene.Hud();
            holder = FunScene.Make<TutorialHolder>();
            holder.tutorialSections = new List<TutorialSection> { Section(4, 1), Section(5, 3) };
            holder.gameObject.SetActive(false);
            GameController.dialogController = FunScene.Sleeping<DialogController>();
            GameController.dialogController.tutorialHolder = holder;
            // Time scale starts at 1, so both the pause and its undoing show as changes.
            Time.timeScale = 1;
        }

        static void PressSkip()
        {
            InputSystem.SetControl("<Keyboard>/space", 1);
            InputSystem.SetControl("<Keyboard>/space", 0);
        }

        [Fact]
        public void ASectionPausesTheGameAndTheSkipKeyClosesItOnlyAfterItsDelay()
        {
            GameController.StartTutorialIfNeeded(5);
            Assert.True(holder.tutorialSections[1].gameObject.activeInHierarchy);
            Assert.Equal(0, Time.timeScale);
            Assert.True(GameController.playerControlRemoved);
            Assert.Contains(5, SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.tutorialSectionSeen);
            // The wait still counts while timeScale is 0: at 2.9 s the three-tutorial section has
            // no close button and ignores the skip key.
            EngineLoop.Run(2.9f);
            PressSkip();
            Assert.True(holder.gameObject.activeSelf);
            Assert.False(holder.closeButton.activeSelf);

            // By 3.1 s the close button shows, and the skip key now closes the holder, restores
            // timeScale and gives control back.
            EngineLoop.Run(0.2f);
            Assert.True(holder.closeButton.activeSelf);
            PressSkip();
            Assert.False(holder.gameObject.activeSelf);
            Assert.Equal(1, Time.timeScale);
            Assert.False(GameController.playerControlRemoved);
        }

        [Fact]
        public void EverySectionWaitsBeforeItCanCloseAndASeenSectionDoesNotOpenAgain()
        {
            GameController.StartTutorialIfNeeded(4);
            // A one-tutorial section can close after 1.1 s.
            EngineLoop.Run(1.1f);
            holder.CloseTutorialHolder();
            Assert.False(holder.gameObject.activeSelf);

            GameController.StartTutorialIfNeeded(5);
            // Closing at once fails for the three-tutorial section, which closes only after 3.1 s.
            holder.CloseTutorialHolder();
            Assert.True(holder.gameObject.activeSelf);
            EngineLoop.Run(3.1f);
            holder.CloseTutorialHolder();

            // Section 4 was already seen, so asking again leaves the holder shut.
            GameController.StartTutorialIfNeeded(4);
            Assert.False(holder.gameObject.activeSelf);
        }

        [Fact]
        public void StartingWithoutTutorialsSavesANormalGameThatOpensNoTutorialSection()
        {
            // StartWithoutTutorials runs here with a tagged main camera on an Animator rig and a
            // ButtonMenu holding the game's input actions.
            Camera camera = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            camera.transform.SetParent(new GameObject("CameraRig", typeof(Animator)).transform);
            ButtonMenu buttonMenu = FunScene.Make<ButtonMenu>(b => b.playerInput.actions = new GameControlsInputActions().asset);
            MenuTutorialPopup popup = new GameObject("TutorialPopup").AddComponent<MenuTutorialPopup>();
            popup.buttonMenu = buttonMenu;

            popup.StartWithoutTutorials();

            Assert.False(popup.gameObject.activeSelf);
            Assert.Equal(GameMode.Normal, SaveStateBehaviour.instance.gameStateSave.gameMode);
            // The save is written to DataPath under the current save-state name with a .sav
            // extension.
            Assert.True(File.Exists(Path.Combine(DataPath, SaveStateBehaviour.instance.currentSaveStateName + ".sav")));
            // In a normal game no tutorial section opens, even one never seen.
            GameController.StartTutorialIfNeeded(4);
            Assert.False(holder.gameObject.activeSelf);
        }
    }
}
