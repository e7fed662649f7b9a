/*
 * Holds one player's stats and works out the values the rest of the game asks for: thirst costs
 * for each field action, movement and attack speed, the morning thirst change and experience
 * progress. Most getters also read live GameController state (permanent boons, game mode, biome
 * weather, time of day), so their results can change while this object stays the same. Thirst
 * changes through IncreaseCurrentThirstForBlood, DecreaseCurrentThirstForBlood,
 * SetCurrentThirstForBlood and SetThirstToMax, and the first, third and fourth of these can also
 * start the debt tutorial or raise the debt flag. AddExperience drives levelling and recurses with
 * leftover experience; the Default class keeps its level here, while other classes keep theirs in
 * GameController. GetSerializablePlayerInformation and DeserializePlayer copy this state to and
 * from the save record.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Player
{
    /// <summary>
    /// Serializable lets Unity show and store the public fields of this plain class when a
    /// component holds it.
    /// </summary>
    [Serializable]
    public class Player
    {
        /// <summary>
        /// Passed to GameController.LevelUpClass when a non-Default class levels up; the save
        /// methods do not write it.
        /// </summary>
        public PlayerController playerController;

        [Header("Vitals")] [Space(20)] public string characterName;
        public int baseDamage;
        public int currentDamage;
        public float attacksPerSecond;
        public float movementSpeed;
        /// <summary>
        /// GetMaxWithDebt returns these two added together, which is 120 with these defaults; the
        /// thirst checks below compare against a literal 100 instead.
        /// </summary>
        public int maxThirstForBlood = 100;
        public int debtThirstForBlood = 20;
        /// <summary>
        /// The increase and decrease methods keep this between 0 and 100, but
        /// SetCurrentThirstForBlood stores whatever value it is given.
        /// </summary>
        public int currentThirstForBlood;
        public int playerLevel;
        public int experiencePoints;
        /// <summary>
        /// For the Default class, experienceCurrentLevel counts up what was gained in this level
        /// while experienceToNextLevel counts down what is still missing, so their sum stays the
        /// size of the level.
        /// </summary>
        public int experienceCurrentLevel;
        public int experienceToNextLevel;
        /// <summary>
        /// Default gains one point per level-up up to the unlocked skill level; DeserializePlayer
        /// uses a nonzero count to flag a point to spend.
        /// </summary>
        public int skillPoints;
        public int attackId;
        public int secondaryAttackId;

        /// <summary>
        /// Base thirst costs. Each matching Get...Cost method subtracts the reduced-hunger boon and
        /// halves the result in Pacifist mode before it is used.
        /// </summary>
        public int plantThirstCost = 5;
        /// <summary>
        /// Has no initializer, so harvesting costs 0 unless a value is set in the inspector or
        /// loaded from a save.
        /// </summary>
        public int harvestThirstCost;
        public int collectResourceThirstCost = 5;
        public int cleanFieldThirstCost = 5;
        public int morningThirstIncrease = 20;
        public int prepareFieldThirstCost = 10;
        public int waterCropThirstCost = 5;
        /// <summary>
        /// Default keeps its level and skill points in this object; every other class uses
        /// GameController's per-class records and also gets the class boons on movement speed and
        /// experience.
        /// </summary>
        public ClassType currentClassType = ClassType.Zoologist;
        /// <summary>
        /// Skill ids the player owns; PlayerHasSkill searches this list element by element.
        /// </summary>
        public List<int> idSkills;

        /// <summary>
        /// Indexed in parallel with the x and z position lists, and RemoveTrap removes the same
        /// index from all three. Only the positions are saved, not these objects.
        /// </summary>
        public List<GameObject> playerTraps;

        //Position of the traps for the map
        public List<float> xPositionPlayerTraps;
        public List<float> zPositionPlayerTraps;

        [Header("Visuals")] [Space(20)] public Sprite idleDay;
        public Sprite moveDay;
        public Sprite plantDay;
        public Sprite idleNight;
        public Sprite moveNight;
        public Sprite attack1Night;
        public Sprite attack2Night;
        public Sprite voltaireSkeleton;
        public GameObject levelUpAnim;
        /// <summary>
        /// Percent passed to FaintPlayer. It rises by 25 each time thirst gain is attempted at the
        /// cap, going 0, 25, 50, 75, 100, and stops rising once it reaches 100.
        /// </summary>
        public int chanceToFaint;

        /// <summary>
        /// attackSpeedModifier is a fraction added on top of attacksPerSecond, so 0.25 means 25%
        /// more attacks.
        /// </summary>
        [Header("Modifiers")] [Space(20)] public float attackSpeedModifier;
        public float movementSpeedModifier;

        public bool doubleDamageAttack;
        public bool movementSpeedVegetableBuff;
        public int lastEatenVegetable = -1;
        public bool midnightSnack;
        public bool veggieLover;
        public int consecutiveTimesEatingTheSameVegetable;

        public bool meleeVeggiePetActive;
        public bool rangedVeggiePetActive;

        /// <summary>
        /// Level 0 needs 200 experience; every later level's requirement is set by the formula in
        /// AddExperience.
        /// </summary>
        public Player()
        {
            playerLevel = 0;
            experienceToNextLevel = 200;
            experienceCurrentLevel = 0;
        }

        /// <summary>
        /// With the defaults this is 100 + 20 = 120.
        /// </summary>
        public int GetMaxWithDebt()
        {
            return maxThirstForBlood + debtThirstForBlood;
        }

        public int GetCurrentThirstForBlood()
        {
            return currentThirstForBlood;
        }

        /// <summary>
        /// Subtracts the permanent reduced-hunger boon, truncated to an int, and floors the result
        /// at zero; Pacifist mode then halves it, rounding up. With cost 5 and boon 2 the result is
        /// 3, or 2 in Pacifist (ceil of 1.5); with boon 7 the result is 0. Every Get...Cost method
        /// below follows the same steps.
        /// </summary>
        public int GetPlantCost()
        {
            int planting = plantThirstCost;
            if (planting - (int) GameController.GetPermanentBoonValue(BuffModifierType.Perm_ReducedHungerCost) < 0)
            {
                planting = 0;
            }
            else
            {
                planting -= (int) GameController.GetPermanentBoonValue(BuffModifierType.Perm_ReducedHungerCost);
            }

            return GameController.GameMode == GameMode.Pacifist? Mathf.CeilToInt(planting / 2f) : planting;
        }

        /// <summary>
        /// Same steps as GetPlantCost. With the default harvest cost of 0, the result is 0 in every
        /// mode.
        /// </summary>
        public int GetHarvestCost()
        {
            int harvest = harvestThirstCost;
            if (harvest - (int) GameController.GetPermanentBoonValue(BuffModifierType.Perm_ReducedHungerCost) < 0)
            {
                harvest = 0;
            }
            else
            {
                harvest -= (int) GameController.GetPermanentBoonValue(BuffModifierType.Perm_ReducedHungerCost);
            }

            return GameController.GameMode == GameMode.Pacifist ? Mathf.CeilToInt(harvest / 2f) : harvest;
        }
        
        public int GetDebtThirstForBlood()
        {
            return debtThirstForBlood;
        }

        public int GetMaxThirstForBlood()
        {
            return maxThirstForBlood;
        }

        /// <summary>
        /// Subtracts the after-night modifier, truncated to an int, then halves with integer
        /// division when midnightSnack is set: base 20 with modifier 3 gives 17, or 8 with the
        /// snack. Nothing floors the result, so a modifier above the base gives a negative number.
        /// </summary>
        public int GetMorningThirstIncrease()
        {
            int morningIncrease = morningThirstIncrease;
            morningIncrease -= (int) GameController.reduceHungerAfterNightModifier;

            if (midnightSnack) return morningIncrease / 2;

            return morningIncrease;
        }

        /// <summary>
        /// Returns the after-night modifier as an int, plus 10 when midnightSnack is set: modifier
        /// 3 gives 3, or 13 with the snack. The snack therefore raises this value and also halves
        /// GetMorningThirstIncrease.
        /// </summary>
        public int GetMorningThirstDecrease()
        {
            var thirstDelta = GameController.reduceHungerAfterNightModifier;
            if (midnightSnack) return (int) thirstDelta + 10;

            return (int) thirstDelta;
        }

        /// <summary>
        /// Adds the modifier as a fraction of the base: 2 attacks per second with modifier 0.25
        /// gives 2.5.
        /// </summary>
        public float GetAttackSpeed()
        {
            float attackSpeedValue = attacksPerSecond + attacksPerSecond * attackSpeedModifier;
            return attackSpeedValue;
        }

        /// <summary>
        /// Same steps as GetPlantCost, starting from collectResourceThirstCost.
        /// </summary>
        public int GetCollectResourceCost()
        {
            int collectResources = collectResourceThirstCost;
            if (collectResources - (int) GameController.GetPermanentBoonValue(BuffModifierType.Perm_ReducedHungerCost) < 0)
            {
                collectResources = 0;
            }
            else
            {
                collectResources -= (int) GameController.GetPermanentBoonValue(BuffModifierType.Perm_ReducedHungerCost);
            }

            return GameController.GameMode == GameMode.Pacifist ? Mathf.CeilToInt(collectResources / 2f) : collectResources;
        }

        /// <summary>
        /// Same steps as GetPlantCost, starting from cleanFieldThirstCost.
        /// </summary>
        public int GetCleanFieldThirstCost()
        {
            int cleanField = cleanFieldThirstCost;
            if (cleanField - (int) GameController.GetPermanentBoonValue(BuffModifierType.Perm_ReducedHungerCost) < 0)
            {
                cleanField = 0;
            }
            else
            {
                cleanField -= (int) GameController.GetPermanentBoonValue(BuffModifierType.Perm_ReducedHungerCost);
            }

            return GameController.GameMode == GameMode.Pacifist ? Mathf.CeilToInt(cleanField / 2f) : cleanField;
        }

        /// <summary>
        /// Same steps as GetPlantCost, starting from prepareFieldThirstCost: with 10 and boon 2 the
        /// result is 8, or 4 in Pacifist.
        /// </summary>
        public int GetPrepareFieldThirstCost()
        {
            int prepareField = prepareFieldThirstCost;
            if (prepareField - (int) GameController.GetPermanentBoonValue(BuffModifierType.Perm_ReducedHungerCost) < 0)
            {
                prepareField = 0;
            }
            else
            {
                prepareField -= (int) GameController.GetPermanentBoonValue(BuffModifierType.Perm_ReducedHungerCost);
            }

            return GameController.GameMode == GameMode.Pacifist ? Mathf.CeilToInt(prepareField / 2f) : prepareField;
        }

        /// <summary>
        /// Same steps as GetPlantCost, starting from waterCropThirstCost.
        /// </summary>
        public int GetWaterCropThirstCost()
        {
            int waterCrop = waterCropThirstCost;
            if (waterCrop - (int) GameController.GetPermanentBoonValue(BuffModifierType.Perm_ReducedHungerCost) < 0)
            {
                waterCrop = 0;
            }
            else
            {
                waterCrop -= (int) GameController.GetPermanentBoonValue(BuffModifierType.Perm_ReducedHungerCost);
            }

            return GameController.GameMode == GameMode.Pacifist ? Mathf.CeilToInt(waterCrop / 2f) : waterCrop;
        }
        
        /// <summary>
        /// Starts from a fixed 5 rather than a field, so the save record holds no fishing cost;
        /// after that, the GetPlantCost steps apply.
        /// </summary>
        public int GetFishingCost()
        {
            int fishing = 5;
            if (fishing - (int) GameController.GetPermanentBoonValue(BuffModifierType.Perm_ReducedHungerCost) < 0)
            {
                fishing = 0;
            }
            else
            {
                fishing -= (int) GameController.GetPermanentBoonValue(BuffModifierType.Perm_ReducedHungerCost);
            }

            return GameController.GameMode == GameMode.Pacifist ? Mathf.CeilToInt(fishing / 2f) : fishing;
        }
        
        /// <summary>
        /// Starts from a fixed 5, the same as GetFishingCost, and then follows the GetPlantCost
        /// steps.
        /// </summary>
        public int GetDigCost()
        {
            int dig = 5;
            if (dig - (int) GameController.GetPermanentBoonValue(BuffModifierType.Perm_ReducedHungerCost) < 0)
            {
                dig = 0;
            }
            else
            {
                dig -= (int) GameController.GetPermanentBoonValue(BuffModifierType.Perm_ReducedHungerCost);
            }

            return GameController.GameMode == GameMode.Pacifist ? Mathf.CeilToInt(dig / 2f) : dig;
        }
        
        /// <summary>
        /// Starts from a fixed 5, the same as GetFishingCost, and then follows the GetPlantCost
        /// steps.
        /// </summary>
        public int GetPlaceTrapThirstCost()
        {
            int placeTrap = 5;
            if (placeTrap - (int) GameController.GetPermanentBoonValue(BuffModifierType.Perm_ReducedHungerCost) < 0)
            {
                placeTrap = 0;
            }
            else
            {
                placeTrap -= (int) GameController.GetPermanentBoonValue(BuffModifierType.Perm_ReducedHungerCost);
            }

            return GameController.GameMode == GameMode.Pacifist ? Mathf.CeilToInt(placeTrap / 2f) : placeTrap;
        }

        /// <summary>
        /// Order matters: the global multiplier first, then +5 from the vegetable buff, then the
        /// class boon (not for Default), then +10% under a Blood Moon. With 28, multiplier 1, buff
        /// on, boon 1 and a Blood Moon: (28+5)*1.1 = 36.3.
        /// </summary>
        public float GetMovementSpeed()
        {
            float movementSpeedValue = movementSpeed * GameController.movementSpeedModifier;
            if (movementSpeedVegetableBuff) movementSpeedValue += 5;

            if (currentClassType != ClassType.Default)
            {
                movementSpeedValue *= GameController.GetPermanentBoonValue(BuffModifierType.Perm_ClassMovementSpeed);
            }

            // The null check lets this run before any biome is set; when there is no biome, no
            // weather bonus applies.
            if (GameController.currentBiome != null && GameController.currentBiome.weather.type == WeatherType.BloodMoon)
            {
                movementSpeedValue += movementSpeedValue * 0.1f;
            }

            return movementSpeedValue;
        }

        /// <summary>
        /// Multiplies the stored base, so calls must alternate with SetMovementSpeedDay: 28 becomes
        /// 42 and then back to 28, but two night calls in a row give 63, and one day call then only
        /// brings it back to 42.
        /// </summary>
        public void SetMovementSpeedNight()
        {
            movementSpeed *= 1.5f;
        }

        /// <summary>
        /// Undoes exactly one SetMovementSpeedNight call by dividing by the same factor.
        /// </summary>
        public void SetMovementSpeedDay()
        {
            movementSpeed /= 1.5f;
        }

        /// <summary>
        /// True once thirst has reached the 100 cap; IsOnMaxDebt uses the same test.
        /// </summary>
        public bool IsOnDebt()
        {
            return currentThirstForBlood >= 100;
        }

        public bool IsOnMaxDebt()
        {
            return currentThirstForBlood >= 100;
        }

        /// <summary>
        /// Stores the value without clamping, then runs the same one-time debt tutorial check as
        /// IncreaseCurrentThirstForBlood. Unlike that method, it raises GameController.isOnDebt at
        /// 100 or more at any time of day. Nothing in this file clears the flag.
        /// </summary>
        public void SetCurrentThirstForBlood(int value)
        {
            currentThirstForBlood = value;

            // finishedTutorialDebt lives in the save state, so the tutorial starts at most once
            // per save, the first time thirst reaches 90.
            if (currentThirstForBlood >= 90 && !SaveStateBehaviour.instance.gameStateSave.finishedTutorialDebt)
            {
                SaveStateBehaviour.instance.gameStateSave.finishedTutorialDebt = true;
                GameController.gameControllerBehaviour.StartDebtTutorial();
            }

            if (IsOnMaxDebt()) GameController.isOnDebt = true;
        }
        
        /// <summary>
        /// Sets thirst to the 100 cap, so the following check always raises the debt flag.
        /// </summary>
        public void SetThirstToMax()
        {
            currentThirstForBlood = 100;

            if (IsOnMaxDebt()) GameController.isOnDebt = true;
        }

        /// <summary>
        /// Does nothing while the time is Night. At 100, a positive gain leaves thirst unchanged,
        /// raises the faint chance and asks GameController to faint the player. Below 100, the gain
        /// is added and capped at 100, and a warning appears when the new value crosses 70, 80 or
        /// 90.
        /// </summary>
        public void IncreaseCurrentThirstForBlood(int value, PlayerController playerController)
        {
            if (GameController.currentTime == (int)TimePeriod.Night) return;

            int previousThirst = currentThirstForBlood;

            // Fainting needs both a positive value and thirst at exactly 100; a zero or negative
            // value at 100 takes the else branch, so 100 with -5 becomes 95.
            if (currentThirstForBlood == 100 && value > 0)
            {
                // The check comes before the add, so the chance passes 0, 25, 50, 75 and 100 and
                // then stops.
                if (chanceToFaint < 100)
                {
                    chanceToFaint += 25;
                }

                GameController.gameControllerBehaviour.FaintPlayer(playerController, chanceToFaint);
            }
            else
            {
                if (currentThirstForBlood + value >= 100f)
                {
                    currentThirstForBlood = 100;
                }
                else
                {
                    currentThirstForBlood += value;
                }

                // The else-if chain shows at most one warning per call: going from 65 to 95
                // crosses all three thresholds, but only the 70 branch runs.
                if (previousThirst < 70 && currentThirstForBlood >= 70)
                {
                    GameController.gameControllerBehaviour.ShowWarningOnScreen(playerController,
                        currentThirstForBlood);
                }
                else if (previousThirst < 80 && currentThirstForBlood >= 80)
                {
                    GameController.gameControllerBehaviour.ShowWarningOnScreen(playerController,
                        currentThirstForBlood);
                }
                else if (previousThirst < 90 && currentThirstForBlood >= 90)
                {
                    GameController.gameControllerBehaviour.ShowWarningOnScreen(playerController,
                        currentThirstForBlood);
                }
                else if (currentThirstForBlood > 100)
                {
                    GameController.gameControllerBehaviour.ShowWarningOnScreen(playerController,
                        currentThirstForBlood);
                }
            }

            // Runs after both branches, so a faint attempt at 100 can still start the tutorial if
            // it has not run yet.
            if (currentThirstForBlood >= 90 && !SaveStateBehaviour.instance.gameStateSave.finishedTutorialDebt)
            {
                SaveStateBehaviour.instance.gameStateSave.finishedTutorialDebt = true;
                GameController.gameControllerBehaviour.StartDebtTutorial();
            }

            // Here the debt flag is raised only when GameController.currentTime is 0, unlike in
            // SetCurrentThirstForBlood.
            if (IsOnMaxDebt() && GameController.currentTime == 0) GameController.isOnDebt = true;
        }

        /// <summary>
        /// Subtracts and floors the result at 0, so 10 minus 15 gives 0; it triggers no warnings,
        /// tutorial or debt flag change.
        /// </summary>
        public void DecreaseCurrentThirstForBlood(int value, PlayerController playerController)
        {
            currentThirstForBlood -= value;
            if (currentThirstForBlood < 0) currentThirstForBlood = 0;
        }

        /// <summary>
        /// Fresh experience is scaled once: times 10 in BossRush, then by the global xpModifier,
        /// then by the class boon for non-Default classes. Recursive calls pass addingDifference
        /// true so leftovers are not scaled again. A gain that finishes a level is split: the
        /// level-up uses what was needed, and the remainder is fed back in, so one call can climb
        /// several levels.
        /// </summary>
        public void AddExperience(int value, bool canOpenLevelUpPopup = true, bool addingDifference = false)
        {
            if (GameController.GameMode == GameMode.BossRush && !addingDifference) value *= 10;

            //Get Xp Modifier (incense)
            if (!addingDifference)
            {
                // Each multiplication truncates to an int: 15 with modifier 1.5 gives 22.
                value = (int)(value * GameController.xpModifier);
                if (currentClassType != ClassType.Default)
                {
                    value = (int) (value * GameController.GetPermanentBoonValue(BuffModifierType
                        .Perm_ClassExperienceGained));
                }
            }

            if (currentClassType == ClassType.Default)
            {
                // Default gains stop at the unlocked skill level; the experience is discarded.
                if (playerLevel >= GameController.gameControllerBehaviour.skillLevelUnlocked) return;

                // experienceToNextLevel holds what is still missing for this level, so a gain of
                // exactly that amount also levels up.
                if (value >= experienceToNextLevel)
                {
                    GameController.gameControllerBehaviour.soundController.PlayLevelUp(this);
                    int remainingExperience = value - experienceToNextLevel;
                    experiencePoints += experienceToNextLevel;
                    playerLevel++;

                    // Skill points stop once the new level passes the unlocked skill level.
                    if (playerLevel <= GameController.gameControllerBehaviour.skillLevelUnlocked)
                    {
                        skillPoints++;
                    }

                    // The per-level experience unit; levels not listed in the switch use 250. The
                    // new requirement is the unit times (new level + 1): reaching level 3 needs
                    // 250 * 4 = 1000, and reaching level 10 outside BossRush needs 350 * 11 =
                    // 3850.
                    int playerCurrentLevel = 250;
                    // The BossRush table starts its higher units at level 12, and the normal table
                    // at level 10; levels 20 and above fall back to 250.
                    if (GameController.GameMode == GameMode.BossRush)
                    {
                        switch (playerLevel)
                        {
                            case 12:
                                playerCurrentLevel = 450;
                                break;
                            case 13:
                                playerCurrentLevel = 550;
                                break;
                            case 14:
                                playerCurrentLevel = 650;
                                break;
                            case 15:
                                playerCurrentLevel = 700;
                                break;
                            case 16:
                                playerCurrentLevel = 1000;
                                break;
                            case 17:
                                playerCurrentLevel = 1250;
                                break;
                            case 18:
                                playerCurrentLevel = 1500;
                                break;
                            case 19:
                                playerCurrentLevel = 1750;
                                break;
                        }
                    }
                    else
                    {
                        switch (playerLevel)
                        {
                            case 10:
                                playerCurrentLevel = 350;
                                break;
                            case 11:
                                playerCurrentLevel = 450;
                                break;
                            case 12:
                                playerCurrentLevel = 550;
                                break;
                            case 13:
                                playerCurrentLevel = 650;
                                break;
                            case 14:
                                playerCurrentLevel = 750;
                                break;
                            case 15:
                                playerCurrentLevel = 1000;
                                break;
                            case 16:
                                playerCurrentLevel = 1250;
                                break;
                            case 17:
                                playerCurrentLevel = 1500;
                                break;
                            case 18:
                                playerCurrentLevel = 1750;
                                break;
                            case 19:
                                playerCurrentLevel = 2000;
                                break;
                        }
                    }

                    experienceToNextLevel = playerCurrentLevel * (playerLevel + 1);
                    experienceCurrentLevel = 0;
                    // From level 0 needing 200, a gain of 250 reaches level 1, sets the need to
                    // 500, and this call then adds the 50 left over, leaving 450 needed and 50
                    // current. The recursion runs before the unlock, popup, skill point and
                    // achievement steps below, so those steps in this outer call see the level
                    // reached by the whole gain.
                    AddExperience(remainingExperience, canOpenLevelUpPopup, true);
                    GameController.UnlockSkillTreeLevels(this);

                    // During a night with enemies still spawned, the popup is queued through
                    // SetWaitForOpenLevelUpPopup instead of opening at once.
                    if (GameController.currentTime == (int)TimePeriod.Night && GameController.enemiesSpawned != null &&
                        GameController.enemiesSpawned.Count > 0)
                        canOpenLevelUpPopup = false;

                    if (canOpenLevelUpPopup)
                    {
                        GameController.OpenLevelUpPopUp(this);
                    }
                    else
                    {
                        GameController.SetWaitForOpenLevelUpPopup(this);
                    }
                    

                    if (playerLevel <= GameController.gameControllerBehaviour.skillLevelUnlocked)
                    {
                        GameController.PlayerHasSkillPointToUse(true, this);
                    }

                    //Achievements
                    switch (playerLevel)
                    {
                        case 10:
                            SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.REACH_10);
                            break;
                        case 20:
                            SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.REACH_20);
                            break;
                    }
                }
                else
                {
                    // Not enough to level up: the gain moves from the countdown into the per-level
                    // and total counters.
                    experienceCurrentLevel += value;
                    experienceToNextLevel -= value;
                    experiencePoints += value;
                }
            }
            else
            {
                // Other classes keep their level and experience in GameController rather than
                // in this record.
                int classCurrentLevel = GameController.GetCurrentClassLevel(currentClassType);
                // Class gains are discarded once the class level reaches the unlocked skill level
                // or the class is at its final level.
                if (classCurrentLevel >= GameController.gameControllerBehaviour.skillLevelUnlocked) return;
                if (GameController.ReachedFinalLevel(currentClassType, classCurrentLevel)) return;

                int classExperienceToNextLevel =
                    GameController.databasesController.GetClassExperienceToNextLevel(currentClassType,
                        classCurrentLevel);
                int totalExperience = GameController.GetCurrentClassCurrentExperience(currentClassType);
                // difference is what the class still needs: with 1000 required and 700 held, it is
                // 300, so a gain of 400 levels the class up and recurses with 100.
                int difference = classExperienceToNextLevel - totalExperience;
                if (value >= difference)
                {
                    GameController.gameControllerBehaviour.soundController.PlayLevelUp(this);
                    GameController.LevelUpClass(currentClassType, playerController);
                    int remaining = value - difference;
                    AddExperience(remaining, true,
                        true); //We use the old function to check it incase the remaining xp is higher than the experienceToNextLevel of the next level
                }
                else
                {
                    GameController.AddXpToClass(currentClassType, value);
                }
            }

            // Runs once per call, including each recursive call with its leftover value; the early
            // returns skip it.
            GameController.UpdateXpBar(value);
        }

        /// <summary>
        /// Searches the list element by element.
        /// </summary>
        public bool PlayerHasSkill(int id)
        {
            return idSkills.Contains(id);
        }

        /// <summary>
        /// isCoop selects the Coop variant of each sprite from the customization entry; both
        /// branches assign the same eight fields.
        /// </summary>
        public void SetSpritesCustomization(CustomizationDatabaseEntry currentCustomization, bool isCoop)
        {
            if (isCoop)
            {
                idleDay = currentCustomization.idleDayCoop;
                moveDay = currentCustomization.moveDayCoop;
                plantDay = currentCustomization.plantDayCoop;
                idleNight = currentCustomization.idleNightCoop;
                moveNight = currentCustomization.moveNightCoop;
                attack1Night = currentCustomization.attack1NightCoop;
                attack2Night = currentCustomization.attack2NightCoop;
                voltaireSkeleton = currentCustomization.voltaireSkeletonCoop;
            }
            else
            {
                idleDay = currentCustomization.idleDay;
                moveDay = currentCustomization.moveDay;
                plantDay = currentCustomization.plantDay;
                idleNight = currentCustomization.idleNight;
                moveNight = currentCustomization.moveNight;
                attack1Night = currentCustomization.attack1Night;
                attack2Night = currentCustomization.attack2Night;
                voltaireSkeleton = currentCustomization.voltaireSkeleton;
            }
        }


        /// <summary>
        /// The trap's index in playerTraps is used to drop the matching x and z positions, so the
        /// three lists must keep the same length and order. A trap that is not in the list is
        /// ignored.
        /// </summary>
        public void RemoveTrap(GameObject trap)
        {
            if (!playerTraps.Contains(trap)) return;
            var index = playerTraps.IndexOf(trap);
            playerTraps.RemoveAt(index);

            xPositionPlayerTraps.RemoveAt(index);
            zPositionPlayerTraps.RemoveAt(index);
        }

        /// <summary>
        /// Copies the skill ids and trap positions into new lists, so later changes to this player
        /// do not alter the returned record. Movement speed is written as a fixed 28 rather than
        /// the current field; the trap objects, sprites and playerController are not written.
        /// </summary>
        public PlayerInformationSerializable GetSerializablePlayerInformation()
        {
            PlayerInformationSerializable serializablePlayer = new PlayerInformationSerializable
            {
                characterName = characterName,
                baseDamage = baseDamage,
                currentDamage = currentDamage,
                attacksPerSecond = attacksPerSecond,
                movementSpeed = 28,
                currentThirstForBlood = currentThirstForBlood,
                maxThirstForBlood = maxThirstForBlood,
                debtThirstForBlood = debtThirstForBlood,
                playerLevel = playerLevel,
                experiencePoints = experiencePoints,
                experienceCurrentLevel = experienceCurrentLevel,
                experienceToNextLevel = experienceToNextLevel,
                skillPoints = skillPoints,
                attackId = attackId,
                secondaryAttackId = secondaryAttackId,
                harvestThirstCost = harvestThirstCost,
                plantThirstCost = plantThirstCost,
                collectResourceThirstCost = collectResourceThirstCost,
                cleanFieldThirstCost = cleanFieldThirstCost,
                morningThirstIncrease = morningThirstIncrease,
                prepareFieldThirstCost = prepareFieldThirstCost,
                waterCropThirstCost = waterCropThirstCost,
                attackSpeedModifier = attackSpeedModifier,
                movementSpeedModifier = movementSpeedModifier,
                idSkills = new List<int>(),
                xPositionTraps = new List<float>(),
                zPositionTraps = new List<float>(),
                doubleDamageAttack = doubleDamageAttack,
                movementSpeedVegetableBuff = movementSpeedVegetableBuff,
                lastEatenVegetable = lastEatenVegetable,
                consecutiveTimesEatingTheSameVegetable = consecutiveTimesEatingTheSameVegetable,
                chanceToFaint = chanceToFaint,
                midnightSnack = midnightSnack,
                veggieLover = veggieLover,
                meleeVeggiePetActive = meleeVeggiePetActive,
                rangedVeggiePetActive = rangedVeggiePetActive,
                currentClass = currentClassType
            };

            foreach (var skill in idSkills)
            {
                serializablePlayer.idSkills.Add(skill);
            }

            foreach (var value in xPositionPlayerTraps)
            {
                serializablePlayer.xPositionTraps.Add(value);
            }

            foreach (var value in zPositionPlayerTraps)
            {
                serializablePlayer.zPositionTraps.Add(value);
            }

            return serializablePlayer;
        }

        /// <summary>
        /// Overwrites every saved field and rebuilds the three lists as fresh copies of the
        /// record's lists; playerTraps is not touched here.
        /// </summary>
        public void DeserializePlayer(PlayerInformationSerializable serializablePlayer)
        {
            characterName = serializablePlayer.characterName;
            baseDamage = serializablePlayer.baseDamage;
            currentDamage = serializablePlayer.currentDamage;
            attacksPerSecond = serializablePlayer.attacksPerSecond;
            movementSpeed = serializablePlayer.movementSpeed;
            currentThirstForBlood = serializablePlayer.currentThirstForBlood;
            maxThirstForBlood = serializablePlayer.maxThirstForBlood;
            debtThirstForBlood = serializablePlayer.debtThirstForBlood;
            playerLevel = serializablePlayer.playerLevel;
            experiencePoints = serializablePlayer.experiencePoints;
            experienceCurrentLevel = serializablePlayer.experienceCurrentLevel;
            experienceToNextLevel = serializablePlayer.experienceToNextLevel;
            skillPoints = serializablePlayer.skillPoints;
            attackId = serializablePlayer.attackId;
            secondaryAttackId = serializablePlayer.secondaryAttackId;
            harvestThirstCost = serializablePlayer.harvestThirstCost;
            plantThirstCost = serializablePlayer.plantThirstCost;
            collectResourceThirstCost = serializablePlayer.collectResourceThirstCost;
            cleanFieldThirstCost = serializablePlayer.cleanFieldThirstCost;
            morningThirstIncrease = serializablePlayer.morningThirstIncrease;
            prepareFieldThirstCost = serializablePlayer.prepareFieldThirstCost;
            waterCropThirstCost = serializablePlayer.waterCropThirstCost;
            attackSpeedModifier = serializablePlayer.attackSpeedModifier;
            movementSpeedModifier = serializablePlayer.movementSpeedModifier;

            doubleDamageAttack = serializablePlayer.doubleDamageAttack;

            movementSpeedVegetableBuff = serializablePlayer.movementSpeedVegetableBuff;
            lastEatenVegetable = serializablePlayer.lastEatenVegetable;
            consecutiveTimesEatingTheSameVegetable = serializablePlayer.consecutiveTimesEatingTheSameVegetable;

            chanceToFaint = serializablePlayer.chanceToFaint;

            veggieLover = serializablePlayer.veggieLover;
            midnightSnack = serializablePlayer.midnightSnack;
            meleeVeggiePetActive = serializablePlayer.meleeVeggiePetActive;
            rangedVeggiePetActive = serializablePlayer.rangedVeggiePetActive;

            currentClassType = serializablePlayer.currentClass;

            // New lists are made here, so the record's own lists are not shared with this player.
            idSkills = new List<int>();
            foreach (var currentId in serializablePlayer.idSkills)
            {
                idSkills.Add(currentId);
            }

            xPositionPlayerTraps = new List<float>();
            foreach (var value in serializablePlayer.xPositionTraps)
            {
                xPositionPlayerTraps.Add(value);
            }

            zPositionPlayerTraps = new List<float>();
            foreach (var value in serializablePlayer.zPositionTraps)
            {
                zPositionPlayerTraps.Add(value);
            }

            GameController.UpdateXpBar(0);
            // Only Default uses the per-player skill points; other classes keep their points in
            // GameController.
            if (currentClassType == ClassType.Default)
            {
                GameController.PlayerHasSkillPointToUse(skillPoints != 0, this);
            }
        }
    }
}
