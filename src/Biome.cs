/*
 * Holds the scene references for one map region and moves its save data in both directions. World
 * constructions, constructibles and events are turned into serializable lists and restored by
 * matching instanceId, and saved entries with no match are skipped. Restoring constructibles also
 * decides which gargoyle groups are active, based on the saved game mode and day. The Dracula
 * statue methods set up, switch or deactivate every statue in the list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Biome : MonoBehaviour
{
    public BiomeType biomeType;
    public List<ResourceArea> resourceAreas;
    public List<EnemyCamp> enemyCamps;
    public WaterWell waterWell;
    public WaterWell secondWaterWell;
    public WaterWell thirdWaterWell;
    public GameObject bossFakeHolder;
    public List<DraculaStatue> draculaStatues;
    public GameObject draculaBarrier;
    public GameObject portal;
    public GameObject carnivalPortal;
    public List<WorldConstruction> worldConstructions;
    public List<ConstructibleController> constructibles;
    public List<ConstructibleController> gargoylesForPacifistMode;
    public List<GameObject> biomeEggsSpawnPoint;
    public List<Event_Controller> eventControllers;
    public List<ConstructibleController> gargoylesForEasierFirstMap;

    public void DraculaStatueDestroyed()
    {
        // Statues already Dead are filtered out so they stay dead, and every other statue becomes
        // Inactive.
        var activeStatues = draculaStatues.Where(statue => statue.statueState != DraculaStatueState.Dead);

        foreach (var statues in activeStatues)
        {
            statues.ChangeStatueState(DraculaStatueState.Inactive);
        }
    }

    public void SetDraculaStatues(Enemies.EnemyBehaviour enemyBehaviour)
    {
        foreach (var statue in draculaStatues)
        {
            // Each statue object is switched on before it receives the enemy behaviour.
            statue.gameObject.SetActive(true);
            statue.SetStatue(enemyBehaviour);
        }
    }

    public void SetDraculaStatuesState(DraculaStatueState newState)
    {
        foreach (var statues in draculaStatues)
        {
            // Unlike DraculaStatueDestroyed, this also changes statues that are Dead.
            statues.ChangeStatueState(newState);
        }
    }

    public List<WorldConstructionsSerializable> GetWorldConstructionSerializable()
    {
        var result = new List<WorldConstructionsSerializable>();
        // Produces one entry per world construction, in list order.
        foreach (var construction in worldConstructions)
        {
            var construct = construction.GetConstructionSerialized();
            result.Add(construct);
        }

        return result;
    }

    public void DeserializeConstructions(List<WorldConstructionsSerializable> listConstructions)
    {
        foreach (var construction in listConstructions)
        {
            // Find returns the first construction with the same instanceId. A saved entry with no
            // match is ignored, and a construction absent from the save keeps its scene state.
            worldConstructions.Find(x => x.instanceId == construction.instanceId)?.Deserialize(construction);
        }
    }

    public List<ConstructibleSerializable> GetConstructiblesSerializable()
    {
        var result = new List<ConstructibleSerializable>();
        foreach (var construction in constructibles)
        {
            var construct = construction.GetConstructionSerialized();
            result.Add(construct);
        }

        return result;
    }

    public void DeserializeConstructibles(List<ConstructibleSerializable> listConstructibles, bool changeBiome = false)
    {
        // When changeBiome is true, saved constructible states are not applied, but the gargoyle
        // setup below still runs.
        if (!changeBiome)
        {
            foreach (var constructible in listConstructibles)
            {
                constructibles.Find(x => x.instanceId == constructible.instanceId)?.Deserialize(constructible);
            }
        }

        // Reads the mode from the global save state, so that state must be loaded before this
        // call. A mode with no case here leaves both gargoyle groups untouched.
        GameMode gameMode = SaveStateBehaviour.instance.gameStateSave.gameMode;

        switch (gameMode)
        {
            case GameMode.Pacifist:
                foreach (var gargoyleForPacifistMode in gargoylesForPacifistMode)
                {
                    gargoyleForPacifistMode.ActivateGargoyleForPacifistMode();
                }

                break;
            case GameMode.Normal:
                // The easier-map gargoyles are activated the same way as pacifist ones only
                // through day 7. For example, a currentDay of 7 activates them and 8 hides them.
                // In Normal mode the pacifist gargoyles are always hidden.
                if (SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.currentDay <= 7)
                {
                    foreach (var gargoyleForEasierFirstMap in gargoylesForEasierFirstMap)
                    {
                        gargoyleForEasierFirstMap.ActivateGargoyleForPacifistMode();
                    }
                }
                else
                {
                    foreach (var gargoyleForEasierFirstMap in gargoylesForEasierFirstMap)
                    {
                        gargoyleForEasierFirstMap.gameObject.SetActive(false);
                    }
                }

                foreach (var gargoyleForPacifistMode in gargoylesForPacifistMode)
                {
                    gargoyleForPacifistMode.gameObject.SetActive(false);
                }

                break;
            // Boss rush hides both gargoyle groups.
            case GameMode.BossRush:
                foreach (var gargoyleForPacifistMode in gargoylesForPacifistMode)
                {
                    gargoyleForPacifistMode.gameObject.SetActive(false);
                }
                
                foreach (var gargoyleForPacifistMode in gargoylesForEasierFirstMap)
                {
                    gargoyleForPacifistMode.gameObject.SetActive(false);
                }

                break;
        }
    }
    
    public List<EventSerializable> GetEventsSerializable()
    {
        var result = new List<EventSerializable>();
        foreach (var events in eventControllers)
        {
            var eventSerialized = events.GetEventSerialized();
            result.Add(eventSerialized);
        }

        return result;
    }

    public void DeserializeEvents(List<EventSerializable> listEvents)
    {
        // An empty list resets the first controller flagged pacifistEvent to its starting,
        // inactive state with no event this week. It then returns, leaving other controllers
        // unchanged.
        if (listEvents.Count == 0)
        {
            eventControllers.Find(x => x.pacifistEvent)?.DeserializeEvent(new EventSerializable()
            {
                eventStage = EventStage.EventStart,
                eventIsActive = false,
                hadEventOnThisWeek = false
            });
           
            return;
        }
        foreach (var eventSerializable in listEvents)
        {
            // Matches by instanceId like the constructions, so an unmatched saved event is
            // skipped.
            eventControllers.Find(x => x.instanceId == eventSerializable.instanceId)?.DeserializeEvent(eventSerializable);
        }
    }
}
