/*
 * Hosts a weekly random event at its slot. It listens for daytime changes from GameController and,
 * on non-night periods, decides whether to spawn an event from the database; the week's last day
 * forces one if none has happened. InstantiateEvent parents the event prefab here and fills its
 * type-specific request randomly unless it is being restored. GetEventSerialized and
 * DeserializeEvent save and rebuild the controller flags plus the active event's type-specific
 * data, and restoring skips the random setup. Slots flagged as pacifist skip the weekly schedule
 * and only get a delivery event when restored in Pacifist mode.
 */
using System;
using UnityEngine;
using Database.Scripts;
using System.Linq;

public class Event_Controller : InteractableSlot
{
    public int instanceId;
    public bool eventIsActive;
    public bool pacifistEvent;
    private Player.PlayerController _playerController;

    public bool hasEvent;
    public EventInstance currentEvent;
    public EventStage stage;
    public EventDatabaseEntry testEvent;

    /// <summary>
    /// Limits events to one per week; cleared on the week's first day.
    /// </summary>
    public bool hadEventOnThisWeek;

    public delegate void EventStageChangedHandler(EventStage stage);
    /// <summary>
    /// Raised only by ChangeEventStage; direct assignments to stage elsewhere in this class do not
    /// raise it.
    /// </summary>
    public event EventStageChangedHandler OnEventStageChanged;

    
    private void OnEnable()
    {
        // Subscribing to the static event in OnEnable and removing it in OnDisable stops a
        // disabled controller from reacting to day changes.
        GameController.OnDaytimeChanged += OnDayTimeChanged;
    }
    private void OnDisable()
    {
        GameController.OnDaytimeChanged -= OnDayTimeChanged;
    }

    /// <summary>
    /// Checks run in this order: pacifist slot, night, first day, week start, event already active,
    /// event already held this week, last day of the week, then a random roll.
    /// </summary>
    private void OnDayTimeChanged(int time)
    {
        if(pacifistEvent)
        {
        return;
        }

        if (time == (int)TimePeriod.Night)
        {
            return;
        }

        //dont start event if its first night of game
        if(GameController.currentDay == 1)
        {
          
            return;
        }

        // With a week length of 7, days 8 and 15 land here: the weekly flag resets and the stage
        // returns to EventStart, but no event spawns that day, even if one is active.
        if (GameController.currentDay % GameController.DAYS_OF_THE_WEEK == 1)
        {
            hadEventOnThisWeek = false;

            stage = EventStage.EventStart;
            return;
        }

        if (eventIsActive)
        {
            return;
        }

        if (hadEventOnThisWeek)
        {
            return;
        }

        // On the week's last day the remainder is 0, so an event is forced, requesting one with
        // zero days left in the week.
        if (GameController.currentDay % GameController.DAYS_OF_THE_WEEK == 0 
            && !hadEventOnThisWeek)
        {
            hadEventOnThisWeek = true;
            InstantiateEvent(GameController.databasesController.GetEventByDaysToEndWeek(0));
            return;
        }
        //add a 30% chance of event spawning 
        if (UnityEngine.Random.Range(0, 101) > 70 )
        {
            hadEventOnThisWeek = true;
            // Days remaining in the current week: on day 10 of week 2 with a 7-day week, this is
            // 14 - 10 = 4.
            var daysToEndWeek = (GameController.currentWeek * GameController.DAYS_OF_THE_WEEK) - GameController.currentDay;

            InstantiateEvent(GameController.databasesController.GetEventByDaysToEndWeek(daysToEndWeek));
        }

    }

    /// <summary>
    /// Use this instead of writing stage directly when listeners must hear about the change.
    /// </summary>
    public void ChangeEventStage(EventStage newStage)
    {
        stage = newStage;
        OnEventStageChanged?.Invoke(newStage); 
    }

    /// <summary>
    /// With deserializing true, the random request setup is skipped so that saved data can be
    /// applied afterwards.
    /// </summary>
    void InstantiateEvent(EventDatabaseEntry eventEntry, bool deserializing=false)
    {
        GameObject tempEvent = Instantiate(
           eventEntry.eventObject,
            this.transform);

        // Resetting local rotation and position places the event exactly on this slot.
        tempEvent.transform.localRotation = Quaternion.identity;
        tempEvent.transform.localPosition = Vector3.zero;
        currentEvent = tempEvent.GetComponent<EventInstance>();
        currentEvent.eventController = this;
        currentEvent.eventEntry = eventEntry;
        // One less than the entry's visit length; DeserializeEvent overwrites this with the saved
        // count.
        currentEvent.daysUntilItsGone = eventEntry.daysToVisit-1;

        if(!deserializing && eventEntry.type == RandomEventType.ItemDelivery)
        {
            BulkEvent tempDelivery=tempEvent.GetComponent<BulkEvent>();
            tempDelivery.amountDelivered = 0;
            tempDelivery.request = eventEntry.bulkRequests.bulkRequests[UnityEngine.Random.Range(0, eventEntry.bulkRequests.bulkRequests.Count)];
        }

        if (!deserializing && eventEntry.type == RandomEventType.Action)
        {
            ActionEvent tempAction=tempEvent.GetComponent<ActionEvent>();
            tempAction.actionRequest= eventEntry.actionRequests.actionRequests[UnityEngine.Random.Range(0, eventEntry.actionRequests.actionRequests.Count)];
            tempAction.eventActionType = eventEntry.actionType;
        }

        if (!deserializing && eventEntry.type == RandomEventType.ItemSeller)
        {
            MerchantEvent tempMerchant = tempEvent.GetComponent<MerchantEvent>();
            var randomIndex = UnityEngine.Random.Range(0, eventEntry.merchantRequests.merchantRequests.Count);
            tempMerchant.merchantRequest = eventEntry.merchantRequests.merchantRequests[randomIndex];
            tempMerchant.id = tempMerchant.merchantRequest.id;
            tempMerchant.category = tempMerchant.merchantRequest.merchantCategory;

            // The integer Range excludes its upper bound, so a merchant with 8 items offers
            // between 3 and 7 of them.
            var randomAmount = UnityEngine.Random.Range(3, eventEntry.merchantRequests.merchantRequests[randomIndex].merchantItems.Count);

            var merchantItems = eventEntry.merchantRequests.merchantRequests[randomIndex].merchantItems;
            // Sorting by fresh Guids shuffles into a new list; the database entry's list keeps its
            // order.
            merchantItems = merchantItems.OrderBy(a => Guid.NewGuid()).ToList();


            foreach (var item in merchantItems.Take(randomAmount))
            {

                var randomItemAmount = UnityEngine.Random.Range(
                    item.minAmount,
                    item.maxAmount +1); //+1 because max is exclusive
                var temp = new MerchantItemSerializable
                {
                    id = item.id,
                    amountLeft = randomItemAmount
                };

                tempMerchant.merchantItems.Add(temp);
            }
            
        }

        if (!deserializing && eventEntry.type == RandomEventType.PacifistDelivery)
        {
            PacifistEvent tempPacifist = tempEvent.GetComponent<PacifistEvent>();

            tempPacifist.amountDeliveredVegetable1 = 0;
            tempPacifist.amountDeliveredVegetable2 = 0;
            tempPacifist.amountDeliveredVegetable3 = 0;
            // Takes the first request whose biome matches the current biome prefab.
            tempPacifist.request = 
                eventEntry.pacifistRequests.pacifistRequest.FirstOrDefault(x=>x.biome== GameController.currentBiomePrefab.biomeType);

            // Each week after the first adds 2 to every vegetable target: a base of 5 becomes 9 in
            // week 3.
            tempPacifist.amountToDeliverVegetable1 = tempPacifist.request.amountVeg1 + ((GameController.currentWeek - 1) * 2);
            tempPacifist.amountToDeliverVegetable2 = tempPacifist.request.amountVeg2 + ((GameController.currentWeek - 1) * 2);
            tempPacifist.amountToDeliverVegetable3 = tempPacifist.request.amountVeg3 + ((GameController.currentWeek - 1) * 2);
        }

        // Marks the slot as busy, which makes OnDayTimeChanged skip spawning.
        eventIsActive = true;
        
    }


    public EventSerializable GetEventSerialized()
    {
        var tempEvent = new EventSerializable
        {
            instanceId = this.instanceId,
            eventStage = stage,
            eventIsActive = eventIsActive,
            hadEventOnThisWeek = hadEventOnThisWeek,
        };

        // Event id, remaining days and type-specific data are written only for an active event;
        // otherwise only the controller flags are saved.
        if (eventIsActive)
        {
            tempEvent.eventId = currentEvent.eventEntry.id;
            tempEvent.daysUntilItsGone = currentEvent.daysUntilItsGone;
            switch (currentEvent.eventEntry.type)
            {
                case RandomEventType.ItemDelivery:
                    tempEvent.resourceDelivered = currentEvent.GetComponent<BulkEvent>().GetEventSerialized();
                    break;
                case RandomEventType.ItemSeller:
                    tempEvent.merchantRequests = currentEvent.GetComponent<MerchantEvent>().GetEventSerialized();
                    break;
                case RandomEventType.Action:
                    tempEvent.actionRequest =currentEvent.GetComponent<ActionEvent>().GetEventSerialized();
                    break;
                case RandomEventType.PacifistDelivery:
                    tempEvent.pacifistResourceDelivered = currentEvent.GetComponent<PacifistEvent>().GetEventSerialized();
                    break;
                default:
                    break;
            }
        }
        
        return tempEvent;
    }
    public void DeserializeEvent(EventSerializable eventSerializable)
    {
        stage = eventSerializable.eventStage;
        eventIsActive = eventSerializable.eventIsActive;
        hadEventOnThisWeek = eventSerializable.hadEventOnThisWeek;

        if (eventIsActive)
        {
           
            // Rebuilds the same event by id, then InstantiateEvent with deserializing true leaves
            // the request fields for the type's DeserializeEvent to fill.
            var eventDatabaseEntry = DatabasesController.instance.GetEventById(eventSerializable.eventId);
           
            InstantiateEvent(eventDatabaseEntry, true);
            // Restores the saved countdown over the default set in InstantiateEvent.
            currentEvent.daysUntilItsGone = eventSerializable.daysUntilItsGone;
            switch (eventDatabaseEntry.type)
            {
                case RandomEventType.ItemDelivery:
                  currentEvent.GetComponent<BulkEvent>().DeserializeEvent(eventSerializable.resourceDelivered);

                    break;
                case RandomEventType.ItemSeller:
            currentEvent.GetComponent<MerchantEvent>().DeserializeEvent(eventSerializable.merchantRequests);
                    break;
                case RandomEventType.Action:
              currentEvent.GetComponent<ActionEvent>().DeserializeEvent(eventSerializable.actionRequest);
                    break;
                case RandomEventType.PacifistDelivery:
                    currentEvent.GetComponent<PacifistEvent>().DeserializeEvent(eventSerializable.pacifistResourceDelivered);
                    break;
                default:
                    break;
            }

        }
        else
        {
            // In Pacifist mode, a pacifist slot with no active saved event gets a fresh, randomly
            // set up delivery event, unless its saved stage is EventCompleted.
            if(GameController.GameMode == GameMode.Pacifist && pacifistEvent)
            {
                if(eventSerializable.eventStage == EventStage.EventCompleted)
                {
                    return;
                }

               

                var eventDatabaseEntry = DatabasesController.instance.GetEventByType(RandomEventType.PacifistDelivery);

                InstantiateEvent(eventDatabaseEntry, false);
       
            }
        }
      
    }
}
