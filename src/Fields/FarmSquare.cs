/*
 * Runs one soil tile of a farm field as a small state machine that moves through preparing,
 * cleaning, planting, watering and harvesting. InteractAction reads the player's energy, seeds and
 * water, picks the step that fits the tile's state and whether it holds a crop, then changes state
 * through SwitchState and spawns weighted-random drops. The trigger and hold methods show and hide
 * the tile or crop overlay. A static daytime event drives night locust damage and hides overlays
 * at night. _hasVegetable and _currentVegetable together record the planted crop, and save and
 * load rebuild that crop from the database id.
 */
namespace Fields
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Database.Scripts;
    using Player;
    using UnityEngine;
    using UnityEngine.UI;
    using Vegetable;

    public class FarmSquare : InteractableSlot
    {
        /// <summary>
        /// The normal cycle is UnpreparedAvailable, then PreparedDirty after preparing,
        /// PreparedClean after cleaning, PreparedWatered after watering, and back to PreparedDirty
        /// after a harvest. UnpreparedUnavailable refuses all interaction and, when loaded from a
        /// save, deactivates the tile.
        /// </summary>
        public enum FieldSlotState {
            PreparedClean,
            PreparedDirty,
            UnpreparedAvailable,
            UnpreparedUnavailable,
            PreparedWatered,
        }

        /// <summary>
        /// Tile sprite that EnterState swaps for each state. bgSlot below it gets the prepared or
        /// unprepared background and a sorting order of -2 or -3.
        /// </summary>
        public SpriteRenderer imageFieldSlot;
        public SpriteRenderer bgSlot;

        public GameObject rocksDirty;

        public Sprite spritePreparedClean;
        public Sprite spritePreparedDirty;
        public Sprite spriteUnpreparedAvailable;
        public Sprite spriteUnpreparedUnavailable;
        public Sprite spritePreparedWatered;

        public Sprite prepared_BG;
        public Sprite unprepared_BG;

        /// <summary>
        /// Starts as UnpreparedAvailable, so a fresh tile can be prepared. Assign it through
        /// SwitchState so that the sprites match it.
        /// </summary>
        public FieldSlotState currentState = FieldSlotState.UnpreparedAvailable;

        /// <summary>
        /// Overlay used when the tile has no crop. A planted crop uses the overPlant on its own
        /// state manager.
        /// </summary>
        public OverPlant overPlant;
        public FarmField farmField;
        public Vector2 indexInField;
        
        /// <summary>
        /// Prefabs for the three bait tiers. Each one needs an ItemWorld on its first child,
        /// because SpawnDroppableItemBait reads GetChild(0).
        /// </summary>
        public GameObject prefabCommonBaitDrop;
        public GameObject prefabUncommonBaitDrop;
        public GameObject prefabRareBaitDrop;

        /// <summary>
        /// SpawnDroppableItemResource only draws index 0 or 1, so this list needs at least two
        /// entries.
        /// </summary>
        public List<GameObject> prefabsResourcesDrop;

        /// <summary>
        /// Locust visual that appears when a night of PlagueOfLocusts damages the crop. Daytime and
        /// VegetableDied hide it again.
        /// </summary>
        public GameObject locustLocal;
        /// <summary>
        /// Range marker for defender plants. Planting and loading set its scale from attackRange,
        /// and the trigger and night handlers show or hide it.
        /// </summary>
        public GameObject rangeArea;

        public GameObject healNursevine;

        /// <summary>
        /// Player holding the interact input on this tile. StartInteract sets it and EndInteract
        /// clears it, and TriggerExit uses it so that another player leaving does not close the
        /// overlay.
        /// </summary>
        public PlayerController playerDoingAction;

        private SeedContent_Controller seedContent_Controller;

        #region CreateVegetable System
        /// <summary>
        /// True while a crop is planted. The code keeps it in step with _currentVegetable, and
        /// EnterState clears it for the dirty and unprepared states.
        /// </summary>
        public bool _hasVegetable = false;
        public Vegetable _currentVegetable;
        #endregion
        /// <summary>
        /// GameController.OnDaytimeChanged is static, so OnDestroy has to remove this handler
        /// again.
        /// </summary>
        private void Start() {
            GameController.OnDaytimeChanged += OnDayTimeChanged;
        }

        /// <summary>
        /// Runs for each daytime change. TimePeriod.Night disables the tile's interaction for the
        /// whole night.
        /// </summary>
        private void OnDayTimeChanged(int time) {
            // 0 é day
            // 1 nigt
            if(time == (int)TimePeriod.Night) // It's night
            {
                // Closes the base interaction at night whatever crop is present. Passing null
                // means no particular player is leaving.
                base.TriggerExit(null);

                // An empty tile only closes its own overlay. The locust and range handling below
                // needs a crop.
                if (_currentVegetable == null)
                {
                    overPlant.CloseOver(false);
                    return;
                }
       
                // Locusts deal one TakeDamage per night, and only while hit points are above 1.
                if (GameController.currentBiome.weather.type == WeatherType.PlagueOfLocusts) {
                    if(_currentVegetable._currentHitPoints > 1) {
                        locustLocal.SetActive(true);
                        _currentVegetable.TakeDamage();
                    }
                }
                if(rangeArea) {
                    rangeArea.SetActive(false);
                }
            }
            else {
                // At daytime the locust visual is switched off only when a crop is present and the
                // plague weather is still active.
                if (_currentVegetable != null)
                {
                    if (GameController.currentBiome.weather.type == WeatherType.PlagueOfLocusts)
                    {
                        locustLocal.SetActive(false);
                    }
                }
            }
        }

        #region PlantState
        /// <summary>
        /// Plants the seed currently selected in the player's seed list. It returns true only when
        /// a prefab was spawned and the tile took the crop. It fails when the tile already has a
        /// crop or the player has no seeds. InteractAction checks energy and the tile state before
        /// calling it.
        /// </summary>
        bool InstantiateVegetable(PlayerController playerDidAction) {
            if(_hasVegetable) {
                return false;
            }

            PlayerController player = playerDidAction;

            if(!player.inventory.HasSeeds())
            {
                return false;
            }

            GameObject objToInstantiate = null;
            var vegetableToPlant = player.seedContent_Controller.listSeeds[player.seedContent_Controller.currentPosition].vegetable;

            // Both mission events fire here, before the prefab null check further down.
            GameController.PlayerDidAnAction(MissionActionType.Plant, playerDidAction, player.seedContent_Controller.listSeeds[player.seedContent_Controller.currentPosition].vegetable);
            GameController.PlayerDidAnAction(MissionActionType.PlantAnything, playerDidAction);
            
            objToInstantiate = vegetableToPlant.vegetableGameObject;

            if(objToInstantiate != null) {
                // The seed is only used up once a prefab exists, so a missing prefab costs no
                // seed.
                player.inventory.UseSeed(vegetableToPlant);
                var obj = Instantiate(objToInstantiate, transform);
                obj.transform.localScale = new Vector3(1, 1, 1);
                obj.transform.localPosition = Vector3.zero + new Vector3(0f, 0f, 0f);
                
                _currentVegetable = obj.GetComponent<Vegetable>();
                _currentVegetable.CurrentSquare = this;
                // Each planted crop starts with an empty buff list and its own buff check
                // coroutine.
                _currentVegetable._vegetableStateManager.currentBuffs = new List<VegetableBuff>();
                _currentVegetable._vegetableStateManager.StartCoroutineCheckIfBuffs();

                _hasVegetable = true;

                // Rain or bloody soil waters a new crop at once. WaterThisField sets the tile to
                // PreparedWatered, because the tile was clean or watered before planting.
                if(GameController.IsRainingOrBloodySoil()) {
                    WaterThisField();
                    _currentVegetable._vegetableStateManager.overPlant.NeedsWater(false, true);
                }

                VegetableDatabaseEntry vegetableData = _currentVegetable.vegetableInformation;
                if(vegetableData.defenderPlant) {
                    float tempRange = vegetableData.attackRange;
                    // Exact float match on the database range. For example, an attackRange of 500
                    // scales the marker to 0.8, and any value not listed leaves the scale as it
                    // was.
                    switch (tempRange) {
                        case 200f:
                            rangeArea.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                            break;
                        case 500f:
                            rangeArea.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                            break;
                        case 1000f:
                            rangeArea.transform.localScale = new Vector3(1, 1, 1);
                            break;
                        case 2000f:
                            rangeArea.transform.localScale = new Vector3(1.5f, 1.3f, 1.5f);
                            break;
                        case 4000f:
                            rangeArea.transform.localScale = new Vector3(2, 2, 2);
                            break;
                    }
                }
                return true;
            }

            return false;
        }
        #endregion
        /// <summary>
        /// Main interaction entry. It does one action that depends on the state: prepare, clean,
        /// plant, harvest or water. Once past the early returns it always ends with a poof and
        /// EndInteract, even when the player lacked energy, seeds or water.
        /// </summary>
        public void InteractAction(PlayerController playerDidAction) {
            // The base Interact runs before the pause, night and availability checks, so it still
            // runs when those checks then return.
            Interact(playerDidAction);
            if(GameStateManager.Instance.CurrentGameState == GameState.Pause) {
                return;
            }
            if(GameController.currentTime == (int)TimePeriod.Night) {
                // NIGHT
                return;
            }

            if(currentState == FieldSlotState.UnpreparedUnavailable) {
                return;
            }

            PlayerController player = playerDidAction;
            #region DONT_HAVE_VEGETABLE
            // Empty tile: PreparedClean or PreparedWatered plants, PreparedDirty cleans, and
            // UnpreparedAvailable prepares.
            if(!_hasVegetable)
            {
                if(currentState == FieldSlotState.PreparedClean || currentState == FieldSlotState.PreparedWatered) {
                    #region CHECK_IF_PLAYER_HAVE_SEEDS_AND_ENERGY
                    // Energy is checked before seeds, so a player who is hungry and has no seeds
                    // sees the hungry message.
                    if (player.PlayerHasEnoughEnergy(PlayerActions.Plant))
                    {
                        if (!playerDidAction.PlayerHasSeeds())
                        {
                            if (player.isCoopPlayer)
                            {
                                GameController.HUD_Controller_Coop.EnableNoSeedsText();
                            }
                            else
                            {
                                GameController.HUD_Controller_Player.EnableNoSeedsText();
                            }

                        }
                        else
                        {
                            if (InstantiateVegetable(playerDidAction))
                            {
                                // Thirst is spent only after InstantiateVegetable succeeds.
                                player.ConsumeThirstOnAction(PlayerActions.Plant, transform.position);

                                GameController.gameControllerBehaviour.hasAlreadyPlanted = true;

                                if (_currentVegetable)
                                {
                                    overPlant.CloseOver(true);
                                    StartCoroutine(_currentVegetable._vegetableStateManager.overPlant.OpenPopup(_currentVegetable._vegetableStateManager, player, 0.75f));
                                    _currentVegetable.hp_Canvas.gameObject.SetActive(true);
                                }

                                if (_currentVegetable)
                                {
                                    StartCoroutine(_currentVegetable._vegetableStateManager.overPlant.OpenPopup(_currentVegetable._vegetableStateManager, player, 0.75f));
                                    _currentVegetable.hp_Canvas.gameObject.SetActive(true);
                                }
                                // Planting on an already watered tile passes the water on to the
                                // new crop through WaterThisField.
                                if (currentState == FieldSlotState.PreparedWatered)
                                {
                                    WaterThisField();
                                }
                            }
                        }
                    }
                    else
                    {
                        if (player.isCoopPlayer)
                        {
                            GameController.HUD_Controller_Coop.EnableTooHungryText();
                        }
                        else
                        {
                            GameController.HUD_Controller_Player.EnableTooHungryText();
                        }
                    }

                    #endregion
                } else if(currentState == FieldSlotState.PreparedDirty) {
                        #region CHECK_IF_PLAYER_HAVE_ENERGY

                        // Cleaning always drops resources, and WillDropBait adds bait drops about
                        // one time in twelve. SwitchState(PreparedClean) may go straight on to
                        // PreparedWatered when it is raining.
                        if (player.PlayerHasEnoughEnergy(PlayerActions.CleanField))
                        {
                            SpawnDroppableItemResource();
                            if (WillDropBait())
                            {
                                SpawnDroppableItemBait(true);
                            }
                            player.ConsumeThirstOnAction(PlayerActions.CleanField, transform.position);
                            GameController.PlayerDidAnAction(MissionActionType.CleanField, playerDidAction);
                            SwitchState(FieldSlotState.PreparedClean);
                            overPlant.CloseOver(true);
                            StartCoroutine(overPlant.OpenOverSquare(this, player, 0.75f));
                            GameController.StartTutorialIfNeeded(2);
                        }
                        else
                        {
                            if (player.isCoopPlayer)
                            {
                                GameController.HUD_Controller_Coop.EnableTooHungryText();
                            }
                            else
                            {
                                GameController.HUD_Controller_Player.EnableTooHungryText();
                            }
                        }
                        #endregion
                } else if(currentState == FieldSlotState.UnpreparedAvailable) {
                    #region CHECK_IF_PLAYER_HAVE_ENERGY
                    if (player.PlayerHasEnoughEnergy(PlayerActions.PrepareField))
                        {
                            // Preparing drops between two and four baits plus the modifier, more
                            // than the one or two from cleaning.
                            SpawnDroppableItemBait();
                            player.ConsumeThirstOnAction(PlayerActions.PrepareField, transform.position);
                            GameController.PlayerDidAnAction(MissionActionType.PrepareField, playerDidAction);
                            SwitchState(FieldSlotState.PreparedDirty);
                            overPlant.CloseOver(true);
                            StartCoroutine(overPlant.OpenOverSquare(this, player, 0.75f));
                            GameController.StartTutorialIfNeeded(2);
                        }
                        else
                        {
                            if (player.isCoopPlayer)
                            {
                                GameController.HUD_Controller_Coop.EnableTooHungryText();
                            }
                            else
                            {
                                GameController.HUD_Controller_Player.EnableTooHungryText();
                            }
                        }
                    #endregion
                }
            }
            #endregion
            #region VEGETABLE_READY
            else if(_currentVegetable.IsReady()) {

                // Reached only when _hasVegetable is true and the crop is ready. Thirst and both
                // harvest mission events are spent before the tree branch, including when a tree
                // refuses the interaction that day.
                if (player.PlayerHasEnoughEnergy(PlayerActions.Harvest)) {
                    player.ConsumeThirstOnAction(PlayerActions.Harvest, transform.position);
                    GameController.PlayerDidAnAction(MissionActionType.Harvest, playerDidAction, _currentVegetable.vegetableInformation);
                    GameController.PlayerDidAnAction(MissionActionType.HarvestAnything, playerDidAction);
                    
                    if (_currentVegetable.vegetableInformation.isATree)
                    {
                        // The first interaction with a ready tree on a day harvests without
                        // removing it, raises treeInteractions and locks the tree for that day. A
                        // later day's interaction, with treeInteractions above zero, takes the
                        // full harvest that empties the tile.
                        if (_currentVegetable.treeInteractions == 0 && _currentVegetable.canInteractOnThisDay)
                        {
                            ++_currentVegetable.treeInteractions;
                            overPlant.CloseOver(true);
                            _currentVegetable.HarvestWithoutDestroy();
                            StartCoroutine(_currentVegetable._vegetableStateManager.overPlant.OpenPopup(_currentVegetable._vegetableStateManager, player, 0.75f));
                            _currentVegetable.hp_Canvas.gameObject.SetActive(true);
                            _currentVegetable.canInteractOnThisDay = false;
                            _currentVegetable._vegetableStateManager.overPlant.isATreeCantInteract = true;
                            _currentVegetable._vegetableStateManager.overPlant.HideLayoutInteract();
                            _currentVegetable._vegetableStateManager.overPlant.HideIconReady();
                        }
                        else if (_currentVegetable.canInteractOnThisDay)
                        {
                            _currentVegetable.Harvest();
                            // HarvestVegetable clears the crop reference, and PreparedDirty means
                            // the soil has to be cleaned before planting again.
                            HarvestVegetable();
                            SwitchState(FieldSlotState.PreparedDirty);
                            StartCoroutine(overPlant.OpenOverSquare(this, player, 0.75f));
                        }
                    }
                    else
                    {
                        StartCoroutine(overPlant.OpenOverSquare(this, player, 0.75f));
                        _currentVegetable.Harvest();
                        HarvestVegetable();
                        SwitchState(FieldSlotState.PreparedDirty);
                    }

                    #region CHECK_IF_NEED_START_TUTORIAL
                    GameController.StartTutorialIfNeeded(6);
                    #endregion
                }
            }
            #endregion
            #region VEGETABLE_GROWING
            else if(currentState == FieldSlotState.PreparedClean) {
                if(player.PlayerHasEnoughEnergy(PlayerActions.WaterCrop) && player.inventory.HasWater()) {
                    if(_currentVegetable.Water()) {
                        player.ConsumeThirstOnAction(PlayerActions.WaterCrop, transform.position);
                        GameController.PlayerDidAnAction(MissionActionType.Water, playerDidAction, _currentVegetable.vegetableInformation);
                        SwitchState(FieldSlotState.PreparedWatered);
                        player.inventory.UseOneUnitWater();
                        
                        if(_currentVegetable) {
                            _currentVegetable._vegetableStateManager.overPlant.UpdatePopup(_currentVegetable._vegetableStateManager, player);
                        }
                    }
                } else {
                    // Tells the player what is missing. No water with enough energy shows the
                    // water icon, and not enough energy shows the hungry text.
                    if(player.PlayerHasEnoughEnergy(PlayerActions.WaterCrop) && !player.inventory.HasWater()) {
                        if(player.isCoopPlayer) {
                            GameController.HUD_Controller_Coop.EnableNoWaterIcon();
                        } else {
                            GameController.HUD_Controller_Player.EnableNoWaterIcon();
                        }
                    } else if(!player.PlayerHasEnoughEnergy(PlayerActions.WaterCrop)) {
                        if(player.isCoopPlayer) {
                            GameController.HUD_Controller_Coop.EnableTooHungryText();
                        } else {
                            GameController.HUD_Controller_Player.EnableTooHungryText();
                        }

                    }
                }
            }
            #endregion

            playerDidAction.InstantiatePoof(gameObject.transform.position);
            EndInteract();
        }

        /// <summary>
        /// Waters the tile and its crop without spending any player resource. Rain, new days,
        /// planting and EnterState call it. A ready crop and any tile that is not clean or watered
        /// are left alone.
        /// </summary>
        public void WaterThisField() {
            if(_currentVegetable && _currentVegetable.IsReady()) {
                return;
            }

            if(currentState == FieldSlotState.PreparedClean || currentState == FieldSlotState.PreparedWatered) {
                // SwitchState here also runs EnterState for PreparedWatered, which sets the
                // watered sprite.
                SwitchState(FieldSlotState.PreparedWatered);

                if(_currentVegetable) {
                    _currentVegetable._vegetableStateManager.overPlant.NeedsWater(false, true);
                    // The popup refresh goes to GameController.player, not to the player who
                    // triggered the watering.
                    _currentVegetable._vegetableStateManager.overPlant.UpdatePopup(_currentVegetable._vegetableStateManager, GameController.player);
                    _currentVegetable.Water();
                }
            }
        }

        /// <summary>
        /// Only forgets the crop. The callers run the crop's own Harvest before this and
        /// SwitchState to PreparedDirty after it.
        /// </summary>
        public void HarvestVegetable() {
            _currentVegetable = null;
            _hasVegetable = false;
        }

        /// <summary>
        /// Day start hook for this tile. Nothing changes unless it rains or the soil is bloody, and
        /// then it waters the tile and clears the crop's need-water mark.
        /// </summary>
        public void NewDay()
        {
            if (GameController.IsRainingOrBloodySoil())
            {
                WaterThisField();
                if(_currentVegetable != null)
                {
                    if (_currentVegetable._vegetableStateManager != null)
                    {
                        if (_currentVegetable._vegetableStateManager.overPlant != null)
                        {
                            _currentVegetable._vegetableStateManager.overPlant.NeedsWater(false, true);
                        }
                    }
                }
  
            }
        }

        /// <summary>
        /// Spawns bait items above the tile. Random.Range with ints excludes the maximum, so
        /// cleaning gives one or two and preparing gives two, three or four. The drop modifier is
        /// then truncated to an int and added.
        /// </summary>
        private void SpawnDroppableItemBait(bool cleaning = false)
        {
            int howManyItemsDrop = 2;
            if (cleaning)
            {
                howManyItemsDrop = UnityEngine.Random.Range(1, 3);
            }
            else
            {
                howManyItemsDrop = UnityEngine.Random.Range(2, 5);
            }
            
            howManyItemsDrop += (int)GameController.increaseDropBaitsModifier;

            for (int i = 0; i < howManyItemsDrop; i++)
            {
                // GetRandomItem returns only 0, 1 or 2, so one of the three branches below always
                // assigns droppedBait.
                int idBaitDroppedOrRare = GetRandomItem();
                GameObject droppedBait = null;
                if (idBaitDroppedOrRare == 0)
                {
                    droppedBait = Instantiate(prefabCommonBaitDrop);
                }
                if (idBaitDroppedOrRare == 1)
                {
                    droppedBait = Instantiate(prefabUncommonBaitDrop);
                }
                if (idBaitDroppedOrRare == 2)
                {
                    droppedBait = Instantiate(prefabRareBaitDrop);
                }
                // Sets the item type and bait tier on the ItemWorld of the first child, then
                // SetItem(1) gives each drop a quantity of one.
                droppedBait.transform.GetChild(0).GetComponent<ItemWorld>().itemType = InventoryItem.ItemType.Bait;
                if(idBaitDroppedOrRare == 0)
                {
                    droppedBait.transform.GetChild(0).GetComponent<ItemWorld>().resourceType = InventoryItem.ResourceType.CommonBait;
                }
                if (idBaitDroppedOrRare == 1)
                {
                    droppedBait.transform.GetChild(0).GetComponent<ItemWorld>().resourceType = InventoryItem.ResourceType.UncommonBait;
                }
                if (idBaitDroppedOrRare == 2)
                {
                    droppedBait.transform.GetChild(0).GetComponent<ItemWorld>().resourceType = InventoryItem.ResourceType.RareBait;
                }
                droppedBait.transform.GetChild(0).GetComponent<ItemWorld>().SetItem(1);
                // Starts three units above the tile before GameController scatters it.
                droppedBait.transform.position = new Vector3(transform.position.x, transform.position.y + 3, transform.position.z);

                GameController.RandomizeSpawnPosWithRandomDirection(droppedBait, gameObject);
            }
        }

        /// <summary>
        /// Cleaning drop: one to three resources plus the truncated modifier. Each one is picked
        /// evenly from the first two prefabs in prefabsResourcesDrop.
        /// </summary>
        private void SpawnDroppableItemResource()
        {
            int howManyItemsDrop = UnityEngine.Random.Range(1, 4);

            howManyItemsDrop += (int)GameController.increaseDropResourcesModifier;

            for (int i = 0; i < howManyItemsDrop; i++)
            {
                var item1 = prefabsResourcesDrop[UnityEngine.Random.Range(0, 2)];
                GameObject droppedBait = Instantiate(item1);

                droppedBait.transform.GetChild(0).GetComponent<ItemWorld>().SetItem(1);
                droppedBait.transform.position = new Vector3(transform.position.x, transform.position.y + 3, transform.position.z);

                GameController.RandomizeSpawnPosWithRandomDirection(droppedBait, gameObject);
            }
        }

        /// <summary>
        /// Weighted choice with weights 11 and 1, summing to 12. A float in [0, 12] up to 11 lands
        /// on index 0 and returns false. A value above 11 drops to the range (0, 1] after
        /// subtracting 11 and returns true, so bait drops about one time in twelve.
        /// </summary>
        public bool WillDropBait() {
            List<int> probabilities = new List<int>();
            probabilities.Add(11);
            probabilities.Add(1);

            int probabilitySum = 0;

            foreach (var probability in probabilities)
            {
                probabilitySum += probability;
            }

            float chosenValue = UnityEngine.Random.Range(0f, (float)probabilitySum);

            foreach (var probability in probabilities)
            {
                if (probability >= chosenValue)
                {
                    // IndexOf finds the slot by value, which works only because the two weights
                    // differ.
                    if (probabilities.IndexOf(probability) == 0)
                    {
                        return false;
                    }
                    return true;
                }

                chosenValue -= probability;
            }

            throw new Exception("Reward generation failed!");
        }

        #region RANDOM_DROP_OBJ
        /// <summary>
        /// Scatters an object up to five units on x and z, lifts it one unit and pushes it upward.
        /// The object must have a Rigidbody.
        /// </summary>
        private void RandomizeSpawnPos(GameObject obj) {
            float randomValue = UnityEngine.Random.Range(obj.transform.localPosition.x - 5f, obj.transform.localPosition.x + 5f);
            float randomValueZ = UnityEngine.Random.Range(obj.transform.localPosition.z - 5f, obj.transform.localPosition.z + 5f);

            obj.transform.localPosition = new Vector3(randomValue, obj.transform.localPosition.y + 1f, randomValueZ);
            obj.GetComponent<Rigidbody>().AddForce(obj.transform.up * 100);
        }

        /// <summary>
        /// Weighted bait tier with weights 50, 8 and 1, summing to 59. For example, a draw of 55
        /// fails the first slot, becomes 5, and returns 1 (uncommon). A draw of 58.5 becomes 8.5
        /// and then 0.5, and returns 2 (rare). IndexOf needs the weights to differ.
        /// </summary>
        public int GetRandomItem() {
            List<int> probabilities = new List<int>();
            probabilities.Add(50);
            probabilities.Add(8);
            probabilities.Add(1);

            int probabilitySum = 0;

            foreach (var probability in probabilities) {
                probabilitySum += probability;
            }

            float chosenValue = UnityEngine.Random.Range(0f, (float)probabilitySum);

            foreach (var probability in probabilities) {
                if (probability >= chosenValue) {
                    return probabilities.IndexOf(probability);
                }

                chosenValue -= probability;
            }

            throw new Exception("Reward generation failed!");
        }
        #endregion

        #region TRIGGER_ACTIONS
        /// <summary>
        /// Opens the popup when a player walks onto the tile. A crop shows its own popup, HP bar
        /// and, for defender plants, the range marker. An empty tile shows the tile overlay
        /// instead. Nothing opens at night or when showUI is off.
        /// </summary>
        public override void TriggerEnter(PlayerController playerThatDoesAction) {
            if(GameController.currentTime == (int)TimePeriod.Night) { // NIGHT
                return;
            }

            base.TriggerEnter(playerThatDoesAction);

            if(_currentVegetable) {
                if(!GameController.showUI) {
                    return;
                }

                StartCoroutine(_currentVegetable._vegetableStateManager.overPlant.OpenPopup(_currentVegetable._vegetableStateManager, playerThatDoesAction, 0f));
                _currentVegetable._vegetableStateManager.vegetable.hp_Canvas.gameObject.SetActive(true);
                
                if(_currentVegetable.vegetableInformation.defenderPlant) {
                    rangeArea.SetActive(true);
                }
            } else {
                StartCoroutine(overPlant.OpenOverSquare(this, playerThatDoesAction, 0f));
            }
        }

        /// <summary>
        /// Closes whatever TriggerEnter opened, unless a different player is still holding an
        /// interaction on this tile.
        /// </summary>
        public override void TriggerExit(PlayerController playerLeaving) {
            if(GameController.currentTime == (int)TimePeriod.Night) { // NIGHT
                return;
            }

            base.TriggerExit(null);

            if(playerDoingAction != null && playerDoingAction != playerLeaving) {
                return;
            }

            if(_currentVegetable) {
                _currentVegetable._vegetableStateManager.overPlant.CloseOver(false);
                _currentVegetable._vegetableStateManager.vegetable.hp_Canvas.gameObject.SetActive(false);
                if(_currentVegetable.vegetableInformation.defenderPlant) {
                    rangeArea.SetActive(false);
                }
            } else {
                // CloseOver
                overPlant.CloseOver(false);
            }
            // Stops every coroutine on this component, including popup openings that are still
            // waiting out their delay.
            StopAllCoroutines();
        }

        /// <summary>
        /// Remembers the holding player and starts the hold animation on the crop overlay or on the
        /// tile overlay.
        /// </summary>
        public override void StartInteract(PlayerController playerController) {
            if(GameController.currentTime == (int)TimePeriod.Night) { // NIGHT
                return;
            }

            playerDoingAction = playerController;

            if(_hasVegetable) {
                _currentVegetable._vegetableStateManager.overPlant.StartHoldAnimation(this, playerDoingAction);
                return;
            }

            overPlant.StartHoldAnimation(this, playerDoingAction);
        }

        /// <summary>
        /// At night this returns before clearing playerDoingAction, so the previous holder stays
        /// recorded until a daytime call.
        /// </summary>
        public override void EndInteract() {
            // NIGHT
            if(GameController.currentTime == (int)TimePeriod.Night) {
                return;
            }

            playerDoingAction = null;

            if(_hasVegetable) {
                _currentVegetable._vegetableStateManager.overPlant.CancelHoldAnimation();
                return;
            }
            overPlant.CancelHoldAnimation();
        }
        #endregion

        #region STATE_METHODS
        /// <summary>
        /// ExitState runs first, then EnterState sets currentState and the visuals. Switching to
        /// the current state is allowed and just refreshes the sprites, which DeserializeFarmSquare
        /// relies on.
        /// </summary>
        public void SwitchState(FieldSlotState newState) {
            ExitState(currentState);
            EnterState(newState);
        }

        private void EnterState(FieldSlotState newState) {
            currentState = newState;
            switch(newState) {
                case FieldSlotState.PreparedClean:
                    imageFieldSlot.sprite = spritePreparedClean;
                    if(bgSlot != null) {
                        bgSlot.sprite = prepared_BG;
                        bgSlot.sortingOrder = -2;
                    }
                    // When it is raining, WaterThisField calls SwitchState again from inside this
                    // case. Entering PreparedClean therefore ends in PreparedWatered.
                    if(GameController.IsRainingOrBloodySoil()) {
                        WaterThisField();
                        if(_currentVegetable) {
                            _currentVegetable._vegetableStateManager.overPlant.NeedsWater(false, true);
                        }
                    }
                    break;
                case FieldSlotState.PreparedDirty:
                    // The dirty and unprepared states clear the crop flag but do not touch
                    // _currentVegetable.
                    _hasVegetable = false;
                    imageFieldSlot.sprite = spritePreparedDirty;
                    if(bgSlot != null) {
                        bgSlot.sprite = prepared_BG;
                        bgSlot.sortingOrder = -2;
                    }
                    break;
                case FieldSlotState.UnpreparedAvailable:
                    _hasVegetable = false;
                    imageFieldSlot.sprite = spriteUnpreparedAvailable;
                    if(bgSlot != null) {
                        bgSlot.sprite = unprepared_BG;
                        bgSlot.sortingOrder = -3;
                    }

                    break;
                case FieldSlotState.UnpreparedUnavailable:
                    _hasVegetable = false;
                    imageFieldSlot.sprite = spriteUnpreparedUnavailable;
                    if(bgSlot != null) {
                        bgSlot.sprite = unprepared_BG;
                        bgSlot.sortingOrder = -3;

                    }
                    break;
                case FieldSlotState.PreparedWatered:
                    // The watered sprite replaces the tile sprite only when the tile already shows
                    // a sprite and a watered sprite is assigned.
                    if(imageFieldSlot != null && imageFieldSlot.sprite != null && spritePreparedWatered != null) {
                        imageFieldSlot.sprite = spritePreparedWatered;
                    }
                    if(bgSlot != null && prepared_BG != null) {
                        bgSlot.sprite = prepared_BG;
                    }
                    if(bgSlot != null) {
                        bgSlot.sortingOrder = -2;
                    }
                    break;
            }
        }

        private void ExitState(FieldSlotState oldState) {
            switch(oldState) {
                case FieldSlotState.PreparedClean:
                    break;
                case FieldSlotState.PreparedDirty:
                    break;
                case FieldSlotState.UnpreparedAvailable:
                    break;
                case FieldSlotState.UnpreparedUnavailable:
                    break;
                case FieldSlotState.PreparedWatered:
                    break;
            }
        }
        #endregion


        /// <summary>
        /// Shows the heal visual for one second through a coroutine.
        /// </summary>
        public void ActivateHealEffect() {
            StartCoroutine(ActivateHealEffectCoroutine());
        }

        IEnumerator ActivateHealEffectCoroutine() {
            healNursevine.SetActive(true);
            yield return new WaitForSeconds(1f);
            healNursevine.SetActive(false);
        }

        /// <summary>
        /// Hides the locust visual when a crop dies during a locust plague.
        /// </summary>
        public void VegetableDied() {
            if(GameController.currentBiome.weather.type == WeatherType.PlagueOfLocusts) {
                if(locustLocal != null)
                    locustLocal.SetActive(false);
            }
        }

        #region Save_Serialization
        /// <summary>
        /// Writes the state as an int. With no crop it writes an empty VegetableSerializable rather
        /// than null.
        /// </summary>
        public FarmSquareSerializable GetFarmSquareSerializable() {
            var FarmSquareSerializable = new FarmSquareSerializable();
            FarmSquareSerializable.currentState = (int)currentState;
            FarmSquareSerializable.hasVegetable = _hasVegetable;
            FarmSquareSerializable.currentVegetable = (_currentVegetable != null ? _currentVegetable.GetVegetableSerializable() : new VegetableSerializable());

            return FarmSquareSerializable;
        }

        /// <summary>
        /// Restores the state, then rebuilds any crop from its database id as a child of the tile,
        /// with the same defender range scaling as planting. If the lookup or the prefab fails, the
        /// tile loads empty.
        /// </summary>
        public void DeserializeFarmSquare(FarmSquareSerializable farmSquareSerializable) {
            if(farmSquareSerializable == null) {
                return;
            }

            // The int is cast back to FieldSlotState without a range check, so the saved order of
            // the enum must match.
            currentState = (FieldSlotState)farmSquareSerializable.currentState;
            _hasVegetable = farmSquareSerializable.hasVegetable;
            if(_hasVegetable) {
                VegetableDatabaseEntry vegetableDataBase = GameController.databasesController.GetVegetableById(farmSquareSerializable.currentVegetable.idVegetableEntry);
                if(vegetableDataBase != null) {
                    var objToInstantiate = vegetableDataBase.vegetableGameObject;

                    if(objToInstantiate != null) {
                        var obj = Instantiate(objToInstantiate, transform);
                        obj.transform.localScale = new Vector3(1, 1, 1);
                        obj.transform.localPosition = Vector3.zero + new Vector3(0f, 0f, 0f);

                        _currentVegetable = obj.GetComponent<Vegetable>();
                        _currentVegetable.CurrentSquare = this;
                        VegetableDatabaseEntry vegetableData = vegetableDataBase;
                        if (vegetableData.defenderPlant)
                        {
                            float tempRange = vegetableData.attackRange;
                            switch (tempRange)
                            {
                                case 200f:
                                    rangeArea.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                                    break;
                                case 500f:
                                    rangeArea.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                                    break;
                                case 1000f:
                                    rangeArea.transform.localScale = new Vector3(1, 1, 1);
                                    break;
                                case 2000f:
                                    rangeArea.transform.localScale = new Vector3(1.5f, 1.3f, 1.5f);
                                    break;
                                case 4000f:
                                    rangeArea.transform.localScale = new Vector3(2, 2, 2);
                                    break;
                            }
                        }
                    }
                }
                // If the database lookup or the prefab failed, _currentVegetable is still null
                // and the tile is loaded without a crop.
                if(_currentVegetable != null) {
                    _currentVegetable.DeserializeVegetable(farmSquareSerializable.currentVegetable);
                } else {
                    _hasVegetable = false;
                }
            }

            // Unavailable tiles are deactivated on load. SwitchState still runs afterwards to set
            // their sprite.
            if(currentState == FieldSlotState.UnpreparedUnavailable) {
                gameObject.SetActive(false);
            }

            // Reapplies the sprites for the loaded state. A PreparedDirty or unprepared state
            // clears _hasVegetable again here, and a loaded PreparedClean tile becomes watered if
            // it is raining.
            SwitchState(currentState);
        }

        /// <summary>
        /// Follows the branches of InteractAction to report whether the player has enough energy
        /// for the action the tile would take. A growing crop on a clean tile returns true whenever
        /// there is energy, with or without water. A growing crop on a watered tile, and an
        /// UnpreparedAvailable tile without energy, fall through to false.
        /// </summary>
        public bool PlayerHasEnergyToInteract(PlayerController playerDidAction) {
            if(!_hasVegetable) {
                switch(currentState) {
                    case FieldSlotState.PreparedClean:
                    case FieldSlotState.PreparedWatered:
                        return playerDidAction.PlayerHasEnoughEnergy(PlayerActions.Plant);
                    case FieldSlotState.PreparedDirty:
                        return playerDidAction.PlayerHasEnoughEnergy(PlayerActions.CleanField);
                    case FieldSlotState.UnpreparedAvailable:
                        if(playerDidAction.PlayerHasEnoughEnergy(PlayerActions.PrepareField)) {
                            return true;
                        }
                        break;
                    case FieldSlotState.UnpreparedUnavailable:
                        return false;
                }
            } else {
                if(_currentVegetable.IsReady()) {
                    return playerDidAction.PlayerHasEnoughEnergy(PlayerActions.Harvest);
                }else if(currentState == FieldSlotState.PreparedClean) {
                    if(playerDidAction.PlayerHasEnoughEnergy(PlayerActions.WaterCrop) && playerDidAction.inventory.HasWater()) {
                        return true;
                    } else if(playerDidAction.PlayerHasEnoughEnergy(PlayerActions.WaterCrop) && !playerDidAction.inventory.HasWater()) {
                        return true;
                    } else if(!playerDidAction.PlayerHasEnoughEnergy(PlayerActions.WaterCrop)) {
                        return false;
                    }
                }
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Removes the static daytime handler so that later daytime events do not reach a destroyed
        /// tile.
        /// </summary>
        private void OnDestroy()
        {
            GameController.OnDaytimeChanged -= OnDayTimeChanged;
        }
    }
}
