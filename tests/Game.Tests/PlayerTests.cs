/*
 * Builds a player as the game scene would hold it and drives it through keyboard, mouse and
 * gamepad input. The tests cover walking, dashing, night attacks, thirst, levelling, input
 * teardown, reward draws and the after-death choice. PlayerTestWorld.Scene sets the GameController
 * statics and the inactive controllers. Player assembles the player, its HUD and its camera, and
 * Start wakes the player and lands it on the floor. That order matters: Scene clears the co-op
 * HUD, and Player registers its own. Wire fills the remaining engine fields by reflection, so
 * explicit assignments must come before it.
 */
using System.Collections.Generic;
using System.Linq;
using Database.Scripts;
using Player;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Game.Tests
{
    // What the game scene holds around a player: the game controller, the HUD and the weather (all
    // left inactive, as only their members are called), a floor, and the player prefab's parts.
    internal static class PlayerTestWorld
    {
        // A component on an inactive object: it wakes only if a test activates it.
        public static T Off<T>(string name) where T : Component
        {
            var go = new GameObject(name);
            go.SetActive(false);
            return go.AddComponent<T>();
        }

        // A gamepad plugged in, and the scene's listener that hands gamepads to the players.
        public static Gamepad GamepadAndListener()
        {
            // Reads GameController.gameControllerBehaviour, so Scene must have run first. The pad
            // assignments and count are cleared so the next gamepad press is the first one seen.
            GameController.gameControllerBehaviour.gamepadConnectedPopupController = Wire(Off<GamepadConnectedPopupController>("GamepadPopup"));
            GameController.playerGamepadDevice = GameController.coopPlayerGamepadDevice = null;
            GameController.numberOfGamepads = 0;
            var gamepad = InputSystem.AddDevice<Gamepad>();
            var listener = Off<PlayerInputListener>("PlayerInputListener");
            // The assign action is bound to the gamepad's start button before the listener is
            // activated. The start press in the gamepad test is what hands the pad to the player.
            listener.assignControllerToPlayer = new InputAction("Assign", binding: "<Gamepad>/start");
            listener.gameObject.SetActive(true);
            return gamepad;
        }

        /// <summary>
        /// Each popup is a prefab holding one text. Its copies carry the prefab's name plus
        /// "(Clone)", as the thirst test's lookup of "ThirstUp(Clone)" relies on.
        /// </summary>
        static TextMeshProUGUI Popup(string name) => EngineLoop.MakePrefab(new GameObject(name)).AddComponent<TextMeshProUGUI>();

        public static HUD_Controller Hud(PlayerController owner)
        {
            var h = Off<HUD_Controller>("HUD");
            h.transform.SetParent(new GameObject("Canvas").AddComponent<UnityEngine.UI.CanvasScaler>().transform);
            h.playerAssociated = owner;
            h.xpAmountPFB = Popup("XpUp");
            h.increaseThirstPFB = Popup("ThirstUp");
            h.decreaseThirstPFB = Popup("ThirstDown");
            // Both thirst popup containers are one transform.
            h.increaseThirstContainer = h.decreaseThirstContainer = new GameObject("ThirstPopups").transform;
            h.skillTree = Wire(Off<SkillTree>("SkillTree"));
            h.skillTree.hudController = h;
            // Wire runs last because it fills only fields that are still unset, so the explicit
            // ones above are kept.
            return Wire(h);
        }

        public static void Scene()
        {
            // Time 0 is day; the night tests set it to 1.
            GameController.currentTime = 0;
            GameController.playerControlRemoved = GameController.coopControlRemoved = false;
            GameController.playerIsPlayingWithGamepad = GameController.dialogIsActive = false;
            GameController.movementSpeedModifier = GameController.xpModifier = 1;
            GameController.currentIncreaseInventoryUnlocked = -1;
            GameController.holdTimeInteract = 0.75f;
            GameController.globalCooldownReductionModifier = 0;
            GameController.currentBiome = ScriptableObject.CreateInstance<BiomeDatabaseEntry>();
            GameController.currentBiome.type = BiomeType.SouthernBarrens;
            GameController.currentBiome.weather = ScriptableObject.CreateInstance<WeatherDatabaseEntry>();
            GameController.coopPlayer = null;
            GameController.HUD_Controller_Coop = null;
            GameController.GameMode = GameMode.Normal;
            var gc = GameController.gameControllerBehaviour = Off<GameControllerBehaviour>("GameController");
            gc.skillLevelUnlocked = 10;
            gc.pauseMenu = new GameObject("Pause");
            gc.pauseMenu.SetActive(false);
            gc.soundController = new GameObject("Sounds").AddComponent<AudioSource>().gameObject.AddComponent<SoundsController>();
            WeatherController.instance = Off<WeatherController>("Weather");
            SaveStateBehaviour.instance = Off<SaveStateBehaviour>("Save");
            SaveStateBehaviour.instance.gameStateSave.skipTutorials = SaveStateBehaviour.instance.gameStateSave.finishedTutorialDebt = true;
            // The floor box is 500 by 500 with a height of 1 and its centre at y = -0.5, so its
            // top surface is at y = 0.
            var floor = new GameObject("Floor") { tag = "Floor", layer = LayerMask.NameToLayer("Floor") };
            floor.AddComponent<BoxCollider>().size = new Vector3(500, 1, 500);
            floor.AddComponent<Rigidbody>();
            floor.transform.position = new Vector3(0, -0.5f, 0);
        }

        // The co-op player is a prefab that the input manager instantiates.
        public static PlayerController Player(bool coop = false, bool prefab = false)
        {
            var go = new GameObject(coop ? "Coop" : "Player");
            // Unless it is a prefab, the object is kept inactive, so its Awake waits until Start
            // activates it.
            if (prefab) EngineLoop.MakePrefab(go);
            else go.SetActive(false);
            go.AddComponent<PlayerInput>().actions = new PlayerControls().asset;
            go.AddComponent<CharacterController>();
            go.AddComponent<Inventory>();
            go.AddComponent<MeshRenderer>();
            var p = go.AddComponent<PlayerController>();
            var hud = Hud(p);
            p.isCoopPlayer = coop;
            // Speed 10 is what the walk test measures over one second, and 2 attacks per second
            // give the half-second spacing the night attack test expects.
            p.playerInformation.movementSpeed = 10;
            p.playerInformation.attacksPerSecond = 2;
            p.playerInformation.currentClassType = ClassType.Default;
            p.playerInformation.levelUpAnim = new GameObject("LevelUpAnim");
            // The main camera stands 20 units up, turned 90 degrees about x so it looks straight
            // down.
            var cam = new GameObject("Camera") { tag = "MainCamera" };
            cam.transform.position = new Vector3(0, 20, 0);
            cam.transform.rotation = Quaternion.Euler(90, 0, 0);
            p.playerCamera = cam.AddComponent<Camera>();
            cam.AddComponent<UnityEngine.Rendering.PostProcessing.PostProcessVolume>();
            var spriteParent = new GameObject("SpriteParent");
            // The sprite's parent carries LookAtCamera, whose flip flag the attack test checks
            // after a strike to the right.
            spriteParent.AddComponent<LookAtCamera>();
            spriteParent.transform.SetParent(go.transform);
            p.vampireSprite = new GameObject("Sprite").AddComponent<SpriteRenderer>();
            p.vampireSprite.transform.SetParent(spriteParent.transform);
            // The dash trail, hunger particles with their burst, and leaves are prefabs; the tests
            // find or count their copies by name.
            p.DashLeftBehindPrefab = EngineLoop.MakePrefab(new GameObject("DashLeftBehind"));
            p.InteractionHungerEnergyPrefab = EngineLoop.MakePrefab(new GameObject("HungerParticles"));
            new GameObject("Burst").AddComponent<ParticleSystem>().transform.SetParent(p.InteractionHungerEnergyPrefab.transform);
            p.leafBlow = EngineLoop.MakePrefab(new GameObject("Leaves")).AddComponent<SpawnLeaves>();
            p.seedContent_Controller = Off<SeedContent_Controller>("Seeds");
            p.laser = new GameObject("Laser").AddComponent<LaserAttack>();
            // The player's skill tree UI is the HUD's own skill tree object.
            p.skillTreeUI = hud.skillTree.gameObject;
            p.playerCameraFollow = Off<CameraFollow>("CameraFollow");
            p.playerCanvas = new GameObject("Canvas").AddComponent<RectTransform>().gameObject.AddComponent<Canvas>();
            p.gamepadAimCursor = new GameObject("Cursor").AddComponent<RectTransform>().gameObject;
            p.gamepadAimCursor.transform.SetParent(p.playerCanvas.transform);
            p.inventoryUI = Off<UI_Inventory>("InventoryUI");
            p.inventoryUI.cols = 5;
            p.inventoryUI.itemSlotContainter = p.inventoryUI.transform;
            // One inventory slot template with its image, a clickable and a wired item view.
            var slot = new GameObject("Slot");
            slot.AddComponent<RectTransform>().SetParent(p.inventoryUI.transform);
            slot.AddComponent<UnityEngine.UI.Image>();
            slot.AddComponent<UIElement_Clickable>();
            Wire(slot.AddComponent<UI_InventoryItem>());
            p.inventoryUI.itemSlotTemplate = slot.transform;
            Wire(p.inventoryUI);
            // Wire(p) must run before the next lines, which add components to the day-time sound
            // and aura objects.
            Wire(p);
            p.DayTimeSounds.AddComponent<AudioSource>();
            foreach (var aura in new[] { p.frostbiteAura, p.blazingAura, p.hellscreamAura }) aura.AddComponent<AuraController>();
            // The HUD is registered as the player's or the co-op player's, never both.
            if (coop) GameController.HUD_Controller_Coop = hud;
            else GameController.HUD_Controller_Player = hud;
            return p;
        }

        // Sets each unset UI or engine field of a component to a new object of its type, as the
        // scene's inspector fills them.
        public static T Wire<T>(T c) where T : Component
        {
            // Looks at the public instance fields of the type passed as T. A field is skipped if
            // it already holds a live UnityEngine.Object; Unity's overloaded != treats destroyed
            // objects as null. It is also skipped if its type is none of GameObject, Transform,
            // TextMeshProUGUI or a concrete component from a namespace starting with
            // "UnityEngine".
            foreach (var f in typeof(T).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
            {
                var t = f.FieldType;
                if (f.GetValue(c) as Object != null || !(t == typeof(GameObject) || t == typeof(Transform) || t == typeof(TextMeshProUGUI)
                    || typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && (t.Namespace ?? "").StartsWith("UnityEngine"))) continue;
                // Each filled field gets its own child named after the field, which gives the
                // object itself for GameObject, its transform for Transform, or else a new
                // component of the field's type. For example, an unset Image field "icon" becomes
                // a child "icon" with an Image.
                var go = new GameObject(f.Name);
                go.transform.SetParent(c.transform);
                f.SetValue(c, t == typeof(GameObject) ? go : t == typeof(Transform) ? go.transform : (object)go.AddComponent(t));
            }
            return c;
        }

        /// <summary>
        /// Each skill gets exactly one effect change (the default unless given) and the name
        /// "Skill" plus its id, which a test may replace with a string key.
        /// </summary>
        public static SkillDatabaseEntry Skill(int id, int level, SkillEffect effect, EffectChange change = default, float value = 0)
        {
            var skill = ScriptableObject.CreateInstance<SkillDatabaseEntry>();
            skill.id = id;
            skill.skillLevel = level;
            skill.skillName = "Skill" + id;
            skill.skillEffect = effect;
            skill.effectChange = new List<EffectChange> { change };
            skill.value = value;
            return skill;
        }

        // The databases of the scene: the given skills, and the attacks the player falls back to.
        public static DatabasesController Databases(params SkillDatabaseEntry[] skills)
        {
            // Both databases are filled while the object is inactive and then activated, so the
            // controller's Awake finds them set. The five fallback attacks have ids 0 to 4 and a
            // one-second cooldown.
            var go = new GameObject("Databases");
            go.SetActive(false);
            var db = go.AddComponent<DatabasesController>();
            db.skillsDatabase = ScriptableObject.CreateInstance<SkillDatabase>();
            db.skillsDatabase.skills = skills.ToList();
            db.attackDatabase = ScriptableObject.CreateInstance<AttackDatabase>();
            db.attackDatabase.attacks = Enumerable.Range(0, 5).Select(i =>
            {
                var a = ScriptableObject.CreateInstance<AttackDatabaseEntry>();
                a.id = i;
                a.cooldown = 1;
                return a;
            }).ToList();
            go.SetActive(true);
            return db;
        }

        // The player wakes, starts, and stands on the floor, as the character controller reports
        // once it touches it.
        public static PlayerController Start(PlayerController p)
        {
            // Activation runs Awake and OnEnable, the step runs Start, and Land then reports the
            // floor contact.
            p.gameObject.SetActive(true);
            EngineLoop.Step();
            Land(p);
            return p;
        }

        public static void Land(PlayerController p)
        {
            var floor = GameObject.Find("Floor").GetComponent<Collider>();
            // SendMessage calls OnControllerColliderHit on the player's components as if its
            // CharacterController had touched the floor collider.
            p.SendMessage("OnControllerColliderHit", new ControllerColliderHit(p.GetComponent<CharacterController>(), floor));
        }
    }

    public class PlayerTests : EngineTest
    {
        PlayerController StartPlayer()
        {
            // Scene must come before Player, and Player before Start.
            PlayerTestWorld.Scene();
            return PlayerTestWorld.Start(PlayerTestWorld.Player());
        }

        [Fact]
        public void TheMoveKeyWalksThePlayerAtItsSpeed()
        {
            var p = StartPlayer();
            // At speed 10, one second with D held should move about 10 units along +x with no
            // drift in z; after release the player stays put.
            InputSystem.SetControl("<Keyboard>/d", 1);
            EngineLoop.Run(1f);
            Assert.InRange(p.transform.position.x, 9.5f, 10.5f);
            Assert.Equal(0f, p.transform.position.z, 3);

            InputSystem.SetControl("<Keyboard>/d", 0);
            float x = p.transform.position.x;
            EngineLoop.Run(0.5f);
            Assert.Equal(x, p.transform.position.x);
        }

        [Fact]
        public void TheDashKeyDashesThirtyUnitsAlongTheCameraAngleThenWaitsForItsCooldown()
        {
            var p = StartPlayer();
            // Press and release in one go give one dash. The expected point is about (-21.21, 0,
            // 21.21), which is 30 units to the left rotated 45 degrees about the up axis.
            InputSystem.SetControl("<Keyboard>/space", 1);
            InputSystem.SetControl("<Keyboard>/space", 0);

            // Standing still facing left, the dash goes left, turned by the camera's 45 degrees.
            Vector3 expected = Quaternion.AngleAxis(45, Vector3.up) * new Vector3(-30, 0, 0);
            Assert.Equal(expected.x, p.transform.position.x, 3);
            Assert.Equal(expected.z, p.transform.position.z, 3);
            Assert.Equal("2", GameController.HUD_Controller_Player.dashText.text);
            // The dash leaves exactly one DashLeftBehind copy, and the HUD's dash text reads 2.
            Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith("DashLeftBehind"));

            // A press after 1.5 s does nothing. After 0.6 s more, left shift dashes again and ends
            // at twice the first x, so the cooldown ends somewhere between 1.5 and 2.1 s.
            EngineLoop.Run(1.5f);
            InputSystem.SetControl("<Keyboard>/space", 1);
            InputSystem.SetControl("<Keyboard>/space", 0);
            Assert.Equal(expected.x, p.transform.position.x, 3);

            EngineLoop.Run(0.6f);
            InputSystem.SetControl("<Keyboard>/leftShift", 1);
            Assert.Equal(2 * expected.x, p.transform.position.x, 3);
        }
    
        [Fact]
        public void AtNightTheAttackButtonStrikesTowardTheCursorOnceEachHalfSecond()
        {
            var p = StartPlayer();
            // A melee attack with range 3 whose prefab carries the swipe behaviour the test
            // counts.
            var melee = ScriptableObject.CreateInstance<Database.Scripts.AttackDatabaseEntry>();
            melee.attackType = AttackType.Melee;
            melee.range = 3;
            melee.attackGameObject = EngineLoop.MakePrefab(new GameObject("Swipe"));
            melee.attackGameObject.AddComponent<Attacks.PlayerMeleeAttackBehaviour>();
            p.playerCurrentAttack = melee;
            Input.mousePosition = new Vector3(1440, 540);
            // By day the button only places traps.
            InputSystem.SetControl("<Mouse>/leftButton", 1);
            InputSystem.SetControl("<Mouse>/leftButton", 0);
            Assert.Empty(Object.FindObjectsOfType<Attacks.PlayerMeleeAttackBehaviour>());
            // Time 1 is night, when the same click strikes.
            GameController.currentTime = 1;

            InputSystem.SetControl("<Mouse>/leftButton", 1);
            InputSystem.SetControl("<Mouse>/leftButton", 0);
            var swipes = Object.FindObjectsOfType<Attacks.PlayerMeleeAttackBehaviour>();
            Assert.Single(swipes);
            // The swipe appears 3 units along +x from the player at the origin, the melee range in
            // the cursor's direction.
            Assert.Equal(3f, swipes[0].transform.position.x, 3);
            Assert.Equal(0f, swipes[0].transform.position.z, 3);
            Assert.Same(p, swipes[0].playerThatAttacks);
            Assert.True(p.vampireSprite.transform.parent.GetComponent<LookAtCamera>().flip);

            // 0.3 s is inside the 0.5 s spacing that 2 attacks per second give, so this click adds
            // no swipe. At 0.6 s a held button strikes again.
            EngineLoop.Run(0.3f);
            InputSystem.SetControl("<Mouse>/leftButton", 1);
            InputSystem.SetControl("<Mouse>/leftButton", 0);
            Assert.Single(Object.FindObjectsOfType<Attacks.PlayerMeleeAttackBehaviour>());

            EngineLoop.Run(0.3f);
            InputSystem.SetControl("<Mouse>/leftButton", 1);
            Assert.Equal(2, Object.FindObjectsOfType<Attacks.PlayerMeleeAttackBehaviour>().Length);
            // After 1.1 s more, both swipes have gone.
            EngineLoop.Run(1.1f);
            Assert.Empty(Object.FindObjectsOfType<Attacks.PlayerMeleeAttackBehaviour>());
        }

        [Fact]
        public void FarmWorkMakesThePlayerHungryByDayNotByNightAndDawnEasesIt()
        {
            var p = StartPlayer();
            GameController.reduceHungerAfterNightModifier = 4;
            p.playerInformation.currentThirstForBlood = 50;

            // Preparing a field by day adds 10, so 50 becomes 60, shown as "60/100" and in a "+10"
            // popup. After one 0.02 s step, the hunger particles sit 5 units above the action
            // point (2, 0, 3).
            p.ConsumeThirstOnAction(PlayerActions.PrepareField, new Vector3(2, 0, 3));
            Assert.Equal(60, p.playerInformation.currentThirstForBlood);
            Assert.Equal("60/100", GameController.HUD_Controller_Player.thirstText.text);
            Assert.Equal("+10", GameObject.Find("ThirstUp(Clone)").GetComponent<TextMeshProUGUI>().text);
            EngineLoop.Step(0.02f);
            var particles = GameObject.Find("HungerParticles(Clone)");
            Assert.Equal(new Vector3(2, 5, 3), particles.transform.position);

            // At night the same action leaves thirst at 60. The daytime change back to 0 then
            // takes off the modifier of 4, giving 56.
            GameController.currentTime = 1;
            GameController.OnOnDaytimeChanged(1);
            p.ConsumeThirstOnAction(PlayerActions.PrepareField, Vector3.zero);
            Assert.Equal(60, p.playerInformation.currentThirstForBlood);

            GameController.currentTime = 0;
            GameController.OnOnDaytimeChanged(0);
            Assert.Equal(56, p.playerInformation.currentThirstForBlood);
        }

        [Fact]
        public void ThirstStopsAtTheCapAndBloodMoonAddsThreeOnlyToCostlyActions()
        {
            var p = StartPlayer();
            GameController.currentBiome.weather.type = WeatherType.BloodMoon;
            p.playerInformation.currentThirstForBlood = 10;

            // Free collection leaves thirst at 10. Watering adds 8 under the blood moon, which by
            // the test name is its base plus 3.
            p.ConsumeThirstOnAction(PlayerActions.CollectResourceWithNoCost, Vector3.zero);
            Assert.Equal(10, p.playerInformation.currentThirstForBlood);
            p.ConsumeThirstOnAction(PlayerActions.WaterCrop, Vector3.zero);
            Assert.Equal(18, p.playerInformation.currentThirstForBlood);

            GameController.isOnDebt = false;
            // 95 plus a prepared field (10, plus 3 under the blood moon) would be 108. Thirst
            // stops at 100 and the player falls into debt.
            p.playerInformation.currentThirstForBlood = 95;
            p.ConsumeThirstOnAction(PlayerActions.PrepareField, Vector3.zero);
            Assert.Equal(100, p.playerInformation.currentThirstForBlood);
            Assert.True(GameController.isOnDebt);
        }
    
        [Fact]
        public void LevelingUpOffersTheLevelsSkillsAndHoldingOnOneLearnsIt()
        {
            // The skills are listed out of id order (3, 1, 2, 4), and skill 4 belongs to level 2,
            // so it is not offered. Skill 3 is the one that lengthens the dash, by 0.5.
            var skills = new[] { PlayerTestWorld.Skill(3, 1, SkillEffect.ChangeDash, EffectChange.IncreaseDashLength, 0.5f),
                PlayerTestWorld.Skill(1, 1, SkillEffect.ChangeDash), PlayerTestWorld.Skill(2, 1, SkillEffect.ChangeDash),
                PlayerTestWorld.Skill(4, 2, SkillEffect.ChangeDash) };
            // Names become UI string keys so the offered labels can be checked against
            // GameStrings.UI_EN.
            skills[0].skillName = "SkillTree_RangedAttack";
            skills[1].skillName = "SkillTree_Title";
            skills[2].skillName = "SkillTree_Reset";
            var p = StartPlayer();
            PlayerTestWorld.Databases(skills);
            var hud = GameController.HUD_Controller_Player;
            hud.levelUpPopUp = PlayerTestWorld.Off<LevelUpPopUp>("LevelUp");
            hud.levelUpPopUp.hudController = hud;
            var popup = hud.levelUpPopUp.gameObject;
            var choices = Enumerable.Range(0, 3).Select(i =>
            {
                var c = new GameObject("Choice" + i);
                c.transform.SetParent(popup.transform);
                c.AddComponent<UIElement_Clickable>();
                return PlayerTestWorld.Wire(c.AddComponent<SkillUiLevelUp>());
            }).ToArray();
            (hud.levelUpPopUp.skill1, hud.levelUpPopUp.skill2, hud.levelUpPopUp.skill3) = (choices[0], choices[1], choices[2]);

            // 250 xp gives level 1 with 50 carried over, so 200 was needed from a fresh player;
            // the next level needs 450. While the popup is open, time stops and the player has no
            // control.
            p.playerInformation.AddExperience(250);
            Assert.Equal(1, p.playerInformation.playerLevel);
            Assert.Equal(1, p.playerInformation.skillPoints);
            Assert.Equal(50, p.playerInformation.experienceCurrentLevel);
            Assert.Equal(450, p.playerInformation.experienceToNextLevel);
            Assert.True(popup.activeSelf);
            Assert.Equal(0f, Time.timeScale);
            Assert.True(GameController.PlayerHasControlRemoved(p));
            // Offered in id order, named from the game's strings.
            Assert.Equal(new[] { "SkillTree_Title", "SkillTree_Reset", "SkillTree_RangedAttack" }.Select(k => GameStrings.UI_EN[k]),
                choices.Select(c => c.skillName.text));

            // Holding on the third choice, skill 3, for a second learns it, spends the point,
            // closes the popup and gives control back.
            choices[2].PointerEnter();
            InputSystem.SetControl("<Mouse>/leftButton", 1);
            EngineLoop.Run(1f);
            Assert.False(popup.activeSelf);
            Assert.Equal(new[] { 3 }, p.playerInformation.idSkills);
            Assert.Equal(0, p.playerInformation.skillPoints);
            Assert.False(GameController.PlayerHasControlRemoved(p));

            InputSystem.SetControl("<Mouse>/leftButton", 0);
            // The learned skill makes the dash 30 × 1.5 = 45 units, whose x after the 45-degree
            // turn is about -31.82.
            InputSystem.SetControl("<Keyboard>/space", 1);
            Assert.Equal(-45f * Mathf.Cos(Mathf.PI / 4), p.transform.position.x, 3);
        }
    
        [Fact]
        public void ADisabledPlayerLeavesNoneOfItsActionsEnabled()
        {
            var p = StartPlayer();
            // "Reset Zoom" is one action that is enabled while the player is active.
            var actions = p.GetComponent<PlayerInput>().actions;
            Assert.Contains(actions, a => a.name == "Reset Zoom" && a.enabled);

            p.gameObject.SetActive(false);
            Assert.DoesNotContain(actions, a => a.enabled);
        }

        [Fact]
        public void AnInvitationDrawnOnTheFiftyPercentRerollGivesWayToTheSecondDraw()
        {
            var p = StartPlayer();
            WeightedRewardItem Reward(InventoryItem.ItemType type)
            {
                var entry = ScriptableObject.CreateInstance<RewardItemDatabaseEntry>();
                entry.itemsToGive = new List<Reward> { new Reward { inventoryType = type } };
                return new WeightedRewardItem { item = entry, weight = 1 };
            }
            // Every tier but the common one gives coins, so only a common draw can yield an
            // invitation.
            var coins = new List<WeightedRewardItem> { Reward(InventoryItem.ItemType.Currency) };
            var fishing = new GameObject("FishingHud");
            fishing.SetActive(false);
            // The rewards are keyed by the biome type that Scene set as current.
            fishing.AddComponent<FishingController>().biome_items = new List<BiomeRewards>
            {
                new BiomeRewards { biomeType = GameController.currentBiome.type, _items_Common = new List<WeightedRewardItem> { Reward(InventoryItem.ItemType.CarnivalInvitation) },
                    _items_Uncommon = coins, _items_Rare = coins, _items_Rare_Special = coins, _items_None = coins }
            };
            GameController.HUD_Controller_Player.fishingHud = fishing;

            // A quarter of the draws pick the invitation; half of those draw again and keep the
            // second pick, which is an invitation a quarter of the time: 5/32 of 4000 is 625.
            int invitations = Enumerable.Range(0, 4000).Count(_ =>
                p.GetRandomItem(true).itemsToGive[0].inventoryType == InventoryItem.ItemType.CarnivalInvitation);
            // The bounds are 625 ± 125. With p = 5/32, the standard deviation over 4000 draws is
            // about 23, so the range spans more than five of them each way.
            Assert.InRange(invitations, 500, 750);
        }
    
        /// <summary>
        /// Reads one of the clickable's non-public UnityEvent fields by name. If no field has that
        /// name, GetField returns null and the GetValue call throws.
        /// </summary>
        static UnityEngine.Events.UnityEvent On(UIElement_Clickable c, string name) =>
            (UnityEngine.Events.UnityEvent)typeof(UIElement_Clickable).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(c);

        // The choice shown after the house falls, with its two options hooked up as in the scene.
        AfterDeathChoice DeathChoice(System.Action<int> chosen)
        {
            var go = new GameObject("AfterDeathChoice");
            go.SetActive(false);
            var choice = PlayerTestWorld.Wire(go.AddComponent<AfterDeathChoice>());
            for (int i = 1; i <= 2; i++)
            {
                // The loop variable is copied for each pass, so each listener keeps its own option
                // number, 1 or 2, and not the value the loop ends with.
                int n = i;
                var option = new GameObject("Option" + n);
                option.transform.SetParent(go.transform);
                option.AddComponent<UnityEngine.UI.Image>();
                var element = option.AddComponent<UIElement_Clickable>();
                // Entering and leaving an option toggle its highlight, where true means option
                // one; a click reports the option's number to chosen.
                On(element, "_onPointerEnter").AddListener(() => choice.EnableOver(n == 1));
                On(element, "_onPointerExit").AddListener(() => choice.DisableOver(n == 1));
                On(element, "_onClick").AddListener(() => chosen(n));
                if (n == 1) choice.optionOne = element;
                else choice.optionTwo = element;
            }
            // The A-button hint on option two, created by Wire, starts hidden; the gamepad test
            // expects activating the choice to show it.
            choice.buttonAOptionTwo.SetActive(false);
            return choice;
        }

        [Fact]
        public void WithAGamepadTheAfterDeathChoiceHighlightsTheSecondOptionAndTheAButtonTakesIt()
        {
            var p = StartPlayer();
            var gamepad = PlayerTestWorld.GamepadAndListener();
            // The start press reaches the listener, which assigns this pad to the player and
            // switches to gamepad play.
            InputSystem.SetControl("<Gamepad>/start", 1);
            Assert.True(GameController.playerIsPlayingWithGamepad);
            Assert.Same(gamepad, GameController.playerGamepadDevice);

            // The house's death takes control from the player before the choice appears.
            p.HouseIsDead();
            Assert.True(GameController.PlayerHasControlRemoved(p));
            int chosen = 0;
            var choice = DeathChoice(n => chosen = n);
            // With a gamepad, activating the choice lights option two's title and shows its
            // A-button hint. South then picks 2 and hides the hint.
            choice.gameObject.SetActive(true);
            Assert.Equal(Color.white, choice.titlesecond.color);
            Assert.True(choice.buttonAOptionTwo.activeSelf);

            InputSystem.SetControl("<Gamepad>/buttonSouth", 1);
            Assert.Equal(2, chosen);
            Assert.False(choice.buttonAOptionTwo.activeSelf);
        }

        [Fact]
        public void HoveringEitherAfterDeathOptionWithTheMouseLightsItUpAndLeavingGreysIt()
        {
            StartPlayer();
            var choice = DeathChoice(n => { });
            choice.gameObject.SetActive(true);
            // The pointer events carry no EventSystem; only enter and exit are sent.
            var pointer = new UnityEngine.EventSystems.PointerEventData(null);

            // Hovering option one lights its title, frame and image white, and leaving greys them.
            // Hovering option two lights only its own title while option one stays grey.
            choice.optionOne.OnPointerEnter(pointer);
            Assert.Equal(new[] { Color.white, Color.white, Color.white }, new[] { choice.titlefirst.color, choice.framefirst.color, choice.imagefirst.color });
            choice.optionOne.OnPointerExit(pointer);
            Assert.Equal(new[] { Color.gray, Color.gray, Color.gray }, new[] { choice.titlefirst.color, choice.framefirst.color, choice.imagefirst.color });
            choice.optionTwo.OnPointerEnter(pointer);
            Assert.Equal(Color.white, choice.titlesecond.color);
            Assert.Equal(Color.gray, choice.titlefirst.color);
        }
    }
}
