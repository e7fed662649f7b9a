using System;
using Player;
using UnityEngine;
using UnityEngine.InputSystem;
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

        static T Game<T>(Action<T> set = null) where T : Component => FunScene.Make(set, null, false);

        static void Press()
        {
            InputSystem.SetControl("<Keyboard>/space", 1);
            InputSystem.SetControl("<Keyboard>/space", 0);
        }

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
    }
}
