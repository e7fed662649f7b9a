/*
 * Drives one crafting slot in the alchemy menu, showing a recipe's result, its one or two costs,
 * and whether the player can afford them. Populate fills the slot from a recipe, stores the
 * controller, and subscribes to the player's "Hold" input action. Holding the action while the
 * slot is hovered fills a slider shared with the controller; when the slider reaches full, the
 * costs are checked again and CraftThisItem runs. The affordability check, cost colouring and
 * spending share one cost rule: GetCostAmount applies the permanent reduction, then Plank and
 * Brick results take a further cut.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Database.Scripts;
using MyBox;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;

/// <summary>
/// All slots in a menu share the controller's hold slider, animator and coroutine handle, so only
/// one hold animation runs at a time.
/// </summary>
public class AlchemySlot : MonoBehaviour
{
        public Image slotImage;
        public TextMeshProUGUI nameText;
        public TextMeshProUGUI cost1Text;
        public Image cost1Image;
        public TextMeshProUGUI cost2Text;
        public Image cost2Image;
        
        public VegetableDatabaseEntry vegetable;
        public ResourceDatabaseEntry resource;
        public AlchemyDatabaseEntry recipe;

        /// <summary>
        /// Set by the pointer enter and exit events. It is the only way a slot knows it is the
        /// hovered one, because every slot listens to the same input action.
        /// </summary>
        public bool slotSelected;

        private Alchemy_Controller _alchemyController;
        
        /// <summary>
        /// Both fields stay null until Populate runs; OnDisable relies on that to skip
        /// unsubscribing.
        /// </summary>
        private PlayerInput _playerInputActions;
        private InputAction _holdAction;

        private void OnDisable()
        {
            // Null when Populate never ran or the player's input had no action named "Hold".
            if (_holdAction == null) return;

            // Removes the handlers that Populate added, so a hidden slot no longer reacts to the
            // shared input action.
            _holdAction.started -= StartHolding;
            _holdAction.canceled -= CancelHolding;
            _holdAction.Disable();
        }

        public void Populate(AlchemyDatabaseEntry _recipe, Alchemy_Controller controller)
        {
            // Only one of resource and vegetable is assigned here, depending on the recipe kind;
            // the sprite, cost and craft branches test which one is set.
            if (_recipe.isResource)
            {
                resource = _recipe.resource;
            }
            else
            {
                vegetable = _recipe.result;
            }

            recipe = _recipe;
            
            if (recipe.isResource)
            {
                slotImage.sprite = resource.image;
                nameText.text = GameStrings.GetUIString(resource.nameIdentifier);
            }
            else
            {
                if (recipe.resultIsSeed)
                {
                    slotImage.sprite = vegetable.seedImage;
                    nameText.text = GameStrings.GetUIString(vegetable.itemName);
                }
                else
                {
                    // Currency results use the inventory icon scaled to 0.8, unlike the seed and
                    // vegetable icons, which keep their scale.
                    if (recipe.result.isCurrency)
                    {
                        slotImage.sprite = vegetable.inventoryImage;
                        slotImage.rectTransform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                        nameText.text = GameStrings.GetUIString(vegetable.itemName);
                    }
                    else
                    {
                        slotImage.sprite = vegetable.vegetableImage;
                        nameText.text = GameStrings.GetUIString(vegetable.itemName);
                    }
                }
            }
            

            // The first cost entry is read without a count check, so every recipe shown here needs
            // at least one resource cost.
            int currencyAmount = GetCostAmount(recipe.cost.resources[0]);

            // For Plank or Brick results, the crafting modifier is subtracted after
            // GetCostAmount's floor, so it is not floored. Example: an amount of 4, a boon of 1
            // and a plank modifier of 1 show 2.
            if (resource != null)
            {
                switch (resource.resourceType)
                {
                    case InventoryItem.ResourceType.Plank:
                        currencyAmount -= (int)GameController.reduceCostCraftingPlanksModifier;
                        break;
                    
                    case InventoryItem.ResourceType.Brick:
                        currencyAmount -= (int)GameController.reduceCostCraftingBricksModifier;
                        break;  
                }
            }
            
            cost1Text.text = $"{currencyAmount}";
            cost1Image.sprite = recipe.cost.resources[0].resource.image;

            // The second cost line is turned on only when there are exactly two resource costs.
            // Otherwise it keeps whatever active state it already had.
            if (recipe.cost.resources.Count == 2)
            {
                cost2Text.gameObject.SetActive(true);
                cost2Image.gameObject.SetActive(true);
                int currencyAmount2 = GetCostAmount(recipe.cost.resources[1]);

                if (resource != null)
                {
                    switch (resource.resourceType)
                    {
                        case InventoryItem.ResourceType.Plank:
                            currencyAmount2 -= (int)GameController.reduceCostCraftingPlanksModifier;
                            break;
                        
                        case InventoryItem.ResourceType.Brick:
                            currencyAmount2 -= (int)GameController.reduceCostCraftingBricksModifier;
                            break;  
                    }
                }
                
                cost2Text.text = $"{currencyAmount2}";
                cost2Image.sprite = recipe.cost.resources[1].resource.image;
            }

            // This must be set before UpdateCostColor, which reads the controller's colour and the
            // player through it.
            _alchemyController = controller;

            UpdateCostColor();

            _playerInputActions = _alchemyController.hud_Controller.playerAssociated.GetComponent<PlayerInput>();
            // The action is found by name; when none matches, the slot shows costs but cannot be
            // crafted by holding.
            _holdAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Hold"));

            if (_holdAction == null) return;

            _holdAction.started += StartHolding;
            _holdAction.canceled += CancelHolding;
            _holdAction.Enable();
        }

        /// <summary>
        /// Colours each shown cost white when affordable and in the controller's noCurrencyColor
        /// when not. When the whole cost is affordable, it only checks how many cost lines exist;
        /// otherwise each line is checked on its own. Cost mixes that match no branch, such as two
        /// resources plus a vegetable when short, leave the colours unchanged.
        /// </summary>
        public void UpdateCostColor()
        {
            bool hasEnoughRessources = HasEnoughResources(recipe.cost);
            
            int lengthResourcesCost = recipe.cost.resources.Count;
            int lengthVegetablesCost = recipe.cost.vegetables.Count;

            if (hasEnoughRessources)
            {
                // With only one cost line, only cost1Text is touched.
                if (lengthResourcesCost == 1 && lengthVegetablesCost == 0 || lengthResourcesCost == 0 && lengthVegetablesCost == 1)
                {
                    cost1Text.color = Color.white;
                }
                else if (lengthResourcesCost == 1 && lengthVegetablesCost == 1 || lengthResourcesCost > 1 || lengthVegetablesCost > 1 )
                {
                    cost1Text.color = Color.white;
                    cost2Text.color = Color.white;
                }
            }
            else
            {
                if (lengthResourcesCost == 1 && lengthVegetablesCost == 0 || lengthResourcesCost == 0 && lengthVegetablesCost == 1)
                {
                    cost1Text.color = _alchemyController.noCurrencyColor;
                }
                else if (lengthResourcesCost > 1 && lengthVegetablesCost == 0)
                {
                    bool cost1Has = HasEnoughResource(recipe.cost.resources[0]);
                    bool cost2Has = HasEnoughResource(recipe.cost.resources[1]);
    
                    cost1Text.color = cost1Has ? Color.white : _alchemyController.noCurrencyColor;
                    cost2Text.color = cost2Has ? Color.white : _alchemyController.noCurrencyColor;
                }
                else if (lengthVegetablesCost > 1 && lengthResourcesCost == 0)
                {
                    bool cost1Has = HasEnoughVegetable(recipe.cost.vegetables[0]);
                    bool cost2Has = HasEnoughVegetable(recipe.cost.vegetables[1]);
    
                    cost1Text.color = cost1Has ? Color.white : _alchemyController.noCurrencyColor;
                    cost2Text.color = cost2Has ? Color.white : _alchemyController.noCurrencyColor;
                }
                else if (lengthVegetablesCost == 1 && lengthResourcesCost == 1)
                {
                    bool cost1Has = HasEnoughResource(recipe.cost.resources[0]);
                    bool cost2Has = HasEnoughVegetable(recipe.cost.vegetables[0]);
                    
                    cost1Text.color = cost1Has ? Color.white : _alchemyController.noCurrencyColor;
                    cost2Text.color = cost2Has ? Color.white : _alchemyController.noCurrencyColor;
                }
            }
        }
        
        /// <summary>
        /// Crafts one unit of the result. Cost is spent only when the item is actually delivered,
        /// either added to the inventory or, for currency, credited through GameController. A
        /// resource recipe whose resource is missing falls to the vegetable branch, which does
        /// nothing without a vegetable.
        /// </summary>
        public void CraftThisItem()
        {
            if (recipe.isResource && resource)
            {
                // RESOURCE 

                if (HasEnoughResources(recipe.cost))
                {
                    GameController.gameControllerBehaviour.soundController.PlayCompleteAction();
                    InventoryItem item = new InventoryItem();
                    // Resource types not listed leave item as a default InventoryItem.
                    switch (resource.resourceType)
                    {
                        case InventoryItem.ResourceType.Water:
                        case InventoryItem.ResourceType.Wood:
                        case InventoryItem.ResourceType.Stone:
                        case InventoryItem.ResourceType.Plank:
                        case InventoryItem.ResourceType.SoulPlank:
                        case InventoryItem.ResourceType.Brick:
                        case InventoryItem.ResourceType.SoulBrick:
                        case InventoryItem.ResourceType.SoulDust:
                        case InventoryItem.ResourceType.SoulScrap:
                            item = new InventoryItem
                            {
                                itemType = InventoryItem.ItemType.Resource,
                                resourceType = resource.resourceType,
                                amount = 1
                            };
                            break;
                        case InventoryItem.ResourceType.CommonBait:
                        case InventoryItem.ResourceType.UncommonBait:
                        case InventoryItem.ResourceType.RareBait:
                            item = new InventoryItem
                            {
                                itemType = InventoryItem.ItemType.Bait,
                                resourceType = resource.resourceType,
                                amount = 1
                            };
                            break;
                    }
                    
                    // AddItem returning false, for example because the inventory is full, skips
                    // spending, the notification and the mission event, so nothing is lost.
                    if (_alchemyController.hud_Controller.playerAssociated.inventory.AddItem(item))
                    {
                        UseRecipeCost(recipe.cost);
                        _alchemyController.hud_Controller.AddItemNotification(item);
                        _alchemyController.UpdateCurrencyValues();
                        // Calling the hover event again refreshes the controller's highlight for
                        // this slot after the counts change.
                        OnPointerEnterEvent();
                        GameController.PlayerDidAnAction(MissionActionType.Craft, _alchemyController.hud_Controller.playerAssociated,item);
                    }


                    // This runs whenever the cost check passed, whether or not AddItem succeeded.
                    switch (resource.resourceType)
                    {
                        case InventoryItem.ResourceType.SoulPlank:
                            SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.CRAFT_SOULPLANK);
                            break;
                        
                        case InventoryItem.ResourceType.SoulBrick:
                            SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.CRAFT_SOULBRICK);
                            break;
                    }
                }
            }
            else
            {
                // VEGETABLE
                
                
                if (vegetable && HasEnoughResources(recipe.cost))
                {
                    GameController.gameControllerBehaviour.soundController.PlayCompleteAction();
                    // Starts as a seed item and is replaced below when the recipe does not yield a
                    // seed.
                    InventoryItem item = new InventoryItem
                    {
                        itemType = InventoryItem.ItemType.Seed,
                        vegetable = vegetable,
                        amount = 1
                    };

                    if (!recipe.resultIsSeed)
                    {
                        if (!vegetable.isCurrency)
                        {
                            item = new InventoryItem
                            {
                                itemType = InventoryItem.ItemType.Vegetable,
                                vegetable = vegetable,
                                amount = 1
                            };
                        }
                        else
                        {
                            item = new InventoryItem
                            {
                                itemType = InventoryItem.ItemType.Currency,
                                amount = 1
                            };
                        }
                    }

                    // Currency results bypass the inventory: one unit is added through
                    // GameController, and item is used only for the notification.
                    if (recipe.result.isCurrency)
                    { 
                        GameController.AddCurrency(1);
                        UseRecipeCost(recipe.cost);
                        _alchemyController.hud_Controller.AddItemNotification(item);
                        _alchemyController.UpdateCurrencyValues();
                        OnPointerEnterEvent();
                        
                        GameController.PlayerDidAnAction(MissionActionType.Craft, _alchemyController.hud_Controller.playerAssociated,vegetable);
                    }
                    else
                    {
                        if (_alchemyController.hud_Controller.playerAssociated.inventory.AddItem(item))
                        {
                            UseRecipeCost(recipe.cost);
                            _alchemyController.hud_Controller.AddItemNotification(item);
                            _alchemyController.UpdateCurrencyValues();
                            OnPointerEnterEvent();
                        
                            GameController.PlayerDidAnAction(MissionActionType.Craft, _alchemyController.hud_Controller.playerAssociated,vegetable);
                        }
                    }
                }
            }
        }

        #region EVENTS

        public void OnPointerEnterEvent()
        {
            _alchemyController.DisableOver();
            _alchemyController.EnableOver(this);
            slotSelected = true;
        }

        public void OnPointerExitEvent()
        {
            _alchemyController.DisableOver();
            slotSelected = false;
        }

        #endregion
        
        #region HOLDING 

        /// <summary>
        /// Only the hovered slot starts the fill, even though every populated slot receives this
        /// callback.
        /// </summary>
        private void StartHolding(InputAction.CallbackContext obj)
        {
            if (!slotSelected) return;

            StartHoldAnimation();
        }
        
        private void CancelHolding(InputAction.CallbackContext obj)
        {
            // The fill reverses only when these checks pass; otherwise the slider keeps its
            // current state.
            if (vegetable != null)
            {
                bool hasEnoughOfCurrency = GameController.HasEnoughCurrency(vegetable.alchemyCost);
                if (!hasEnoughOfCurrency) return;
            }
            
            if (resource != null)
            {
                bool hasEnoughResources = HasEnoughResources(recipe.cost);
                if (!hasEnoughResources) return;
            }
            
            CancelHoldAnimation();
        }

        /// <summary>
        /// Runs when the slider reaches full. It checks the vegetable's own alchemyCost in
        /// currency, then the recipe cost, showing the matching HUD message on the first shortfall.
        /// The slider is reset before crafting.
        /// </summary>
        private void PerformHoldingNEW()
        {
            if (!slotSelected) return;
            
            // CHECK CURRENCIES
            if (vegetable != null)
            {
                bool hasEnoughOfCurrency = GameController.HasEnoughCurrency(vegetable.alchemyCost);
                if (!hasEnoughOfCurrency)
                {
                    _alchemyController.hud_Controller.EnableNoMoreSoulstoneText();
                    return;
                }
            }
            
            bool hasEnoughResources = HasEnoughResources(recipe.cost);
            if (!hasEnoughResources)
            {
                _alchemyController.hud_Controller.EnableNoMaterialsText();
                return;
            }
            
            CancelHoldAnimation();
            CraftThisItem();
        }

        /// <summary>
        /// Returns without animating when the controller has no hold button animator.
        /// </summary>
        public void StartHoldAnimation()
        {
            if (_alchemyController.holdButton == null) return;
                    
            _alchemyController.holdButton.SetBool("isHolding", true);

            // Stops any fill or drain already running, so two coroutines never write to the shared
            // slider at once.
            if (_alchemyController.holdCoroutine != null)
            {
                _alchemyController.StopCoroutine(_alchemyController.holdCoroutine);
            }
            
            // The coroutine runs on the controller rather than this slot, so its lifetime follows
            // the controller's object instead of this slot's.
            _alchemyController.holdCoroutine = _alchemyController.StartCoroutine(HoldAnimation(GameController.holdTimeInteract));
        }
        
        /// <summary>
        /// Fills the slider from its current value, so a partly drained bar resumes where it is.
        /// Mathf.Lerp clamps pct, and a full fill from 0 takes time seconds. For example, with time
        /// 1 at 60 frames per second, each frame adds about 0.0167.
        /// </summary>
        private IEnumerator HoldAnimation(float time)
        {
            float pct = _alchemyController.holdSlider.value;
            float start = 0f;
            float end = 1f;
            
            while (_alchemyController.holdSlider.value < 1)
            {
                pct += Time.deltaTime / time;
                _alchemyController.holdSlider.value = Mathf.Lerp(start, end, pct);
                _alchemyController.valorHolded = _alchemyController.holdSlider.value;
                yield return null;
            }
                
            // Lerp clamps to end, so leaving the loop normally gives exactly 1 here. The bar and
            // stored value are reset before crafting so the next hold starts from empty.
            if (_alchemyController.valorHolded == 1)
            {
                _alchemyController.holdButton.SetBool("isHolding", false);
                _alchemyController.holdSlider.value = 0f;
                _alchemyController.valorHolded = 0f;
                PerformHoldingNEW();
            }
        }
        
        /// <summary>
        /// Drains at half the fill speed, because the divisor is time*2. A full bar with time 1
        /// takes about 2 seconds to empty. Lerp clamps at 0, which ends the loop.
        /// </summary>
        private IEnumerator HoldAnimationReturn(float time)
        {
            float pct = _alchemyController.holdSlider.value;
            int start = 0;
            float end = 1f;

            while (_alchemyController.holdSlider.value > 0f)
            {
                pct -= Time.deltaTime / (time * 2);
                _alchemyController.holdSlider.value = Mathf.Lerp(start, end, pct);
                _alchemyController.valorHolded = _alchemyController.holdSlider.value;
                yield return null;
            }
        }
        
        public void CancelHoldAnimation()
        {
            // The input callback can fire while this slot is inactive in the hierarchy; returning
            // here leaves the shared slider alone in that case.
            if (!gameObject.activeInHierarchy || _alchemyController.holdButton == null) return;
            
            _alchemyController.holdButton.SetBool("isHolding", false);

            if (_alchemyController.holdCoroutine != null)
            {
                _alchemyController.StopCoroutine(_alchemyController.holdCoroutine);
            }
            
            _alchemyController.holdCoroutine = _alchemyController.StartCoroutine(HoldAnimationReturn(GameController.holdTimeInteract));
        }
        
        #endregion

        #region ALCHEMIE AND INVENTORY COST

        #region HAS ENOUGH RESOURCES

        /// <summary>
        /// Returns false at the first cost line the player cannot cover, and true when both lists
        /// are empty. Each resource line uses the same reduced amount that Populate displays, and
        /// currency is checked through GameController instead of the inventory. Resource types with
        /// no case pass.
        /// </summary>
        public bool HasEnoughResources(AlchemyCost cost)
        {
            Player.PlayerController player = _alchemyController.hud_Controller.playerAssociated;
            
            if (cost.resources.Count > 0)
            {
                foreach (ResourceCost resourceCost in cost.resources)
                {
                    int costAmount = GetCostAmount(resourceCost);
                    if (resource != null)
                    {
                        switch (resource.resourceType)
                        {
                            case InventoryItem.ResourceType.Plank:
                                costAmount -= (int)GameController.reduceCostCraftingPlanksModifier;
                                break;
                        
                            case InventoryItem.ResourceType.Brick:
                                costAmount -= (int)GameController.reduceCostCraftingBricksModifier;
                                break;
                        }
                    }
                    
                    switch (resourceCost.resource.resourceType)
                    {
                        case InventoryItem.ResourceType.Water:
                            if (!player.inventory.HasWaterAmount(costAmount)) return false;
                            break;
                        
                        case InventoryItem.ResourceType.Wood:
                            if (!player.inventory.HasWoodAmount(costAmount)) return false;
                            break;
                        
                        case InventoryItem.ResourceType.Plank:
                            if (!player.inventory.HasPlankAmount(costAmount)) return false;
                            break;
                        
                        case InventoryItem.ResourceType.SoulPlank:
                            if (!player.inventory.HasSoulPlankAmount(costAmount)) return false;
                            break;
                        
                        case InventoryItem.ResourceType.Stone:
                            if (!player.inventory.HasStoneAmount(costAmount)) return false;
                            break;
                        
                        case InventoryItem.ResourceType.Brick:
                            if (!player.inventory.HasBrickAmount(costAmount)) return false;
                            break;
                        
                        case InventoryItem.ResourceType.SoulBrick:
                            if (!player.inventory.HasSoulBrickAmount(costAmount)) return false;
                            break;
                        
                        case InventoryItem.ResourceType.CommonBait:
                            if (!player.inventory.HasCommonBaitAmount(costAmount)) return false;
                            break;
                        
                        case InventoryItem.ResourceType.UncommonBait:
                            if (!player.inventory.HasUncommonBaitAmount(costAmount)) return false;
                            break;
                        
                        case InventoryItem.ResourceType.RareBait:
                            if (!player.inventory.HasRareBaitAmount(costAmount)) return false;
                            break;  
                        
                        case InventoryItem.ResourceType.Currency:
                            if (!GameController.HasEnoughCurrency(costAmount)) return false;
                            break;   
                        
                        case InventoryItem.ResourceType.SoulDust:
                            if (!player.inventory.HasSoulDustAmount(costAmount)) return false;
                            break;
                        
                        case InventoryItem.ResourceType.SoulScrap:
                            if (!player.inventory.HasSoulScrapAmount(costAmount)) return false;
                            break;
                    }
                }
            }

            if (cost.vegetables.Count > 0)
            {
                foreach (VegetableCost vegetableCost in cost.vegetables)
                {
                    if (!HasEnoughVegetable(vegetableCost))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        #endregion

        #region USE COST

        /// <summary>
        /// Spends every cost line without checking the balance, so callers must check
        /// HasEnoughResources first, as the craft paths do. Amounts match the ones checked and
        /// shown, and the inventory UI is refreshed once at the end.
        /// </summary>
        public void UseRecipeCost(AlchemyCost cost)
        {
            Player.PlayerController player = _alchemyController.hud_Controller.playerAssociated;
            
            if (cost.resources.Count > 0)
            {
                foreach (ResourceCost resourceCost in cost.resources)
                {
                    int costAmount = GetCostAmount(resourceCost);
                    if (resource != null)
                    {
                        switch (resource.resourceType)
                        {
                            case InventoryItem.ResourceType.Plank:
                                costAmount -= (int)GameController.reduceCostCraftingPlanksModifier;
                                break;
                        
                            case InventoryItem.ResourceType.Brick:
                                costAmount -= (int)GameController.reduceCostCraftingBricksModifier;
                                break;
                        }
                    }
                    
                    if (resourceCost.resource.resourceType == InventoryItem.ResourceType.Currency)
                    {
                        GameController.UseCurrency(costAmount);
                    }
                    else
                    {
                        player.inventory.RemoveResourceAmount(resourceCost.resource, costAmount);
                    }
                    
                }
                
            }
            
            if (cost.vegetables.Count > 0)
            {
                foreach (VegetableCost vegetableCost in cost.vegetables)
                {
                    if (vegetableCost.isSeed)
                    {
                        player.inventory.RemoveSeedAmount(vegetableCost.vegetable, GetCostAmount(vegetableCost));
                    }
                    else
                    {
                        player.inventory.RemoveVegetableAmount(vegetableCost.vegetable, GetCostAmount(vegetableCost));
                    }
                }
            }
            
            player.inventoryUI.RefreshInventoryItems();
        }
        
        /// <summary>
        /// Checks a single resource line with the same reduction and per-type lookup as
        /// HasEnoughResources; UpdateCostColor uses it to colour each line separately.
        /// </summary>
        public bool HasEnoughResource(ResourceCost resourceCost)
        { 
            Player.PlayerController player = _alchemyController.hud_Controller.playerAssociated;
            int costAmount = GetCostAmount(resourceCost);
            
            if (resource != null)
            {
                switch (resource.resourceType)
                {
                    case InventoryItem.ResourceType.Plank:
                        costAmount -= (int)GameController.reduceCostCraftingPlanksModifier;
                        break;
                        
                    case InventoryItem.ResourceType.Brick:
                        costAmount -= (int)GameController.reduceCostCraftingBricksModifier;
                        break;
                }
            }
            
            switch (resourceCost.resource.resourceType)
            {
                case InventoryItem.ResourceType.Water:
                    if (!player.inventory.HasWaterAmount(costAmount)) return false;
                    break;
                    
                case InventoryItem.ResourceType.Wood:
                    if (!player.inventory.HasWoodAmount(costAmount)) return false;
                    break;
                        
                case InventoryItem.ResourceType.Plank:
                    if (!player.inventory.HasPlankAmount(costAmount)) return false;
                    break;
                        
                case InventoryItem.ResourceType.SoulPlank:
                    if (!player.inventory.HasSoulPlankAmount(costAmount)) return false;
                    break;
                        
                case InventoryItem.ResourceType.Stone:
                    if (!player.inventory.HasStoneAmount(costAmount)) return false;
                    break;
                        
                case InventoryItem.ResourceType.Brick:
                    if (!player.inventory.HasBrickAmount(costAmount)) return false;
                    break;
                        
                case InventoryItem.ResourceType.SoulBrick:
                    if (!player.inventory.HasSoulBrickAmount(costAmount)) return false;
                    break;
                        
                case InventoryItem.ResourceType.CommonBait:
                    if (!player.inventory.HasCommonBaitAmount(costAmount)) return false;
                    break;
                        
                case InventoryItem.ResourceType.UncommonBait:
                    if (!player.inventory.HasUncommonBaitAmount(costAmount)) return false;
                    break;
                        
                case InventoryItem.ResourceType.RareBait:
                    if (!player.inventory.HasRareBaitAmount(costAmount)) return false;
                    break;  
                        
                case InventoryItem.ResourceType.Currency:
                    if (!GameController.HasEnoughCurrency(costAmount)) return false;
                    break;   
                        
                case InventoryItem.ResourceType.SoulDust:
                    if (!player.inventory.HasSoulDustAmount(costAmount)) return false;
                    break;
                        
                case InventoryItem.ResourceType.SoulScrap:
                    if (!player.inventory.HasSoulScrapAmount(costAmount)) return false;
                    break;
            }

            return true;
        }

        public bool HasEnoughVegetable(VegetableCost vegetableCost)
        {
            Player.PlayerController player = _alchemyController.hud_Controller.playerAssociated;

            // Builds a one-unit seed or vegetable item only as a lookup key for the inventory
            // count, then compares that count with the reduced cost.
            return player.inventory.HowMuchAmountHasOfThisItem(vegetableCost.isSeed ? GameController.GetSeedInventoryItem(vegetableCost.vegetable, 1) : GameController.GetVegetableInventoryItem(vegetableCost.vegetable, 1)) >= GetCostAmount(vegetableCost);
        }
        
        

        #endregion

        /// <summary>
        /// Subtracts the permanent alchemy boon, truncated to int. Currency never drops below 1,
        /// and other resources never drop below 0. Examples: amount 5 with boon 2 gives 3; a
        /// currency amount of 1 with boon 2 gives 1; a wood amount of 1 with boon 2 gives 0.
        /// </summary>
        public int GetCostAmount(ResourceCost cost)
        {
            int costWithModifier = cost.amount - (int)GameController.GetPermanentBoonValue(BuffModifierType.Perm_ReducedAlchemyCost);
            if (cost.resource.resourceType == InventoryItem.ResourceType.Currency && costWithModifier < 1) return 1;
            return costWithModifier < 0 ? 0 : cost.amount - (int)GameController.GetPermanentBoonValue(BuffModifierType.Perm_ReducedAlchemyCost);
        }
        
        /// <summary>
        /// Vegetable costs use the meta-progression save's reduction directly and are floored at 0.
        /// Example: amount 3 with a modifier of 1 gives 2.
        /// </summary>
        public int GetCostAmount(VegetableCost cost)
        {
            return cost.amount - SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.permanentReducedAlchemyCostModifier < 0 ? 0 : cost.amount - (int)SaveStateBehaviour.instance.metaProgressionSave.metaProgressionSerializable.permanentReducedAlchemyCostModifier;
        }

        #endregion
}
