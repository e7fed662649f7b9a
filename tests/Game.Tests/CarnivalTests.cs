/*
 * Tests the carnival booths' minigames, each opened from a booth by the player and played with
 * faked key presses and collision messages. Game gives the player two tickets and builds a booth
 * of one kind, with its game inactive under the HUD; interacting with the booth takes one ticket,
 * so each prize check reads 1 plus the prize. Open waits 1.6 s for the game to show, and
 * RunUntilClosed checks that the game has shut itself after its closing delay. The shooter test
 * stands apart and uses only a camera, a wall and the mouse.
 */
using System;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class CarnivalTests : EngineTest
    {
        readonly HUD_Controller hud;
        CarnivalBoothController booth;

        /// <summary>
        /// xUnit builds a new instance per test, so each test gets a fresh HUD.
        /// </summary>
        public CarnivalTests() => hud = FunScene.Hud();

        // A booth of one kind and a player holding two tickets; the game itself waits, inactive, on the HUD.
        T Game<T>(Action<CarnivalBoothController> kind, Action<T> set = null) where T : Component
        {
            GameController.player.inventory.AddItem(GameController.GetCarnivalTicketItem(2));
            // kind sets the booth's flag for which game it runs.
            booth = FunScene.Make<CarnivalBoothController>(b => { b.ui_info = FunScene.Sleeping<UI_ResourcesInformation>(); kind(b); });
            booth.gameObject.AddComponent<BoxCollider>();
            // The game starts inactive under the HUD; opening the booth is what shows it.
            return FunScene.Make(set, hud.transform, false);
        }

        void Open()
        {
            booth.InteractAction(GameController.player);
            EngineLoop.Run(1.6f);
        }

        static void Press(string key = "<Keyboard>/space")
        {
            // Press and release are set with no frame between them.
            InputSystem.SetControl(key, 1);
            InputSystem.SetControl(key, 0);
        }

        static void Touch(Component c, string name, string message = "OnCollisionEnter")
        {
            BoxCollider other = new GameObject(name).AddComponent<BoxCollider>();
            // Collision messages take a Collision built from the collider, and trigger messages
            // take the collider itself; the object's name is what varies between calls.
            c.SendMessage(message, message == "OnCollisionEnter" ? new Collision(other) : other);
        }

        /// <summary>
        /// 0 when the player holds no ticket item at all.
        /// </summary>
        static int Tickets() => GameController.player.inventory.itemList.Find(x => x.itemType == InventoryItem.ItemType.CarnivalTicket)?.amount ?? 0;

        static void RunUntilClosed(Component game, float seconds)
        {
            EngineLoop.Run(seconds);
            Assert.False(game.gameObject.activeSelf);
        }

        [Fact]
        public void PlinkoTakesATicketDropsTheBallAndPaysTheSlotItLandsIn()
        {
            PlinkoController plinko = hud.plinko = Game<PlinkoController>(b => b.plinko = true, p => p.ball = FunScene.Make<BallPlinko>(b => b.plinkoController = p, p.transform));
            booth.InteractAction(GameController.player);
            // The ticket is taken at the interaction, before the game opens: 2 leave 1.
            Assert.Equal(1, Tickets());
            EngineLoop.Run(1.6f);
            Assert.True(plinko.gameObject.activeSelf);
            // The thirst holder is hidden while the game is up and returns once it closes.
            Assert.False(hud.holderThirstGO.activeSelf);

            Press();
            Assert.False(plinko.ball.canMove);
            Touch(plinko.ball, "PrizeUncommon", "OnTriggerEnter");
            Touch(plinko.ball, "PrizeRare", "OnTriggerEnter");
            // 1 left plus 5 won; two prize triggers are sent, and only this total is expected.
            Assert.Equal(6, Tickets());
            RunUntilClosed(plinko, 4.1f);
            Assert.True(hud.holderThirstGO.activeSelf);
            // Closing hands control back and re-enables the booth's collider.
            Assert.True(booth.GetComponent<BoxCollider>().enabled);
            Assert.False(GameController.playerControlRemoved);
        }

        [Fact]
        public void TheWheelIgnoresPressesAtFirstThenSlowsToAStopAndPaysWhatThePickerTouches()
        {
            WheelOfFortuneController wheel = hud.wheelOfFortune = Game<WheelOfFortuneController>(b => b.wheelOfFortune = true, w => w.picker = FunScene.Make<WheelOfFortunePicker>(null, w.transform));
            Open();
            Press();
            // Right after opening, a press does not start the slowdown.
            Assert.False(wheel.acelDecay);
            EngineLoop.Run(1.5f);
            // The picker rests on the jackpot before the press that starts the wheel slowing.
            Touch(wheel.picker, "Jackpot");
            Press();
            Assert.True(EngineLoop.RunUntil(() => !wheel.spin, 10f));
            // 1 left plus 10 for the jackpot.
            Assert.Equal(11, Tickets());
            RunUntilClosed(wheel, 4.1f);
        }

        [Fact]
        public void TheCupsCanBePickedOnlyAfterTheyAreMixedAndTheTrinketCupPays()
        {
            CupMixer mixer = hud.cupMixer = Game<CupMixer>(b => b.cupMixer = true, m =>
            {
                m.cups = new GameObject[3];
                for (int i = 0; i < 3; i++)
                {
                    SoloCup cup = (m.cups[i] = new GameObject("Cup", typeof(RectTransform), typeof(Image), typeof(Button))).AddComponent<SoloCup>();
                    cup.cupMixer = cup.cupMixerController = m;
                    cup.overObject = cup.GetComponent<Image>();
                    cup.transform.SetParent(m.transform);
                    // Only the middle cup holds the trinket.
                    cup.hasTricket = i == 1;
                }
            });
            Open();
            SoloCup trinketCup = mixer.cups[1].GetComponent<SoloCup>();
            EngineLoop.Run(2f);
            trinketCup.ClickThisCup();
            // A click 2 s in, before the shaking ends, does not end the game.
            Assert.False(mixer.endGame);

            Assert.True(EngineLoop.RunUntil(() => mixer.finishedShaking, 10f));
            trinketCup.ClickThisCup();
            // 1 left plus 5 for the trinket cup.
            Assert.Equal(6, Tickets());
            RunUntilClosed(mixer, 4.6f);
        }

        [Fact]
        public void TheBroomRaceCountsPressesOnlyAfterTheCountdownAndTheFirstWitchOverTheLineDecides()
        {
            BroomRace race = hud.broomRace = Game<BroomRace>(b => b.broomRace = true, r => r.finishLine = FunScene.Make<BroomRaceFinishLine>(f => f.broomRace = r, r.transform));
            Open();
            Press();
            // A press during the countdown adds no acceleration.
            Assert.Equal(0, race.accelerationPlayer);
            EngineLoop.Run(6.5f);
            Press();
            Press();
            // After 6.5 s the countdown is over, and two presses bring acceleration to 1.
            Assert.Equal(1f, race.accelerationPlayer);

            Touch(race.finishLine, "Witch3");
            Touch(race.finishLine, "Witch1");
            // Witch3 crosses first; the later Witch1 touch must not change the payout of 1 left
            // plus 5.
            Assert.Equal(6, Tickets());
            RunUntilClosed(race, 3.6f);
        }

        [Fact]
        public void WhackAMoleScoresHitsTakesAPointForAMissAndPaysForEightHits()
        {
            WackOmole game = hud.wackOmole = Game<WackOmole>(b => b.wackomole = true, w =>
            {
                w.hammer = FunScene.Make<Hammer_WackOmole>(h => h.wackOmole = w, w.transform);
                w.hammer.myCanvas = new GameObject("Canvas", typeof(RectTransform)).AddComponent<Canvas>();
                for (int i = 0; i < 8; i++)
                    w.slots.Add(new GameObject("Wacko" + i, typeof(AudioSource)).AddComponent<Animator>());
            });
            ColliderHammerWackomole head = game.hammer.gameObject.AddComponent<ColliderHammerWackomole>();
            head.wackOmole = game;
            Collision mole = new Collision(new GameObject("Mole", typeof(BoxCollider)).GetComponent<BoxCollider>());
            // The mole sits under the first slot.
            mole.transform.SetParent(game.slots[0].transform);
            Open();
            EngineLoop.Run(6.6f);

            // Nine swings 0.55 s apart: the first eight hit and the ninth misses, so the score is
            // 8 - 1 = 7.
            for (int hit = 0; hit < 9; hit++)
            {
                Press("<Keyboard>/a");
                if (hit < 8) head.SendMessage("OnCollisionEnter", mole);
                EngineLoop.Run(0.55f);
            }
            Assert.Equal("7", game.scoreText.text);
            // One more hit brings the score to 8; after 10.5 s the player has 1 left plus 5.
            head.SendMessage("OnCollisionEnter", mole);
            EngineLoop.Run(10.5f);
            Assert.Equal(6, Tickets());
            RunUntilClosed(game, 5f);
        }

        [Fact]
        public void TheTicketBoothTradesTenTicketsForACarnivalBoxByHoldingOverItsSlotAgainAfterReopening()
        {
            TicketTradeWindow_Controller trade = hud.ticketTrade = Game<TicketTradeWindow_Controller>(b => b.ticketTrade = true, t =>
            {
                t.hud_Controller = hud;
                t.prefabSlot = FunScene.Prefab<TicketTradeSlot>();
            });
            GameController.player.inventory.AddItem(GameController.GetCarnivalTicketItem(20));
            GameController.gameControllerBehaviour.soundController = FunScene.Make<SoundsController>(null, null, false);
            GameController.GameMode = GameMode.Normal;
            GameController.playerIsPlayingWithGamepad = false;

            booth.InteractAction(GameController.player);
            // 2 + 20 - 1 for opening = 21.
            Assert.Equal("21", trade.currencyText.text);
            TicketTradeSlot[] slots = trade.slotsContainer.GetComponentsInChildren<TicketTradeSlot>();
            Assert.Equal(3, slots.Length);
            slots[0].OnPointerEnterEvent();
            InputSystem.SetControl("<Mouse>/leftButton", 1);
            // A one-second hold over the first slot trades 10: 21 - 10 = 11.
            EngineLoop.Run(1f);
            InputSystem.SetControl("<Mouse>/leftButton", 0);
            Assert.Equal(11, Tickets());
            Assert.Equal("11", trade.currencyText.text);

            // Closed and opened again, the window builds its grid anew and the new slots still trade.
            Press("<Keyboard>/escape");
            Assert.False(trade.gameObject.activeSelf);
            // Reopening takes another ticket, leaving 10, which the second trade spends down to 0
            // for a second box.
            booth.InteractAction(GameController.player);
            EngineLoop.Run(0.3f);
            slots = trade.slotsContainer.GetComponentsInChildren<TicketTradeSlot>();
            Assert.Equal(3, slots.Length);
            slots[0].OnPointerEnterEvent();
            InputSystem.SetControl("<Mouse>/leftButton", 1);
            EngineLoop.Run(1f);

            Assert.Equal(0, Tickets());
            Assert.Equal(2, GameController.player.inventory.itemList.Find(x => x.itemType == InventoryItem.ItemType.CarnivalBox).amount);
            Assert.Equal("0", trade.currencyText.text);
        }

        [Fact]
        public void TheShooterTurnsTowardThePointUnderTheMouseAndFiresOnAClick()
        {
            // Tagged MainCamera so Camera.main finds it; at the origin and facing +z, its screen
            // centre looks straight along the z axis.
            new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            BoxCollider wall = new GameObject("Wall").AddComponent<BoxCollider>();
            wall.transform.position = new Vector3(0, 0, 20);
            // The wall's near face lies at z = 19.5, so the centre ray hits (0, 0, 19.5).
            wall.size = new Vector3(50, 50, 1);
            ShooterController shooter = new GameObject("Shooter").AddComponent<ShooterController>();
            shooter.transform.position = new Vector3(10, 0, 0);
            shooter.projectile = EngineLoop.MakePrefab(new GameObject("Projectile"));
            Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);

            EngineLoop.Run(1f);
            // The shooter at (10, 0, 0) must face that point to within a dot product of 0.99.
            Assert.True(Vector3.Dot(shooter.transform.forward, (new Vector3(0, 0, 19.5f) - shooter.transform.position).normalized) > 0.99f);
            Input.PressKey(KeyCode.Mouse0);
            EngineLoop.Step();
            // The copy is found by the name Projectile(Clone) and must start at the shooter's
            // position.
            Assert.Equal(shooter.transform.position, GameObject.Find("Projectile(Clone)").transform.position);
        }
    }
}
