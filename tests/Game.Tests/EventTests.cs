/*
 * Sets up a week-end merchant visit and checks it. MakeSlot registers a one-day item-seller entry
 * whose prefab carries a MerchantEvent, fills the event database from it and adds an
 * Event_Controller. The test then fires the daytime change on day 14 and checks the merchant the
 * slot spawns, its stock and when its popup opens.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using W = Game.Tests.MerchantWorld;

namespace Game.Tests
{
    public class EventTests : EngineTest
    {
        /// <summary>
        /// Made fresh by MakeSlot in each test; the test reads the spawned event and the slot's
        /// week flags from it.
        /// </summary>
        Event_Controller slot;

        // An event slot on the farm, and a one-day seller in the event database whose prefab is the merchant.
        void MakeSlot()
        {
            var db = W.Databases();
            GameObject prefab = EngineLoop.MakePrefab(W.Go());
            MerchantEvent merchant = prefab.AddComponent<MerchantEvent>();
            prefab.AddComponent<Animator>();
            merchant.ui_Talk = W.Add<UI_ResourcesInformation>(prefab.transform, false);
            merchant.ui_popup = W.Go(prefab.transform, false);

            var seller = ScriptableObject.CreateInstance<EventDatabaseEntry>();
            seller.type = RandomEventType.ItemSeller;
            seller.daysToVisit = 1;
            seller.eventObject = prefab;
            // One request option with id 9 and four items, ids 1 to 4, each fixed at two; the test
            // expects three distinct ids of these four on the spawned merchant, each with two
            // left.
            seller.merchantRequests.merchantRequests = new List<MerchantRequestOption>
            {
                new MerchantRequestOption { id = 9, merchantItems = Enumerable.Range(1, 4).Select(i => new MerchantItem { id = i, minAmount = 2, maxAmount = 2 }).ToList() }
            };
            // Registered before AddEventsToDatabaseAndSetIds, so the seller is there when the
            // database fills and numbers itself.
            Resources.Add("Events", seller);
            db.eventDatabase.AddEventsToDatabaseAndSetIds();

            slot = W.Add<Event_Controller>();
            // A static, so it is set in each test; with seven days, day 14 is a multiple of the
            // week length.
            GameController.DAYS_OF_THE_WEEK = 7;
        }

        [Fact]
        public void OnTheLastDayOfAWeekWithoutAnEventAMerchantComesAndCallsOutAfterFourSeconds()
        {
            MakeSlot();
            GameController.currentDay = 14;

            GameController.OnOnDaytimeChanged(0);

            var merchant = (MerchantEvent)slot.currentEvent;
            Assert.True(slot.eventIsActive && slot.hadEventOnThisWeek);
            Assert.Equal(9, merchant.id);
            Assert.Equal(3, merchant.merchantItems.Select(x => x.id).Distinct().Count());
            Assert.All(merchant.merchantItems, x => Assert.Equal(2, x.amountLeft));
            // A daysToVisit of 1 is expected to leave zero days before the merchant goes.
            Assert.Equal(0, merchant.daysUntilItsGone);

            // At 3.9 seconds the popup is still off and at 4.1 it is on, so the call-out comes at
            // the four-second mark.
            EngineLoop.Run(3.9f);
            Assert.False(merchant.ui_popup.activeSelf);
            EngineLoop.Run(0.2f);
            Assert.True(merchant.ui_popup.activeSelf);
        }
    }
}
