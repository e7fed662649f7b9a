using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Game.Tests
{
    public class AlchemyTests : EngineTest
    {
        [Fact]
        public void HoldingOnARecipeCraftsItFromItsCostOnlyWhileTheCostIsHeldAlsoAfterReopening()
        {
            PlayerController player = FarmWorld.Day();
            player.inventoryUI.SetInventory(player.inventory);
            var resources = GameController.databasesController.resourcesDatabase.resources;
            var plank = ScriptableObject.CreateInstance<ResourceDatabaseEntry>();
            plank.resourceType = InventoryItem.ResourceType.Plank;
            resources.Add(plank);
            var recipe = ScriptableObject.CreateInstance<AlchemyDatabaseEntry>();
            recipe.isResource = true; recipe.resource = plank;
            // One plank costs 2 wood. From 5 wood, three holds make only two planks, leave 1 wood,
            // and the third hold shows the no-materials text.
            recipe.cost.resources.Add(new ResourceCost { resource = resources.First(r => r.resourceType == InventoryItem.ResourceType.Wood), amount = 2 });
            GameController.databasesController.alchemyDatabase.alchemyRecipes.Add(recipe);
            player.inventory.AddItem(GameController.GetResourceInventoryItem(InventoryItem.ResourceType.Wood, 5));

            var window = new GameObject("Alchemy");
            // Kept inactive until the slot prefab is set, because enabling the window builds the
            // grid.
            window.SetActive(false);
            var alchemy = FarmWorld.Wire(window.AddComponent<Alchemy_Controller>());
            alchemy.hud_Controller = GameController.HUD_Controller_Player;
            var slotPrefab = EngineLoop.MakePrefab(new GameObject("AlchemySlot"));
            slotPrefab.AddComponent<UIElement_Clickable>();
            alchemy.prefabSlot = FarmWorld.Wire(slotPrefab.AddComponent<AlchemySlot>());
            window.SetActive(true);
            AlchemySlot slot = alchemy.slotsContainer.GetComponentInChildren<AlchemySlot>();
            // The hovered slot is the one that the held mouse button crafts.
            slot.OnPointerEnterEvent();

            for (int craft = 0; craft < 3; craft++)
            {
                if (craft == 1)
                {
                    // Closed and reopened, as the HUD does: the grid is rebuilt in OnEnable.
                    window.SetActive(false);
                    window.SetActive(true);
                    EngineLoop.Run(0.1f);
                    // The rebuilt grid holds new slots, so the pointer has to enter the new one.
                    alchemy.slotsContainer.GetComponentInChildren<AlchemySlot>().OnPointerEnterEvent();
                }
                InputSystem.SetControl("<Mouse>/leftButton", 1);
                EngineLoop.Run(1f);
                InputSystem.SetControl("<Mouse>/leftButton", 0);
                EngineLoop.Run(2f);
            }

            Assert.Equal(2, player.inventory.GetPlankAmount());
            Assert.Equal(1, player.inventory.GetWoodAmount());
            Assert.True(GameController.HUD_Controller_Player.noMaterialsText.activeSelf);
        }
    }
}
