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
        public static HUD_Controller Hud(PlayerController owner)
        {
            var hud = new GameObject("HUD");
            hud.SetActive(false);
            var h = hud.AddComponent<HUD_Controller>();
            h.playerAssociated = owner;
            h.dashOverlay = new GameObject("DashOverlay");
            h.dashText = new GameObject("DashText").AddComponent<TextMeshProUGUI>();
            h.debtGlowObject = new GameObject("DebtGlow");
            h.thirstText = new GameObject("ThirstText").AddComponent<TextMeshProUGUI>();
            h.debtText = new GameObject("DebtText").AddComponent<TextMeshProUGUI>();
            h.increaseThirstPFB = EngineLoop.MakePrefab(new GameObject("ThirstUp")).AddComponent<TextMeshProUGUI>();
            h.decreaseThirstPFB = EngineLoop.MakePrefab(new GameObject("ThirstDown")).AddComponent<TextMeshProUGUI>();
            h.increaseThirstContainer = h.decreaseThirstContainer = new GameObject("ThirstPopups").transform;
            h.thirstBarSliderAnim = new GameObject("ThirstAnim").AddComponent<UnityEngine.UI.Slider>();
            h.thirstBarSliderDark = new GameObject("ThirstDark").AddComponent<UnityEngine.UI.Slider>();
            h.debtBarSliderAnim = new GameObject("DebtAnim").AddComponent<UnityEngine.UI.Slider>();
            h.debtBarSliderDark = new GameObject("DebtDark").AddComponent<UnityEngine.UI.Slider>();
            return h;
        }

        public static void Scene()
        {
            GameController.currentTime = 0;
            GameController.playerControlRemoved = GameController.coopControlRemoved = false;
            GameController.playerIsPlayingWithGamepad = false;
            GameController.dialogIsActive = false;
            GameController.movementSpeedModifier = 1;
            GameController.globalCooldownReductionModifier = 0;
            GameController.currentBiome = null;
            GameController.coopPlayer = null;
            GameController.HUD_Controller_Coop = null;
            GameController.GameMode = GameMode.Normal;
            var gc = new GameObject("GameController");
            gc.SetActive(false);
            GameController.gameControllerBehaviour = gc.AddComponent<GameControllerBehaviour>();
            var weather = new GameObject("Weather");
            weather.SetActive(false);
            WeatherController.instance = weather.AddComponent<WeatherController>();
            var save = new GameObject("Save");
            save.SetActive(false);
            SaveStateBehaviour.instance = save.AddComponent<SaveStateBehaviour>();
            SaveStateBehaviour.instance.gameStateSave.skipTutorials = true;
            SaveStateBehaviour.instance.gameStateSave.finishedTutorialDebt = true;
            var floor = new GameObject("Floor") { tag = "Floor", layer = LayerMask.NameToLayer("Floor") };
            floor.AddComponent<BoxCollider>().size = new Vector3(500, 1, 500);
            floor.AddComponent<Rigidbody>();
            floor.transform.position = new Vector3(0, -0.5f, 0);
        }

        public static PlayerController Player(bool coop = false)
        {
            var go = new GameObject(coop ? "Coop" : "Player");
            go.SetActive(false);
            go.AddComponent<PlayerInput>().actions = new PlayerControls().asset;
            go.AddComponent<CharacterController>();
            go.AddComponent<Inventory>();
            var p = go.AddComponent<PlayerController>();
            p.isCoopPlayer = coop;
            p.playerInformation.movementSpeed = 10;
            p.playerInformation.attacksPerSecond = 2;
            p.playerInformation.currentClassType = ClassType.Default;
            var cam = new GameObject("Camera") { tag = "MainCamera" };
            cam.transform.position = new Vector3(0, 20, 0);
            cam.transform.rotation = Quaternion.Euler(90, 0, 0);
            p.playerCamera = cam.AddComponent<Camera>();
            var spriteParent = new GameObject("SpriteParent");
            spriteParent.AddComponent<LookAtCamera>();
            spriteParent.transform.SetParent(go.transform);
            p.vampireSprite = new GameObject("Sprite").AddComponent<SpriteRenderer>();
            p.vampireSprite.transform.SetParent(spriteParent.transform);
            p.vampireHitSlotController = new GameObject("HitSlot");
            p.DashLeftBehindPrefab = EngineLoop.MakePrefab(new GameObject("DashLeftBehind"));
            p.leafBlow = EngineLoop.MakePrefab(new GameObject("Leaves")).AddComponent<SpawnLeaves>();
            var seeds = new GameObject("Seeds");
            seeds.SetActive(false);
            p.seedContent_Controller = seeds.AddComponent<SeedContent_Controller>();
            p.indicator = new GameObject("Indicator");
            p.TransformationFX = new GameObject("TransformationFX");
            p.InteractionHungerEnergyPrefab = EngineLoop.MakePrefab(new GameObject("HungerParticles"));
            new GameObject("Burst").AddComponent<ParticleSystem>().transform.SetParent(p.InteractionHungerEnergyPrefab.transform);
            p.gamepadArrowPointer = new GameObject("Arrow");
            var hud = Hud(p);
            if (coop) GameController.HUD_Controller_Coop = hud;
            else GameController.HUD_Controller_Player = hud;
            return p;
        }

        // The player stands on the floor, as the character controller reports once it touches it.
        public static void Land(PlayerController p)
        {
            var floor = GameObject.Find("Floor").GetComponent<Collider>();
            p.SendMessage("OnControllerColliderHit", new ControllerColliderHit(p.GetComponent<CharacterController>(), floor));
        }
    }

    public class PlayerTests : EngineTest
    {
        PlayerController StartPlayer()
        {
            PlayerTestWorld.Scene();
            var p = PlayerTestWorld.Player();
            p.gameObject.SetActive(true);
            EngineLoop.Step();
            PlayerTestWorld.Land(p);
            return p;
        }

        [Fact]
        public void TheMoveKeyWalksThePlayerAtItsSpeed()
        {
            var p = StartPlayer();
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
            InputSystem.SetControl("<Keyboard>/space", 1);
            InputSystem.SetControl("<Keyboard>/space", 0);

            // Standing still facing left, the dash goes left, turned by the camera's 45 degrees.
            Vector3 expected = Quaternion.AngleAxis(45, Vector3.up) * new Vector3(-30, 0, 0);
            Assert.Equal(expected.x, p.transform.position.x, 3);
            Assert.Equal(expected.z, p.transform.position.z, 3);
            Assert.Equal("2", GameController.HUD_Controller_Player.dashText.text);
            Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith("DashLeftBehind"));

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
            var melee = ScriptableObject.CreateInstance<Database.Scripts.AttackDatabaseEntry>();
            melee.attackType = AttackType.Melee;
            melee.range = 3;
            melee.attackGameObject = EngineLoop.MakePrefab(new GameObject("Swipe"));
            melee.attackGameObject.AddComponent<Attacks.PlayerMeleeAttackBehaviour>();
            p.playerCurrentAttack = melee;
            GameController.currentTime = 1;
            Input.mousePosition = new Vector3(1440, 540);

            InputSystem.SetControl("<Mouse>/leftButton", 1);
            InputSystem.SetControl("<Mouse>/leftButton", 0);
            var swipes = Object.FindObjectsOfType<Attacks.PlayerMeleeAttackBehaviour>();
            Assert.Single(swipes);
            Assert.Equal(3f, swipes[0].transform.position.x, 3);
            Assert.Equal(0f, swipes[0].transform.position.z, 3);
            Assert.Same(p, swipes[0].playerThatAttacks);
            Assert.True(p.vampireSprite.transform.parent.GetComponent<LookAtCamera>().flip);

            EngineLoop.Run(0.3f);
            InputSystem.SetControl("<Mouse>/leftButton", 1);
            InputSystem.SetControl("<Mouse>/leftButton", 0);
            Assert.Single(Object.FindObjectsOfType<Attacks.PlayerMeleeAttackBehaviour>());

            EngineLoop.Run(0.3f);
            InputSystem.SetControl("<Mouse>/leftButton", 1);
            Assert.Equal(2, Object.FindObjectsOfType<Attacks.PlayerMeleeAttackBehaviour>().Length);
            EngineLoop.Run(1.1f);
            Assert.Empty(Object.FindObjectsOfType<Attacks.PlayerMeleeAttackBehaviour>());
        }

        [Fact]
        public void ByDayTheAttackButtonOnlyPlacesATrapWhileTheIndicatorShows()
        {
            var p = StartPlayer();
            var melee = ScriptableObject.CreateInstance<Database.Scripts.AttackDatabaseEntry>();
            melee.attackType = AttackType.Melee;
            melee.attackGameObject = EngineLoop.MakePrefab(new GameObject("Swipe"));
            melee.attackGameObject.AddComponent<Attacks.PlayerMeleeAttackBehaviour>();
            p.playerCurrentAttack = melee;

            InputSystem.SetControl("<Mouse>/leftButton", 1);
            Assert.Empty(Object.FindObjectsOfType<Attacks.PlayerMeleeAttackBehaviour>());
        }
    
        [Fact]
        public void FarmWorkMakesThePlayerHungryByDayNotByNightAndDawnEasesIt()
        {
            var p = StartPlayer();
            GameController.currentBiome = ScriptableObject.CreateInstance<BiomeDatabaseEntry>();
            GameController.currentBiome.weather = ScriptableObject.CreateInstance<WeatherDatabaseEntry>();
            GameController.reduceHungerAfterNightModifier = 4;
            p.playerInformation.currentThirstForBlood = 50;

            p.ConsumeThirstOnAction(PlayerActions.PrepareField, new Vector3(2, 0, 3));
            Assert.Equal(60, p.playerInformation.currentThirstForBlood);
            Assert.Equal("60/100", GameController.HUD_Controller_Player.thirstText.text);
            Assert.Equal("+10", GameObject.Find("ThirstUp(Clone)").GetComponent<TextMeshProUGUI>().text);
            EngineLoop.Step(0.02f);
            var particles = GameObject.Find("HungerParticles(Clone)");
            Assert.Equal(new Vector3(2, 5, 3), particles.transform.position);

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
            GameController.currentBiome = ScriptableObject.CreateInstance<BiomeDatabaseEntry>();
            GameController.currentBiome.weather = ScriptableObject.CreateInstance<WeatherDatabaseEntry>();
            GameController.currentBiome.weather.type = WeatherType.BloodMoon;
            p.playerInformation.currentThirstForBlood = 10;

            p.ConsumeThirstOnAction(PlayerActions.CollectResourceWithNoCost, Vector3.zero);
            Assert.Equal(10, p.playerInformation.currentThirstForBlood);
            p.ConsumeThirstOnAction(PlayerActions.WaterCrop, Vector3.zero);
            Assert.Equal(18, p.playerInformation.currentThirstForBlood);

            GameController.isOnDebt = false;
            p.playerInformation.currentThirstForBlood = 95;
            p.ConsumeThirstOnAction(PlayerActions.PrepareField, Vector3.zero);
            Assert.Equal(100, p.playerInformation.currentThirstForBlood);
            Assert.True(GameController.isOnDebt);
        }
    }
}
