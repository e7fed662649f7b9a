using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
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
            SaveStateBehaviour.instance = null;
            return new GameObject("SaveState").AddComponent<SaveStateBehaviour>();
        }

        string FilePath(string name) => Path.Combine(DataPath, name);

        // The file format of SaveSystem: the IV, then the JSON encrypted with AES under the first commit's key.
        static string Decrypt(byte[] file)
        {
            using Aes aes = Aes.Create();
            byte[] iv = file.Take(16).ToArray();
            byte[] plain = aes.CreateDecryptor(new byte[16], iv).TransformFinalBlock(file, 16, file.Length - 16);
            return Encoding.UTF8.GetString(plain);
        }

        [Fact]
        public void ANewGameIsWrittenToItsSlotAndTheNextRunReadsItBack()
        {
            SaveStateBehaviour save = StartRun();
            Assert.True(File.Exists(FilePath("options.config")));
            Assert.True(File.Exists(FilePath("metaProgression.sav")));

            save.currentSaveStateName = "SaveSlotTwo";
            save.CreateNewFile(GameMode.Normal);
            Object.Destroy(save.gameObject);
            EngineLoop.Step();

            SaveStateBehaviour next = StartRun();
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
            save.CreateNewFile(GameMode.Normal, true);
            byte[] first = File.ReadAllBytes(FilePath("SaveSlotOne.sav"));
            save.SaveState();
            byte[] second = File.ReadAllBytes(FilePath("SaveSlotOne.sav"));

            Assert.NotEqual(first.Take(16), second.Take(16));
            Assert.Equal(0, (first.Length - 16) % 16);
            Assert.Equal(JsonUtility.ToJson(save.gameStateSave), Decrypt(second));
            Assert.Contains("\"countryIdentifier\":\"EN\"", Decrypt(File.ReadAllBytes(FilePath("options.config"))));
            Assert.Contains("\"darkCrystals\":0", Decrypt(File.ReadAllBytes(FilePath("metaProgression.sav"))));
            Assert.False(SaveSystem.LoadGameStateWithJson("SaveSlotOne").finishedTutorial);
        }

        [Fact]
        public void MissingFilesGiveDefaultsAndASteamDeckScreenGetsTheLargeHud()
        {
            Screen.SetResolution(1280, 800, true, 60);
            SaveStateBehaviour save = StartRun();
            Assert.Equal(2, save.optionsStateSave.gameOptionsSerializable.scaleIndex);
            Assert.Equal(2, SaveSystem.LoadOptionsStateWithJson("options").gameOptionsSerializable.scaleIndex);

            save.currentSaveStateName = "SaveSlotThree";
            save.Load();
            Assert.Equal(1, save.gameStateSave.gameStateSerializable.currentDay);
            Assert.Equal(new List<int> { 0, 1 }, save.gameStateSave.gameStateSerializable.unlockedCustomizations);
            Assert.False(File.Exists(FilePath("SaveSlotThree.sav")));

            Screen.SetResolution(1920, 1080, true, 60);
            File.Delete(FilePath("options.config"));
            save.LoadOptions();
            Assert.Equal(1, save.optionsStateSave.gameOptionsSerializable.scaleIndex);
        }

        [Fact]
        public void AGameStateRoundTripsWithItsNestedListsAndListsAreReplacedNotAppended()
        {
            var state = new GameStateSave { gameMode = GameMode.BossRush };
            state.gameStateSerializable.unlockedCustomizations.Add(5);
            state.gameStateSerializable.biomeTypePlayed.Add(BiomeType.CastleGardens);
            state.gameStateSerializable.listMissions.Add(new MissionSerializable { id = 3, requestComplete = new List<bool> { true, false } });
            state.playerInformation.playerLevel = 12;
            state.inventory.slots.Add(new InventorySlotSerializable { idVegetable = 4, amount = 9 });
            var field = new FarmFieldSerializable { id = 2 };
            field.listFarmSquares.Add(new FarmSquareSerializable { col = 1, hasVegetable = true, currentVegetable = new VegetableSerializable { instanceID = "v1", currentWater = 2 } });
            state.listOfFarmFields.Add(field);

            SaveSystem.SaveGameStateWithJson(state, "SaveSlotOne");
            GameStateSave loaded = SaveSystem.LoadGameStateWithJson("SaveSlotOne");

            Assert.Equal(GameMode.BossRush, loaded.gameMode);
            Assert.Equal(new List<int> { 0, 1, 5 }, loaded.gameStateSerializable.unlockedCustomizations);
            Assert.Equal(new List<int> { 0 }, loaded.gameStateSerializable.unlockedConstructibles);
            Assert.Equal(BiomeType.CastleGardens, loaded.gameStateSerializable.biomeTypePlayed.Single());
            Assert.Equal(new List<bool> { true, false }, loaded.gameStateSerializable.listMissions.Single().requestComplete);
            Assert.Equal(12, loaded.playerInformation.playerLevel);
            Assert.Equal(9, loaded.inventory.slots.Single().amount);
            Assert.Equal("v1", loaded.listOfFarmFields.Single().listFarmSquares.Single().currentVegetable.instanceID);
            Assert.Equal("Voltaire", loaded.coopInformation.characterName);
        }

        [Fact]
        public void DarkCrystalsAreKeptWhenTheGameQuitsFromTheMenuAndComeBackNextRun()
        {
            GameController.options = null;
            SceneManager.LoadScene("MainMenu");
            EngineLoop.Step();
            SaveStateBehaviour save = StartRun();
            GameController.AddDarkCrystals(7);

            save.gameObject.SendMessage("OnApplicationQuit");
            Object.Destroy(save.gameObject);
            EngineLoop.Step();

            StartRun();
            Assert.Equal(7, GameController.GetCrystalsAmount());
        }
    }
}
