/*
 * Builds a working farm scene in the engine test world and checks farming end to end: planting,
 * watering, growth by day, harvest, drying, loading a save with an unknown crop, the dome tower
 * and trap plants. Every test calls FarmWorld.Day first, because it resets the game's statics and
 * installs the fresh empty databases and the main player that Veg, Field and the other builders
 * read or fill. The builders create objects inactive or as prefabs and fill their engine-typed
 * fields by reflection through Wire. EngineLoop then advances frames so Start, timers and
 * destruction take effect before the asserts.
 */
using System.Reflection;
using Enemies;
using Database.Scripts;
using Fields;
using Player;
using UnityEngine;
using UnityEngine.AI;
using Vegetable;
using Xunit;

namespace Game.Tests
{
    /// <summary>What a farm scene holds, for the tests of farming and the jobs beside it.</summary>
    internal static class FarmWorld
    {
        /// <summary>Gives each unset GameObject or engine component field a fresh child object, as the scene's wiring would.</summary>
        public static T Wire<T>(T c) where T : Component
        {
            // Walks from the component's own type up through its bases and stops before
            // MonoBehaviour, so the component is expected to derive from it. DeclaredOnly makes
            // each level report only its own fields, so none is seen twice.
            for (System.Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    System.Type ft = f.FieldType;
                    // Only fields the engine would serialize (public or marked SerializeField) are
                    // filled, and a field already holding a live object is kept. Unity's
                    // overloaded inequality makes a destroyed object count as unset.
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(c) is Object o && o != null) continue;
                    // Only concrete component types from the assembly that defines GameObject
                    // qualify; game scripts and types from other assemblies stay null for the test
                    // to set.
                    bool engine = typeof(Component).IsAssignableFrom(ft) && ft.Assembly == typeof(GameObject).Assembly && !ft.IsAbstract;
                    if (ft != typeof(GameObject) && !engine) continue;
                    // Each filled field gets its own child object, named after the field and
                    // parented under the component, so it moves and is destroyed with it.
                    var go = new GameObject(f.Name);
                    go.transform.SetParent(c.transform);
                    // A Transform field takes the child's existing transform, since every
                    // GameObject already has one; any other component type is added to the child.
                    f.SetValue(c, ft == typeof(GameObject) ? go : ft == typeof(Transform) ? go.transform : (object)go.AddComponent(ft));
                }
            return c;
        }

        /// <summary>A scene object whose own Awake the scene has already run: held, not woken.</summary>
        public static T Held<T>() where T : Component
        {
            // The object is deactivated before the component is added, so Awake and OnEnable do
            // not run now; they run only if something later activates it.
            var go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Registers the entry in the current vegetable database, so Day must have installed the
        /// databases first. The name is "Veg" plus the id, e.g. id 1 gives "Veg1".
        /// </summary>
        public static VegetableDatabaseEntry Veg(int id, int daysToBeReady = 2, int water = 2)
        {
            var v = ScriptableObject.CreateInstance<VegetableDatabaseEntry>();
            v.itemID = id; v.itemName = "Veg" + id; v.daysToBeReady = daysToBeReady; v.waterAmount = water; v.numberOfHitsToBeDestroyed = 3;
            GameController.databasesController.vegetableDatabase.items.Add(v);
            return v;
        }

        /// <summary>The game's statics as a day on the farm sets them, and the main player.</summary>
        public static PlayerController Day()
        {
            // Resets each static a previous test may have changed, so tests do not see each
            // other's day, time, plantings, missions or co-op player.
            GameController.currentTime = 0; GameController.currentDay = 1; GameController.showUI = false;
            GameController.bloodySoil = false; GameController.overgrowth = false; GameController.GameMode = GameMode.Normal;
            GameController.vegetablesPlanted.Clear(); GameController.currentMissionsList.Clear(); GameController.coopPlayer = null;
            GameController.playerIsPlayingWithGamepad = GameController.playerIsWatingToShowLevelUpPopup = GameController.dialogIsActive = false;
            // Each public ScriptableObject-typed field of the database controller gets a new empty
            // instance of its own type, so lookups find only what the tests add.
            var db = Held<DatabasesController>();
            foreach (FieldInfo f in typeof(DatabasesController).GetFields())
                if (typeof(ScriptableObject).IsAssignableFrom(f.FieldType)) f.SetValue(db, ScriptableObject.CreateInstance(f.FieldType));
            // One clear-skies entry with id 0, matched by currentWeather 0 and by the biome's
            // weather.
            var sunny = ScriptableObject.CreateInstance<WeatherDatabaseEntry>();
            sunny.id = 0; sunny.type = WeatherType.ClearSkies;
            db.weatherDatabase.weather.Add(sunny);
            // The GameController reference and the controller's own static instance point at the
            // same databases.
            GameController.databasesController = DatabasesController.instance = db;
            GameController.currentWeather = 0;
            GameController.currentBiome = ScriptableObject.CreateInstance<BiomeDatabaseEntry>();
            GameController.currentBiome.weather = sunny;
            GameController.currentBiomePrefab = new GameObject("Biome").AddComponent<Biome>();
            SaveStateBehaviour.instance = Held<SaveStateBehaviour>();
            SaveStateBehaviour.instance.gameStateSave.skipTutorials = true;
            SteamScript.instanceSteamScript = Held<SteamScript>();
            // The behaviour and its sound controller are held inactive and wired, so the game can
            // read them without their own startup having run.
            GameController.gameControllerBehaviour = Wire(Held<GameControllerBehaviour>());
            GameController.gameControllerBehaviour.soundController = Wire(Held<SoundsController>());
            GameController.mailbox = Held<Mailbox>();

            // The player gets a PlayerInput with the game's control actions and a hunger effect
            // prefab that holds a particle system child.
            var player = Wire(Held<PlayerController>());
            player.gameObject.AddComponent<UnityEngine.InputSystem.PlayerInput>().actions = new PlayerControls().asset;
            player.InteractionHungerEnergyPrefab = new GameObject("HungerFX");
            new GameObject("Burst").AddComponent<ParticleSystem>().transform.SetParent(player.InteractionHungerEnergyPrefab.transform);
            GameController.player = player;
            // Player, information and inventory are linked both ways, and maxItems 25 is set,
            // before InstantiateInventory is called.
            player.playerInformation.playerController = player;
            player.inventory = player.gameObject.AddComponent<Inventory>();
            player.inventory.playerAssociated = player;
            player.inventory.maxItems = 25;
            player.inventory.InstantiateInventory(null);
            player.inventoryUI = Wire(Held<UI_Inventory>());
            player.inventoryUI.cols = 5;
            // The slot template stays inactive and carries the rect, image, clickable and wired
            // item components a slot needs.
            var template = new GameObject("Slot");
            template.SetActive(false);
            template.AddComponent<RectTransform>(); template.AddComponent<UnityEngine.UI.Image>(); template.AddComponent<UIElement_Clickable>();
            Wire(template.AddComponent<UI_InventoryItem>());
            player.inventoryUI.itemSlotTemplate = template.transform;
            var hud = GameController.HUD_Controller_Player = Wire(Held<HUD_Controller>());
            hud.playerAssociated = player;
            // The notification prefab carries a wired ItemNotification.
            hud.itemCollectedNotificationPrefab = EngineLoop.MakePrefab(new GameObject("Notification"));
            Wire(hud.itemCollectedNotificationPrefab.AddComponent<ItemNotification>());
            // Resource entries for the five types the tests drop or hold, each with a drop prefab
            // of that resource type.
            foreach (var type in new[] { InventoryItem.ResourceType.Water, InventoryItem.ResourceType.Wood, InventoryItem.ResourceType.Stone,
                         InventoryItem.ResourceType.CommonBait, InventoryItem.ResourceType.CarnivalBoxSingle })
            {
                var resource = ScriptableObject.CreateInstance<ResourceDatabaseEntry>();
                resource.resourceType = type;
                resource.resourcePrefab = DropPrefab(InventoryItem.ItemType.Resource, type);
                db.resourcesDatabase.resources.Add(resource);
            }
            // Unlike the held objects, this one is active, so its Awake runs when it is added,
            // before Wire fills its fields. It is parented under a Canvas object and given five
            // image slots.
            var seeds = player.seedContent_Controller = Wire(new GameObject("Seeds").AddComponent<SeedContent_Controller>());
            seeds.transform.SetParent(new GameObject("Canvas").transform);
            seeds.player = player;
            seeds.rtChildren = new RectTransform[5];
            for (int i = 0; i < 5; i++)
            {
                seeds.rtChildren[i] = new GameObject("Slot" + i).AddComponent<RectTransform>();
                seeds.rtChildren[i].gameObject.AddComponent<UnityEngine.UI.Image>();
            }
            return player;
        }

        /// <summary>A crop's prefab: the crop, its state manager, sprite, HP bar, popup and drop.</summary>
        public static GameObject CropPrefab(VegetableDatabaseEntry info)
        {
            // The crop and its state manager share the prefab; the manager is pointed at the crop,
            // and the entry is pointed back at this prefab.
            var prefab = EngineLoop.MakePrefab(new GameObject(info.itemName));
            var veg = prefab.AddComponent<Vegetable.Vegetable>();
            var manager = prefab.AddComponent<VegetableStateManager>();
            veg.vegetableInformation = info;
            manager.vegetable = veg;
            veg.plantSprite = new GameObject("Sprite");
            veg.plantSprite.transform.SetParent(prefab.transform);
            veg.hp_Canvas = new GameObject("HP").AddComponent<HP_Canvas>();
            veg.hp_Canvas.transform.SetParent(prefab.transform);
            // The overlay is wired before it is parented under the prefab.
            manager.overPlant = Wire(new GameObject("Over").AddComponent<OverPlant>());
            manager.overPlant.transform.SetParent(prefab.transform);
            // Effect and drop prefabs for the crop; the drop is a default Vegetable-type drop.
            veg.DestroyedPrefab = EngineLoop.MakePrefab(new GameObject("Poof"));
            veg.prefabVegetableDrop = DropPrefab();
            info.vegetableGameObject = prefab;
            return prefab;
        }

        /// <summary>A loot drop: a body with the ItemWorld on its first child.</summary>
        public static GameObject DropPrefab(InventoryItem.ItemType type = InventoryItem.ItemType.Vegetable, InventoryItem.ResourceType resource = default)
        {
            // The body sits on the root and the ItemWorld on child 0, which InventoryTests reads
            // with GetChild(0). The resource type stays the enum default unless one is given.
            var drop = EngineLoop.MakePrefab(new GameObject("Drop"));
            drop.AddComponent<Rigidbody>();
            var child = new GameObject("Item");
            child.transform.SetParent(drop.transform);
            child.AddComponent<BoxCollider>();
            child.AddComponent<SpriteRenderer>();
            var item = child.AddComponent<ItemWorld>();
            item.itemType = type;
            item.resourceType = resource;
            return drop;
        }

        /// <summary>A field of one row of usable squares, made from the square prefab by the field's own Start.</summary>
        public static FarmField Field(int columns = 1)
        {
            // The square prefab gets an overlay, wood and stone drops, and one bait drop shared by
            // all three bait rarities.
            var squarePrefab = EngineLoop.MakePrefab(new GameObject("Square"));
            var square = squarePrefab.AddComponent<FarmSquare>();
            square.overPlant = Wire(new GameObject("Over").AddComponent<OverPlant>());
            square.overPlant.transform.SetParent(squarePrefab.transform);
            square.prefabsResourcesDrop.Add(DropPrefab(InventoryItem.ItemType.Resource, InventoryItem.ResourceType.Wood));
            square.prefabsResourcesDrop.Add(DropPrefab(InventoryItem.ItemType.Resource, InventoryItem.ResourceType.Stone));
            square.prefabCommonBaitDrop = square.prefabUncommonBaitDrop = square.prefabRareBaitDrop = DropPrefab(InventoryItem.ItemType.Bait);
            Wire(square);
            var field = new GameObject("Field").AddComponent<FarmField>();
            field.farmingSquare = squarePrefab;
            // One row of `columns` squares, all usable and none blocked; e.g. Field(3) makes a 1
            // by 3 grid.
            field.numRow = 1; field.numCol = columns;
            field.startingFieldsAvailable = columns; field.startingFieldsUnusable = 0;
            // The tower is held inactive with a collider; the dome test wires and activates it
            // later.
            field.forceFieldTowerScript = Held<ForceFieldTower>();
            field.forceFieldTowerScript.gameObject.AddComponent<BoxCollider>();
            Wire(field);
            // One frame lets the field's Start build its grid from the square prefab, which Square
            // then reads.
            EngineLoop.Step();
            return field;
        }

        /// <summary>
        /// Reads the square at row 0 and the given column of the grid built by Start.
        /// </summary>
        public static FarmSquare Square(this FarmField field, int column) => field.currentGrid[0, column].GetComponent<FarmSquare>();
    }

    /// <summary>
    /// Each test builds its own day with FarmWorld.Day, so no test depends on another's scene.
    /// </summary>
    public class FarmingTests : EngineTest
    {
        /// <summary>
        /// Gives the player one seed of vegetable 1 and five water, builds a one-square field and
        /// lets 0.2 s pass before the two interactions.
        /// </summary>
        FarmSquare PlantedSquare(PlayerController player, int daysToBeReady = 2, int water = 2)
        {
            var info = FarmWorld.Veg(1, daysToBeReady, water);
            FarmWorld.CropPrefab(info);
            player.inventory.AddItem(GameController.GetSeedInventoryItem(info, 1));
            player.inventory.AddItem(GameController.GetResourceInventoryItem(InventoryItem.ResourceType.Water, 5));
            FarmSquare square = FarmWorld.Field().Square(0);
            EngineLoop.Run(0.2f);
            square.InteractAction(player); // clean the dirty square
            square.InteractAction(player); // plant
            return square;
        }

        /// <summary>
        /// Waterings on days 1 and 2 make a crop with daysToBeReady 2 ready on day 3. Harvesting
        /// then clears the crop, returns the square to PreparedDirty, empties the planted list and
        /// leaves a drop in the world.
        /// </summary>
        [Fact]
        public void ASeedIsPlantedWateredGrowsAndIsHarvested()
        {
            PlayerController player = FarmWorld.Day();
            FarmSquare square = PlantedSquare(player);
            Assert.NotNull(square._currentVegetable);
            // The single seed given has been used.
            Assert.False(player.PlayerHasSeeds());

            square.InteractAction(player); // water
            Assert.Equal(FarmSquare.FieldSlotState.PreparedWatered, square.currentState);
            GameController.ChangeCurrentDay();
            // Second watering, on day 2.
            square.InteractAction(player);
            GameController.ChangeCurrentDay();
            Assert.True(square._currentVegetable.IsReady());

            square.InteractAction(player); // harvest
            // Half a second lets the harvest finish and the drop appear.
            EngineLoop.Run(0.5f);
            Assert.Null(square._currentVegetable);
            Assert.Equal(FarmSquare.FieldSlotState.PreparedDirty, square.currentState);
            Assert.Empty(GameController.vegetablesPlanted);
            Assert.NotNull(Object.FindObjectOfType<ItemWorld>());
        }

        /// <summary>
        /// Interacting while the player's hit object is inside the tower's trigger activates the
        /// dome and charges its cost; interacting after the hit object has left does nothing.
        /// </summary>
        [Fact]
        public void TheDomeIsActivatedAtItsTowerAndNotFromAfarAfterThePlayerLeftItAtNight()
        {
            PlayerController player = FarmWorld.Day();
            FarmField field = FarmWorld.Field();
            // The tower, its dome and its info UI are wired before the tower is activated, so its
            // startup sees them.
            ForceFieldTower tower = FarmWorld.Wire(field.forceFieldTowerScript);
            tower.forceField = FarmWorld.Wire(FarmWorld.Held<ForceField>());
            tower.forceField.farmField = field;
            tower.forceField.hp_Canvas = FarmWorld.Wire(tower.forceField.gameObject.AddComponent<HP_Canvas>());
            tower.ui_info = FarmWorld.Wire(tower.interactCanvas.AddComponent<UI_ResourcesInformation>());
            tower.gameObject.SetActive(true);
            GameController.currentCurrency = 20;
            GameController.playerControlRemoved = false;
            // The hit object carries the SlotHit tag and a SlotHitObject naming the player, and is
            // later given to the tower's trigger messages.
            var hit = new GameObject("Hit") { tag = "SlotHit" };
            hit.AddComponent<SlotHitObject>().playerController = player;
            EngineLoop.Step();

            tower.SendMessage("OnTriggerEnter", hit.AddComponent<BoxCollider>());
            // Each call both sets the static time and passes the new value to the daytime event.
            GameController.OnOnDaytimeChanged(GameController.currentTime = 1);
            tower.SendMessage("OnTriggerExit", hit.GetComponent<BoxCollider>());
            GameController.OnOnDaytimeChanged(GameController.currentTime = 0);
            player.InteractWithWorld();
            // Interacting away from the tower must not reach it.
            Assert.False(tower.forceField.isActive);

            tower.SendMessage("OnTriggerEnter", hit.GetComponent<BoxCollider>());
            player.InteractWithWorld();
            Assert.True(tower.forceField.isActive);
            // Starting from 20, the currency drops by exactly the tower's activation cost.
            Assert.Equal(20 - tower.costToActivateForceField, GameController.currentCurrency);
        }

        /// <summary>
        /// A saved crop whose vegetable id is absent from the database must load as a bare square,
        /// not as a crop.
        /// </summary>
        [Fact]
        public void ASavedCropWhoseVegetableIsNotInTheDatabaseLoadsAsASquareWithoutACrop()
        {
            PlayerController player = FarmWorld.Day();
            FarmSquareSerializable saved = PlantedSquare(player).GetFarmSquareSerializable();
            saved.currentVegetable.idVegetableEntry = 99; // a vegetable this game's database does not hold
            // A second, fresh field receives the saved data.
            FarmSquare loaded = FarmWorld.Field().Square(0);

            loaded.DeserializeFarmSquare(saved);

            Assert.Null(loaded._currentVegetable);
            Assert.False(loaded._hasVegetable);
        }

        /// <summary>
        /// Growth needs two watered days. With one day missed, the crop is still unready on day 3,
        /// and the late watering makes it ready on day 4.
        /// </summary>
        [Fact]
        public void AMissedWateringDelaysTheWateringAndTheHarvestByADay()
        {
            PlayerController player = FarmWorld.Day();
            FarmSquare square = PlantedSquare(player);
            square.InteractAction(player);
            GameController.ChangeCurrentDay();
            GameController.ChangeCurrentDay(); // day 2's watering missed
            Assert.False(square._currentVegetable.IsReady());

            square.InteractAction(player); // watered late, on day 3
            Assert.Equal(FarmSquare.FieldSlotState.PreparedWatered, square.currentState);
            GameController.ChangeCurrentDay();
            Assert.True(square._currentVegetable.IsReady());
        }

        /// <summary>
        /// A crop with daysToBeReady 6 and water 2 is never watered; it survives days 2 and 3 and
        /// is gone on day 4.
        /// </summary>
        [Fact]
        public void ACropNeverWateredDriesOnItsDryDayAndLeavesTheSquareDirty()
        {
            PlayerController player = FarmWorld.Day();
            FarmSquare square = PlantedSquare(player, 6, 2);
            var crop = square._currentVegetable;
            // Two day changes, reaching day 3; the loop variable only counts them.
            for (int day = 2; day <= 3; day++) GameController.ChangeCurrentDay();
            EngineLoop.Run(0.5f);
            // Assert.True with Unity's overloaded comparison is used here because a destroyed
            // object is not a C# null, and Assert.Null would not see its destruction.
            Assert.True(crop != null);

            GameController.ChangeCurrentDay(); // day 4: three days past the first watering day
            EngineLoop.Run(0.5f);
            Assert.True(crop == null);
            Assert.Empty(GameController.vegetablesPlanted);
            Assert.Equal(FarmSquare.FieldSlotState.PreparedDirty, square.currentState);
        }

        /// <summary>
        /// An attack entry whose prefab lives for lifeSpan seconds, as the trap test measures.
        /// </summary>
        static AttackDatabaseEntry Attack(GameObject prefab, float lifeSpan)
        {
            var entry = ScriptableObject.CreateInstance<AttackDatabaseEntry>();
            entry.attackGameObject = prefab;
            entry.lifeSpan = lifeSpan;
            return entry;
        }

        /// <summary>A trap plant's prefab: the plant with its animated sprite and poof.</summary>
        static GameObject PlantPrefab<T>() where T : MonoBehaviour
        {
            var prefab = EngineLoop.MakePrefab(new GameObject(typeof(T).Name));
            // The plant type must have a public GameObject field named plantSprite; Wire fills it,
            // and it then receives an Animator.
            var plant = FarmWorld.Wire(prefab.AddComponent<T>());
            ((GameObject)typeof(T).GetField("plantSprite").GetValue(plant)).AddComponent<Animator>();
            return prefab;
        }

        static Enemy Enemy(float x)
        {
            // The enemy is kept inactive while its components are added and wired, then activated
            // so its startup sees them; its HP canvas is held inactive.
            var go = new GameObject("Enemy") { tag = "Enemy" };
            go.SetActive(false);
            go.transform.position = new Vector3(x, 0, 0);
            go.AddComponent<Animator>(); go.AddComponent<Rigidbody>(); go.AddComponent<NavMeshAgent>(); go.AddComponent<BoxCollider>();
            var enemy = FarmWorld.Wire(go.AddComponent<Enemy>());
            enemy.enemySprite.AddComponent<SpriteRenderer>();
            enemy.hpCanvas = FarmWorld.Held<HP_Canvas>();
            go.SetActive(true);
            // Base health 5.
            var info = ScriptableObject.CreateInstance<EnemyDatabaseEntry>();
            info.baseHealth = 5;
            enemy.SetEnemyInformation(info);
            return enemy;
        }

        TrapAttack Trap(PlayerController player, AttackDatabaseEntry generic, AttackDatabaseEntry broodvine, AttackDatabaseEntry hellvine)
        {
            var trap = new GameObject("Trap").AddComponent<TrapAttack>();
            trap.gameObject.AddComponent<BoxCollider>();
            // The two computed flags follow whether a broodvine or hellvine entry was given; every
            // other flag is false and every other attack entry is null.
            FarmWorld.Wire(trap).Initialize(player.playerInformation, player, 0, false, false, false, 0, false, generic, false,
                broodvine != null, false, false, hellvine != null, false, false, broodvine, null, null, hellvine, null, null);
            return trap;
        }

        /// <summary>
        /// Broodvine lives 3 s and Hellvine 2 s: at 2.1 s only the Hellvine is gone, and at 3.1 s
        /// the Broodvine is gone too.
        /// </summary>
        [Fact]
        public void ATrapSprungByAnEnemySpawnsItsPlantsEachLivingItsOwnLifeSpan()
        {
            PlayerController player = FarmWorld.Day();
            GameController.currentTime = 1;
            var generic = Attack(PlantPrefab<Vineplant>(), 8);
            TrapAttack trap = Trap(player, generic, Attack(PlantPrefab<Broodvine>(), 3), Attack(PlantPrefab<Hellvine>(), 2));
            Enemy enemy = Enemy(100); // beyond the plants' reach once it has sprung the trap

            // The trigger message is sent directly, so no physics step is needed.
            trap.gameObject.SendMessage("OnTriggerEnter", enemy.GetComponent<Collider>());
            Assert.NotNull(Object.FindObjectOfType<Broodvine>());
            EngineLoop.Run(2.1f);
            Assert.Null(Object.FindObjectOfType<Hellvine>());
            Assert.NotNull(Object.FindObjectOfType<Broodvine>());
            EngineLoop.Run(1f);
            Assert.Null(Object.FindObjectOfType<Broodvine>());
        }

        /// <summary>
        /// Only the broodvine entry is given, and its plant attacks with a critter; the critter
        /// touching one enemy hits each enemy within ten units.
        /// </summary>
        [Fact]
        public void ABroodvineCritterTouchingAnEnemyHitsEveryEnemyWithinTenUnits()
        {
            PlayerController player = FarmWorld.Day();
            GameController.currentTime = 1;
            var broodvine = PlantPrefab<Broodvine>();
            var critter = EngineLoop.MakePrefab(new GameObject("Critter"));
            critter.AddComponent<NavMeshAgent>(); critter.AddComponent<Animator>();
            broodvine.GetComponent<Broodvine>().attack = FarmWorld.Wire(critter.AddComponent<VegetableAttackCritter>());
            TrapAttack trap = Trap(player, null, Attack(broodvine, 8), null);
            Enemy[] enemies = { Enemy(7), Enemy(11), Enemy(14), Enemy(17) }; // 2, 6, 9 and 12 units from the critter

            trap.gameObject.SendMessage("OnTriggerEnter", enemies[0].GetComponent<Collider>());
            // The critter the sprung trap spawned touches the first enemy.
            var spawned = Object.FindObjectOfType<VegetableAttackCritter>();
            spawned.gameObject.SendMessage("OnTriggerEnter", enemies[0].GetComponent<Collider>());

            // Each enemy's HP canvas started inactive, so an active one marks a hit: the enemies
            // at 2, 6 and 9 units are hit and the one at 12 is not.
            Assert.Equal(new[] { true, true, true, false }, System.Array.ConvertAll(enemies, e => e.hpCanvas.gameObject.activeSelf));
        }
    }
}
