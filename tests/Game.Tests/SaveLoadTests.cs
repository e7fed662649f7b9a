/*
 * Tests of save files written through SaveStateBehaviour and SaveSystem in the test data
 * directory. StartRun imitates a new game launch: it clears the singleton and adds a fresh
 * SaveStateBehaviour, which writes the options and meta-progression files and loads what is on
 * disk. Tests then create, save, destroy and relaunch to check what survives between runs,
 * including the byte layout of a save, the defaults for missing files and the screen-based HUD
 * scale.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class SaveLoadTests : EngineTest
    {
        // A run of the game: the scene object that holds the save state wakes up and loads what is on disk.
        static SaveStateBehaviour StartRun()
        {
            GameController.earlyAccessPlayer = false;
            // Clearing the static instance lets the new component take the singleton role instead
            // of deferring to the previous run's.
            SaveStateBehaviour.instance = null;
            return new GameObject("SaveState").AddComponent<SaveStateBehaviour>();
        }

        string FilePath(string name) => Path.Combine(DataPath, name);

        [Fact]
        public void ANewGameIsWrittenToItsSlotAndTheNextRunReadsItBack()
        {
            SaveStateBehaviour save = StartRun();
            Assert.True(File.Exists(FilePath("options.config")));
            Assert.True(File.Exists(FilePath("metaProgression.sav")));

            save.currentSaveStateName = "SaveSlotTwo";
            save.CreateNewFile(GameMode.Normal);
            // Destroying the object and stepping the engine ends the first run before the second
            // one starts.
            Object.Destroy(save.gameObject);
            EngineLoop.Step();

            SaveStateBehaviour next = StartRun();
            // Only slot two was created, so slots one and three read back as null.
            next.LoadSaveSlots();
            Assert.Null(next.GetSaveStateOne());
            Assert.Null(next.GetSaveStateThree());
            GameStateSave slot = next.GetSaveStateTwo();
            Assert.Equal(GameMode.Normal, slot.gameMode);
            Assert.True(slot.newGame);
            Assert.True(slot.skipTutorials && slot.finishedTutorial && slot.houseIsUnlocked && slot.veggiepediaIsUnlocked);
            Assert.Equal(save.gameStateSave.timestampLastSave, slot.timestampLastSave);
            Assert.True(next.GameModesUnlocked());
        }

        [Fact]
        public void EachFileIsAFreshIvFollowedByTheEncryptedJsonUnderItsOwnName()
        {
            SaveStateBehaviour save = StartRun();
            save.currentSaveStateName = "SaveSlotOne";
            // Passing true gives a save whose finishedTutorial is false, unlike the defaults
            // checked in the previous test.
            save.CreateNewFile(GameMode.Normal, true);
            byte[] first = File.ReadAllBytes(FilePath("SaveSlotOne.sav"));
            save.SaveState();
            byte[] second = File.ReadAllBytes(FilePath("SaveSlotOne.sav"));

            // The first 16 bytes are the IV and must differ between two writes of the same slot.
            Assert.NotEqual(first.Take(16), second.Take(16));
            // What follows the IV is ciphertext in whole 16-byte blocks.
            Assert.Equal(0, (first.Length - 16) % 16);
            // Decrypting the file must give back JSON identical to the in-memory state.
            Assert.Equal(JsonUtility.ToJson(save.gameStateSave), JsonUtility.ToJson(SaveSystem.LoadGameStateWithJson("SaveSlotOne")));
            Assert.False(SaveSystem.LoadGameStateWithJson("SaveSlotOne").finishedTutorial);
        }

        [Fact]
        public void MissingFilesGiveDefaultsAndASteamDeckScreenGetsTheLargeHud()
        {
            // A 1280 × 800 screen gets scaleIndex 2, both in memory and in the options file
            // written at startup.
            Screen.SetResolution(1280, 800, true, 60);
            SaveStateBehaviour save = StartRun();
            Assert.Equal(2, save.optionsStateSave.gameOptionsSerializable.scaleIndex);
            Assert.Equal(2, SaveSystem.LoadOptionsStateWithJson("options").gameOptionsSerializable.scaleIndex);

            save.currentSaveStateName = "SaveSlotThree";
            // Loading a slot with no file gives defaults (day 1, customizations 0 and 1) and does
            // not create the file.
            save.Load();
            Assert.Equal(1, save.gameStateSave.gameStateSerializable.currentDay);
            Assert.Equal(new List<int> { 0, 1 }, save.gameStateSave.gameStateSerializable.unlockedCustomizations);
            Assert.False(File.Exists(FilePath("SaveSlotThree.sav")));

            // With the options file gone, a 1920 × 1080 screen falls back to scaleIndex 1.
            Screen.SetResolution(1920, 1080, true, 60);
            File.Delete(FilePath("options.config"));
            save.LoadOptions();
            Assert.Equal(1, save.optionsStateSave.gameOptionsSerializable.scaleIndex);
        }

        [Fact]
        public void DarkCrystalsAreKeptWhenTheGameQuitsFromTheMenuAndComeBackNextRun()
        {
            GameController.options = null;
            SceneManager.LoadScene("MainMenu");
            EngineLoop.Step();
            SaveStateBehaviour save = StartRun();
            GameController.AddDarkCrystals(7);

            // The crystals must be written by the quit handler, since the next run only reads them
            // from disk.
            save.gameObject.SendMessage("OnApplicationQuit");
            Object.Destroy(save.gameObject);
            EngineLoop.Step();

            StartRun();
            Assert.Equal(7, GameController.GetCrystalsAmount());
        }
    }
}
