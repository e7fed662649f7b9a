/*
 * Tests the farm's random visitors: the delivery visitor, the Pacifist landlord and the lost-pet
 * owner. EventRequestWorld builds the farm day, the dialog box, the visitor prefabs and their
 * database entries. It also drives the steps a player takes: the visitor arriving, walking up and
 * interacting, and closing dialogs. Each Arrive helper fills the player, slot and request or rent
 * fields that its tests then assert on. Rewards, deliveries, stages and saves are checked against
 * the numbers given in those helpers.
 */
using System.Collections.Generic;
using Player;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.InputSystem;
using Xunit;
using RT = InventoryItem.ResourceType;
using V = Game.Tests.EventRequestWorld;

namespace Game.Tests
{
    // A farm day with the dialog box, an event slot and a visitor prefab, as the farm scene and the event database hold them.
    internal static class EventRequestWorld
    {
        /// <summary>
        /// Set again on each Farm call and read by Interact and CloseDialog.
        /// </summary>
        public static DialogController Dialog;
        public static SlotHitObject Hit;

        public static PlayerController Farm()
        {
            PlayerController player = FarmWorld.Day();
            GameController.showUI = true;
            GameController.currentWeek = 1;
            GameController.DAYS_OF_THE_WEEK = 7;
            GameController.xpModifier = 1;
            // This is far above the 40, 25 and 15 experience the tests pay out, so
            // experiencePoints can be compared with the reward directly.
            player.playerInformation.experienceToNextLevel = 1000;
            player.playerInformation.currentClassType = ClassType.Default;
            GameController.gameControllerBehaviour.skillLevelUnlocked = 10;
            Dialog = FarmWorld.Held<DialogController>();
            FarmWorld.Wire(Dialog);
            Dialog.audioSourceGroup = Dialog.gameObject.AddComponent<AudioSourceGroup>();
            Dialog.audioSourceGroup.typingSources = new[] { Dialog.gameObject.AddComponent<AudioSource>() };
            // The dialog area starts hidden while the controller itself is active, so a dialog
            // opening is what shows it.
            Dialog.dialogArea.SetActive(false);
            Dialog.gameObject.SetActive(true);
            // The hit object that Interact sends its trigger to; it carries the player it acts
            // for.
            Hit = new GameObject("Hit").AddComponent<SlotHitObject>();
            Hit.playerController = player;
            return player;
        }

        // A visitor prefab holding T with its prompts; the entry is put in the event database.
        public static EventDatabaseEntry Entry<T>(RandomEventType type, int days) where T : EventInstance
        {
            GameObject prefab = EngineLoop.MakePrefab(new GameObject(type.ToString()));
            prefab.AddComponent<Animator>();
            prefab.AddComponent<BoxCollider>();
            T visitor = FarmWorld.Wire(prefab.AddComponent<T>());
            // GetField returns null when T declares no such public field. The ?. then skips that
            // prompt, so visitor types lacking ui_Talk or ui_deliver still build.
            foreach (string name in new[] { "ui_Talk", "ui_deliver" })
            {
                var prompt = new GameObject(name);
                prompt.SetActive(false);
                prompt.transform.SetParent(prefab.transform);
                typeof(T).GetField(name)?.SetValue(visitor, FarmWorld.Wire(prompt.AddComponent<UI_ResourcesInformation>()));
            }
            var entry = ScriptableObject.CreateInstance<EventDatabaseEntry>();
            entry.type = type;
            entry.daysToVisit = days;
            entry.eventObject = prefab;
            // Every entry added here is among those the event slot can draw from.
            GameController.databasesController.eventDatabase.events.Add(entry);
            return entry;
        }

        // The farm's event slot; the day's changes until a visitor comes (the mid-week roll is 30 %), then his 4 s of arrival.
        public static Event_Controller Come(int day)
        {
            var slot = new GameObject("EventSlot").AddComponent<Event_Controller>();
            GameController.currentDay = day;
            // Each daytime change to 0 is a chance for the visitor to come. The loop stops as soon
            // as the slot holds one, with at most 60 tries.
            for (int i = 0; i < 60 && !slot.eventIsActive; i++) GameController.OnOnDaytimeChanged(0);
            // The extra 0.1 s covers the 4 s arrival.
            EngineLoop.Run(4.1f);
            return slot;
        }

        /// <summary>
        /// A one-sentence dialog. The last flag marks the dialog that ends the event.
        /// </summary>
        public static DialogsDatabaseEntry Talk(string sentence, bool last = false)
        {
            var dialog = ScriptableObject.CreateInstance<DialogsDatabaseEntry>();
            dialog.isEventLastDialog = last;
            dialog.listOfSentences = new List<Sentence> { new Sentence { sentenceIdentifier = sentence, speakingCharacter = ScriptableObject.CreateInstance<CharactersDatabaseEntry>() } };
            return dialog;
        }

        public static CharactersDatabaseEntry Npc()
        {
            var npc = ScriptableObject.CreateInstance<CharactersDatabaseEntry>();
            npc.nameIdentifier = "GrannyName";
            return npc;
        }

        // The player walks up to the visitor and presses interact, as the player's hit box and interact action do.
        public static void Interact(EventInstance visitor, PlayerController player)
        {
            // The trigger makes the visitor the player's interactable slot, and StartInteract then
            // acts on that slot.
            Hit.SendMessage("OnTriggerStay", visitor.GetComponent<Collider>());
            player.interactableSlot.StartInteract(player);
        }

        // The dialog's sentence key pressed until the dialog closes.
        public static void CloseDialog()
        {
            // Each round presses space for one step, releases it and waits 0.2 s. The loop gives
            // up after 6 presses, and the assertion fails if the dialog is still open.
            for (int i = 0; i < 6 && GameController.dialogIsActive; i++)
            {
                InputSystem.SetControl("<Keyboard>/space", 1);
                EngineLoop.Step();
                InputSystem.SetControl("<Keyboard>/space", 0);
                EngineLoop.Run(0.2f);
            }
            Assert.False(GameController.dialogIsActive);
        }

        /// <summary>
        /// The experience reward comes first, and the tests' false cases remove it. The item reward
        /// remains either way.
        /// </summary>
        public static List<Reward> Pay(int xp, InventoryItem.ItemType type, RT resource, int amount) => new List<Reward>
        {
            new Reward { rewardType = RewardType.Experience, amount = xp },
            new Reward { rewardType = RewardType.InventoryItem, inventoryType = type, resourceType = resource, amount = amount }
        };

        /// <summary>
        /// The item is built with amount 1 only to name the resource whose held amount is counted.
        /// </summary>
        public static int Held(PlayerController player, RT type) => player.inventory.HowMuchAmountHasOfThisItem(GameController.GetResourceInventoryItem(type, 1));
    }

    public class EventRequestTests : EngineTest
    {
        PlayerController player;
        Event_Controller slot;
        BulkRequestOption request;

        /// <summary>
        /// The request asks for 5 wood and pays 40 experience and 6 stone. The visitor arrives on
        /// the given day with the given days to stay.
        /// </summary>
        BulkEvent ArriveBulk(int days = 1, int day = 7)
        {
            player = V.Farm();
            EventDatabaseEntry entry = V.Entry<BulkEvent>(RandomEventType.ItemDelivery, days);
            request = new BulkRequestOption
            {
                id = 3, npc = V.Npc(), amount = 5,
                item = new InventoryItem { itemType = InventoryItem.ItemType.Resource, resourceType = RT.Wood },
                rewards = V.Pay(40, InventoryItem.ItemType.Resource, RT.Stone, 6),
                introDialog = V.Talk("DialogEvent_Deliver_Default_Intro03"),
                deliverNothingDialog = V.Talk("DialogEvent_Deliver_Default_DeliverNothing"),
                deliverProgressDialog = V.Talk("DialogEvent_Deliver_Default_DeliverProgress"),
                sucessDialog = V.Talk("DialogEvent_Deliver_Default_DeliverProgress", true)
            };
            entry.bulkRequests.bulkRequests = new List<BulkRequestOption> { request };
            // A 7-day entry is added as well. Its comment says it never comes, so only the first
            // entry's visitor is expected.
            V.Entry<BulkEvent>(RandomEventType.ItemDelivery, 7); // longer than any week's rest: never comes
            slot = V.Come(day);
            return (BulkEvent)slot.currentEvent;
        }

        /// <summary>
        /// A first talk with no wood gives the missing-amount dialog. With 7 wood, the deliver
        /// prompt shows. Nothing is taken at 0.5 s; by 1 s, 5 are taken (7 − 5 = 2 left) and the
        /// reward is paid. Closing the last dialog frees the slot, and 5.1 s later the visitor is
        /// destroyed.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ADeliveryVisitorAsksForWoodTakesItAtTheEndOfTheHoldAndPaysItsReward(bool paysExperience)
        {
            BulkEvent bulk = ArriveBulk();
            // A request may list no experience entry; then only its other reward is paid.
            if (!paysExperience) request.rewards.RemoveAll(r => r.rewardType == RewardType.Experience);
            Assert.Same(request, bulk.request);
            Assert.True(bulk.ui_popup.activeSelf);

            V.Interact(bulk, player);
            EngineLoop.Run(0.1f);
            Assert.Equal(EventStage.EventOngoing, slot.stage);
            Assert.StartsWith("Hiányzik. 5 ", V.Dialog.sentenceText.text);
            V.CloseDialog();

            player.inventory.AddItem(GameController.GetResourceInventoryItem(RT.Wood, 7));
            V.Interact(bulk, player);
            Assert.True(bulk.ui_deliver.gameObject.activeSelf);
            EngineLoop.Run(0.5f);
            // Halfway through the hold, nothing has been taken yet.
            Assert.Equal(7, V.Held(player, RT.Wood));
            EngineLoop.Run(0.5f);

            Assert.Equal(2, V.Held(player, RT.Wood));
            Assert.Equal(6, V.Held(player, RT.Stone));
            Assert.Equal(paysExperience ? 40 : 0, player.playerInformation.experiencePoints);
            Assert.Equal(EventStage.EventCompleted, slot.stage);
            V.CloseDialog();
            Assert.False(slot.eventIsActive);
            EngineLoop.Run(5.1f);
            Assert.True(bulk == null);
        }

        /// <summary>
        /// Delivering with nothing gives the nothing dialog. 3 wood are taken whole, leaving 2
        /// missing. Of the next 4 only those 2 are taken, so 2 stay held and the event completes.
        /// </summary>
        [Fact]
        public void ADeliveryShortOfTheRequestTakesTheWholeStackAndTheNextOneOnlyWhatIsMissing()
        {
            BulkEvent bulk = ArriveBulk();
            V.Interact(bulk, player);
            EngineLoop.Run(0.1f);
            V.CloseDialog();

            bulk.InteractAction(player);
            Assert.StartsWith("Ó, kedvesem, elfelejtetted a 5 ", V.Dialog.sentenceText.text);
            V.CloseDialog();

            player.inventory.AddItem(GameController.GetResourceInventoryItem(RT.Wood, 3));
            bulk.InteractAction(player);
            Assert.Equal(3, bulk.amountDelivered);
            Assert.Equal(0, V.Held(player, RT.Wood));
            Assert.Contains("hiányzik 2 ", V.Dialog.sentenceText.text);
            V.CloseDialog();
            Assert.Equal(EventStage.EventOngoing, slot.stage);

            player.inventory.AddItem(GameController.GetResourceInventoryItem(RT.Wood, 4));
            bulk.InteractAction(player);
            Assert.Equal(2, V.Held(player, RT.Wood));
            EngineLoop.Run(0.1f);
            Assert.Equal(EventStage.EventCompleted, slot.stage);
        }

        /// <summary>
        /// The entry asks for 3 days, but arriving on day 2 the visitor gets 2. A night hides his
        /// UI without ending the visit; the popup returns 5.6 s into the following day. The next
        /// night and day end the visit, and he is destroyed 5.1 s later.
        /// </summary>
        [Fact]
        public void AMidweekVisitorFitsTheDaysLeftInTheWeekAndLeavesAfterItsDaysNightsNotCounted()
        {
            BulkEvent bulk = ArriveBulk(days: 3, day: 2);
            Assert.Equal(3, bulk.eventEntry.daysToVisit);
            Assert.Equal(2, bulk.daysUntilItsGone);
            // One more daytime change at 0, which the visit outlasts.
            GameController.OnOnDaytimeChanged(0);

            GameController.OnOnDaytimeChanged(1);
            Assert.True(bulk.hiddenUI);
            Assert.False(bulk.ui_popup.activeSelf);
            GameController.OnOnDaytimeChanged(0);
            Assert.True(slot.eventIsActive);
            EngineLoop.Run(5.6f);
            Assert.True(bulk.ui_popup.activeSelf);

            GameController.OnOnDaytimeChanged(1);
            GameController.OnOnDaytimeChanged(0);
            Assert.False(slot.eventIsActive);
            EngineLoop.Run(5.1f);
            Assert.True(bulk == null);
        }

        /// <summary>
        /// The round trip through JsonUtility checks that the serialized form alone carries the
        /// visit. The loaded slot gets the same request object back, along with the 4 delivered,
        /// the 1 day left, the ongoing stage and both flags.
        /// </summary>
        [Fact]
        public void ASavedDeliveryVisitorComesBackWithItsRequestWhatWasDeliveredAndItsDaysLeft()
        {
            BulkEvent bulk = ArriveBulk();
            bulk.amountDelivered = 4;
            bulk.daysUntilItsGone = 1;
            slot.stage = EventStage.EventOngoing;
            EventSerializable saved = JsonUtility.FromJson<EventSerializable>(JsonUtility.ToJson(slot.GetEventSerialized()));

            var loaded = new GameObject("LoadedSlot").AddComponent<Event_Controller>();
            loaded.DeserializeEvent(saved);

            var back = (BulkEvent)loaded.currentEvent;
            Assert.Same(request, back.request);
            Assert.Equal(4, back.amountDelivered);
            Assert.Equal(1, back.daysUntilItsGone);
            Assert.Equal(EventStage.EventOngoing, loaded.stage);
            Assert.True(loaded.eventIsActive && loaded.hadEventOnThisWeek);
        }

        PacifistRequestOption rent;

        // In Pacifist mode the landlord's slot gets its visitor when the save is loaded, with this biome's rent.
        PacifistEvent ArriveLandlord()
        {
            player = V.Farm();
            GameController.GameMode = GameMode.Pacifist;
            GameController.currentWeek = 2;
            GameController.currencyDroppedModifier = 0;
            GameController.currentBiomePrefab.biomeType = BiomeType.GlowbugForest;
            // Cleared so the first talk can be seen setting it.
            SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.alreadyTalkedWithViktorFirstTime = false;
            var soulstone = ScriptableObject.CreateInstance<ResourceDatabaseEntry>();
            soulstone.resourceType = RT.Currency;
            soulstone.resourcePrefab = FarmWorld.DropPrefab(InventoryItem.ItemType.Currency, RT.Currency);
            GameController.databasesController.resourcesDatabase.resources.Add(soulstone);

            EventDatabaseEntry entry = V.Entry<PacifistEvent>(RandomEventType.PacifistDelivery, 1);
            entry.pacifistFirstEverDialog = V.Talk("DialogEvent_Pacifist_FirstIntro09");
            var veg = new Database.Scripts.VegetableDatabaseEntry[4];
            // Index 0 stays empty so the indices match vegetable1 to vegetable3.
            for (int v = 1; v <= 3; v++) { veg[v] = FarmWorld.Veg(v); veg[v].inventoryImage = new Sprite(); }
            rent = new PacifistRequestOption
            {
                biome = BiomeType.GlowbugForest, npc = V.Npc(),
                vegetable1 = veg[1], amountVeg1 = 1, vegetable2 = veg[2], amountVeg2 = 2, vegetable3 = veg[3], amountVeg3 = 3,
                rewards = V.Pay(25, InventoryItem.ItemType.Currency, RT.Currency, 4),
                introDialog = V.Talk("DialogEvent_Pacifist_Intro02"),
                deliverNothingDialog = V.Talk("DialogEvent_Pacifist_DeliverNothing"),
                deliverProgressDialog = V.Talk("DialogEvent_Pacifist_DeliverProgress"),
                sucessDialog = V.Talk("DialogEvent_Pacifist_DeliverProgress", true)
            };
            entry.pacifistRequests.pacifistRequest = new List<PacifistRequestOption> { new PacifistRequestOption { biome = BiomeType.CastleGardens }, rent };
            slot = new GameObject("PacifistSlot").AddComponent<Event_Controller>();
            slot.pacifistEvent = true;
            slot.DeserializeEvent(new EventSerializable());
            EngineLoop.Run(4.1f);
            return (PacifistEvent)slot.currentEvent;
        }

        /// <summary>
        /// Any v other than 1 or 2 gives vegetable3.
        /// </summary>
        void Give(int v, int amount) => player.inventory.AddItem(GameController.GetVegetableInventoryItem(v == 1 ? rent.vegetable1 : v == 2 ? rent.vegetable2 : rent.vegetable3, amount));
        int Has(Database.Scripts.VegetableDatabaseEntry veg) => player.inventory.HowMuchAmountHasOfThisItem(GameController.GetVegetableInventoryItem(veg, 1));

        /// <summary>
        /// In week 2 the base amounts 1, 2 and 3 come out as targets 3, 4 and 5. The first talk
        /// sets the first-talk flag, and its dialog lists those amounts. Given 3, 6 and 5, the hold
        /// takes 3, 4 and 5, leaving 0, 2 and 0. The 4 currency drop as 4 ItemWorld objects, and
        /// the event completes.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void InPacifistModeTheLandlordAsksTheWeeksRentTakesItAtTheEndOfTheHoldAndDropsSoulstones(bool paysExperience)
        {
            PacifistEvent landlord = ArriveLandlord();
            if (!paysExperience) rent.rewards.RemoveAll(r => r.rewardType == RewardType.Experience);
            Assert.Same(rent, landlord.request);
            Assert.Equal(new[] { 3, 4, 5 }, new[] { landlord.amountToDeliverVegetable1, landlord.amountToDeliverVegetable2, landlord.amountToDeliverVegetable3 });
            Assert.True(landlord.ui_popup.activeSelf && !landlord.ui_popup2.activeSelf);

            V.Interact(landlord, player);
            Assert.True(SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.alreadyTalkedWithViktorFirstTime);
            Assert.Contains("3 ?!?!?!?!?!?, 4 ", V.Dialog.sentenceText.text);
            EngineLoop.Run(0.1f);
            Assert.Equal(EventStage.EventOngoing, slot.stage);
            V.CloseDialog();

            Give(1, 3); Give(2, 6); Give(3, 5);
            V.Interact(landlord, player);
            Assert.True(landlord.ui_deliver.gameObject.activeSelf);
            EngineLoop.Run(1f);

            Assert.Equal(new[] { 0, 2, 0 }, new[] { Has(rent.vegetable1), Has(rent.vegetable2), Has(rent.vegetable3) });
            Assert.Equal(4, Object.FindObjectsOfType<ItemWorld>().Length);
            Assert.Equal(paysExperience ? 25 : 0, player.playerInformation.experiencePoints);
            Assert.Equal(EventStage.EventCompleted, slot.stage);
            V.CloseDialog();
            Assert.False(slot.eventIsActive);
        }

        /// <summary>
        /// Of 9 of vegetable2 only 4 are taken, so 5 remain, and all 2 of vegetable3 are taken.
        /// With vegetable2 done, image 1 shows the checkmark and images 2 and 3 show the two
        /// unfinished vegetables. The dialog names 3 and 3 still owed. Delivering nothing takes
        /// nothing. Three days and nights later the landlord is still there.
        /// </summary>
        [Fact]
        public void TheRentIsPaidInPartsFinishedVegetablesShowACheckmarkAndTheLandlordNeverLeavesByDays()
        {
            PacifistEvent landlord = ArriveLandlord();
            landlord.spriteCheckmarkPopup = new Sprite();
            V.Interact(landlord, player);
            EngineLoop.Run(0.1f);
            V.CloseDialog();

            Give(2, 9); Give(3, 2);
            landlord.InteractAction(player);
            Assert.Equal(new[] { 0, 4, 2 }, new[] { landlord.amountDeliveredVegetable1, landlord.amountDeliveredVegetable2, landlord.amountDeliveredVegetable3 });
            Assert.Equal(5, Has(rent.vegetable2));
            Assert.Same(landlord.spriteCheckmarkPopup, landlord.ui_popupImage1.sprite);
            Assert.Same(rent.vegetable1.inventoryImage, landlord.ui_popupImage2.sprite);
            Assert.Same(rent.vegetable3.inventoryImage, landlord.ui_popupImage3.sprite);
            Assert.EndsWith("3 ?!?!?!?!?!? ÉS 3 ?!?!?!?!?!? most!", V.Dialog.sentenceText.text);
            V.CloseDialog();

            landlord.InteractAction(player);
            Assert.Equal(5, Has(rent.vegetable2));
            Assert.StartsWith("Hé kölyök, hol van a 3 ", V.Dialog.sentenceText.text);
            V.CloseDialog();

            for (int day = 0; day < 3; day++) { GameController.OnOnDaytimeChanged(1); GameController.OnOnDaytimeChanged(0); }
            Assert.True(slot.eventIsActive);
            EngineLoop.Run(5.6f);
            Assert.True(landlord.ui_popup.activeSelf && landlord.ui_popup3.activeSelf);
        }

        /// <summary>
        /// The week is changed to 4 after saving, yet the loaded targets stay 3, 4 and 5 with 3 of
        /// vegetable2 delivered. A save whose stage is completed gives no visitor and leaves the
        /// slot inactive.
        /// </summary>
        [Fact]
        public void OnLoadAPaidLandlordStaysAwayAndAnUnpaidOneComesBackWithHisTargetsAndDeliveries()
        {
            PacifistEvent landlord = ArriveLandlord();
            slot.ChangeEventStage(EventStage.EventOngoing);
            landlord.amountDeliveredVegetable2 = 3;
            EventSerializable saved = JsonUtility.FromJson<EventSerializable>(JsonUtility.ToJson(slot.GetEventSerialized()));
            GameController.currentWeek = 4;

            var loaded = new GameObject("LoadedSlot").AddComponent<Event_Controller>();
            loaded.pacifistEvent = true;
            loaded.DeserializeEvent(saved);
            var back = (PacifistEvent)loaded.currentEvent;
            Assert.Same(rent, back.request);
            Assert.Equal(new[] { 3, 4, 5, 3 }, new[] { back.amountToDeliverVegetable1, back.amountToDeliverVegetable2, back.amountToDeliverVegetable3, back.amountDeliveredVegetable2 });
            Assert.Equal(EventStage.EventOngoing, loaded.stage);

            var paid = new GameObject("PaidSlot").AddComponent<Event_Controller>();
            paid.pacifistEvent = true;
            paid.DeserializeEvent(new EventSerializable { eventStage = EventStage.EventCompleted });
            Assert.False(paid.eventIsActive);
            Assert.Null(paid.currentEvent);
        }

        // A lost-pet visitor; the biome's dig area holds one hidden spot; the pet is a critter whose catch box is a child.
        ActionEvent ArriveLostPet(out DigSlot spot)
        {
            player = V.Farm();
            EventDatabaseEntry entry = V.Entry<ActionEvent>(RandomEventType.Action, 1);
            entry.actionType = EventActionType.DeliverPet;
            var visitor = entry.eventObject.GetComponent<ActionEvent>();
            (visitor.startSpritePopup, visitor.completeSpritePopup) = (new Sprite(), new Sprite());
            GameObject pet = EngineLoop.MakePrefab(new GameObject("Pet"));
            pet.AddComponent<NavMeshAgent>();
            pet.AddComponent<Animator>();
            var critter = FarmWorld.Wire(pet.AddComponent<Critter>());
            var catchBox = new GameObject("CatchBox");
            catchBox.transform.SetParent(pet.transform);
            catchBox.AddComponent<EventCritter>().parentGameObject = critter;
            entry.actionRequests.actionRequests = new List<ActionRequestOption> { new ActionRequestOption
            {
                id = 8, npc = V.Npc(), critterPrefab = pet, critterUiImage = new Sprite(),
                rewards = V.Pay(15, InventoryItem.ItemType.Resource, RT.Wood, 3),
                introDialog = V.Talk("DialogEvent_Deliver_Default_Intro03"),
                deliverNothingDialog = V.Talk("DialogEvent_Deliver_Default_DeliverNothing"),
                sucessDialog = V.Talk("DialogEvent_Deliver_Default_DeliverProgress", true)
            } };
            var area = new GameObject("DigArea").AddComponent<ResourceArea>();
            spot = FarmWorld.Wire(FarmWorld.Held<DigSlot>());
            spot.gameObject.AddComponent<Animator>();
            spot.ui_info = FarmWorld.Wire(FarmWorld.Held<UI_ResourcesInformation>());
            spot.ui_info.transform.SetParent(spot.transform);
            area.digSlots = new List<DigSlot> { spot };
            GameController.currentBiomePrefab.resourceAreas = new List<ResourceArea> { new GameObject("EmptyArea").AddComponent<ResourceArea>(), area };
            GameController.currentBiomePrefab.resourceAreas[0].digSlots = new List<DigSlot>();
            slot = V.Come(7);
            return (ActionEvent)slot.currentEvent;
        }

        /// <summary>
        /// Talking hides the pet in the dig spot, marked for the event, and the popup switches to
        /// the pet's image. Digging spawns the pet, found one step later. The pet touching a
        /// collider that is a child of the owner marks the reward unclaimed and shows the complete
        /// sprite. The next talk pays 3 wood and the experience and completes the event, and the
        /// pet is destroyed 1.1 s after the dialog closes.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TheLostPetVisitorHidesHisPetInADigSpotTheDugUpPetIsCaughtAtHimAndHePaysTheReward(bool paysExperience)
        {
            ActionEvent owner = ArriveLostPet(out DigSlot spot);
            if (!paysExperience) owner.actionRequest.rewards.RemoveAll(r => r.rewardType == RewardType.Experience);
            Assert.Same(owner.startSpritePopup, owner.ui_popupImage.sprite);

            V.Interact(owner, player);
            Assert.True(spot.gameObject.activeSelf && spot.eventDig);
            EngineLoop.Run(0.1f);
            Assert.Equal(ActionStage.AlreadyInteracted, owner.actionStage);
            Assert.Same(owner.actionRequest.critterUiImage, owner.ui_popupImage.sprite);
            V.CloseDialog();

            spot.InteractAction(player);
            EngineLoop.Step();
            EventCritter pet = Object.FindObjectOfType<EventCritter>();
            var ownerBox = new GameObject("OwnerBox").AddComponent<BoxCollider>();
            ownerBox.transform.SetParent(owner.transform);
            pet.SendMessage("OnTriggerEnter", ownerBox);
            Assert.Equal(ActionStage.AlreadyCompletedButRewardUnclaimed, owner.actionStage);
            Assert.Same(owner.completeSpritePopup, owner.ui_popupImage.sprite);

            V.Interact(owner, player);
            Assert.Equal(3, V.Held(player, RT.Wood));
            Assert.Equal(paysExperience ? 15 : 0, player.playerInformation.experiencePoints);
            EngineLoop.Run(0.1f);
            Assert.Equal(ActionStage.CompletedAndRewardClaimed, owner.actionStage);
            Assert.Equal(EventStage.EventCompleted, slot.stage);
            V.CloseDialog();
            Assert.False(slot.eventIsActive);
            EngineLoop.Run(1.1f);
            Assert.True(pet == null);
        }
    }
}
