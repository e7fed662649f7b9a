/*
 * Binds the player's input actions to handlers while the component is enabled and removes them
 * when it is disabled. It also runs the per-frame movement, aim, zoom and indicator logic, and
 * carries out item use and random rewards. Most actions have a primary and an alternative binding
 * that share one handler, and OnDisable undoes each subscription OnEnable makes. UseItem
 * dispatches on the item type, and loot and carnival boxes draw entries through GetRandomItem from
 * the current biome's weighted reward table. GiveReward turns each drawn entry into currency, dark
 * crystals, inventory items or dropped world items, and notifies the coop or main player's HUD
 * depending on isCoopPlayer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MyBox;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.XR;
using Random = UnityEngine.Random;

namespace Player
{
    public partial class PlayerController : MonoBehaviour
    {
        /// <summary>
        /// Handlers are attached before each action is enabled, so any callback raised once the
        /// action is live already reaches its handler.
        /// </summary>
        private void OnEnable()
        {
            // Moving uses two phases: performed passes new input to MoveAction, and canceled
            // (release of the binding) goes to StopMovementAction, so letting go of the stick or
            // keys is handled separately from input changes.
            _moveAction.performed += MoveAction;
            _dashAction.performed += DashAction;
            _dashActionAlternative.performed += DashAction;
            _moveAction.canceled += StopMovementAction;
            _moveAction.Enable();
            _dashAction.Enable();
            _dashActionAlternative.Enable();
            
            // One attack press is split across the Input System phases: started goes to StartBeam,
            // performed to StartAttack and canceled to StopAttack; with an interaction such as a
            // hold, performed arrives later than started, otherwise both fire on the same press.
            _attackAction.started += StartBeam;
            _attackActionAlternative.started += StartBeam;
            _attackAction.performed += StartAttack;
            _attackActionAlternative.performed += StartAttack;
            _attackAction.canceled += StopAttack;
            _attackActionAlternative.canceled += StopAttack;
            _secondaryAttackAction.started += SecondaryAttack;
            _secondaryAttackActionAlternative.started += SecondaryAttack;
            _attackAction.Enable();
            _attackActionAlternative.Enable();
            _secondaryAttackAction.Enable();
            _secondaryAttackActionAlternative.Enable();
            
            // Interact follows the same three-phase pattern: started and canceled bracket the
            // press through StartInteract and EndInteract, while performed goes to Interact.
            _interactAction.started += StartInteract;
            _interactActionAlternative.started += StartInteract;
            _interactAction.canceled += EndInteract;
            _interactActionAlternative.canceled += EndInteract;
            _interactAction.performed += Interact;
            _interactActionAlternative.performed += Interact;
            _interactAction.Enable();
            _interactActionAlternative.Enable();
            
            _interactWithMailboxAction.performed += InteractWithMailbox;
            _interactWithMailboxActionAlternative.performed += InteractWithMailbox;
            _interactWithMailboxAction.Enable();
            _interactWithMailboxActionAlternative.Enable();
            
            // These delegates are bound to the seedContent_Controller instance held at this
            // moment; the matching removal in OnDisable only detaches them if the field still
            // refers to the same object.
            _previousSeedAction.performed += seedContent_Controller.Previous_Seed;
            _previousSeedActionAlternative.performed += seedContent_Controller.Previous_Seed;
            _nextSeedAction.performed += seedContent_Controller.Next_Seed;
            _nextSeedActionAlternative.performed += seedContent_Controller.Next_Seed;
            _inventoryAction.performed += InventoryClicked;
            _inventoryActionAlternative.performed += InventoryClicked;
            _skillTreeAction.performed += SkillTreeClicked;
            _skillTreeActionAlternative.performed += SkillTreeClicked;
            _toggleQuestWindowAction.performed += QuestsWindowClicked;
            _toggleQuestWindowActionAlternative.performed += QuestsWindowClicked;
            _previousSeedAction.Enable();
            _previousSeedActionAlternative.Enable();
            _nextSeedAction.Enable();
            _nextSeedActionAlternative.Enable();
            _inventoryAction.Enable();
            _inventoryActionAlternative.Enable();
            _skillTreeAction.Enable();
            _skillTreeActionAlternative.Enable();
            _toggleQuestWindowAction.Enable();
            _toggleQuestWindowActionAlternative.Enable();
            
            _veggiepediaAction.performed += VeggipediaClicked;
            _veggiepediaActionAlternative.performed += VeggipediaClicked;
            _veggiepediaAction.Enable();
            _veggiepediaActionAlternative.Enable();
            
            // The change-time actions are only enabled in this method; no callback is attached to
            // them here.
            _changeTimeAction.Enable();
            _changeTimeActionAlternative.Enable();
            
            // Scrolling goes to ZoomInOutCamera, while the separate mouse-wheel action goes to
            // ResetCameraSize.
            _mouseWheelScrollAction.performed += ZoomInOutCamera;
            _mouseWheelScrollAction.Enable();
            _mouseWheelAction.performed += ResetCameraSize;
            _mouseWheelAction.Enable();
            
            // Zoom keys only mark the start of zooming on started; the per-frame zoom itself runs
            // from ZoomWithKeys in Update until the canceled callbacks below fire.
            _zoomInAction.started += ZoomInActionStart;
            _zoomInAction.Enable();
            _zoomOutAction.started += ZoomOutActionStart;
            _zoomOutAction.Enable();
            _zoomInActionAlternative.started += ZoomInActionStart;
            _zoomInActionAlternative.Enable();
            _zoomOutActionAlternative.started += ZoomOutActionStart;
            _zoomOutActionAlternative.Enable();
            
            // Enable is called again on actions already enabled above; enabling an enabled action
            // has no further effect, so only the canceled subscriptions matter here.
            _zoomInAction.canceled += ZoomWithKeysCanceled;
            _zoomInAction.Enable();
            _zoomOutAction.canceled += ZoomWithKeysCanceled;
            _zoomOutAction.Enable();
            _zoomInActionAlternative.canceled += ZoomWithKeysCanceled;
            _zoomInActionAlternative.Enable();
            _zoomOutActionAlternative.canceled += ZoomWithKeysCanceled;
            _zoomOutActionAlternative.Enable();
            
            // Gamepad aim uses all three phases: started and canceled bracket the stick movement
            // and performed carries each value change to MoveGamepadAimAction.
            _moveGamepadAimAction.performed += MoveGamepadAimAction;
            _moveGamepadAimAction.started += StartMovingGamepadAim;
            _moveGamepadAimAction.canceled += StopMovingGamepadAim;
            
            _moveGamepadAimAction.Enable();
            
            // The two branches together mean the aim default is set for a coop player always and
            // for the main player only when the game reports gamepad play; a keyboard-and-mouse
            // main player skips it.
            if (!isCoopPlayer && GameController.playerIsPlayingWithGamepad)
            {
                SetDefaultPositionToGamepadAim();
            }
            else if(isCoopPlayer)
            {
                SetDefaultPositionToGamepadAim();
            }
            
            // LeafBlow

            _leafBlowObj = Instantiate(leafBlow.gameObject);
            // A fresh leaf-blow object is instantiated on every enable and destroyed in OnDisable,
            // so one exists per enabled period; it is given this transform to follow and a
            // reference back to this controller.
            _leafBlowObj.GetComponent<SpawnLeaves>().objectToFollow = gameObject.transform;
            _leafBlowObj.GetComponent<SpawnLeaves>().playerController = this;

            // Gives the seed controller a back-reference to this player, set on each enable so it
            // always points at the currently enabled controller.
            seedContent_Controller.player = this;
        }

        /// <summary>
        /// Mirrors OnEnable step for step; without these removals, disabling and re-enabling would
        /// subscribe each handler again and every press would run it twice, and callbacks could
        /// reach a disabled component.
        /// </summary>
        private void OnDisable()
        {
            _moveAction.performed -= MoveAction;
            _dashAction.performed -= DashAction;
            _dashActionAlternative.performed -= DashAction;
            _moveAction.canceled -= StopMovementAction;
            _moveAction.Disable();
            _dashAction.Disable();
            _dashActionAlternative.Disable();
            
            _attackAction.started -= StartBeam;
            _attackActionAlternative.started -= StartBeam;
            _attackAction.performed -= StartAttack;
            _attackActionAlternative.performed -= StartAttack;
            _attackAction.canceled -= StopAttack;
            _attackActionAlternative.canceled -= StopAttack;
            _secondaryAttackAction.started -= SecondaryAttack;
            _secondaryAttackActionAlternative.started -= SecondaryAttack;
            _attackAction.Disable();
            _attackActionAlternative.Disable();
            _secondaryAttackAction.Disable();
            _secondaryAttackActionAlternative.Disable();

            _interactAction.started -= StartInteract;
            _interactActionAlternative.started -= StartInteract;
            _interactAction.canceled -= EndInteract;
            _interactActionAlternative.canceled -= EndInteract;
            _interactAction.performed -= Interact;
            _interactActionAlternative.performed -= Interact;
            _interactAction.Disable();
            _interactActionAlternative.Disable();

            _interactWithMailboxAction.performed -= InteractWithMailbox;
            _interactWithMailboxActionAlternative.performed -= InteractWithMailbox;
            _interactWithMailboxAction.Disable();
            _interactWithMailboxActionAlternative.Disable();
            
            _previousSeedAction.performed -= seedContent_Controller.Previous_Seed;
            _previousSeedActionAlternative.performed -= seedContent_Controller.Previous_Seed;
            _nextSeedAction.performed -= seedContent_Controller.Next_Seed;
            _nextSeedActionAlternative.performed -= seedContent_Controller.Next_Seed;
            _inventoryAction.performed -= InventoryClicked;
            _inventoryActionAlternative.performed -= InventoryClicked;
            _skillTreeAction.performed -= SkillTreeClicked;
            _skillTreeActionAlternative.performed -= SkillTreeClicked;
            _toggleQuestWindowAction.performed -= QuestsWindowClicked;
            _toggleQuestWindowActionAlternative.performed -= QuestsWindowClicked;
            _previousSeedAction.Disable();
            _previousSeedActionAlternative.Disable();
            _nextSeedAction.Disable();
            _nextSeedActionAlternative.Disable();
            _inventoryAction.Disable();
            _inventoryActionAlternative.Disable();
            _skillTreeAction.Disable();
            _skillTreeActionAlternative.Disable();
            _toggleQuestWindowAction.Disable();
            _toggleQuestWindowActionAlternative.Disable();
            
            _veggiepediaAction.performed -= VeggipediaClicked;
            _veggiepediaActionAlternative.performed -= VeggipediaClicked;
            _veggiepediaAction.Disable();
            _veggiepediaActionAlternative.Disable(); 
            
            _changeTimeAction.Disable();
            _changeTimeActionAlternative.Disable();
            
            _mouseWheelScrollAction.performed -= ZoomInOutCamera;
            _mouseWheelScrollAction.Disable();
            _mouseWheelAction.performed -= ResetCameraSize;
            _mouseWheelAction.Disable();
            
            _zoomInAction.started -= ZoomInActionStart;
            _zoomInAction.Disable();
            _zoomOutAction.started -= ZoomOutActionStart;
            _zoomOutAction.Disable();
            _zoomInActionAlternative.started -= ZoomInActionStart;
            _zoomInActionAlternative.Disable();
            _zoomOutActionAlternative.started -= ZoomOutActionStart;
            _zoomOutActionAlternative.Disable();

            _zoomInAction.canceled -= ZoomWithKeysCanceled;
            _zoomInAction.Disable();
            _zoomOutAction.canceled -= ZoomWithKeysCanceled;
            _zoomOutAction.Disable();
            _zoomInActionAlternative.canceled -= ZoomWithKeysCanceled;
            _zoomInActionAlternative.Disable();
            _zoomOutActionAlternative.canceled -= ZoomWithKeysCanceled;
            _zoomOutActionAlternative.Disable();

            _moveGamepadAimAction.performed -= MoveGamepadAimAction;
            _moveGamepadAimAction.started -= StartMovingGamepadAim;
            _moveGamepadAimAction.canceled -= StopMovingGamepadAim;

            _moveGamepadAimAction.Disable();

            // Unity's object truthiness is false both for null and for an already destroyed
            // object, so Destroy is only called on a live instance.
            if (_leafBlowObj)
            {
                Destroy(_leafBlowObj);
            }
        }
        
        // Update is called once per frame
        void Update()
        {
            // While paused, nothing below runs, so movement, aim, zoom and indicator updates all
            // freeze together.
            if (_gameState == GameState.Pause)
            {
                return;
            }
            
            // Each player's Update drives the other player's indicator: the coop controller sets
            // the main player's indicator, and the main player sets the coop player's indicator
            // only when a coop player exists.
            if (isCoopPlayer)
            {
                GameController.player.indicator.SetActive(ShowIndicatorOnPlayerCamera());
            }

            if (GameController.coopPlayer != null && !isCoopPlayer)
            {
                GameController.coopPlayer.indicator.SetActive(ShowIndicatorOnCoopCamera());
            }
            
            // Movement is applied before the aim and zoom updates, so the arrow indicator rotation
            // later in the frame sees this frame's position and aim.
            Move(_movement);

            MoveGamepadAim();

            ZoomWithKeys();
            
            GamepadAimLock();

            RotateArrowIndicator();
            
            // Pointer visibility is managed here for the main player only during gamepad play, and
            // always for the coop player; a keyboard main player's pointer is not touched.
            if (GameController.playerIsPlayingWithGamepad && !isCoopPlayer)
            {
                if (_insideCarnival)
                {
                    gamepadArrowPointer.SetActive(false);
                }
                else
                {
                    // The pointer shows when either stick passes the 0.1 squared-magnitude
                    // threshold, about 0.316 in length; for example, a stick tilt of 0.3 gives
                    // 0.09 and hides it, while 0.4 gives 0.16 and shows it.
                    if (_gamepadAimMovement.sqrMagnitude < 0.1f && _movement.sqrMagnitude < 0.1f)
                    {
                        gamepadArrowPointer.SetActive(false);
                    }
                    else
                    {
                        gamepadArrowPointer.SetActive(true);
                    }
                }
            }
            else if (isCoopPlayer)
            {
                // The same carnival and stick rules apply to the coop player, who is treated as
                // always using a gamepad.
                if (_insideCarnival)
                {
                    gamepadArrowPointer.SetActive(false);
                }
                else
                {
                    if (_gamepadAimMovement.sqrMagnitude < 0.1f && _movement.sqrMagnitude < 0.1f)
                    {
                        gamepadArrowPointer.SetActive(false);
                    }
                    else
                    {
                        gamepadArrowPointer.SetActive(true);
                    }
                }

            }
        }

        /// <summary>
        /// Applies an item's effect according to its type; only vegetables, loot boxes, carnival
        /// invitations and carnival boxes are handled, so other types fall through the switch and
        /// are not removed.
        /// </summary>
        private void UseItem(InventoryItem item)
        {
            switch (item.itemType)
            {
                case InventoryItem.ItemType.Vegetable:

                    // Each consume effect is checked on its own, so one vegetable can restore
                    // thirst, grant buffs, add experience and summon pets in the same use.
                    if (item.vegetable.consumeEffects.Contains(VegetableConsumeEffect.Nourishment))
                    {
                        RestoreThirst(item.vegetable);
                    }
                    
                    if (item.vegetable.consumeEffects.Contains(VegetableConsumeEffect.AttackBuff))
                    {
                        // The buff flags are only set to true here; consuming another buff
                        // vegetable while one is active does not stack.
                        playerInformation.doubleDamageAttack = true;
                    }
                    
                    if (item.vegetable.consumeEffects.Contains(VegetableConsumeEffect.MovementSpeedBuff))
                    {
                        playerInformation.movementSpeedVegetableBuff = true;
                    }

                    if (item.vegetable.consumeEffects.Contains(VegetableConsumeEffect.AddExperience))
                    {
                        // A currentTime of 0 is treated as day and passes true to AddExperience;
                        // any other value passes false.
                        if (GameController.currentTime == 0) // Day
                        {
                            playerInformation.AddExperience(item.vegetable.valueExperience, true);
                        }
                        else
                        {
                            playerInformation.AddExperience(item.vegetable.valueExperience, false);
                        }
                    }

                    if (item.vegetable.consumeEffects.Contains(VegetableConsumeEffect.ActivateMeleePet))
                    {
                        // A pet is only activated when its flag is not already set, so eating a
                        // second pet vegetable does not create a second pet.
                        if (!playerInformation.meleeVeggiePetActive)
                        {
                            ActivateMeleeVeggiePet();
                        }
                    }
                    
                    if (item.vegetable.consumeEffects.Contains(VegetableConsumeEffect.ActivateRangedPet))
                    {
                        if (!playerInformation.rangedVeggiePetActive)
                        {
                            ActivateRangedVeggiePet();
                        }
                    }
                    
                    // The vegetable is removed after its effects are applied, whether or not any
                    // effect matched, and the mission system is then told a vegetable was
                    // consumed.
                    inventory.RemoveItem(item);
                    
                    GameController.PlayerDidAnAction(MissionActionType.ConsumeAVegetable,this);
                    
                    break;

                case InventoryItem.ItemType.LootBox:
                    // A loot box yields three independent draws with the None tier allowed, so any
                    // of the three can come from the None table.
                    inventory.RemoveItem(item);

                    GiveReward(GetRandomItem());
                    GiveReward(GetRandomItem());
                    GiveReward(GetRandomItem());
                    break;
                
                case InventoryItem.ItemType.CarnivalInvitation:
                    // Each failed check shows a HUD message and breaks before RemoveItem, so a
                    // rejected invitation stays in the inventory; the checks run in order: night,
                    // wrong day, existing carnival portal, existing biome portal.
                    if (GameController.currentTime == (int)TimePeriod.Night)
                    {
                        if (isCoopPlayer)
                        {
                            GameController.HUD_Controller_Coop.EnableCarnivalInviteNightText();
                        }
                        else
                        {
                            GameController.HUD_Controller_Player.EnableCarnivalInviteNightText();
                        }
                
                        break;
                    }
                    // In Normal mode, every seventh day (day % 7 == 0) rejects the invitation. In
                    // BossRush, every third day does.
                    if(GameController.currentDay % 7 == 0 && GameController.GameMode == GameMode.Normal){
                        if (isCoopPlayer)
                        {
                            GameController.HUD_Controller_Coop.EnableCarnivalInviteWrongDayText();
                        }
                        else
                        {
                            GameController.HUD_Controller_Player.EnableCarnivalInviteWrongDayText();
                        }
                        break;
                    }

                    // For example, on day 9 BossRush rejects (9 % 3 == 0) while Normal accepts (9
                    // % 7 == 2); day 0 is rejected by both modes.
                    if (GameController.currentDay % 3 == 0 && GameController.GameMode == GameMode.BossRush)
                    {
                        if (isCoopPlayer)
                        {
                            GameController.HUD_Controller_Coop.EnableCarnivalInviteWrongDayText();
                        }
                        else
                        {
                            GameController.HUD_Controller_Player.EnableCarnivalInviteWrongDayText();
                        }
                        break;
                    }
                    
                    // An invitation cannot open a second carnival portal while one is already
                    // active in the current biome.
                    if(GameController.currentBiomePrefab.carnivalPortal.activeInHierarchy==true){
                        if (isCoopPlayer)
                        {
                            GameController.HUD_Controller_Coop.EnableCarnivalInviteAlreadyHasPortalText();
                        }
                        else
                        {
                            GameController.HUD_Controller_Player.EnableCarnivalInviteAlreadyHasPortalText();
                        }
                
                        break;
                    }
                    if(GameController.currentBiomePrefab.portal.activeInHierarchy==true){
                        if (isCoopPlayer)
                        {
                            GameController.HUD_Controller_Coop.EnableCarnivalInviteAlreadyHasBiomePortalText();
                        }
                        else
                        {
                            GameController.HUD_Controller_Player.EnableCarnivalInviteAlreadyHasBiomePortalText();
                        }
                
                        break;
                    }
                    // The invitation is consumed only after every check has passed.
                    inventory.RemoveItem(item);
                    
                    var ticket = GameController.GetCarnivalTicketItem(1);
                    
                    // When AddItem reports failure, the ticket is spawned into the world by
                    // InstantiateInventoryItem instead of being lost, and no notification is
                    // shown.
                    if (inventory.AddItem(ticket))
                    {
                        if (isCoopPlayer)
                        {
                            GameController.HUD_Controller_Coop.AddItemNotification(ticket);
                        }
                        else
                        {
                            GameController.HUD_Controller_Player.AddItemNotification(ticket);
                        }
                    }
                    else
                    {
                        InstantiateInventoryItem(ticket);
                    }

                    // The carnival invite is opened only after the ticket has been placed in the
                    // inventory or the world.
                    GameController.gameControllerBehaviour.OpenCarnivalInvite(this);
                    break;
                
                case InventoryItem.ItemType.CarnivalBox:
                    // The box is removed at once, but the rewards arrive three seconds later, when
                    // Invoke calls GiveRewardMysteryBox by name; renaming that method without
                    // updating the string stops the reward.
                    inventory.RemoveItem(item);

                    if (isCoopPlayer)
                    {
                        GameController.HUD_Controller_Coop.ShowCarnivalBoxRewards();
                    }
                    else
                    {
                        GameController.HUD_Controller_Player.ShowCarnivalBoxRewards();
                    }

                    Invoke("GiveRewardMysteryBox",3f);
                    
                    GameController.gameControllerBehaviour.OpenCarnivalMysteryBox(this);

                    break;
            }
        }

        /// <summary>
        /// Draws three rewards with the None tier excluded, so a carnival box always yields real
        /// entries, then grants them and sends each reward's first amount to the HUD panel opened
        /// in UseItem.
        /// </summary>
        private void GiveRewardMysteryBox()
        {
            var reward = GetRandomItem(true);
            var reward2 = GetRandomItem(true);
            var reward3 = GetRandomItem(true);
            var prizeAmounts1 = GiveReward(reward);
            var prizeAmounts2 = GiveReward(reward2);
            var prizeAmounts3 = GiveReward(reward3);
            
            if (isCoopPlayer)
            {
                // Indexing [0] requires every drawn entry to have at least one itemsToGive
                // element, because GiveReward returns one amount per element.
                GameController.HUD_Controller_Coop.PopulateCarnivalBoxAmounts(reward,prizeAmounts1[0],reward2,prizeAmounts2[0],reward3,prizeAmounts3[0]);
            }
            else
            {
                GameController.HUD_Controller_Player.PopulateCarnivalBoxAmounts(reward,prizeAmounts1[0],reward2,prizeAmounts2[0],reward3,prizeAmounts3[0]);
            }
        }

        /// <summary>
        /// Picks one reward entry in two stages: a tier is chosen uniformly at random, then an
        /// entry is chosen within that tier by weight. The table is found through the fishing HUD's
        /// biome_items by the current biome type, so a table for that biome must exist.
        /// </summary>
        public RewardItemDatabaseEntry GetRandomItem(bool ignoreNoneRarity = false, bool passingSecondTimeForTicket = false)
        {
            var playerReward = GameController.HUD_Controller_Player.fishingHud.GetComponent<FishingController>().biome_items
                    .Find(x => x.biomeType == GameController.currentBiome.type);

            //common
            var commonTotalWeight = playerReward._items_Common.Sum(item => item.weight);
            //uncommon
            var uncommonTotalWeight = playerReward._items_Uncommon.Sum(item => item.weight);
            //rare
            var rareTotalWeight = playerReward._items_Rare.Sum(item => item.weight);
            //rareSpecial
            var rareSpecialTotalWeight = playerReward._items_Rare_Special.Sum(item => item.weight);
            //none
            var noneTotalWeight = playerReward._items_None.Sum(item => item.weight);

            // The total weight of this particular rarity.
            var totalWeight = 0f;
            // Rarity array
            List<WeightedRewardItem> rarityArray = null;
            var initialRarityInt = 0;
            
            // Starting the tier range at 1 removes tier 0 (None) from the draw.
            if (ignoreNoneRarity)
            {
                initialRarityInt = 1;
            }

            // Mock Rarities
            List<int> _rarepercent = new List<int>();
            _rarepercent.Add(11);
            _rarepercent.Add(1);
            
            // Rarity of the fish being pulled.
            var fishRarity = Random.Range(initialRarityInt,5);
            switch (fishRarity)
            {
                // None
                case 0:
                    totalWeight = noneTotalWeight;
                    rarityArray = playerReward._items_None;
                    break;
                // Common
                case 1:
                    totalWeight = commonTotalWeight;
                    rarityArray = playerReward._items_Common;
                    break;
                // Uncommon
                case 2:
                    totalWeight = uncommonTotalWeight;
                    rarityArray = playerReward._items_Uncommon;
                    break;
                // Rare
                case 3:
                    totalWeight = rareTotalWeight;
                    rarityArray = playerReward._items_Rare;
                    break;
                // Rare Special
                case 4:
                    totalWeight = rareSpecialTotalWeight;
                    rarityArray = playerReward._items_Rare_Special;
                    break;
            }

            // The float Random.Range includes both ends, so w lies in [0, totalWeight].
            var w = Random.Range(0.0f, totalWeight);

            // Walks the list subtracting weights until one covers the remainder; for example, with
            // weights 5, 3, 2 and w = 7, the first entry fails (5 < 7) and leaves w = 2, then 3 >=
            // 2 picks the second.
            foreach (WeightedRewardItem item in rarityArray)
            {
                if (item.weight != 0) // Prevents issues if you have element with 0 weight.
                {
                    if (item.weight >= w)
                    {
                        // The int Random.Range(0, 2) returns 0 or 1, a coin flip.
                        var testRate = Random.Range(0, 2); // The rate of update needs to be controlled, so the rate is not 100% per round.
                        // When the chosen entry's first item is a carnival invitation and the coin
                        // lands on 1, the whole draw is repeated once with
                        // passingSecondTimeForTicket set, so the second result is kept even if it
                        // is an invitation again; this roughly halves invitation chances.
                        if (item.item.itemsToGive[0].inventoryType == global::InventoryItem.ItemType.CarnivalInvitation &&
                            testRate == 1 && !passingSecondTimeForTicket)
                        {
                            return GetRandomItem(ignoreNoneRarity, true);
                        }
                            
                        return item.item;
                    }
                    
                    w -= item.weight;
                }
            }

            // Reached when the chosen tier list is empty or holds only zero-weight entries, since
            // no entry can then satisfy the weight check.
            throw new Exception("Reward generation failed!");
        }

        /// <summary>
        /// Grants every item listed in the entry and returns the granted amounts in the same order
        /// as itemsToGive, which GiveRewardMysteryBox uses for its HUD panel.
        /// </summary>
        public List<int> GiveReward(RewardItemDatabaseEntry item)
        {
            List<int> prizeAmounts = new List<int>();
            foreach (var itemToGive in item.itemsToGive)
            {
                InventoryItem tempItem = new InventoryItem();
            
                int newAmount = itemToGive.amount;

                // For a random amount, the configured amount is the upper bound and Next's
                // exclusive maximum is raised by one so it can be reached; for example, MinAmount
                // 2 with amount 5 yields 2 to 5.
                if (itemToGive.amountIsMaxForRandom)
                {
                    System.Random rand = new System.Random();
                    int maxAmount = itemToGive.amount;
                    int minAmount = itemToGive.MinAmount;
                    newAmount = rand.Next(minAmount,maxAmount + 1);
                }
                
                // The amount is recorded before the item is granted, so the list also includes
                // amounts that end up dropped into the world.
                prizeAmounts.Add(newAmount);
            
                tempItem = new InventoryItem()
                {
                    itemType = itemToGive.inventoryType,
                    vegetable = itemToGive.vegetable,
                    resourceType = itemToGive.resourceType,
                    amount = newAmount
                };
            
                // Currency and dark crystals go to GameController totals instead of the inventory;
                // other types go into the inventory.
                if (itemToGive.inventoryType == InventoryItem.ItemType.Currency)
                {

                    GameController.AddCurrency(newAmount);
                    if (isCoopPlayer)
                    {
                        GameController.HUD_Controller_Coop.AddItemNotification(tempItem);
                    }
                    else
                    {
                        GameController.HUD_Controller_Player.AddItemNotification(tempItem);
                    }
                }
                else if (itemToGive.inventoryType == InventoryItem.ItemType.DarkCrystal)
                {
                    GameController.AddDarkCrystals(newAmount);
                    if (isCoopPlayer)
                    {
                        GameController.HUD_Controller_Coop.AddItemNotification(tempItem);
                    }
                    else
                    {
                        GameController.HUD_Controller_Player.AddItemNotification(tempItem);
                    }
                }
                else if (inventory.AddItem(tempItem))
                {
                    if (isCoopPlayer)
                    {
                        GameController.HUD_Controller_Coop.AddItemNotification(tempItem);
                    }
                    else
                    {
                        GameController.HUD_Controller_Player.AddItemNotification(tempItem);
                    }
                }
                else 
                {
                    InstantiateInventoryItem(tempItem);
                }
            }

            return prizeAmounts;
        }
    }
}
