/*
 * Tests that missions are given, advanced, completed and paid out, and that the HUD shows quest
 * notices for them. MissionWorld sets up a farm day with the player at level 3. It gives the HUD
 * one notice prefab per kind of notice, and it registers missions in the missions database. Each
 * test then drives a quest board, a dig spot, a well or the mailbox, and checks the static mission
 * lists in GameController and the HUD. The held and completed mission lists are static, so Dispose
 * clears both after every test.
 */
using System.Collections.Generic;
using System.Linq;
using Player;
using TMPro;
using UnityEngine;
using Xunit;
using IT = InventoryItem.ItemType;
using RT = InventoryItem.ResourceType;

namespace Game.Tests
{
    /// <summary>Missions in the database and the HUD's quest notices, on a day on the farm.</summary>
    internal static class MissionWorld
    {
        public static PlayerController Day()
        {
            PlayerController player = FarmWorld.Day();
            // The completed list is static, so a mission completed in an earlier test would
            // otherwise still be on it.
            GameController.missionsCompletedList.Clear();
            // Level 3 lies inside the default range of Mission (1 to 5) but outside a range of 4
            // to 9.
            player.playerInformation.playerLevel = 3;
            var hud = GameController.HUD_Controller_Player;
            // Each kind of notice has its own prefab name, so a test can tell which kind was
            // spawned from the name of the spawned object, as the "Updated" check does.
            hud.newQuestNotificationPrefab = Notice("New");
            hud.questUpdatedNotificationPrefab = Notice("Updated");
            hud.questCompletedNotificationPrefab = Notice("Completed");
            hud.listCurrentQuests.Clear();
            hud.transform.SetParent(new GameObject("Canvas", typeof(UnityEngine.UI.CanvasScaler)).transform);
            hud.gameObject.SetActive(true);
            return player;
        }

        static GameObject Notice(string name)
        {
            // The notice needs an Animator because tests read its "Hide" bool. The TextMeshProUGUI
            // is what the tests read the mission name from.
            var go = EngineLoop.MakePrefab(new GameObject(name, typeof(Animator)));
            var notice = go.AddComponent<QuestNotification>();
            notice.nameText = go.AddComponent<TextMeshProUGUI>();
            return go;
        }

        /// <summary>
        /// Builds a mission with a single Action request for `amount` of `action` and no rewards,
        /// and adds it to the database. For example, Mission(2, Dig, 2, minLevel: 4, maxLevel: 9)
        /// is a daily dig mission that a level 3 player cannot get.
        /// </summary>
        public static MissionsDatabaseEntry Mission(int id, MissionActionType action, int amount, bool weekly = false, int minLevel = 1, int maxLevel = 5)
        {
            var m = ScriptableObject.CreateInstance<MissionsDatabaseEntry>();
            m.id = id;
            m.missionName = "Mission" + id;
            m.weeklyMission = weekly;
            m.minimumLevel = minLevel;
            m.maximumLevel = maxLevel;
            m.missionRequest = new List<Request> { new Request { missionRequestType = MissionRequestType.Action, missionActionType = action, amountRequested = amount } };
            m.rewards = new List<Reward>();
            GameController.databasesController.missionsDatabase.missions.Add(m);
            return m;
        }

        /// <summary>
        /// Returns the default value when no held mission has that id.
        /// </summary>
        public static MissionSerializable Held(int id) => GameController.currentMissionsList.FirstOrDefault(m => m.id == id);
    }

    public class MissionTests : EngineTest, System.IDisposable
    {
        // The missions held are the game's statics: they are not left to the tests after these.
        void System.IDisposable.Dispose()
        {
            // Clears the static mission lists before the shared teardown runs.
            GameController.currentMissionsList.Clear();
            GameController.missionsCompletedList.Clear();
            Dispose();
        }

        [Fact]
        public void TheQuestBoardGivesOneDailyMissionADayFitForThePlayersLevelAndShowsItInTheQuestWindow()
        {
            PlayerController player = MissionWorld.Day();
            GameController.showUI = true;
            // Of these four missions, only mission 4 fits a daily pick. Mission 1 is weekly,
            // mission 2 is above the player's level and mission 3 is a tutorial mission, so the
            // board should hand out only id 4.
            MissionWorld.Mission(1, MissionActionType.Dig, 2, weekly: true);
            MissionWorld.Mission(2, MissionActionType.Dig, 2, minLevel: 4, maxLevel: 9);
            MissionWorld.Mission(3, MissionActionType.Dig, 2).tutorialMission = true;
            MissionWorld.Mission(4, MissionActionType.OpenChest, 2);
            var board = DigWorld.Slot<QuestBoardConstructible>();
            board.unlocked = board.canInteractOnThisDay = true;
            board.worldConstruction = ScriptableObject.CreateInstance<ConstructiblesDatabaseEntry>();
            board.worldConstruction.constructibleType = ConstructibleType.QuestBoard;
            board.gameObject.SetActive(true);
            EngineLoop.Step();

            board.TriggerEnter(player);
            board.StartInteract(player);
            // Runs a little past the hold time so that the held interaction completes.
            EngineLoop.Run(GameController.holdTimeInteract + 0.1f);

            Assert.Equal(new[] { 4 }, GameController.currentMissionsList.Select(m => m.id));
            var hud = GameController.HUD_Controller_Player;
            Assert.True(hud.questWindowisOpen);
            Assert.True(hud.Quest01GO.activeSelf);
            Assert.Contains("(0/2)", hud.QuestGoal01Text.text);
            Assert.Equal("Mission4", hud.listCurrentQuests.Single().nameText.text);
            // Taking a mission uses up the board for the rest of the day.
            Assert.False(board.canInteractOnThisDay);

            // A second use on the same day gives nothing and shows the no-more-drops text.
            board.Interact(player);
            Assert.Single(GameController.currentMissionsList);
            Assert.True(hud.noMoreDropsText.activeSelf);

            // After the day change, the only fitting mission is already held. No mission is given,
            // and the board stays usable rather than being marked as used for the day.
            GameController.OnOnDaytimeChanged(0);
            board.Interact(player); // a new day, but every fitting mission is held already
            Assert.Single(GameController.currentMissionsList);
            Assert.True(board.canInteractOnThisDay);
        }

        [Fact]
        public void DiggingAdvancesADigMissionToItsEndThenTheMailboxHandsOverItsRewards()
        {
            PlayerController player = MissionWorld.Day();
            FarmWorld.Wire(GameController.mailbox);
            GameController.currentCurrency = 0;
            var mission = MissionWorld.Mission(5, MissionActionType.Dig, 2);
            mission.rewards.Add(new Reward { rewardType = RewardType.InventoryItem, inventoryType = IT.Resource, resourceType = RT.Wood, amount = 3 });
            mission.rewards.Add(new Reward { rewardType = RewardType.InventoryItem, inventoryType = IT.Currency, amount = 4 });
            GameController.AssignMission(5);
            var hud = GameController.HUD_Controller_Player;

            // The first dig brings the mission to 1 of 2. That is progress only, so no notice is
            // spawned.
            DigWorld.Spot(DigWorld.Reward("Stone", RT.Stone, 1)).InteractAction(player);
            Assert.Contains("(1/2)", hud.QuestGoal01Text.text);
            Assert.Empty(hud.listCurrentQuests);
            // The second dig completes the request, which spawns the Completed notice.
            DigWorld.Spot(DigWorld.Reward("Stone", RT.Stone, 1)).InteractAction(player);

            Assert.Equal("Mission5", hud.listCurrentQuests.Single().nameText.text);
            // With the only mission done, the quest window shows its no-quests text.
            Assert.True(hud.NoQuestsText.gameObject.activeSelf);
            Assert.True(GameController.mailbox.notificationMark.activeSelf);
            // Rewards are not given on completion. The mailbox mark signals that they wait there.
            Assert.Equal(0, DigWorld.Held(player, RT.Wood));

            // Opening the mailbox pays 3 wood and 4 currency, and leaves both mission lists empty.
            GameController.mailbox.Interact();
            Assert.Equal(3, DigWorld.Held(player, RT.Wood));
            Assert.Equal(4, GameController.currentCurrency);
            Assert.Empty(GameController.currentMissionsList);
            Assert.Empty(GameController.missionsCompletedList);
        }

        [Fact]
        public void AFinishedRequestOfAMissionWithMoreLeftOnlyUpdatesItAndTheDailyLimitOfFourSparesTheWeeklyMission()
        {
            PlayerController player = MissionWorld.Day();
            FarmWorld.Wire(GameController.mailbox);
            var two = MissionWorld.Mission(6, MissionActionType.Dig, 1);
            // Adds a second request, so the mission has two: dig once and open a chest once.
            two.missionRequest.Add(new Request { missionRequestType = MissionRequestType.Action, missionActionType = MissionActionType.OpenChest, amountRequested = 1 });
            GameController.AssignMission(6);

            GameController.PlayerDidAnAction(MissionActionType.Dig, player);
            GameController.PlayerDidAnAction(MissionActionType.Dig, player);
            // The second dig does not push the dig count past its amount of 1. The chest request
            // is still at 0, so the mission only gets an Updated notice and is not completed.
            Assert.Equal(new[] { 1, 0 }, MissionWorld.Held(6).countAction);
            Assert.StartsWith("Updated", GameController.HUD_Controller_Player.listCurrentQuests.Single().name);
            Assert.Empty(GameController.missionsCompletedList);

            // Mission 6 is already one daily mission. Adding four daily Plant missions leaves room
            // for three more before a limit of four.
            for (int id = 7; id <= 10; id++) MissionWorld.Mission(id, MissionActionType.Plant, 1);
            MissionWorld.Mission(11, MissionActionType.Plant, 1, weekly: true);
            // Three picks succeed, giving four daily missions. The fourth call returns false.
            Assert.True(GameController.AssignDailyMission() && GameController.AssignDailyMission() && GameController.AssignDailyMission());
            Assert.False(GameController.AssignDailyMission());
            // The weekly mission does not count toward the daily limit, so the total becomes five.
            GameController.AssignWeeklyMission();
            Assert.Equal(5, GameController.currentMissionsList.Count);
            Assert.NotNull(MissionWorld.Held(11));
        }

        [Fact]
        public void AReadyWellWhoseWaterDoesNotFitAFullInventoryLeavesTheWellMissionWhereItWas()
        {
            PlayerController player = MissionWorld.Day();
            MissionWorld.Mission(12, MissionActionType.CollectWaterFromWell, 2);
            GameController.AssignMission(12);
            // With one slot taken by wood, the inventory has no room for the water.
            player.inventory.maxItems = 1;
            player.inventory.AddItem(GameController.GetResourceInventoryItem(RT.Wood, 1));
            var well = FarmWorld.Held<WaterWellConstructible>();
            well.unlocked = well.canInteractOnThisDay = true;
            // Each well type gets a resources panel created inactive.
            well.ui_info = MerchantWorld.Add<UI_ResourcesInformation>(well.transform, false);
            var farmWell = FarmWorld.Held<WaterWell>();
            farmWell.unlocked = farmWell.canInteractOnThisDay = true;
            farmWell.ui_info = MerchantWorld.Add<UI_ResourcesInformation>(farmWell.transform, false);

            // Covers both well types. Neither may give water or advance the well mission when the
            // water does not fit.
            well.Interact(player);
            farmWell.InteractAction(player);

            Assert.Equal(0, DigWorld.Held(player, RT.Water));
            // The failed attempt does not use up the well for the day.
            Assert.True(well.canInteractOnThisDay);
            Assert.Equal(new[] { 0 }, MissionWorld.Held(12).countAction);

            // With room for the water, the same well gives it and the mission counts it.
            player.inventory.maxItems = 2;
            // These parts are set before the second use, because the success path of Interact
            // touches them.
            well.worldConstruction = ScriptableObject.CreateInstance<ConstructiblesDatabaseEntry>();
            well.spriteRenderer = well.gameObject.AddComponent<SpriteRenderer>();
            well.ui_ready = new GameObject("Ready");
            well.Interact(player);
            // The well gives 3 water plus the well modifier, and the mission counts one
            // collection.
            Assert.Equal(3 + (int)GameController.increaseAmountWaterFromWellModifier, DigWorld.Held(player, RT.Water));
            Assert.Equal(new[] { 1 }, MissionWorld.Held(12).countAction);
        }

        [Fact]
        public void AQuestNoticeHidesAfterFiveSecondsAndGoesAfterSevenAndAFourthPushesOutTheOldest()
        {
            MissionWorld.Day();
            MissionWorld.Mission(1, MissionActionType.Dig, 1);
            var hud = GameController.HUD_Controller_Player;
            // Adds a notice for mission 1. The second argument selects the kind of notice, as the
            // prefab names show.
            hud.AddQuestNotification(1, 1);
            var first = hud.listCurrentQuests[0];
            // After just over five seconds, the notice's Animator is told to hide.
            EngineLoop.Run(5.1f);
            Assert.True(first.GetComponent<Animator>().GetBool("Hide"));
            hud.AddQuestNotification(1, 2);
            // At about seven seconds the first notice is destroyed, which is why Unity's equality
            // with null holds. The notice added later is still shown.
            EngineLoop.Run(2f);
            Assert.True(first == null);
            Assert.Single(hud.listCurrentQuests);

            hud.AddQuestNotification(1, 3);
            // The list now holds three notices, and its first entry is the oldest.
            hud.AddQuestNotification(1, 2);
            var oldest = hud.listCurrentQuests[0];
            // A fourth notice drops the oldest from the list, so at most three are kept.
            hud.AddQuestNotification(1, 1);
            Assert.Equal(3, hud.listCurrentQuests.Count);
            Assert.DoesNotContain(oldest, hud.listCurrentQuests);
            EngineLoop.Run(2.1f);
            // The pushed-out notice is destroyed within about two seconds.
            Assert.True(oldest == null);
        }
    }
}
