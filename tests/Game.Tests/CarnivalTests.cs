using System;
using Player;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class CarnivalTests : EngineTest
    {
        HUD_Controller hud;
        PlayerController player;

        CarnivalBoothController Booth(Action<CarnivalBoothController> kind)
        {
            hud = FunScene.Hud();
            player = GameController.player;
            player.inventory.AddItem(GameController.GetCarnivalTicketItem(2));
            CarnivalBoothController booth = FunScene.Make<CarnivalBoothController>(b =>
            {
                b.ui_info = FunScene.Sleeping<UI_ResourcesInformation>();
                kind(b);
            });
            booth.gameObject.AddComponent<BoxCollider>();
            return booth;
        }

        T Game<T>(Action<T> set = null) where T : Component => FunScene.Make(set, hud.transform, false);

        void Open(CarnivalBoothController booth)
        {
            booth.InteractAction(player);
            EngineLoop.Run(1.6f);
        }

        static void Press(string key = "<Keyboard>/space")
        {
            InputSystem.SetControl(key, 1);
            InputSystem.SetControl(key, 0);
        }

        static void Touch(Component component, string name) =>
            component.SendMessage("OnCollisionEnter", new Collision(new GameObject(name).AddComponent<BoxCollider>()));

        int Tickets() => player.inventory.itemList.Find(x => x.itemType == InventoryItem.ItemType.CarnivalTicket)?.amount ?? 0;

        [Fact]
        public void PlinkoTakesATicketDropsTheBallAndPaysTheSlotItLandsIn()
        {
            CarnivalBoothController booth = Booth(b => b.plinko = true);
            hud.plinko = Game<PlinkoController>(p => p.ball = FunScene.Make<BallPlinko>(b => b.plinkoController = p, p.transform));

            booth.InteractAction(player);
            Assert.Equal(1, Tickets());
            Assert.True(GameController.playerControlRemoved);
            EngineLoop.Run(1.6f);
            Assert.True(hud.plinko.gameObject.activeSelf);
            Assert.False(booth.GetComponent<BoxCollider>().enabled);
            Assert.False(hud.holderThirstGO.activeSelf);

            Press();
            Assert.False(hud.plinko.ball.canMove);
            hud.plinko.ball.SendMessage("OnTriggerEnter", new GameObject("PrizeUncommon").AddComponent<BoxCollider>());
            hud.plinko.ball.SendMessage("OnTriggerEnter", new GameObject("PrizeRare").AddComponent<BoxCollider>());
            Assert.Equal(6, Tickets());

            EngineLoop.Run(4.1f);
            Assert.False(hud.plinko.gameObject.activeSelf);
            Assert.True(hud.holderThirstGO.activeSelf);
            Assert.True(booth.GetComponent<BoxCollider>().enabled);
            Assert.False(GameController.playerControlRemoved);
        }

        [Fact]
        public void TheWheelIgnoresPressesAtFirstThenSlowsToAStopAndPaysWhatThePickerTouches()
        {
            CarnivalBoothController booth = Booth(b => b.wheelOfFortune = true);
            WheelOfFortuneController wheel = hud.wheelOfFortune = Game<WheelOfFortuneController>(w => w.picker = FunScene.Make<WheelOfFortunePicker>(null, w.transform));
            Open(booth);

            Press();
            Assert.False(wheel.acelDecay);
            EngineLoop.Run(1.5f);
            Touch(wheel.picker, "Jackpot");
            Press();
            Assert.True(wheel.acelDecay);
            Assert.True(EngineLoop.RunUntil(() => !wheel.spin, 10f));
            Assert.Equal(11, Tickets());
            Assert.Equal(GameStrings.GetUIString("CarnivalWheelOfFortune_Jackpot"), wheel.textReward.text);

            EngineLoop.Run(4.1f);
            Assert.False(wheel.gameObject.activeSelf);
        }

        [Fact]
        public void TheCupsCanBePickedOnlyAfterTheyAreMixedAndTheTrinketCupPays()
        {
            CarnivalBoothController booth = Booth(b => b.cupMixer = true);
            CupMixer mixer = hud.cupMixer = Game<CupMixer>(m =>
            {
                m.cups = new GameObject[3];
                for (int i = 0; i < 3; i++)
                {
                    m.cups[i] = new GameObject("Cup" + i, typeof(RectTransform), typeof(Image), typeof(Button));
                    m.cups[i].transform.SetParent(m.transform);
                    SoloCup cup = m.cups[i].AddComponent<SoloCup>();
                    cup.cupMixer = cup.cupMixerController = m;
                    cup.overObject = m.cups[i].GetComponent<Image>();
                    cup.hasTricket = i == 1;
                }
            });
            Open(booth);
            SoloCup trinketCup = mixer.cups[1].GetComponent<SoloCup>();

            EngineLoop.Run(2f);
            trinketCup.ClickThisCup();
            Assert.False(mixer.endGame);
            Assert.True(EngineLoop.RunUntil(() => mixer.finishedShaking, 10f));
            trinketCup.ClickThisCup();

            Assert.True(mixer.endGame);
            Assert.Equal(6, Tickets());
            Assert.Equal(GameStrings.GetUIString("CarnivalCupMixer_Win"), mixer.counterTxt.text);
            EngineLoop.Run(4.6f);
            Assert.False(mixer.gameObject.activeSelf);
        }

        [Fact]
        public void TheBroomRaceCountsPressesOnlyAfterTheCountdownAndTheFirstWitchOverTheLineDecides()
        {
            CarnivalBoothController booth = Booth(b => b.broomRace = true);
            BroomRace race = hud.broomRace = Game<BroomRace>(r => r.finishLine = FunScene.Make<BroomRaceFinishLine>(f => f.broomRace = r, r.transform));
            Open(booth);

            Press();
            Assert.Equal(0, race.accelerationPlayer);
            EngineLoop.Run(6.5f);
            Assert.False(race.startWindow.activeSelf);
            Press();
            Press();
            Assert.Equal(1f, race.accelerationPlayer);

            Touch(race.finishLine, "Witch3");
            Touch(race.finishLine, "Witch1");
            Assert.Equal(6, Tickets());
            Assert.Equal(GameStrings.GetUIString("CarnivalBroomVroom_Win"), race.countdownText.text);
            EngineLoop.Run(3.6f);
            Assert.False(race.gameObject.activeSelf);
        }

        [Fact]
        public void WhackAMoleScoresHitsTakesAPointForAMissAndPaysForEightHits()
        {
            CarnivalBoothController booth = Booth(b => b.wackomole = true);
            WackOmole game = hud.wackOmole = Game<WackOmole>(w =>
            {
                w.hammer = FunScene.Make<Hammer_WackOmole>(h => h.wackOmole = w, w.transform);
                w.hammer.myCanvas = new GameObject("Canvas", typeof(RectTransform)).AddComponent<Canvas>();
                for (int i = 0; i < 8; i++)
                    w.slots.Add(new GameObject("Wacko" + i, typeof(AudioSource)).AddComponent<Animator>());
            });
            ColliderHammerWackomole head = game.hammer.gameObject.AddComponent<ColliderHammerWackomole>();
            head.wackOmole = game;
            Transform mole = new GameObject("Mole").transform;
            mole.SetParent(game.slots[0].transform);
            Open(booth);
            EngineLoop.Run(6.6f);

            for (int hit = 0; hit < 8; hit++)
            {
                Press("<Keyboard>/a");
                head.SendMessage("OnCollisionEnter", new Collision(mole.gameObject.AddComponent<BoxCollider>()));
                EngineLoop.Run(0.55f);
            }
            Assert.Equal("8", game.scoreText.text);
            Press("<Keyboard>/a");
            EngineLoop.Run(0.55f);
            Assert.Equal("7", game.scoreText.text);
            head.SendMessage("OnCollisionEnter", new Collision(mole.gameObject.GetComponent<BoxCollider>()));
            Assert.Equal("8", game.scoreText.text);

            EngineLoop.Run(10.5f);
            Assert.Equal(6, Tickets());
            EngineLoop.Run(5f);
            Assert.False(game.gameObject.activeSelf);
        }

        [Fact]
        public void TheTicketBoothTradesTenTicketsForACarnivalBoxByHoldingOverItsSlot()
        {
            CarnivalBoothController booth = Booth(b => b.ticketTrade = true);
            player.inventory.AddItem(GameController.GetCarnivalTicketItem(10));
            GameController.gameControllerBehaviour.soundController = FunScene.Make<SoundsController>(null, null, false);
            TicketTradeWindow_Controller trade = hud.ticketTrade = Game<TicketTradeWindow_Controller>(t =>
            {
                t.hud_Controller = hud;
                t.prefabSlot = FunScene.Prefab<TicketTradeSlot>();
            });
            GameController.GameMode = GameMode.Normal;

            booth.InteractAction(player);
            Assert.True(trade.gameObject.activeSelf);
            Assert.Equal("11", trade.currencyText.text);
            TicketTradeSlot[] slots = trade.slotsContainer.GetComponentsInChildren<TicketTradeSlot>();
            Assert.Equal(3, slots.Length);
            slots[0].OnPointerEnterEvent();
            InputSystem.SetControl("<Mouse>/leftButton", 1);
            EngineLoop.Run(1f);
            InputSystem.SetControl("<Mouse>/leftButton", 0);

            Assert.Equal(1, Tickets());
            Assert.Equal(1, player.inventory.itemList.Find(x => x.itemType == InventoryItem.ItemType.CarnivalBox).amount);
            Assert.Equal("1", trade.currencyText.text);
        }

        [Fact]
        public void TheShooterTurnsTowardThePointUnderTheMouseAndFiresOnAClick()
        {
            new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            BoxCollider wall = new GameObject("Wall").AddComponent<BoxCollider>();
            wall.transform.position = new Vector3(0, 0, 20);
            wall.size = new Vector3(50, 50, 1);
            ShooterController shooter = new GameObject("Shooter").AddComponent<ShooterController>();
            shooter.transform.position = new Vector3(10, 0, 0);
            shooter.projectile = EngineLoop.MakePrefab(new GameObject("Projectile"));
            Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);

            EngineLoop.Run(1f);
            Vector3 aim = (new Vector3(0, 0, 19.5f) - shooter.transform.position).normalized;
            Assert.True(Vector3.Dot(shooter.transform.forward, aim) > 0.99f);
            Input.PressKey(KeyCode.Mouse0);
            EngineLoop.Step();
            Input.ReleaseKey(KeyCode.Mouse0);
            EngineLoop.Step();

            GameObject shot = GameObject.Find("Projectile(Clone)");
            Assert.Equal(shooter.transform.position, shot.transform.position);
        }
    }
}
