/*
 * Turns chosen skills into live player modifiers, reverts them, and rebuilds the skill tree.
 * SetSkillsModifiers reads one skill entry and, by its skill effect category, swaps attacks, adds
 * to counters, sets feature flags, turns on passive objects or spawns followers.
 * ClearSkillModifiers undoes the modifier state: it restores the first two attacks in the attack
 * database, zeroes the counters, clears the flags, hides aura, laser and trail objects, and
 * destroys tracked followers. ResetSkillTree empties the skill list, refunds points and then calls
 * ClearSkillModifiers. Modifiers stack across calls, so repeated skills add up until the next
 * clear.
 */
using System.Collections.Generic;
using System.Linq;
using Database.Scripts;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Serialization;

namespace Player
{
    public partial class PlayerController : MonoBehaviour
    {
        /// <summary>
        /// Applies one skill on top of whatever is already active. Counters grow with `+=` and
        /// flags only turn on here, so applying two skills that each add one extra melee attack
        /// leaves the counter at 2. Only ClearSkillModifiers brings values back down.
        /// </summary>
        private void SetSkillsModifiers(SkillDatabaseEntry skill)
        {
            // Each category reads its own subset of effect changes. A change listed under the
            // wrong category is ignored, for example ReduceCooldown is only handled for the
            // secondary attack.
            switch (skill.skillEffect)
            {
                case SkillEffect.ChangePrimaryAttack:
                    // A skill may list several effect changes, and every matching branch below
                    // runs in turn. Any only tests membership, so listing a change twice still
                    // applies it once.
                    if (skill.effectChange.Any(x => x == EffectChange.ChangeAttack))
                    {
                        ChangePrimaryAttack(skill.newAttack);
                    }

                    if (skill.effectChange.Any(x => x == EffectChange.IncreaseSize))
                    {
                        IncreasePrimarySize(skill.value);
                    }

                    if (skill.effectChange.Any(x => x == EffectChange.IncreaseLifeSpan))
                    {
                        IncreasePrimaryLifeSpan(skill.value);
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.AddMeleeAttack))
                    {
                        // The count is the skill value cast to int. If the value has a fraction,
                        // the cast drops it, so 1.9 adds 1 extra attack.
                        _numberOfExtraMeleeAttacks += (int)skill.value;
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.AddProjectileRanged))
                    {
                        _numberOfExtraPrimaryRangedAttacks += (int)skill.value;
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.MeleeInCross))
                    {
                        _meleeInCross = true;
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.RangedProjectileExplodeOnHit))
                    {
                        _rangedProjectileExplodeOnHit = true;
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.RangedProjectilesPiercing))
                    {
                        _rangedProjectilePiercing = true;
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.MeleeInLine))
                    {
                        _meleeInLine = true;
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.Add2HorizontalMelee))
                    {
                        _2HorizontalMelee = true;
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.Add2VerticalMelee))
                    {
                        _2VerticalMelee = true;
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.AddBackwardsRanged))
                    {
                        _numberOfExtraPrimaryBackwardsRangedAttacks += (int)skill.value;
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.BackwardsMeleeInLine))
                    {
                        _backwardsMeleeInLine = true;
                    }
                    
                    // Both mastery branches swap the primary attack and set the two mastery flags
                    // to opposite values. If one skill lists both, MeleeMastery runs last and
                    // wins: melee true, ranged false.
                    if (skill.effectChange.Any(x => x == EffectChange.RangedMastery))
                    {
                        ChangePrimaryAttack(skill.newAttack);
                        _meleeMastery = false;
                        _rangedMastery = true;
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.MeleeMastery))
                    {
                        ChangePrimaryAttack(skill.newAttack);
                        _meleeMastery = true;
                        _rangedMastery = false;
                    }
                    
                    // Turns on the laser flag and shows the laser object. ClearSkillModifiers
                    // hides the same object again.
                    if (skill.effectChange.Any(x => x == EffectChange.LaserAttack))
                    {
                        _laserAttack = true;
                        laser.gameObject.SetActive(true);
                        // When a mimic is active, its laser component is pointed at this
                        // controller and camera so the mimic's laser works from this player's
                        // state.
                        if (mimicIsActive)
                        {
                            currentMimicPlayer.laserAttack.playerController = this;
                            currentMimicPlayer.laserAttack.playerCamera = playerCamera;
                        }
                    }

                    break;
                case SkillEffect.ChangeSecondaryAttack:
                    if (skill.effectChange.Any(x => x == EffectChange.ChangeAttack))
                    {
                        ChangeSecondaryAttack(skill.newAttack);
                    }

                    if (skill.effectChange.Any(x => x == EffectChange.IncreaseSize))
                    {
                        IncreaseSecondarySize(skill.value);
                    }

                    if (skill.effectChange.Any(x => x == EffectChange.IncreaseLifeSpan))
                    {
                        IncreaseSecondaryLifeSpan(skill.value);
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.AddProjectileRanged))
                    {
                        _numberOfExtraSecondaryRangedAttacks += (int)skill.value;
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.ReduceCooldown))
                    {
                        // Unlike the attack counters, this modifier adds the raw value with no int
                        // cast, so fractional amounts build up. For example, 0.1 twice gives 0.2.
                        _reduceSkillCooldownModifier += skill.value;
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.PullEnemiesToTheCenter))
                    {
                        _pullEnemiesToTheCenter = true;
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.AddSwarmOfBatsToSkill))
                    {
                        _swarmOfBats = true;
                    }
                    
                    break;
                case SkillEffect.ChangePassive:
                    // Passive skills choose their behaviour by passive effect rather than by the
                    // effect change list. The list is still checked below for SpawnLivingShadow.
                    switch (skill.passiveEffect)
                    {
                        case PassiveEffect.BloodySoil:
                            // These flags are static on GameController, so both players share
                            // them. ClearSkillModifiers only clears them when the other player
                            // does not also own the skill.
                            GameController.bloodySoil = true;
                            break;
                        case PassiveEffect.MidnightSnack:
                            playerInformation.midnightSnack = true;
                            break;
                        case PassiveEffect.Overgrowth:
                            GameController.overgrowth = true;
                            break;
                        case PassiveEffect.VeggieLover:
                            playerInformation.veggieLover = true;
                            break;
                        // Sets both the shared global flag and this player's own flag. The trail
                        // object is shown only when it exists and the player is outside a house.
                        case PassiveEffect.HellfireTrail:
                            GameController.hellfireTrail = true;
                            _hellfireTrailActive = true;
                            if (hellfireTrail != null && !_isInsideHouse)
                            {
                                hellfireTrail.SetActive(true);
                            }

                            // Starts calling SpawnHellfireTrail after 2 seconds and then every 0.1
                            // seconds, which is ten calls per second. Nothing in
                            // ClearSkillModifiers cancels this invoke.
                            InvokeRepeating(nameof(SpawnHellfireTrail), 2, 0.1f);
                            break;
                        case PassiveEffect.FrostbiteAura:
                            // The aura object is shown at once only when the current time equals
                            // the Night period. The ownership flag below is set whatever the time
                            // of day.
                            if (GameController.currentTime == (int)TimePeriod.Night)
                            {
                                frostbiteAura.SetActive(true);
                            }

                            _frostbiteAuraIsActive = true;
                            break;
                        case PassiveEffect.BlazingAura:
                            if (GameController.currentTime == (int)TimePeriod.Night)
                            {
                                blazingAura.SetActive(true);
                            }

                            _blazingAuraIsActive = true;
                            break;
                        case PassiveEffect.HellscreamAura:
                            if (GameController.currentTime == (int)TimePeriod.Night)
                            {
                                hellscreamAura.SetActive(true);
                            }

                            _hellscreamAuraIsActive = true;
                            break;
                        // Doubles the effect on all three aura controllers, including auras whose
                        // skills the player does not own. ClearSkillModifiers calls
                        // ResetDoubleEffect on each of them.
                        case PassiveEffect.DoubleAuraEffectAndSize:
                            frostbiteAura.GetComponent<AuraController>().SetDoubleEffect();
                            blazingAura.GetComponent<AuraController>().SetDoubleEffect();
                            hellscreamAura.GetComponent<AuraController>().SetDoubleEffect();
                            break;
                    }

                    // Spawns the living shadow immediately, once for each time this skill is
                    // applied.
                    if (skill.effectChange.Any(x => x == EffectChange.SpawnLivingShadow))
                    {
                        SpawnLivingShadow();
                    }
                    
                    break;
                case SkillEffect.ChangeSpawn:
                    // The follower prefab is created as a child of the player, so it moves with
                    // the player's transform. Its behaviour gets the follower data and the player
                    // object before UpdateInformation runs.
                    GameObject aux = Instantiate(skill.follower.prefabFollower, gameObject.transform);
                    FollowerBehaviour i = aux.GetComponent<FollowerBehaviour>();
                    i.followerInformation = skill.follower;
                    i.player = gameObject;
                    i.UpdateInformation();
                    // Keeping the instance in this list is what lets ClearSkillModifiers destroy
                    // every skill-spawned follower later.
                    _activeFollowers.Add(aux);
                    break;
                // Dash changes mostly set flags through small helpers. Only the dash length and
                // projectile count take the skill value.
                case SkillEffect.ChangeDash:
                    if (skill.effectChange.Any(x => x == EffectChange.IncreaseDashLength))
                    {
                        IncreaseDashLengthModifier(skill.value);
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.LeaveAOEOnDashLocation))
                    {
                        LeaveAOEOnDashLocation();
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.ProjectilesOnDashLocation))
                    {
                        ProjectilesOnDashLocation((int)skill.value);
                    }
                    
                    // The argument picks the doppelganger's companion: 0 none, 1 bat, 2 dog, 3
                    // frog. Passing 0 turns on only the general flag and leaves any companion flag
                    // as it was.
                    if (skill.effectChange.Any(x => x == EffectChange.DoppelgangerOnDashLocation))
                    {
                        DoppelgangerOnDashLocation(0);
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.FearScreamOnDash))
                    {
                        FearScreamOnDash();
                    }
                    
                    // Each companion variant clears the other two. If a skill lists several, the
                    // last one checked wins, so Frog beats Dog and Dog beats Bat.
                    if (skill.effectChange.Any(x => x == EffectChange.DoppelgangerOnDashWithBat))
                    {
                        DoppelgangerOnDashLocation(1);
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.DoppelgangerOnDashWithDog))
                    {
                        DoppelgangerOnDashLocation(2);
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.DoppelgangerOnDashWithFrog))
                    {
                        DoppelgangerOnDashLocation(3);
                    }
                    break;
                case SkillEffect.ChangeTraps:
                    // Raising the trap limit refreshes the trap layout on the HUD that belongs to
                    // this player. The co-op player uses the co-op HUD and the main player uses
                    // the player HUD.
                    if (skill.effectChange.Any(x => x == EffectChange.MaxTrapsModifier))
                    {
                        _maxTrapsModifier += (int)skill.value;
                        if (isCoopPlayer)
                        {
                            GameController.HUD_Controller_Coop.UpdateTrapsLayout();
                        }
                        else
                        {
                            GameController.HUD_Controller_Player.UpdateTrapsLayout();
                        }
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.TrapsDamageModifier))
                    {
                        _trapsDamageModifier += (int)skill.value;
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.SpawnOneMoreTrapAfterTrigger))
                    {
                        _trapsSpawnAnotherTrapAfterTrigger = true;
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.SpawnRangedNova))
                    {
                        _trapsSpawnRangedNovaAfterTrigger = true;
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.TrapsSuctionEffect))
                    {
                        _trapsSuctionEffect = true;
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.TrapsIncreaseSize))
                    {
                        _trapsIncreasedSize += skill.value;
                    }
                    
                    // Each trap-spawn variant sets its own flag and stores the skill's new attack
                    // as the thing spawned on trigger. Two variants in one skill therefore both
                    // store the same attack entry.
                    if (skill.effectChange.Any(x => x == EffectChange.TrapSpawnOnTrigger))
                    {
                        _trapsSpawnOnTrigger = true;
                        _trapSpawn = skill.newAttack;
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.SpawnPyroWallOnTrigger))
                    {
                        _trapsSpawnPyroWallAfterTrigger = true;
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.TrapsSpawnTwoMore))
                    {
                        _trapsSpawnTwoMoreOnPlace = true;
                    }

                    // Each named plant variant has its own flag and attack slot. Enabling one does
                    // not turn off the others or the generic trap spawn.
                    if (skill.effectChange.Any(x => x == EffectChange.TrapSpawnOnTriggerBroodvine))
                    {
                        _trapsSpawnOnTriggerBroodvine = true;
                        _trapSpawnBroodvine = skill.newAttack;
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.TrapSpawnOnTriggerDartvine))
                    {
                        _trapsSpawnOnTriggerDartvine = true;
                        _trapSpawnDartvine = skill.newAttack;
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.TrapSpawnOnTriggerFangmaw))
                    {
                        _trapsSpawnOnTriggerFangmaw = true;
                        _trapSpawnFangmaw = skill.newAttack;
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.TrapSpawnOnTriggerHellvine))
                    {
                        _trapsSpawnOnTriggerHellvine = true;
                        _trapSpawnHellvine = skill.newAttack;
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.TrapSpawnOnTriggerThornmaw))
                    {
                        _trapsSpawnOnTriggerThornmaw = true;
                        _trapSpawnThornmaw = skill.newAttack;
                    }
                    
                    if (skill.effectChange.Any(x => x == EffectChange.TrapSpawnOnTriggerVinecrow))
                    {
                        _trapsSpawnOnTriggerVinecrow = true;
                        _trapSpawnVinecrow = skill.newAttack;
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns the player to base state. It restores the default attacks, zeroes every counter,
        /// clears every flag, hides the passive objects and destroys tracked followers. It does not
        /// touch the skill list or skill points; ResetSkillTree handles those.
        /// </summary>
        public void ClearSkillModifiers()
        {
            // Entries 0 and 1 of the attack database are used as the default primary and secondary
            // attacks. The database must hold at least two attacks.
            ChangePlayerCurrentAttack(GameController.databasesController.attackDatabase.attacks[0]);
            ChangePlayerCurrentSecondaryAttack(GameController.databasesController.attackDatabase.attacks[1]);
            _numberOfExtraMeleeAttacks = 0;
            _numberOfExtraPrimaryRangedAttacks = 0;
            _numberOfExtraPrimaryBackwardsRangedAttacks = 0;
            _numberOfExtraSecondaryRangedAttacks = 0;
            _reduceSkillCooldownModifier = 0;
            _numberProjectilesOnDashLocation = 0;
            _primaryAttackSizeModifier = 0;
            _primaryAttackLifeSpanModifier = 0;
            _secondaryAttackSizeModifier = 0;
            _secondaryAttackLifeSpanModifier = 0;
            _dashLengthModifier = 0;
            _maxTrapsModifier = 0;
            _trapsDamageModifier = 0;
            _trapsIncreasedSize = 0;
            // This check reads mimicIsActive, so it has to run before mimicIsActive is set to
            // false further down. Otherwise the mimic object would never be destroyed.
            if (mimicIsActive && currentMimicPlayer != null) {Destroy(currentMimicPlayer.gameObject);}
            _meleeInCross = false;
            _rangedProjectileExplodeOnHit = false;
            _rangedProjectilePiercing = false;
            _meleeInLine = false;
            _2HorizontalMelee = false;
            _2VerticalMelee = false;
            _backwardsMeleeInLine = false;
            _meleeMastery = false;
            _rangedMastery = false;
            _laserAttack = false;
            // Hides the laser that the LaserAttack skill showed.
            laser.gameObject.SetActive(false);
            _leaveAoeOnDashLocation = false;
            _doppelgangerOnDashLocation = false;
            _doppelgangerOnDashWithBat = false;
            _doppelgangerOnDashWithDog = false;
            _doppelgangerOnDashWithFrog = false;
            _fearScreamOnDash = false;
            // Cleared after the mimic object has already been destroyed above.
            mimicIsActive = false;
            _projectilesOnDashLocation = false;
            _trapsSpawnAnotherTrapAfterTrigger = false;
            _trapsSpawnRangedNovaAfterTrigger = false;
            _trapsSpawnPyroWallAfterTrigger = false;
            _trapsSpawnTwoMoreOnPlace = false;
            _trapsSuctionEffect = false;
            _trapsSpawnOnTrigger = false;
            _trapsSpawnOnTriggerBroodvine = false;
            _trapsSpawnOnTriggerDartvine = false;
            _trapsSpawnOnTriggerFangmaw = false;
            _trapsSpawnOnTriggerHellvine = false;
            _trapsSpawnOnTriggerThornmaw = false;
            _trapsSpawnOnTriggerVinecrow = false;
            _pullEnemiesToTheCenter = false;
            _swarmOfBats = false;
            // These passives are stored on the player information, not on the controller, so they
            // are cleared there.
            playerInformation.veggieLover = false;
            playerInformation.midnightSnack = false;
            _hellfireTrailActive = false;
            if (hellfireTrail != null) hellfireTrail.SetActive(false);
            frostbiteAura.SetActive(false);
            _frostbiteAuraIsActive = false;
            blazingAura.SetActive(false);
            _blazingAuraIsActive = false;
            hellscreamAura.SetActive(false);
            _hellscreamAuraIsActive = false;
            // The bloody soil and overgrowth flags live on GameController and are shared by both
            // players. They are cleared only when no co-op player exists or the other player does
            // not own that skill, so one player's reset does not strip the other's passive.
            if (GameController.coopPlayer)
            {
                // The ternary picks the other player: the main player when this is the co-op
                // player, and the co-op player otherwise. First needs a BloodySoil entry in the
                // skills database and throws if none exists.
                if (!(isCoopPlayer ? GameController.player : GameController.coopPlayer).playerInformation.PlayerHasSkill(DatabasesController.instance
                        .skillsDatabase.skills.First(x => x.passiveEffect == PassiveEffect.BloodySoil).id))
                {
                    GameController.bloodySoil = false;
                }
            }
            else
            {
                GameController.bloodySoil = false;
            }
            if (GameController.coopPlayer)
            {
                // Same other-player check as above, repeated for the Overgrowth passive. It also
                // needs an Overgrowth entry in the database.
                if (!(isCoopPlayer ? GameController.player : GameController.coopPlayer).playerInformation.PlayerHasSkill(DatabasesController.instance
                        .skillsDatabase.skills.First(x => x.passiveEffect == PassiveEffect.Overgrowth).id))
                {
                    GameController.overgrowth = false;
                }
            }
            else
            {
                GameController.overgrowth = false;
            }
            
            // Undoes DoubleAuraEffectAndSize on all three auras, whether or not they were doubled.
            frostbiteAura.GetComponent<AuraController>().ResetDoubleEffect();
            blazingAura.GetComponent<AuraController>().ResetDoubleEffect();
            hellscreamAura.GetComponent<AuraController>().ResetDoubleEffect();

            // Destroys the followers recorded by the ChangeSpawn branch. The veggie pets are
            // stored in their own fields, so they are not destroyed here.
            foreach (var follower in _activeFollowers)
            {
                Destroy(follower);
            }
        }
        
        /// <summary>
        /// Fully resets the skill tree: it clears the chosen skills, refunds points and strips
        /// every modifier, then refreshes the HUD tree for this player.
        /// </summary>
        public void ResetSkillTree()
        {
            // Only the Default class can reset its tree; for any other class this call does
            // nothing.
            if (playerInformation.currentClassType != ClassType.Default) return;
            // A new empty list replaces the old one instead of clearing it in place, so any other
            // holder of the old list keeps the old contents.
            playerInformation.idSkills = new List<int>();
            // Refunds one point per level, so a level 7 player ends with 7 points however many
            // were spent.
            playerInformation.skillPoints = playerInformation.playerLevel;
            // Runs after the skill list is emptied. When the other player is checked for shared
            // passives, this player already owns no skills.
            ClearSkillModifiers();
            if (isCoopPlayer)
            {
                // Picks the co-op or player HUD to match this player, like the trap layout refresh
                // above.
                GameController.HUD_Controller_Coop.skillTree.ResetSkillTree();
            }
            else
            {
                GameController.HUD_Controller_Player.skillTree.ResetSkillTree();
            }
        }
        
        /// <summary>
        /// Thin wrapper that routes skill-driven primary attack changes through
        /// ChangePlayerCurrentAttack.
        /// </summary>
        private void ChangePrimaryAttack(AttackDatabaseEntry newAttack)
        {
            ChangePlayerCurrentAttack(newAttack);
        }
        
        /// <summary>
        /// Thin wrapper for the secondary attack, matching ChangePrimaryAttack.
        /// </summary>
        private void ChangeSecondaryAttack(AttackDatabaseEntry newAttack)
        {
            ChangePlayerCurrentSecondaryAttack(newAttack);
        }
        
        /// <summary>
        /// The active flag in the player information keeps the pet to a single instance. Later
        /// calls return early once it is set.
        /// </summary>
        public void ActivateMeleeVeggiePet()
        {
            if (playerInformation.meleeVeggiePetActive) return;
            playerInformation.meleeVeggiePetActive = true;
            // Built the same way as a skill follower: a child of the player, given its data and
            // the player object, then UpdateInformation. The instance is kept in its own field,
            // not in the follower list.
            var aux = Instantiate(meleeVeggiePet.prefabFollower, gameObject.transform);
            var i = aux.GetComponent<FollowerBehaviour>();
            i.followerInformation = meleeVeggiePet;
            i.player = gameObject;
            i.UpdateInformation();
            _meleePetGameObject = aux;
        }
        
        /// <summary>
        /// Same single-instance guard and setup as the melee pet, using the ranged pet data and
        /// field.
        /// </summary>
        public void ActivateRangedVeggiePet()
        {
            if (playerInformation.rangedVeggiePetActive) return;
            playerInformation.rangedVeggiePetActive = true;
            var aux = Instantiate(rangedVeggiePet.prefabFollower, gameObject.transform);
            var i = aux.GetComponent<FollowerBehaviour>();
            i.followerInformation = rangedVeggiePet;
            i.player = gameObject;
            i.UpdateInformation();
            _rangedPetGameObject = aux;
        }
        
        /// <summary>
        /// Only sets the flag. ClearSkillModifiers turns it off.
        /// </summary>
        private void LeaveAOEOnDashLocation()
        {
            _leaveAoeOnDashLocation = true;
        }
        
        /// <summary>
        /// Always turns on the general doppelganger flag. The switch then sets at most one
        /// companion flag.
        /// </summary>
        private void DoppelgangerOnDashLocation(int activeFollower)
        {
            _doppelgangerOnDashLocation = true;

            // Cases 1 to 3 each make their companion the only one set. Any other value, including
            // 0, leaves the companion flags unchanged.
            switch (activeFollower)
            {
                case 1:
                    _doppelgangerOnDashWithBat = true;
                    _doppelgangerOnDashWithDog = false;
                    _doppelgangerOnDashWithFrog = false;
                    break;
                case 2:
                    _doppelgangerOnDashWithBat = false;
                    _doppelgangerOnDashWithDog = true;
                    _doppelgangerOnDashWithFrog = false;
                    break;
                case 3:
                    _doppelgangerOnDashWithBat = false;
                    _doppelgangerOnDashWithDog = false;
                    _doppelgangerOnDashWithFrog = true;
                    break;
            }
            
        }
        
        /// <summary>
        /// Only sets the flag. ClearSkillModifiers resets it along with the other dash flags.
        /// </summary>
        private void FearScreamOnDash()
        {
            _fearScreamOnDash = true;
        }
    }
}
