/*
 * Checks the Veggiepedia page opened for a farm player on a gamepad. A held vegetable shows as
 * unlocked with its star, while one that merely exists does not, and the game pauses while the
 * page is open. Closing the page restores time and disables the player's RS, LS and Y actions.
 */
using Player;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Game.Tests
{
    public class VeggiepediaTests : EngineTest
    {
        [Fact]
        public void TheVeggiepediaShowsHeldVegetablesUnlockedAndItsGamepadActionsStopOnClose()
        {
            PlayerController player = FarmWorld.Day();
            GameController.playerIsPlayingWithGamepad = true;
            // The emptied list leaves held vegetable 1 as the only source of an unlocked slot, and
            // vegetable 2 is made but never held.
            SaveStateBehaviour.instance.gameStateSave.listVeggiesUnlocked.Clear();
            player.inventory.AddItem(GameController.GetVegetableInventoryItem(FarmWorld.Veg(1), 1));
            FarmWorld.Veg(2);
            var page = new GameObject("Veggiepedia");
            // The page stays inactive while it is wired, so the controller wakes only once it is
            // switched on.
            page.SetActive(false);
            var veggiepedia = FarmWorld.Wire(page.AddComponent<VeggiepediaController>());
            var slotPrefab = EngineLoop.MakePrefab(new GameObject("Slot"));
            slotPrefab.AddComponent<UIElement_Clickable>();
            veggiepedia.prefabSlot = FarmWorld.Wire(slotPrefab.AddComponent<SlotVeggiepedia>());

            page.SetActive(true);
            veggiepedia.Instantiate(player);
            // A tenth of a second lets the slots fill before they are read in hierarchy order.
            EngineLoop.Run(0.1f);
            SlotVeggiepedia[] slots = veggiepedia.slotsContainer.GetComponentsInChildren<SlotVeggiepedia>();
            Assert.Equal(new[] { true, false }, System.Array.ConvertAll(slots, s => s.isUnlocked));
            Assert.True(slots[0].star.activeSelf && veggiepedia.starMarkerVegGO.activeSelf);
            Assert.Equal(0f, Time.timeScale);

            veggiepedia.CloseVeggiepedia();
            Assert.Equal(1f, Time.timeScale);
            InputActionAsset actions = player.GetComponent<PlayerInput>().actions;
            Assert.False(actions["RS"].enabled || actions["LS"].enabled || actions["Y"].enabled);
        }
    }
}
