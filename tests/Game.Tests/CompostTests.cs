/*
 * Checks that composting takes the selected seed stack whole and turns it into experience. A
 * farm-day player gets two seed stacks: one seed of vegetable 1 and three of vegetable 2. The
 * selection is moved to the second stack, and a compost station is interacted with. The test
 * expects the three seeds to be consumed, 33 experience points to be gained, and the first stack
 * to remain. It also expects the HUD compost text to show the count.
 */
using Player;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CompostTests : EngineTest
    {
        [Fact]
        public void CompostingTheSelectedSeedStackTurnsEverySeedIntoExperience()
        {
            PlayerController player = FarmWorld.Day();
            // Both modifiers at 1 keep the gain unscaled. The level threshold of 1000 is well
            // above 33, so no level-up resets the points checked below.
            GameController.xpModifier = 1; GameController.increaseXPCompostModifier = 1;
            GameController.gameControllerBehaviour.skillLevelUnlocked = 10;
            player.playerInformation.experienceToNextLevel = 1000;
            player.playerInformation.currentClassType = ClassType.Default;
            GameController.HUD_Controller_Player.compostText.AddComponent<TextMeshProUGUI>();
            player.inventory.AddItem(GameController.GetSeedInventoryItem(FarmWorld.Veg(1), 1));
            player.inventory.AddItem(GameController.GetSeedInventoryItem(FarmWorld.Veg(2), 3));
            EngineLoop.Run(0.2f);
            // Moves the selection off the first stack (vegetable 1, one seed) onto the second
            // (vegetable 2, three seeds). That is why only the vegetable 1 stack is left
            // afterwards.
            player.seedContent_Controller.Next_Seed(default);
            var compost = FarmWorld.Wire(new GameObject("Compost").AddComponent<CompostController>());

            compost.InteractAction(player);

            Assert.Equal(33, player.playerInformation.experiencePoints);
            Assert.Single(player.inventory.itemList);
            Assert.Equal(1, player.inventory.itemList[0].vegetable.itemID);
            Assert.Contains("3", GameController.HUD_Controller_Player.compostText.GetComponent<TextMeshProUGUI>().text);
        }
    }
}
