/*
 * Tests the alchemy crafting window by running it through a simulated engine loop. Each test
 * builds a day world with FarmWorld.Day, adds a plank recipe to the shared alchemy database and
 * stocks the player's inventory. It then opens the window with OpenWindow and crafts by holding
 * the left mouse button for a second on the selected slot and releasing it. The recipe has to be
 * in the database before the window opens, because the slots are built when the window is enabled.
 * The asserts read the resulting plank, wood and vegetable counts and the HUD's no-materials text.
 */
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Game.Tests
{
    public class AlchemyTests : EngineTest
    {
        // The window as the HUD holds it, opened with the pointer on its one recipe's slot.
        static Alchemy_Controller OpenWindow()
        {
            var window = new GameObject("Alchemy");
            window.SetActive(false);
            var alchemy = FarmWorld.Wire(window.AddComponent<Alchemy_Controller>());
            alchemy.hud_Controller = GameController.HUD_Controller_Player;
            var slotPrefab = EngineLoop.MakePrefab(new GameObject("AlchemySlot"));
            slotPrefab.AddComponent<UIElement_Clickable>();
            alchemy.prefabSlot = FarmWorld.Wire(slotPrefab.AddComponent<AlchemySlot>());
            window.SetActive(true);
            // GetComponentInChildren returns the first slot found, which is the recipe's own slot
            // only because each test registers exactly one recipe.
            alchemy.slotsContainer.GetComponentInChildren<AlchemySlot>().OnPointerEnterEvent();
            return alchemy;
        }

        [Fact]
        public void HoldingOnARecipeCraftsItFromItsCostOnlyWhileTheCostIsHeldAlsoAfterReopening()
        {
            PlayerController player = FarmWorld.Day();
            player.inventoryUI.SetInventory(player.inventory);
            // The resources list is the shared database's own, so the plank entry added here is
            // what crafting finds for the recipe's output. The Wood entry must already exist, or
            // First throws.
            var resources = GameController.databasesController.resourcesDatabase.resources;
            var plank = ScriptableObject.CreateInstance<ResourceDatabaseEntry>();
            plank.resourceType = InventoryItem.ResourceType.Plank;
            resources.Add(plank);
            var recipe = ScriptableObject.CreateInstance<AlchemyDatabaseEntry>();
            recipe.isResource = true; recipe.resource = plank;
            recipe.cost.resources.Add(new ResourceCost { resource = resources.First(r => r.resourceType == InventoryItem.ResourceType.Wood), amount = 2 });
            GameController.databasesController.alchemyDatabase.alchemyRecipes.Add(recipe);
            // Five wood at two per craft: 5 → 3 → 1, so the third hold finds 1 < 2 and crafts
            // nothing.
            player.inventory.AddItem(GameController.GetResourceInventoryItem(InventoryItem.ResourceType.Wood, 5));

            var alchemy = OpenWindow();
            var window = alchemy.gameObject;

            // The loop makes three holds: the first on the window as opened, the second after a
            // reopen, and the third with too little wood.
            for (int craft = 0; craft < 3; craft++)
            {
                if (craft == 1)
                {
                    // Closed and reopened, as the HUD does: the grid is rebuilt in OnEnable.
                    window.SetActive(false);
                    window.SetActive(true);
                    // The loop runs briefly before the slot lookup, so that the pointer is put on
                    // a slot of the rebuilt grid; the slot entered before the reopen is not
                    // reused.
                    EngineLoop.Run(0.1f);
                    alchemy.slotsContainer.GetComponentInChildren<AlchemySlot>().OnPointerEnterEvent();
                }
                // One hold-and-release is one craft. The two seconds run after the release let
                // that craft finish before the next press.
                InputSystem.SetControl("<Mouse>/leftButton", 1);
                EngineLoop.Run(1f);
                InputSystem.SetControl("<Mouse>/leftButton", 0);
                EngineLoop.Run(2f);
            }

            Assert.Equal(2, player.inventory.GetPlankAmount());
            Assert.Equal(1, player.inventory.GetWoodAmount());
            // The text shown proves that the third hold was refused for lack of wood, not merely
            // ignored.
            Assert.True(GameController.HUD_Controller_Player.noMaterialsText.activeSelf);
        }

        [Fact]
        public void ARecipeCostingGrownVegetablesIsCraftedFromTheVegetablesHeldNotTheSeeds()
        {
            PlayerController player = FarmWorld.Day();
            player.inventoryUI.SetInventory(player.inventory);
            var resources = GameController.databasesController.resourcesDatabase.resources;
            var plank = ScriptableObject.CreateInstance<ResourceDatabaseEntry>();
            plank.resourceType = InventoryItem.ResourceType.Plank;
            resources.Add(plank);
            var veg = FarmWorld.Veg(1);
            var recipe = ScriptableObject.CreateInstance<AlchemyDatabaseEntry>();
            recipe.isResource = true; recipe.resource = plank;
            recipe.cost.resources.Add(new ResourceCost { resource = resources.First(r => r.resourceType == InventoryItem.ResourceType.Wood), amount = 1 });
            // isSeed false makes the cost count grown vegetables of this kind, so the one seed
            // added below must not pay for it.
            recipe.cost.vegetables.Add(new VegetableCost { vegetable = veg, amount = 2, isSeed = false });
            GameController.databasesController.alchemyDatabase.alchemyRecipes.Add(recipe);
            player.inventory.AddItem(GameController.GetResourceInventoryItem(InventoryItem.ResourceType.Wood, 5));
            // Three vegetables and five wood stand against a cost of two vegetables and one wood.
            // After one craft, 1 vegetable and 4 wood remain.
            player.inventory.AddItem(GameController.GetVegetableInventoryItem(veg, 3));
            player.inventory.AddItem(GameController.GetSeedInventoryItem(veg, 1));

            AlchemySlot slot = OpenWindow().slotsContainer.GetComponentInChildren<AlchemySlot>();
            // Before any craft, the slot's own check counts the three held vegetables as enough.
            Assert.True(slot.HasEnoughVegetable(recipe.cost.vegetables[0]));

            for (int craft = 0; craft < 2; craft++)
            {
                InputSystem.SetControl("<Mouse>/leftButton", 1);
                EngineLoop.Run(1f);
                InputSystem.SetControl("<Mouse>/leftButton", 0);
                EngineLoop.Run(2f);
            }

            // Three vegetables pay for one plank; the one left is too few for a second.
            Assert.Equal(1, player.inventory.GetPlankAmount());
            // The one-vegetable item built here only names the item whose held count is read.
            Assert.Equal(1, player.inventory.HowMuchAmountHasOfThisItem(GameController.GetVegetableInventoryItem(veg, 1)));
            // The seed is still held, so the craft took nothing from the seeds.
            Assert.Equal(1, player.inventory.HowMuchSeeds(veg));
            Assert.False(slot.HasEnoughVegetable(recipe.cost.vegetables[0]));
        }
    }
}
