/*
 * Turns inventory items back into physical drops that are thrown from the player, and raises or
 * lowers the player's thirst for blood when they eat, when morning comes and when they take
 * actions. It also switches sprites, sounds, speed, auras and pets between day and night, and
 * routes the interact button to whichever station, portal or slot the player is standing at. The
 * press (StartInteract) starts hold animations, InteractWithWorld performs the single
 * highest-priority action, and the release (EndInteract) cancels what the press began. These three
 * share the thisPlayerCan* flags, interactableSlot, _planting and the animator's Action bool.
 * Input callbacks store stick values in _movement, and Move applies them through the
 * CharacterController.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Database.Scripts;
using Fields;
using MyBox;
using Player;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Users;
using UnityEngine.Serialization;
using Vegetable;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace Player
{
    public partial class PlayerController : MonoBehaviour
    {
        #region InventoryThings

        /// <summary>
        /// Spawns world objects for an inventory entry, choosing the prefab by item type. For
        /// example, a Vegetable entry with amount 3 makes three vegetable drops, each with a count
        /// of 1. An amount of 0 spawns nothing for the looping types.
        /// </summary>
        public void InstantiateInventoryItem(InventoryItem inventoryItem)
        {
            switch (inventoryItem.itemType)
            {
                // A CarnivalInvitation or CarnivalBox spawns exactly one world object whatever the
                // amount is. The types that loop spawn one object per unit, each set to quantity 1.
                case InventoryItem.ItemType.Resource:
                {
                    // A resource type with no database entry gives null, and then nothing is
                    // spawned. The lookup is done once, before the loop, because every unit uses
                    // the same prefab.
                    ResourceDatabaseEntry resource = GameController.databasesController.resourcesDatabase.resources
                        .FirstOrDefault(x => x.resourceType == inventoryItem.resourceType);
                    if (resource != null)
                    {
                        for (int i = 0; i < inventoryItem.amount; i++)
                        {
                            InstantiateWorldItem(resource.resourcePrefab);
                        }
                    }
                    break;
                }
                // Vegetable and Currency drops share one generic drop prefab; the helpers below
                // set the fields that tell them apart.
                case InventoryItem.ItemType.Vegetable:
                    for (int i = 0; i < inventoryItem.amount; i++)
                    {
                        InstantiateVegetable(inventoryItem.vegetable);
                    }

                    break;
                case InventoryItem.ItemType.Currency:
                    for (int i = 0; i < inventoryItem.amount; i++)
                    {
                        InstantiateCurrency();
                    }

                    break;
                // Seeds use the prefab stored on the vegetable entry itself, not one from the
                // resources database.
                case InventoryItem.ItemType.Seed:
                    for (int i = 0; i < inventoryItem.amount; i++)
                    {
                        InstantiateWorldItem(inventoryItem.vegetable.seedPrefab);
                    }

                    break;
                case InventoryItem.ItemType.Bait:
                {
                    // The lookup runs on every pass but always finds the same entry. A missing
                    // entry skips each unit.
                    for (int i = 0; i < inventoryItem.amount; i++)
                    {
                        ResourceDatabaseEntry resource = GameController.databasesController.resourcesDatabase
                            .resources.FirstOrDefault(x => x.resourceType == inventoryItem.resourceType);
                        if (resource != null)
                        {
                            InstantiateWorldItem(resource.resourcePrefab);
                        }
                    }

                    break;
                }
                case InventoryItem.ItemType.LootBox:
                {
                    for (int i = 0; i < inventoryItem.amount; i++)
                    {
                        ResourceDatabaseEntry resource = GameController.databasesController.resourcesDatabase
                            .resources.FirstOrDefault(x => x.resourceType == inventoryItem.resourceType);
                        if (resource != null)
                        {
                            InstantiateWorldItem(resource.resourcePrefab);
                        }
                    }

                    break;
                }
                case InventoryItem.ItemType.CarnivalInvitation:
                    // This case has no loop, so amounts 0 and 5 both spawn one invitation.
                    ResourceDatabaseEntry invitation = GameController.databasesController.resourcesDatabase.resources
                        .FirstOrDefault(x => x.resourceType == inventoryItem.resourceType);
                    if (invitation != null)
                    {
                        InstantiateWorldItem(invitation.resourcePrefab);
                    }

                    break;
                case InventoryItem.ItemType.CarnivalBox:
                    ResourceDatabaseEntry box = GameController.databasesController.resourcesDatabase.resources
                        .FirstOrDefault(x => x.resourceType == inventoryItem.resourceType);
                    if (box != null)
                    {
                        InstantiateWorldItem(box.resourcePrefab);
                    }

                    break;
                case InventoryItem.ItemType.CarnivalTicket:
                {
                    for (int i = 0; i < inventoryItem.amount; i++)
                    {
                        ResourceDatabaseEntry resource = GameController.databasesController.resourcesDatabase
                            .resources.FirstOrDefault(x => x.resourceType == inventoryItem.resourceType);
                        if (resource != null)
                        {
                            InstantiateWorldItem(resource.resourcePrefab);
                        }
                    }

                    break;
                }
                case InventoryItem.ItemType.DarkCrystal:
                {
                    // The lookup ignores inventoryItem.resourceType and always uses the
                    // DarkCrystal resource entry.
                    ResourceDatabaseEntry resource = GameController.databasesController.resourcesDatabase.resources
                        .FirstOrDefault(x => x.resourceType == InventoryItem.ResourceType.DarkCrystal);
                    for (int i = 0; i < inventoryItem.amount; i++)
                    {
                        InstantiateWorldItem(resource.resourcePrefab);
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// The prefab must have an ItemWorld on its first child and a Rigidbody on its root,
        /// because both are fetched here and in RandomizeSpawnPos without null checks.
        /// </summary>
        void InstantiateWorldItem(GameObject worldItemPrefab)
        {
            GameObject obj = Instantiate(worldItemPrefab);
            obj.transform.GetChild(0).GetComponent<ItemWorld>().SetItem(1);
            Vector3 position = transform.position;
            // The drop starts 3 units above the player's pivot and is then scattered and launched
            // by RandomizeSpawnPos.
            obj.transform.position = new Vector3(position.x, position.y + 3, position.z);
            RandomizeSpawnPos(obj);
        }

        void InstantiateVegetable(VegetableDatabaseEntry vegetable)
        {
            GameObject obj = Instantiate(GameController.gameControllerBehaviour.vegetableDropPrefab);
            ItemWorld itemWorld = obj.transform.GetChild(0).GetComponent<ItemWorld>();
            // The vegetable entry is assigned before SetItem(1), so the drop is set up with it
            // already in place.
            itemWorld.vegetableDatabaseEntry = vegetable;
            itemWorld.SetItem(1);
            Vector3 position = transform.position;
            obj.transform.position = new Vector3(position.x, position.y + 3, position.z);
            RandomizeSpawnPos(obj);
        }

        void InstantiateCurrency()
        {
            GameObject obj = Instantiate(GameController.gameControllerBehaviour.vegetableDropPrefab);
            ItemWorld itemWorld = obj.transform.GetChild(0).GetComponent<ItemWorld>();
            // Marking the generic drop as Currency is the only thing that makes it differ from a
            // vegetable drop.
            itemWorld.itemType = InventoryItem.ItemType.Currency;
            itemWorld.SetItem(1);
            Vector3 position = transform.position;
            obj.transform.position = new Vector3(position.x, position.y + 3, position.z);
            RandomizeSpawnPos(obj);
        }

        /// <summary>
        /// Instantiate without a parent creates a root object, so localPosition here is the world
        /// position. For a player at (10, 0, 4), the drop starts at (10, 3, 4) and moves to x in
        /// [5, 15], y 4, z in [-1, 9].
        /// </summary>
        void RandomizeSpawnPos(GameObject obj)
        {
            float randomPosX = Random.Range(obj.transform.localPosition.x - 5, obj.transform.localPosition.x + 5);
            float randomPosZ = Random.Range(obj.transform.localPosition.z - 5, obj.transform.localPosition.z + 5);
            obj.transform.localPosition =
                new Vector3(randomPosX, obj.transform.localPosition.y + 1, randomPosZ);

            // A sideways push between -200 and 200 along the player's left axis spreads the drops
            // out, so several items spawned on the same frame do not land in one pile.
            float randomPosHorizontal = Random.Range(-200f, 200f);
            Rigidbody rigidbody = obj.GetComponent<Rigidbody>();
            // Both forces use the player's own axes, not the drop's axes, so the upward push of
            // 1600 follows the player's up direction.
            rigidbody.AddForce(transform.up * 1600);
            rigidbody.AddForce(-transform.right * randomPosHorizontal);
        }

        #endregion

        #region ThirstSystem

        /// <summary>
        /// Lowers thirst by a nourishment value that starts from the vegetable entry and is then
        /// adjusted for berries, the veggie-lover perk and repeated eating of the same vegetable.
        /// </summary>
        void RestoreThirst(VegetableDatabaseEntry vegetable)
        {
            int nourishValue = vegetable.nourishValue;

            if (vegetable.isABerry)
            {
                nourishValue += (int)GameController.berryHungerRestoreModifier;
            }

            //Bonus para quem for veggie lover
            if (playerInformation.veggieLover)
            {
                //10% bônus - Mínimo de 1
                int bonus = (int)(nourishValue * .1f);
                if (bonus < 1)
                {
                    bonus = 1;
                }

                nourishValue += bonus;
            }

            // The streak counter and the last-eaten id are kept in playerInformation, so the
            // streak lasts across meals until a different vegetable is eaten, which resets the
            // count to 1.
            if (playerInformation.lastEatenVegetable == vegetable.itemID)
            {
                playerInformation.consecutiveTimesEatingTheSameVegetable++;
                if (playerInformation.consecutiveTimesEatingTheSameVegetable >=
                    vegetable.nourishmentDecayStartAfterConsecutiveTimes)
                {
                    // The penalty is the streak count minus nourishmentDecayIfEatenConsecutively.
                    // Example: with a value of 10, a streak of 4, a decay of 2 and a minimum of 3,
                    // the value becomes 10 − 2 = 8. If the result is not above the minimum, the
                    // minimum is used instead.
                    if (nourishValue - (playerInformation.consecutiveTimesEatingTheSameVegetable -
                                        vegetable.nourishmentDecayIfEatenConsecutively) >
                        vegetable.minimumNourishmentValue)
                    {
                        nourishValue -= (playerInformation.consecutiveTimesEatingTheSameVegetable -
                                         vegetable.nourishmentDecayIfEatenConsecutively);
                    }
                    else
                    {
                        nourishValue = vegetable.minimumNourishmentValue;
                    }
                }
            }
            else
            {
                playerInformation.consecutiveTimesEatingTheSameVegetable = 1;
                playerInformation.lastEatenVegetable = vegetable.itemID;
            }

            // Thirst cannot go below zero, so eating when nearly sated simply sets it to 0.
            int currentValue = playerInformation.GetCurrentThirstForBlood() - nourishValue;
            if (currentValue <= 0)
            {
                playerInformation.SetCurrentThirstForBlood(0);
            }
            else
            {
                playerInformation.SetCurrentThirstForBlood(currentValue);
            }

            // The bar gets the computed nourishment with the false flag, while
            // ConsumeThirstOnAction passes true.
            GameController.UpdateThirstBar(nourishValue, false, this);
        }

        /// <summary>
        /// Runs from OnDaytimeChanged at the start of each day. It lowers thirst by the player's
        /// morning amount and updates the bar by the same amount.
        /// </summary>
        void ManageThirstInTheMorning()
        {
            playerInformation.DecreaseCurrentThirstForBlood(playerInformation.GetMorningThirstDecrease(), this);
            GameController.UpdateThirstBar(playerInformation.GetMorningThirstDecrease(), false, this);
        }

        //decreasing thirst
        public void ConsumeThirstOnAction(PlayerActions action, Vector3 position)
        {
            // Actions with no case here keep a cost of 0, the same as CollectResourceWithNoCost.
            int value = 0;
            switch (action)
            {
                case PlayerActions.Plant:
                    value = playerInformation.GetPlantCost();
                    // Planting adds 1 to the Steam planting stat, and harvesting unlocks the
                    // first-harvest achievement, on every call.
                    SteamScript.instanceSteamScript.UpdateStat(SteamScript.Achievement.PLANT_VEGGIES, 1);
                    break;
                case PlayerActions.Harvest:
                    value = playerInformation.GetHarvestCost();
                    SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.FIRST_HARVEST);
                    break;
                case PlayerActions.InteractToCollectResource:
                    value = playerInformation.GetCollectResourceCost();
                    break;
                case PlayerActions.CleanField:
                    value = playerInformation.GetCleanFieldThirstCost();
                    break;
                case PlayerActions.PrepareField:
                    value = playerInformation.GetPrepareFieldThirstCost();
                    break;
                case PlayerActions.WaterCrop:
                    value = playerInformation.GetWaterCropThirstCost();
                    break;
                case PlayerActions.PlaceTrap:
                    value = playerInformation.GetPlaceTrapThirstCost();
                    break;
                case PlayerActions.CollectResourceWithNoCost:
                    value = 0;
                    break;
                case PlayerActions.Fishing:
                    value = playerInformation.GetFishingCost();
                    break;
                case PlayerActions.Dig:
                    value = playerInformation.GetDigCost();
                    break;
            }

            // The Blood Moon surcharge of 3 applies only to actions that already cost something,
            // so free actions stay free. For example, a cost of 2 becomes 5 and a cost of 0 stays
            // 0.
            if (GameController.currentBiome.weather.type == WeatherType.BloodMoon && value > 0)
            {
                value += 3;
            }

            // Thirst can rise past its normal maximum into debt. When IsOnMaxDebt reports true,
            // the global isOnDebt flag is set. Nothing here clears that flag.
            playerInformation.IncreaseCurrentThirstForBlood(value, this);
            GameController.UpdateThirstBar(value, true, this);
            if (playerInformation.IsOnMaxDebt())
            {
                //Usar debito
                GameController.isOnDebt = true;
            }

            // The cost number is shown as a particle burst at the acting position, with one
            // particle for each point of cost.
            playerInformation.playerController.InstantiateHugerParticles(position, value);
            // Only the action-based overload asks for tutorial 20; the raw-value overload below
            // does not.
            GameController.StartTutorialIfNeeded(20);
        }

        /// <summary>
        /// Same charging path for a cost the caller computed itself. It applies the Blood Moon
        /// surcharge, thirst, bar, debt flag and particles, but no Steam updates and no tutorial.
        /// </summary>
        public void ConsumeThirstOnAction(int value, Vector3 position)
        {
            if (GameController.currentBiome.weather.type == WeatherType.BloodMoon && value > 0)
            {
                value += 3;
            }

            playerInformation.IncreaseCurrentThirstForBlood(value, this);
            GameController.UpdateThirstBar(value, true, this);
            if (playerInformation.IsOnMaxDebt())
            {
                //Usar debito
                GameController.isOnDebt = true;
            }

            playerInformation.playerController.InstantiateHugerParticles(position, value);
        }

        #endregion

        public bool PlayerHasEnoughEnergy(PlayerActions action)
        {
            return true;
        }

        /// <summary>
        /// Checks the raw cost against the cap that includes debt. For example, with thirst 90,
        /// cost 15 and a cap of 100, the total is 105, so the result is false. The Blood Moon
        /// surcharge is not added in this check.
        /// </summary>
        public bool PlayerHasEnoughEnergy(int value)
        {
            return playerInformation.GetCurrentThirstForBlood() + value <= playerInformation.GetMaxWithDebt();
        }

        public bool PlayerHasSeeds()
        {
            // Any inventory entry of type Seed counts, whatever its amount field holds.
            return inventory.itemList.Find(x => x.itemType == InventoryItem.ItemType.Seed) != null;
        }

        /// <summary>
        /// Handles the day/night switch. Night turns on the night look, night speed and any auras
        /// flagged active. Day ends lasers, charges morning thirst, clears the buffs that last one
        /// night, and removes veggie pets. Both branches end with the camera zoom coroutine.
        /// </summary>
        void OnDaytimeChanged(int time)
        {
            if (time == (int)TimePeriod.Night)
            {
                // -25 is the same night depth that ResetCameraZoom uses as its target.
                _cameraSize = -25;
                if (NightTimeSounds)
                {
                    NightTimeSounds.SetActive(true);
                }

                if (DayTimeSounds)
                {
                    DayTimeSounds.SetActive(false);
                }

                ChangeBoolOnVampireAnimator(Night, true);
                vampireSprite.sprite = playerInformation.idleNight;
                StartCoroutine(DisableTransformFX());
                playerInformation.SetMovementSpeedNight();
                // The trap indicator is hidden when night starts.
                if (_trapIndicatorIsActive)
                {
                    HideTrapIndicator();
                }

                // Auras are only shown or hidden here. Whether each one is in effect stays in its
                // _IsActive flag, so an aura that is still active comes back every night.
                if (_blazingAuraIsActive)
                {
                    blazingAura.SetActive(true);
                }

                if (_frostbiteAuraIsActive)
                {
                    frostbiteAura.SetActive(true);
                }

                if (_hellscreamAuraIsActive)
                {
                    hellscreamAura.SetActive(true);
                }
            }
            else
            {
                _cameraSize = 0;
                //Destroy laser on day change if needed
                if (_laserAttack)
                {
                    // The mimic's laser is turned off as well, so a copy does not keep firing into
                    // the day.
                    laser.DisableLaser();
                    _usingLaser = false;
                    if (mimicIsActive)
                    {
                        currentMimicPlayer.laserAttack.DisableLaser();
                    }

                    _attacking = false;
                    ChangeBoolOnVampireAnimator(Attacking, false);
                }

                // The morning thirst charge runs on every switch that is not to Night, so it runs
                // once for each day transition.
                ManageThirstInTheMorning();
                if (NightTimeSounds)
                {
                    NightTimeSounds.SetActive(false);
                }

                if (DayTimeSounds)
                {
                    DayTimeSounds.SetActive(true);
                    DayTimeSounds.GetComponent<AudioSource>().enabled = true;
                }

                ChangeBoolOnVampireAnimator(Night, false);
                vampireSprite.sprite = playerInformation.idleDay;
                StartCoroutine(DisableTransformFX());
                playerInformation.SetMovementSpeedDay();
                // The double damage and vegetable speed buffs last until the next morning and are
                // cleared here.
                playerInformation.doubleDamageAttack = false;
                playerInformation.movementSpeedVegetableBuff = false;
                if (_blazingAuraIsActive)
                {
                    blazingAura.SetActive(false);
                }

                if (_frostbiteAuraIsActive)
                {
                    frostbiteAura.SetActive(false);
                }

                if (_hellscreamAuraIsActive)
                {
                    hellscreamAura.SetActive(false);
                }

                // Pets are destroyed at daybreak, and their active flags are cleared so they can
                // be summoned again.
                if (playerInformation.meleeVeggiePetActive)
                {
                    playerInformation.meleeVeggiePetActive = false;
                    Destroy(_meleePetGameObject);
                }

                if (playerInformation.rangedVeggiePetActive)
                {
                    playerInformation.rangedVeggiePetActive = false;
                    Destroy(_rangedPetGameObject);
                }
            }

            // The zoom coroutine chooses its target from GameController.currentTime, not from the
            // time argument, so it expects that value to already hold the new period.
            StartCoroutine(ResetCameraZoom());
        }

        /// <summary>
        /// Moves the camera's local z from its current value toward 0 for day or -25 for night. pct
        /// falls from 1 at deltaTime/0.5 per frame, so the move takes about half a second. The loop
        /// runs only while z is above the target, so it only moves the camera toward more negative
        /// z. If the camera is already at or below the target, nothing happens.
        /// </summary>
        public IEnumerator ResetCameraZoom()
        {
            float pct = 1.0f;
            float start = playerCamera.transform.localPosition.z;
            float end = 0; //Day
            if (GameController.currentTime == (int)TimePeriod.Night)
            {
                //Night
                end = -25;
            }

            float time = 0.25f;
            while (playerCamera.transform.localPosition.z > end)
            {
                //Zoom out
                pct -= Time.deltaTime / (time * 2f);
                // Once pct drops to 0 or below, Lerp clamps and returns end exactly, which makes
                // the while condition false and ends the coroutine.
                playerCamera.transform.localPosition = new Vector3(0, 0, Mathf.Lerp(end, start, pct));
                yield return null;
            }
        }

        /// <summary>
        /// Shows the transformation effect for 1.25 seconds and then hides it. Both day and night
        /// transitions start this.
        /// </summary>
        public IEnumerator DisableTransformFX()
        {
            TransformationFX.SetActive(true);
            //Particle length
            yield return new WaitForSeconds(1.25f);
            TransformationFX.SetActive(false);
        }

        #region Actions

        /// <summary>
        /// Caches the game state so the input handlers can ignore presses while paused.
        /// </summary>
        private void OnGameStateChanged(GameState newGameState)
        {
            _gameState = newGameState;
        }

        /// <summary>
        /// Handler for pressing the interact button. Each target check is independent rather than
        /// else-if, so one press can call StartInteract on several targets at once. isPlanting then
        /// decides whether the hold/action animation starts.
        /// </summary>
        private void StartInteract(InputAction.CallbackContext obj)
        {
            if (GameController.PlayerHasControlRemoved(this))
            {
                return;
            }

            if (_gameState == GameState.Pause)
            {
                return;
            }

            bool isPlanting = false;
            // The mailbox checks a different trigger flag for the co-op player and for the main
            // player, so only the player actually inside the trigger starts it.
            if (GameController.mailbox.playerCanInteract)
            {
                //interact with mailbox
                if (GameController.mailbox.mailboxIsActive)
                {
                    if (isCoopPlayer)
                    {
                        if (GameController.mailbox.coopOnTrigger)
                        {
                            GameController.mailbox.StartInteract(this);
                        }
                    }
                    else
                    {
                        if (GameController.mailbox.playerOnTrigger)
                        {
                            GameController.mailbox.StartInteract(this);
                        }
                    }
                }
            }

            //Entrar na casa
            if (thisPlayerCanEnterHouse)
            {
                GameController.house.StartInteract(this);
                isPlanting = true;
            }

            // The alchemy table, boons table and wardrobe get StartInteract but do not start the
            // action animation.
            if (thisPlayerCanInteractWithAlchemyTable)
            {
                AlchemyTable.instance.StartInteract(this);
            }

            if (thisPlayerCanInteractWithBoonsTable)
            {
                BoonsTable.instance.StartInteract(this);
            }

            if (thisPlayerCanInteractWithWardrobe)
            {
                Wardrobe.instance.StartInteract(this);
            }

            if (thisPlayerCanInteractWithHouseHeart)
            {
                HouseHeart.instance.StartInteract(this);
                isPlanting = true;
            }

            if (thisPlayerCanInteractWithForceFieldTower)
            {
                if (forceFieldTowerToInteract != null)
                {
                    forceFieldTowerToInteract.StartHoldAnimation(this);
                    isPlanting = true;
                }
            }

            // A treasure has no StartInteract call here. It only starts the action animation.
            if (thisPlayerCanInteractWithTreasure)
            {
                isPlanting = true;
            }

            if (thisPlayerCanInteractWithPortal)
            {
                GameController.gameControllerBehaviour.currentBiomePrefab.portal.GetComponent<PortalController>()
                    .StartInteract(this);
                isPlanting = true;
            }
            
            if (thisPlayerCanInteractWithCarnivalPortal)
            {
                GameController.gameControllerBehaviour.currentBiomePrefab.carnivalPortal.GetComponent<PortalController>()
                    .StartInteract(this);
                isPlanting = true;
            }

            if (thisPlayerCanInteractWithExitCarnivalPortal)
            {
                GameController.gameControllerBehaviour.exitCarnivalPortal
                    .StartInteract(this);
                isPlanting = true;
            }

            if (thisPlayerCanInteractWithCoffin)
            {
                Coffin.instance.StartInteract(this);
                isPlanting = true;
            }

            // The slot path can also cancel the animation requested by earlier checks, because its
            // early returns skip the final isPlanting block entirely.
            if (interactableSlot != null)
            {
                if (interactableSlot.canInteractWith)
                {
                    isPlanting = true;
                    if (interactableSlot.resourceSource != null)
                    {
                        // A resource source with no drops left returns at once, so no animation
                        // starts for this press.
                        if (interactableSlot.resourceSource.maxDrops == 0)
                        {
                            return;
                        }
                    }

                    //Nessa situação especificamente o slot é o proprio FarmSquare
                    FarmSquare field = interactableSlot.GetComponent<FarmSquare>();
                    // A field accepts the press only while its over-plant indicator is shown,
                    // either on the growing vegetable or on the empty field. Trees also need
                    // canInteractOnThisDay.
                    if (field)
                    {
                        if (field._hasVegetable)
                        {
                            Vegetable.Vegetable veg = field._currentVegetable;
                            if (!veg._vegetableStateManager.overPlant.isActiveAndEnabled)
                            {
                                return;
                            }

                            if (veg.vegetableInformation.isATree)
                            {
                                //tree logic if not harvestable does nothing
                                if (!veg.canInteractOnThisDay)
                                {
                                    return;
                                }
                            }
                        }
                        else
                        {
                            if (!field.overPlant.isActiveAndEnabled)
                            {
                                return;
                            }
                        }
                    }

                    interactableSlot.StartInteract(this);
                    // After the slot has started, these component checks turn the animation off
                    // for constructibles, ongoing bulk or pacifist events, deliver-pet action
                    // events and merchants. This overrides any earlier target that asked for it.
                    if (interactableSlot.GetComponent<ConstructibleController>())
                    {
                        isPlanting = false;
                    }

                    if (interactableSlot.GetComponent<BulkEvent>() &&
                        interactableSlot.GetComponent<BulkEvent>().eventController.stage ==
                        EventStage.EventOngoing)
                    {
                        isPlanting = false;
                    }

                    if (interactableSlot.GetComponent<ActionEvent>() &&
                        interactableSlot.GetComponent<ActionEvent>().eventActionType == EventActionType.DeliverPet)
                    {
                        isPlanting = false;
                    }

                    if (interactableSlot.GetComponent<PacifistEvent>() &&
                        interactableSlot.GetComponent<PacifistEvent>().eventController.stage ==
                        EventStage.EventOngoing)
                    {
                        isPlanting = false;
                    }

                    if (interactableSlot.GetComponent<MerchantEvent>())
                    {
                        isPlanting = false;
                    }
                }
            }

            // The planting sprite is set directly here; EndInteract and StopActionAnimation later
            // restore an idle sprite.
            if (isPlanting)
            {
                ChangeBoolOnVampireAnimator(Action, true);
                vampireSprite.sprite = playerInformation.plantDay;
                _planting = true;
            }
        }

        void Interact(InputAction.CallbackContext obj)
        {
            if (GameController.PlayerHasControlRemoved(this))
            {
                return;
            }

            if (_gameState == GameState.Pause)
            {
                return;
            }
        }

        /// <summary>
        /// Performs one world interaction in a fixed priority order: mailbox, entering the house,
        /// leaving the house, alchemy table, boons table, wardrobe, house heart, force-field tower,
        /// portal, carnival portal, exit portal. Each match returns, so only the first applicable
        /// target acts.
        /// </summary>
        public void InteractWithWorld()
        {
            if (GameController.PlayerHasControlRemoved(this))
            {
                return;
            }

            if (_gameState == GameState.Pause)
            {
                return;
            }

            // The mailbox handling mirrors StartInteract, with separate trigger flags for the
            // co-op player and the main player, but here a successful interaction returns and
            // blocks all later targets.
            if (GameController.mailbox.playerCanInteract)
            {
                //interact with mailbox
                if (GameController.mailbox.mailboxIsActive)
                {
                    if (isCoopPlayer)
                    {
                        if (GameController.mailbox.coopOnTrigger)
                        {
                            GameController.mailbox.Interact();
                            return;
                        }
                    }
                    else
                    {
                        if (GameController.mailbox.playerOnTrigger)
                        {
                            GameController.mailbox.Interact();
                            return;
                        }
                    }
                }
            }

            // The house transfer runs as a coroutine on this player, and _isInsideHouse is set
            // straight away, without waiting for it to finish.
            if (thisPlayerCanEnterHouse)
            {
                StartCoroutine(GameController.gameControllerBehaviour.SendThisPlayerToHouseInterior(this));
                _isInsideHouse = true;
                return;
            }

            if (thisPlayerCanLeaveHouse)
            {
                StartCoroutine(GameController.gameControllerBehaviour.SendThisPlayerOutsideHouse(this));
                return;
            }

            // Opening a menu station also reports the matching mission action and zooms in on the
            // character.
            if (thisPlayerCanInteractWithAlchemyTable)
            {
                AlchemyTable.instance.Interact(this);
                GameController.PlayerDidAnAction(MissionActionType.OpenAlchemyTable, this);
                ZoomInCharacter();
                return;
            }

            if (thisPlayerCanInteractWithBoonsTable)
            {
                BoonsTable.instance.Interact(this);
                GameController.PlayerDidAnAction(MissionActionType.OpenBoons, this);
                ZoomInCharacter();
                return;
            }

            if (thisPlayerCanInteractWithWardrobe)
            {
                Wardrobe.instance.Interact(this);
                GameController.PlayerDidAnAction(MissionActionType.OpenWardrobe, this);
                ZoomInCharacter();
                return;
            }

            if (thisPlayerCanInteractWithHouseHeart)
            {
                HouseHeart.instance.Interact();
                return;
            }

            if (thisPlayerCanInteractWithForceFieldTower)
            {
                if (forceFieldTowerToInteract != null)
                {
                    // The animation started by the hold is cleared before the tower acts. The hold
                    // animation is cancelled after Interact, so the tower's own hold state also
                    // ends.
                    _planting = false;
                    ChangeBoolOnVampireAnimator(Action, false);
                    vampireSprite.sprite = playerInformation.idleDay;
                    forceFieldTowerToInteract.Interact();
                    forceFieldTowerToInteract.CancelHoldAnimation();
                    return;
                }
            }

            if (thisPlayerCanInteractWithPortal)
            {
                GameController.gameControllerBehaviour.currentBiomePrefab.portal.GetComponent<PortalController>()
                    .Interact(this);
                return;
            }
            
            if (thisPlayerCanInteractWithCarnivalPortal)
            {
                GameController.gameControllerBehaviour.currentBiomePrefab.carnivalPortal.GetComponent<PortalController>()
                    .Interact(this);
                return;
            }

            if (thisPlayerCanInteractWithExitCarnivalPortal)
            {
                GameController.gameControllerBehaviour.exitCarnivalPortal.Interact(this);
            }
        }

        /// <summary>
        /// Ends any action animation before spawning the poof, which is placed at a fixed height of
        /// 1 over the given x and z.
        /// </summary>
        public void InstantiatePoof(Vector3 position)
        {
            StopActionAnimation();
            _interactionPoofInstance = Instantiate(InteractionPoofPrefab,
                new Vector3(position.x, 1, position.z), InteractionPoofPrefab.transform.rotation);
        }

        /// <summary>
        /// Spawns the thirst-cost effect 5 units up at the given x and z. The instance is kept in a
        /// field, so each call overwrites the previous reference.
        /// </summary>
        public void InstantiateHugerParticles(Vector3 position, int value)
        {
            _interactionHungerEnergyInstance = Instantiate(InteractionHungerEnergyPrefab,
                new Vector3(position.x, 5, position.z), InteractionHungerEnergyPrefab.transform.rotation);
            StartCoroutine(ActivateHungerParticles(_interactionHungerEnergyInstance, value));
        }

        //Corrotina para ativar o burst de damage dos numeros da particula
        private IEnumerator ActivateHungerParticles(GameObject particles, int value)
        {
            // One burst at time 0 with count = value, one cycle and a 0.01 s interval. For
            // example, a value of 4 gives a single burst of 4 particles, and 0 gives none. The
            // object is activated only after the burst is set.
            particles.transform.GetChild(0).GetComponent<ParticleSystem>().emission.SetBursts(
                new[] { new ParticleSystem.Burst(0f, value, 1, 0.01f) });
            yield return new WaitForSeconds(.01f);

            particles.SetActive(true);
        }

        /// <summary>
        /// Handler for releasing the interact button. It mirrors StartInteract target by target,
        /// calling EndInteract or CancelHoldAnimation. Unlike the press, it checks only for pause,
        /// not for removed control, so a release is still handled while control is removed.
        /// </summary>
        private void EndInteract(InputAction.CallbackContext obj)
        {
            if (_gameState == GameState.Pause)
            {
                return;
            }

            if (GameController.mailbox.playerCanInteract)
            {
                if (GameController.mailbox.mailboxIsActive)
                {
                    if (isCoopPlayer)
                    {
                        if (GameController.mailbox.coopOnTrigger)
                        {
                            GameController.mailbox.EndInteract();
                        }
                    }
                    else
                    {
                        if (GameController.mailbox.playerOnTrigger)
                        {
                            GameController.mailbox.EndInteract();
                        }
                    }
                }
            }

            //Cancelar Interação com a casa
            if (thisPlayerCanEnterHouse)
            {
                GameController.house.EndInteract();
            }

            if (thisPlayerCanInteractWithAlchemyTable)
            {
                AlchemyTable.instance.EndInteract();
            }

            if (thisPlayerCanInteractWithBoonsTable)
            {
                BoonsTable.instance.EndInteract();
            }

            if (thisPlayerCanInteractWithWardrobe)
            {
                Wardrobe.instance.EndInteract();
            }

            if (thisPlayerCanInteractWithHouseHeart)
            {
                HouseHeart.instance.EndInteract();
            }

            if (thisPlayerCanInteractWithForceFieldTower)
            {
                if (forceFieldTowerToInteract != null)
                {
                    forceFieldTowerToInteract.CancelHoldAnimation();
                }
            }

            if (thisPlayerCanInteractWithPortal)
            {
                GameController.gameControllerBehaviour.currentBiomePrefab.portal.GetComponent<PortalController>()
                    .EndInteract();
            }

            if (thisPlayerCanInteractWithCarnivalPortal)
            {
                GameController.gameControllerBehaviour.currentBiomePrefab.carnivalPortal.GetComponent<PortalController>()
                    .EndInteract();
            }

            if (thisPlayerCanInteractWithExitCarnivalPortal)
            {
                GameController.gameControllerBehaviour.exitCarnivalPortal.EndInteract();
            }

            if (thisPlayerCanInteractWithCoffin)
            {
                Coffin.instance.EndInteract();
            }

            if (interactableSlot != null)
            {
                if (interactableSlot.canInteractWith)
                {
                    if (interactableSlot.resourceSource != null)
                    {
                        // An exhausted resource source returns before the animation reset below.
                        // This matches StartInteract, which never started the animation in that
                        // case.
                        if (interactableSlot.resourceSource.maxDrops == 0)
                        {
                            return;
                        }
                    }

                    interactableSlot.EndInteract();
                }
            }

            // The reset always uses the day idle sprite.
            ChangeBoolOnVampireAnimator(Action, false);
            vampireSprite.sprite = playerInformation.idleDay;
            _planting = false;
        }

        private void InteractWithMailbox(InputAction.CallbackContext obj)
        {
            if (GameController.PlayerHasControlRemoved(this))
            {
                return;
            }

            if (_gameState == GameState.Pause)
            {
                return;
            }
        }

        /// <summary>
        /// Stops the action animation and picks the idle sprite from the current time, treating 0
        /// as day.
        /// </summary>
        public void StopActionAnimation()
        {
            ChangeBoolOnVampireAnimator(Action, false);
            vampireSprite.sprite =
                GameController.currentTime == 0 ? playerInformation.idleDay : playerInformation.idleNight;
            _planting = false;
        }

        #endregion

        #region OverPlant

        public void SetOverPlant(OverPlant overPlant)
        {
            _overPlant = overPlant;
        }

        /// <summary>
        /// The hovered planting square takes priority. The compost display is updated only when no
        /// over-plant is set.
        /// </summary>
        public void SeedChanged(VegetableDatabaseEntry vegetable)
        {
            if (_overPlant != null)
            {
                _overPlant.UpdateOverText(vegetable);
            }
            else if (_overCompost != null)
            {
                _overCompost.UpdateOverText(vegetable);
            }
        }

        public void SetOverCompost(UI_ResourcesInformation overCompost)
        {
            _overCompost = overCompost;
        }

        #endregion

        #region GamepadArrow

        /// <summary>
        /// Points the aim arrow toward the spot on the floor under the cursor: the gamepad virtual
        /// cursor when a gamepad is in use, otherwise the mouse.
        /// </summary>
        void RotateArrowIndicator()
        {
            if (GameController.PlayerHasControlRemoved(this))
            {
                return;
            }

            // The ray has no length limit and tests only _hitLayer. Hits whose rigidbody's object
            // is not tagged Floor are ignored.
            if (Physics.Raycast(playerCamera.ScreenPointToRay(GameController.IsThisPlayerPlayingWithGamepad(this)
                        ? (Vector3)GameController.GetCursorPosition(gamepadAimCursor, playerCamera)
                        : Input.mousePosition), out RaycastHit hit, float.MaxValue,
                    _hitLayer))
            {
                if (hit.rigidbody.gameObject.tag.Equals("Floor"))
                {
                    // The destination uses the arrow's own height, so the direction is flat on the
                    // ground plane.
                    Vector3 destination = new Vector3(hit.point.x,
                        gamepadArrowPointer.transform.position.y,
                        hit.point.z);
                    // Rotating by CAMERA_ANGLE about the up axis makes up for the camera's yaw.
                    // Atan2(z, x) then gives degrees from +x toward +z, so a direction of (0, 0,
                    // 1) gives 90.
                    Vector3 direction = Quaternion.AngleAxis(GameController.CAMERA_ANGLE, Vector3.up) *
                                        (destination - gamepadArrowPointer.transform.position);
                    float angle = Mathf.Atan2(direction.z, direction.x) * Mathf.Rad2Deg;
                    // The fixed 60° x tilt keeps the arrow lying at the camera's viewing angle,
                    // while z carries the aim angle.
                    gamepadArrowPointer.transform.localRotation = Quaternion.Euler(60, 0, angle);
                }
            }
        }

        #endregion

        #region MovementPlayer

        /// <summary>
        /// Applies one frame of movement through the CharacterController. Dashing and stun take
        /// priority. In the air, the player is only pulled downward at movement speed. On the
        /// ground, a stick dead zone decides between idle and walking.
        /// </summary>
        private void Move(Vector2 move)
        {
            // When control is removed, the stored _movement input is cleared unless the player is
            // stunned, but the move passed in is still used for this call.
            if (GameController.PlayerHasControlRemoved(this))
            {
                if (!_stunned)
                {
                    _movement = Vector2.zero;
                }
            }

            if (_dashing)
            {
                return;
            }

            if (_stunned)
            {
                return;
            }

            if (!_isGrounded)
            {
                if (GameController.PlayerHasControlRemoved(this))
                {
                    return;
                }

                float movement = playerInformation.GetMovementSpeed() * Time.deltaTime;
                // Yawing a straight-down vector leaves it unchanged, so falling speed does not
                // depend on facing. _slowPercentage does not apply while airborne.
                Vector3 direction = Quaternion.Euler(0f, transform.eulerAngles.y, 0f) *
                                    new Vector3(0, -1, 0);
                _characterController.Move(direction * movement);
            }
            else
            {
                MovementSpriteControl(move.normalized);
                // sqrMagnitude below 0.1 means a stick deflection under about 0.316. The early
                // return also skips the height snap and the leaf audio below.
                if (move.sqrMagnitude < 0.1f)
                {
                    if (!_attacking)
                    {
                        AnimationController(0);
                    }

                    if (playerIsWalkingOnLeaves)
                    {
                        _leafBlowObj.GetComponent<SpawnLeaves>().StopAudioSource();
                    }

                    return;
                }

                AnimationController(1);

                // The direction is normalized after the yaw rotation, so partial stick tilts and
                // diagonals move at full speed. Only _slowPercentage scales the speed.
                float movement = playerInformation.GetMovementSpeed() * _slowPercentage * Time.deltaTime;
                Vector3 direction = Quaternion.Euler(0f, transform.eulerAngles.y, 0f) *
                                    new Vector3(move.x, 0, move.y);
                _characterController.Move(direction.normalized * movement);
            }

            //Fix flutuacao
            if (_groundedHeight != -1)
            {
                // -1 is the value meaning no grounded height is stored. Any other value pins y to
                // it after the move.
                transform.position = new Vector3(transform.position.x, _groundedHeight,
                    transform.position.z);
            }

            if (playerIsWalkingOnLeaves)
            {
                _leafBlowObj.GetComponent<SpawnLeaves>().PlayAudioSource();
            }
        }

        /// <summary>
        /// Input callback that stores the latest stick or keyboard vector for Move. When control is
        /// removed, both movement and gamepad aim are cleared, except for a stunned player, whose
        /// input is still recorded.
        /// </summary>
        private void MoveAction(InputAction.CallbackContext context)
        {
            if (GameController.PlayerHasControlRemoved(this))
            {
                if (!_stunned)
                {
                    _movement = Vector2.zero;
                    _gamepadAimMovement = Vector2.zero;
                    return;
                }
            }

            _movement = context.ReadValue<Vector2>();

            //check if the player is using a gamepad and the aim is controlled by player movement
            if (_aimControlledByMovement && _movement != Vector2.zero)
            {
                // With aim tied to movement, the cursor direction follows the movement input
                // whenever it is non-zero.
                var newAimValue = context.ReadValue<Vector2>();
                _cursorDirection = newAimValue;

                //velocity of the "mouse"
                const float velocity = 2000;
                newAimValue *= velocity * Time.deltaTime;
            }
            else if (_movement == Vector2.zero)
            {
                // Releasing the movement input clears the gamepad aim movement as well.
                _gamepadAimMovement = Vector2.zero;
            }
        }

        #endregion
    }
}
