/*
 * Checks the five-slot seed wheel: its centre slot (index 2) shows the seed at currentPosition,
 * and the neighbouring slots wrap around the list of held seeds.
 */
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class SeedContentTests : EngineTest
    {
        [Fact]
        public void TheSeedWheelShowsTheHeldSeedsAndTurnsBothWaysAroundThem()
        {
            PlayerController player = FarmWorld.Day();
            var seeds = new Sprite[4];
            // Vegetables 1 to 4 each get their own sprite, and i seeds of each, so vegetable 2
            // holds exactly 2.
            for (int i = 1; i <= 4; i++)
            {
                var veg = FarmWorld.Veg(i);
                veg.seedImage = seeds[i - 1] = new Sprite();
                player.inventory.AddItem(GameController.GetSeedInventoryItem(veg, i));
            }
            SeedContent_Controller wheel = player.seedContent_Controller;
            Sprite Slot(int i) => wheel.rtChildren[i].GetComponent<Image>().sprite;

            EngineLoop.Run(0.2f);
            // Position 0 sits in the centre with seeds[2], seeds[3] on its left and seeds[1],
            // seeds[2] on its right, wrapping around the four seeds.
            Assert.Equal(new[] { seeds[2], seeds[3], seeds[0], seeds[1], seeds[2] }, System.Array.ConvertAll(new[] { 0, 1, 2, 3, 4 }, Slot));

            // Stepping back from position 0 wraps to 3; two steps forward then go 3 → 0 → 1.
            wheel.Previous_Seed(default);
            Assert.Equal(3, wheel.currentPosition);
            Assert.Equal(new[] { seeds[1], seeds[2], seeds[3], seeds[0], seeds[1] }, System.Array.ConvertAll(new[] { 0, 1, 2, 3, 4 }, Slot));
            wheel.Next_Seed(default);
            wheel.Next_Seed(default);
            Assert.Equal(1, wheel.currentPosition);
            Assert.Same(seeds[1], Slot(2));

            // Removing vegetable 2's 2 seeds empties that entry, so the refreshed list has 3, and
            // the centre slot must match whatever entry currentPosition now points at.
            player.inventory.RemoveSeedAmount(player.inventory.itemList[1].vegetable, 2);
            wheel.UpdateSeedContent();
            Assert.Equal(3, wheel.listSeeds.Count);
            Assert.Same(seeds[wheel.listSeeds[wheel.currentPosition].vegetable.itemID - 1], Slot(2));
        }
    }
}
