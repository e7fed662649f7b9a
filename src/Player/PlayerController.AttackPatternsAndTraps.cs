/*
 * Spawns the player's extra melee, projectile and hellfire hits in fixed geometric patterns. It
 * runs the cooldown and animation coroutines that gate attacking, dashing and the secondary skill,
 * and it places, caps, rebuilds and clears the player's traps. It also applies stun and stacking
 * slow, and handles the input callbacks for UI windows and gamepad aiming. Several flags are
 * shared across methods: _canAttack is cleared by both AttackCooldown and TrapAttackCooldown,
 * _attacking makes MovementSpriteControl leave the sprite alone, and _planting makes
 * AnimationController keep the planting sprite. Trap objects live in
 * playerInformation.playerTraps, and their saved x and z positions live in two parallel lists that
 * DeserializeTraps reads by the same index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Attacks;
using Database.Scripts;
using Enemies;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

namespace Player
{
    public partial class PlayerController : MonoBehaviour
    {
        /// <summary>
        /// Adds melee hits around initialPosition, each placed one melee range away along a
        /// direction turned in 90-degree steps about the world up axis. The prefab and range come
        /// from the first Melee entry in the attack database, and LINQ First throws if there is
        /// none.
        /// </summary>
        private void SpawnMeleeInCross(Vector3 direction, Vector3 initialPosition)
        {
            var thisMeleeAttack = GameController.databasesController.attackDatabase.attacks
                .First(x => x.attackType == AttackType.Melee);
            var meleeAttackPrefab = thisMeleeAttack.attackGameObject;

            for (var i = 0; i < 4; i++)
            {
                // When the current primary attack is itself melee, the unrotated forward slot is
                // left out and only the other three directions get a hit.
                if (playerCurrentAttack.attackType == AttackType.Melee && i == 0) continue;

                var attack = Instantiate(meleeAttackPrefab, initialPosition, meleeAttackPrefab.transform.rotation);
                // The turn builds on the previous pass because direction is reassigned, so the
                // total angles are 0, 90, 90+180=270 and 270+270=540, which is 180. The four hits
                // therefore land in four different directions.
                direction = Quaternion.AngleAxis(90 * i, Vector3.up) * direction;
                attack.transform.position = initialPosition + direction * thisMeleeAttack.range;
                var attkBehaviour = attack.GetComponent<PlayerMeleeAttackBehaviour>();
                attkBehaviour.playerThatAttacks = this;
                attkBehaviour.sizeModifier = _primaryAttackSizeModifier;
                attkBehaviour.lifeSpanModifier = _primaryAttackLifeSpanModifier;
                attkBehaviour.SetSizeAndDuration();
            }
        }

        /// <summary>
        /// Places two melee hits perpendicular to direction, one on each side, at melee range from
        /// initialPosition. No slot is skipped for a melee primary.
        /// </summary>
        private void Spawn2HorizontalMelee(Vector3 direction, Vector3 initialPosition)
        {
            var thisMeleeAttack = GameController.databasesController.attackDatabase.attacks
                .First(x => x.attackType == AttackType.Melee);
            var meleeAttackPrefab = thisMeleeAttack.attackGameObject;

            for (var i = 0; i < 2; i++)
            {
                var attack = Instantiate(meleeAttackPrefab, initialPosition, meleeAttackPrefab.transform.rotation);
                switch (i)
                {
                    // The turns add up: 90 degrees for the first hit, then a further 180 for the
                    // second, which gives 270 degrees. The two hits therefore sit opposite each
                    // other across initialPosition.
                    case 0:
                        direction = Quaternion.AngleAxis(90, Vector3.up) * direction;
                        break;
                    case 1:
                        direction = Quaternion.AngleAxis(180, Vector3.up) * direction;
                        break;
                }

                attack.transform.position = initialPosition + direction * thisMeleeAttack.range;
                var attkBehaviour = attack.GetComponent<PlayerMeleeAttackBehaviour>();
                attkBehaviour.playerThatAttacks = this;
                attkBehaviour.sizeModifier = _primaryAttackSizeModifier;
                attkBehaviour.lifeSpanModifier = _primaryAttackLifeSpanModifier;
                attkBehaviour.SetSizeAndDuration();
            }
        }

        /// <summary>
        /// Places a melee hit in front of initialPosition and one behind it, each at melee range.
        /// The front hit is dropped when the primary attack is melee.
        /// </summary>
        private void Spawn2VerticalMelee(Vector3 direction, Vector3 initialPosition)
        {
            var thisMeleeAttack = GameController.databasesController.attackDatabase.attacks
                .First(x => x.attackType == AttackType.Melee);
            var meleeAttackPrefab = thisMeleeAttack.attackGameObject;

            for (var i = 0; i < 2; i++)
            {
                if (playerCurrentAttack.attackType == AttackType.Melee && i == 0) continue;

                var attack = Instantiate(meleeAttackPrefab, initialPosition, meleeAttackPrefab.transform.rotation);
                // The angle for i = 0 is 0, so skipping that pass leaves direction unchanged and
                // the i = 1 hit still lands behind, at 180 degrees.
                direction = Quaternion.AngleAxis(180 * i, Vector3.up) * direction;
                attack.transform.position = initialPosition + direction * thisMeleeAttack.range;
                var attkBehaviour = attack.GetComponent<PlayerMeleeAttackBehaviour>();
                attkBehaviour.playerThatAttacks = this;
                attkBehaviour.sizeModifier = _primaryAttackSizeModifier;
                attkBehaviour.lifeSpanModifier = _primaryAttackLifeSpanModifier;
                attkBehaviour.SetSizeAndDuration();
            }
        }

        /// <summary>
        /// Coroutine, so it only runs through StartCoroutine. It drops up to three melee hits
        /// farther and farther along direction, 0.2 seconds apart. For example, with range 5 they
        /// land 5, 15 and 25 units out.
        /// </summary>
        private IEnumerator SpawnMeleeInLine(Vector3 direction, Vector3 initialPosition)
        {
            var attackEntry = GameController.databasesController.attackDatabase.attacks
                .First(x => x.attackType == AttackType.Melee);
            var attackGameObject = attackEntry.attackGameObject;
            for (var i = 0; i < 3; i++)
            {
                // A skipped forward hit still waits its 0.2 seconds, so the later hits keep the
                // same timing whether or not the first one is spawned.
                if (playerCurrentAttack.attackType == AttackType.Melee && i == 0)
                {
                    yield return new WaitForSeconds(0.2f);
                    continue;
                }

                var attack = Instantiate(attackGameObject, initialPosition, attackGameObject.transform.rotation);

                Vector3 newTarget;
                //Into the distance
                newTarget = initialPosition + direction * (attackEntry.range + 10f * i);

                attack.transform.position = newTarget;
                var attkBehaviour = attack.GetComponent<PlayerMeleeAttackBehaviour>();
                attkBehaviour.playerThatAttacks = this;
                attkBehaviour.sizeModifier = _primaryAttackSizeModifier;
                attkBehaviour.lifeSpanModifier = _primaryAttackLifeSpanModifier;
                attkBehaviour.SetSizeAndDuration();

                yield return new WaitForSeconds(0.2f);
            }
        }

        /// <summary>
        /// Coroutine twin of SpawnMeleeInLine that steps backwards from initialPosition instead. It
        /// always spawns all three hits, at range, range + 10 and range + 20 behind, each 0.2
        /// seconds apart.
        /// </summary>
        private IEnumerator SpawnBackwardsMeleeInLine(Vector3 direction, Vector3 initialPosition)
        {
            var attackEntry = GameController.databasesController.attackDatabase.attacks
                .First(x => x.attackType == AttackType.Melee);
            var attackGameObject = attackEntry.attackGameObject;
            for (var i = 0; i < 3; i++)
            {
                var attack = Instantiate(attackGameObject, initialPosition, attackGameObject.transform.rotation);

                Vector3 newTarget;
                newTarget =
                    initialPosition - direction *
                    (attackEntry.range +
                     10f *
                     i);
                attack.transform.position = newTarget;
                var attkBehaviour = attack.GetComponent<PlayerMeleeAttackBehaviour>();
                attkBehaviour.playerThatAttacks = this;
                attkBehaviour.sizeModifier = _primaryAttackSizeModifier;
                attkBehaviour.lifeSpanModifier = _primaryAttackLifeSpanModifier;
                attkBehaviour.SetSizeAndDuration();
                yield return new WaitForSeconds(0.2f);
            }
        }

        /// <summary>
        /// Fires three projectiles in a fan around direction. By default it uses the first
        /// ProjectileRanged database entry, but Pyromancer and Zoologist players use the prefab of
        /// their own current attack instead.
        /// </summary>
        private void SpawnSwarmOfBats(Vector3 direction, Vector3 initialPosition)
        {
            var attackPrefab = GameController.databasesController.attackDatabase.attacks
                .First(x => x.attackType == AttackType.ProjectileRanged)
                .attackGameObject;
            if (playerInformation.currentClassType == ClassType.Pyromancer) attackPrefab = playerCurrentAttack.attackGameObject;
            else if (playerInformation.currentClassType == ClassType.Zoologist)
                attackPrefab = playerCurrentAttack.attackGameObject;

            var amountOfProjectiles = 3;

            for (var i = 0; i < amountOfProjectiles; i++)
            {
                var attack = Instantiate(attackPrefab, initialPosition, Quaternion.identity);
                var atkBehaviour = attack.GetComponent<PlayerProjectileRangedAttackBehaviour>();
                atkBehaviour.playerThatAttacks = this;
                atkBehaviour.SetSizeAndDuration();

                // Even and odd indexes alternate sides of the aim. i = 0 gives 0 degrees, i = 1
                // gives -20*(0+1) = -20, and i = 2 gives 20*1 = +20, so larger counts would keep
                // widening the fan by 20 degrees per pair.
                if (i % 2 == 0) //Pares
                    atkBehaviour.direction = Quaternion.AngleAxis(20 * (i / 2), Vector3.up) * direction;
                else //Impares
                    atkBehaviour.direction = Quaternion.AngleAxis(-20 * (i / 2 + 1), Vector3.up) * direction;
            }
        }

        /// <summary>
        /// Blocks the primary attack for the inverse of the attack speed. For example, a speed of 2
        /// gives a 0.5-second wait.
        /// </summary>
        private IEnumerator AttackCooldown()
        {
            _canAttack = false;
            yield return new WaitForSeconds(1 / playerInformation.GetAttackSpeed());
            _canAttack = true;
        }

        /// <summary>
        /// Blocks the secondary attack for its cooldown after two reductions. First the skill
        /// reduction is applied, with a floor of 0.1; then the global reduction is applied. For
        /// example, cooldown 5 with reduction 1 and global 0.5 waits 3.5 seconds.
        /// </summary>
        private IEnumerator SecondaryAttackCooldown()
        {
            _canUseSecondaryAttack = false;
            var timeToWait = playerCurrentSecondaryAttack.cooldown;
            if (timeToWait - _reduceSkillCooldownModifier < 0.1f)
                timeToWait = 0.1f;
            else
                timeToWait -= _reduceSkillCooldownModifier;

            // This second clamp only catches results at or below zero. For example, 0.1 minus a
            // global 0.05 gives 0.05, which is below the first step's floor.
            if (timeToWait - GameController.globalCooldownReductionModifier <= 0)
                timeToWait = 0.1f;
            else
                timeToWait -= GameController.globalCooldownReductionModifier;
            yield return new WaitForSeconds(timeToWait);
            _canUseSecondaryAttack = true;
        }

        /// <summary>
        /// The trap cooldown is treated as a rate here, so the wait is its inverse: a cooldown of 2
        /// waits 0.5 seconds. While it runs, the primary attack's _canAttack flag is also cleared.
        /// </summary>
        private IEnumerator TrapAttackCooldown()
        {
            _canAttack = false;
            var cooldown = playerCurrentTrapAttack.cooldown;

            yield return new WaitForSeconds(1 / cooldown);
            _canAttack = true;
        }

        /// <summary>
        /// Keeps dashing unavailable for 2 seconds minus the global cooldown reduction, with 0.1
        /// seconds as the fallback when that would reach zero. For example, a reduction of 0.5
        /// gives 1.5 seconds. The animator's Dash flag stays set for the whole wait.
        /// </summary>
        private IEnumerator DashCooldown()
        {
            _canDash = false;
            ChangeBoolOnVampireAnimator(Dash, true);
            // At day (currentTime 0) the idle day sprite is shown. At night the sprite only
            // changes if an attack pose is in progress.
            if(GameController.currentTime == 0)
                vampireSprite.sprite = playerInformation.idleDay;
            else if(_attacking)
                vampireSprite.sprite = playerInformation.attack2Night;
            var dashTime = 2f;
            //Amount of reduction from items
            if (dashTime - GameController.globalCooldownReductionModifier <= 0f)
                dashTime = 0.1f;
            else
                dashTime -= GameController.globalCooldownReductionModifier;

            yield return new WaitForSeconds(dashTime);
            _canDash = true;
            ChangeBoolOnVampireAnimator(Dash, false);
        }

        /// <summary>
        /// Marks the player as mid-dash for a fixed 0.1 seconds, separately from the longer
        /// DashCooldown.
        /// </summary>
        private IEnumerator DashingCooldown()
        {
            _dashing = true;
            yield return new WaitForSeconds(.1f);
            _dashing = false;
        }

        /// <summary>
        /// Plays the three-frame attack pose: attack1 for 0.06 s, attack2 for 0.14 s, then attack1
        /// for 0.07 s, 0.27 s in all. It then returns to the night idle sprite. While _attacking is
        /// set, MovementSpriteControl does not replace the sprite.
        /// </summary>
        private IEnumerator AttackAnimation(bool primary = false)
        {
            _attacking = true;
            ChangeBoolOnVampireAnimator(Attacking, true);
            vampireSprite.sprite = playerInformation.attack1Night;
            yield return new WaitForSeconds(.06f);
            vampireSprite.sprite = playerInformation.attack2Night;
            //A primary laser attack keeps the attack pose while it is active
            if (primary && _laserAttack && _usingLaser) yield break;
            // Reached only when the laser early exit did not fire. On that early-exit path
            // _attacking and the animator's Attacking flag are left set, because this method does
            // not clear them there.
            yield return new WaitForSeconds(.14f);
            vampireSprite.sprite = playerInformation.attack1Night;
            yield return new WaitForSeconds(.07f);
            _attacking = false;
            vampireSprite.sprite = playerInformation.idleNight;
            ChangeBoolOnVampireAnimator(Attacking, false);
        }

        /// <summary>
        /// Stores whatever value the action now reports and drops any pending gamepad aim step. For
        /// gamepad players it also moves the aim cursor back to its default spot.
        /// </summary>
        private void StopMovementAction(InputAction.CallbackContext context)
        {
            _movement = context.ReadValue<Vector2>();
            _gamepadAimMovement = Vector2.zero;
            if (GameController.IsThisPlayerPlayingWithGamepad(this))
            {
                SetDefaultPositionToGamepadAim();
            }
        }

        /// <summary>
        /// Picks the day or night movement sprite and facing from the movement input, unless an
        /// attack pose is active. A zero x keeps the current facing.
        /// </summary>
        private void MovementSpriteControl(Vector2 movement)
        {
            if (_attacking)
                return;

            if (GameController.currentTime == 0)
            {
                // During the day, zero movement changes nothing here. Idle day sprites come from
                // AnimationController instead.
                if (movement.x < 0)
                {
                    vampireSprite.sprite = playerInformation.moveDay;
                    RotateSprite(true);
                }
                else if (movement.x > 0)
                {
                    vampireSprite.sprite = playerInformation.moveDay;
                    RotateSprite(false);
                }

                //Direction Y
                if (movement.y == 0) return;
                vampireSprite.sprite = playerInformation.moveDay;
            }
            else
            {
                // At night, zero x first selects the idle sprite, but any vertical input then
                // overrides it with the moving sprite below.
                if (movement.x == 0)
                    vampireSprite.sprite = playerInformation.idleNight;
                else if (movement.x < 0)
                {
                    vampireSprite.sprite = playerInformation.moveNight;
                    RotateSprite(true);
                }
                else
                {
                    vampireSprite.sprite = playerInformation.moveNight;
                    RotateSprite(false);
                }

                //Direction Y
                if (movement.y == 0) return;
                vampireSprite.sprite = playerInformation.moveNight;
            }
        }

        /// <summary>
        /// Faces the character left or right. It rotates the sprite's parent, mirrors the hit
        /// slot's angle and moves it to x = -1 or +1, and sets LookAtCamera.flip only when facing
        /// right. Gamepad aim is recentred because the default aim point follows the facing.
        /// </summary>
        private void RotateSprite(bool left)
        {
            _rotatedToTheLeft = left;
            vampireSprite.transform.parent.gameObject.transform.localEulerAngles =
                left ? new Vector3(0, 0, 0) : new Vector3(0, 180, 0);
            vampireHitSlotController.gameObject.transform.localEulerAngles =
                left ? new Vector3(-30, 0, 0) : new Vector3(30, -180, 0);
            vampireHitSlotController.gameObject.transform.localPosition =
                left ? new Vector3(-1f, 0, 0) : new Vector3(1f, 0, 0);
            if (!left)
                vampireSprite.transform.parent.gameObject.GetComponent<LookAtCamera>().flip = true;
            else
                vampireSprite.transform.parent.gameObject.GetComponent<LookAtCamera>().flip = false;

            if (GameController.IsThisPlayerPlayingWithGamepad(this))
            {
                SetDefaultPositionToGamepadAim();
            }
        }

        /// <summary>
        /// Random.Range with integer bounds excludes the upper bound, so this picks attack1 or
        /// attack2 with equal odds.
        /// </summary>
        private void AttackSpriteControl()
        {
            switch (Random.Range(0, 2))
            {
                case 0:
                    vampireSprite.sprite = playerInformation.attack1Night;
                    break;
                case 1:
                    vampireSprite.sprite = playerInformation.attack2Night;
                    break;
            }
        }

        /// <summary>
        /// State 0 means idle, 1 means moving and 2 clears both flags. Any other value leaves the
        /// animator untouched.
        /// </summary>
        private void AnimationController(int state)
        {
            switch (state)
            {
                case 0:
                    ChangeBoolOnVampireAnimator(Idle, true);
                    ChangeBoolOnVampireAnimator(Moving, false);
                    // While planting, the plant sprite set by UseTrap is kept instead of being
                    // replaced by idle.
                    if (!_planting)
                        vampireSprite.sprite = GameController.currentTime == 0 ? playerInformation.idleDay : playerInformation.idleNight;
                    break;
                case 1:
                    ChangeBoolOnVampireAnimator(Idle, false);
                    ChangeBoolOnVampireAnimator(Moving, true);
                    break;
                case 2:
                    ChangeBoolOnVampireAnimator(Idle, false);
                    ChangeBoolOnVampireAnimator(Moving, false);
                    break;
            }
        }

        /// <summary>
        /// Keeps playerInformation's attack id in step with the attack entry in use.
        /// </summary>
        private void ChangePlayerCurrentAttack(AttackDatabaseEntry newAttack)
        {
            playerCurrentAttack = newAttack;
            playerInformation.attackId = newAttack.id;
        }
        /// <summary>
        /// Switching the secondary attack makes it usable at once, ahead of any cooldown that is
        /// still running.
        /// </summary>
        private void ChangePlayerCurrentSecondaryAttack(AttackDatabaseEntry newAttack)
        {
            playerCurrentSecondaryAttack = newAttack;
            playerInformation.secondaryAttackId = newAttack.id;
            _canUseSecondaryAttack = playerCurrentSecondaryAttack != null;
        }
        
        /// <summary>
        /// Unlike the two methods above, only the field is updated and no id is copied into
        /// playerInformation.
        /// </summary>
        private void ChangePlayerCurrentTrapAttack(AttackDatabaseEntry newAttack)
        {
            playerCurrentTrapAttack = newAttack;
        }

        /// <summary>
        /// Drops one hellfire trail at the player's feet, built from the first HellfireTrail
        /// database entry and scaled by the primary attack's size and lifespan modifiers. At day
        /// (currentTime 0) it does nothing.
        /// </summary>
        public void SpawnHellfireTrail()
        {
            if (GameController.currentTime == 0) return;
            
            var thisPrefab = GameController.databasesController.attackDatabase.attacks
                .First(x => x.attackType == AttackType.HellfireTrail);
            var attackPrefab = thisPrefab.attackGameObject;

            var attack = Instantiate(attackPrefab, transform.position, attackPrefab.transform.rotation);
            
            attack.transform.position = transform.position;
            var atkBehaviour = attack.GetComponent<PlayerHellFireAttackBehaviour>();
            atkBehaviour.playerThatAttacks = this;

            atkBehaviour.sizeModifier = _primaryAttackSizeModifier;
            atkBehaviour.lifeSpanModifier = _primaryAttackLifeSpanModifier;
            atkBehaviour.SetSizeAndDuration();
        }
        
        /// <summary>
        /// The base allowance is three traps plus the modifier; for example, a modifier of 2 allows
        /// 5.
        /// </summary>
        public int GetMaxAmountOfTraps()
        {   
            return _maxTrapsModifier + 3;
        }
        /// <summary>
        /// Coroutine that tries to plant the current trap where the aim ray meets the floor. It
        /// always reports the skill cooldown and starts TrapAttackCooldown, even when nothing is
        /// planted. It then plays a 0.75-second planting pose.
        /// </summary>
        private IEnumerator UseTrap()
        {
            //Get REAL amount of traps
            _maxTrapsPerPlayer = GetMaxAmountOfTraps();
            
            GameObject trap = null;
            HideTrapIndicator();
            // The ray is cast from the gamepad cursor or the mouse, with no distance limit,
            // against _hitLayer. A trap is only spawned when the hit collider's rigidbody object
            // is tagged Floor.
            if (Physics.Raycast(playerCamera.ScreenPointToRay(GameController.IsThisPlayerPlayingWithGamepad(this) ? GameController.GetCursorPosition(gamepadAimCursor, playerCamera) : Input.mousePosition), out RaycastHit hit, float.MaxValue, _hitLayer) && hit.rigidbody.gameObject.tag.Equals("Floor"))
            {
                var playerTargetPosition = hit.point;
                trap = Instantiate(playerCurrentTrapAttack.attackGameObject, playerTargetPosition, playerCurrentTrapAttack.attackGameObject.GetComponent<Transform>().rotation);
                    
                trap.GetComponent<TrapAttack>().Initialize(playerInformation, this, _trapsDamageModifier, _trapsSpawnAnotherTrapAfterTrigger, _trapsSpawnRangedNovaAfterTrigger, _trapsSuctionEffect, _trapsIncreasedSize,
                    _trapsSpawnOnTrigger, _trapSpawn, _trapsSpawnPyroWallAfterTrigger, _trapsSpawnOnTriggerBroodvine, _trapsSpawnOnTriggerDartvine, _trapsSpawnOnTriggerFangmaw,
                    _trapsSpawnOnTriggerHellvine, _trapsSpawnOnTriggerThornmaw, _trapsSpawnOnTriggerVinecrow, _trapSpawnBroodvine, _trapSpawnDartvine, _trapSpawnFangmaw, _trapSpawnHellvine,
                    _trapSpawnThornmaw, _trapSpawnVinecrow);
                
                //Do an action
                GameController.PlayerDidAnAction(MissionActionType.PlaceTraps, this);
            }
            
            // The reduced value, floored at 0.1, only goes to GameController.UsedSecondaryAttack.
            // TrapAttackCooldown reads the unreduced cooldown itself.
            var playerCooldown = playerCurrentTrapAttack.cooldown;
            //Amount of reduction from items
            if (playerCooldown - _reduceSkillCooldownModifier < 0.1f)
                playerCooldown = 0.1f;
            else
                playerCooldown -= _reduceSkillCooldownModifier;
            StartCoroutine(TrapAttackCooldown());
            GameController.UsedSecondaryAttack(this, playerCooldown);
                
            if (trap != null)
            {
                // Only the oldest trap, at index 0, is removed per placement. For example, at a
                // cap of 3 with 3 traps, the first one is destroyed and the count stays 3 after
                // the add.
                if(playerInformation.playerTraps.Count >= _maxTrapsPerPlayer)
                {
                    var trapToDestroy = playerInformation.playerTraps[0];
                    playerInformation.RemoveTrap(trapToDestroy);
                    Destroy(trapToDestroy);
                }
                playerInformation.playerTraps.Add(trap); //Save the trap in the player
                // Positions are appended in the same order as the trap list, so DeserializeTraps
                // can pair x and z by index.
                playerInformation.xPositionPlayerTraps.Add(trap.transform.position.x);
                playerInformation.zPositionPlayerTraps.Add(trap.transform.position.z);
                trap.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false; //Disable NavMesh on Trap to avoid problems
            }
            
            vampireSprite.sprite = playerInformation.plantDay;
            ChangeBoolOnVampireAnimator(Action, true);
            _planting = true;

            if (isCoopPlayer)
                GameController.HUD_Controller_Coop.UpdateTrapsLayout();
            else
                GameController.HUD_Controller_Player.UpdateTrapsLayout();

            GameController.StartTutorialIfNeeded(3);

            // After the pose, the idle day sprite is only restored if the player is not moving.
            yield return new WaitForSeconds(.75f);
            if (_movement == Vector2.zero)
            {
                vampireSprite.sprite = playerInformation.idleDay;
            }
            ChangeBoolOnVampireAnimator(Action, false);
            _planting = false;
        }

        /// <summary>
        /// Destroys every trap the player owns and refreshes the matching HUD. A missing
        /// playerInformation or trap list, or an empty list, returns without touching the HUD.
        /// </summary>
        public void ClearTraps()
        {
            if (playerInformation?.playerTraps == null) return;
            if (playerInformation.playerTraps.Count == 0) return;

            // Iterate from the end to the beginning of the list
            for (var i = playerInformation.playerTraps.Count - 1; i >= 0; i--)
            {
                var trap = playerInformation.playerTraps[i];
                playerInformation.RemoveTrap(trap);
                Destroy(trap);
            }

            if (isCoopPlayer)
                GameController.HUD_Controller_Coop.UpdateTrapsLayout();
            else
                GameController.HUD_Controller_Player.UpdateTrapsLayout();
        }

        /// <summary>
        /// Shows the placement preview and hands it the player, aim cursor and camera it follows.
        /// </summary>
        private void ShowTrapIndicator()
        {
            _trapIndicatorIsActive = true;
            trapBlackWhite.SetActive(true);
            trapBlackWhite.GetComponent<TrapIndicator>().Initializer(this, gamepadAimCursor, playerCamera);
        }

        public void HideTrapIndicator()
        {
            _trapIndicatorIsActive = false;
            trapBlackWhite.SetActive(false);
        }

        public bool TrapIndicatorIsActive()
        {
            return _trapIndicatorIsActive;
        }

        /// <summary>
        /// Coroutine that, after a 1.1-second delay, rebuilds one trap per saved x position. It
        /// reads z from the parallel list at the same index, so that list must be at least as long.
        /// Traps are placed at the player's current height.
        /// </summary>
        private IEnumerator DeserializeTraps()
        {
            yield return new WaitForSeconds(1.1f);
            for (var i = 0; i < playerInformation.xPositionPlayerTraps.Count; i++)
            {
                var trapPositionX = playerInformation.xPositionPlayerTraps[i];
                var trapPositionZ = playerInformation.zPositionPlayerTraps[i];
                var playerTargetPosition = new Vector3(trapPositionX, transform.position.y, trapPositionZ);
                    
                var trap = Instantiate(playerCurrentTrapAttack.attackGameObject, playerTargetPosition, playerCurrentTrapAttack.attackGameObject.GetComponent<Transform>().rotation);
                
                trap.GetComponent<TrapAttack>().Initialize(playerInformation, this, _trapsDamageModifier, _trapsSpawnAnotherTrapAfterTrigger, _trapsSpawnRangedNovaAfterTrigger, _trapsSuctionEffect, _trapsIncreasedSize,
                    _trapsSpawnOnTrigger, _trapSpawn, _trapsSpawnPyroWallAfterTrigger, _trapsSpawnOnTriggerBroodvine, _trapsSpawnOnTriggerDartvine, _trapsSpawnOnTriggerFangmaw,
                    _trapsSpawnOnTriggerHellvine, _trapsSpawnOnTriggerThornmaw, _trapsSpawnOnTriggerVinecrow, _trapSpawnBroodvine, _trapSpawnDartvine, _trapSpawnFangmaw, _trapSpawnHellvine,
                    _trapSpawnThornmaw, _trapSpawnVinecrow);
                    
                // The trap object is added, but the position lists are not, because they already
                // hold these saved entries. The GetMaxAmountOfTraps cap is not applied here.
                playerInformation.playerTraps.Add(trap); //Save the trap in the player
            }

            if (isCoopPlayer)
                GameController.HUD_Controller_Coop.UpdateTrapsLayout();
            else
                GameController.HUD_Controller_Player.UpdateTrapsLayout();
        }
        
        /// <summary>
        /// Sets _stunned and removes control for one second with a camera shake. A running laser,
        /// including the mimic's, is switched off. _stunned is not cleared in this method.
        /// </summary>
        private void StunThisPlayer()
        {
            _stunned = true;
            GameController.RemovePlayerControlFor1Sec(this);
            StartCoroutine(ShakeMyCamera());
            //Reset attack
            if (_laserAttack)
            {
                laser.DisableLaser();
                _usingLaser = false;
                if (mimicIsActive)
                {
                    currentMimicPlayer.laserAttack.DisableLaser();
                }
            }
        }
        /// <summary>
        /// Each hit steps the speed multiplier down a quarter (1 to 0.75 to 0.5 to 0.25) and
        /// restarts the two-second recovery. The float cases match exactly because only these
        /// constants are ever assigned to it in this file.
        /// </summary>
        private void SlowThisPlayer()
        {
            //Check if is already slowed, if not -1 in _slowPercentage (up to max 0.25) and recover from slow will be restarted = -1 sec
            var percent = _slowPercentage;
            switch (percent)
            {
                case 1f:
                    _slowPercentage = 0.75f;
                    if (_recoverFromSlow != null)
                    {
                        StopCoroutine(_recoverFromSlow);
                        _recoverFromSlow = null;
                    }
                    break;
                case 0.75f:
                    _slowPercentage = 0.5f;
                    if (_recoverFromSlow != null)
                    {
                        StopCoroutine(_recoverFromSlow);
                        _recoverFromSlow = null;
                    }
                    break;
                case 0.5f:
                    _slowPercentage = 0.25f;
                    if (_recoverFromSlow != null)
                    {
                        StopCoroutine(_recoverFromSlow);
                        _recoverFromSlow = null;
                    }
                    break;
                // At 0.25, or any value not listed, it returns without restarting recovery, so
                // further hits at the floor do not push back the return to full speed.
                default:
                    return;
            }
            // Example: hits at t = 0 and t = 1 give 0.75, then 0.5, and the second restart brings
            // speed back to 1 at t = 3.
            _recoverFromSlow = StartCoroutine(RecoverFromSlow());
        }
        
        /// <summary>
        /// Recovery is all at once: after two uninterrupted seconds the multiplier jumps straight
        /// back to 1.
        /// </summary>
        private IEnumerator RecoverFromSlow()
        {
            yield return new WaitForSeconds(2f);
            _slowPercentage = 1f;
        }
        
        /// <summary>
        /// Collects non-boss enemies near the sprite on the ground plane. The 300 is compared with
        /// the squared distance, so the real radius is about 17.3 units.
        /// </summary>
        private List<GameObject> GetAllEnemiesInRange()
        {
            var listOfEnemiesInRange = new List<GameObject>();
            var maxDistance = 300f;
            var myPosition = vampireSprite.transform.position;
            myPosition.y = 0;
            foreach (var enemy in GameController.gameControllerBehaviour.enemiesOnMap)
            {
                // Destroyed Unity objects compare equal to null, so entries for enemies that are
                // gone are skipped.
                if (enemy == null) continue;
                // Only objects that have an Enemy component are tested for IsBoss. Objects without
                // one are always kept when in range.
                if (enemy.GetComponent<Enemy>() != null) //Is an "active enemy"
                    if (enemy.GetComponent<Enemy>().IsBoss) continue; //If is boss, can't be grabbed

                var otherPosition = enemy.transform.position;
                otherPosition.y = 0; // Assume both positions have the same height
                var range = otherPosition - myPosition;
                var sqrRange = range.sqrMagnitude;
                if (sqrRange < maxDistance) listOfEnemiesInRange.Add(enemy);
            }
            return listOfEnemiesInRange;
        }

        /// <summary>
        /// Only a thirst strictly above the maximum counts as debt; being exactly at the maximum
        /// does not.
        /// </summary>
        public bool IsBloodthirstInDebt()
        {
            return playerInformation.currentThirstForBlood > playerInformation.maxThirstForBlood;
        }

        /// <summary>
        /// Opens, never closes, the inventory and takes control from the player, skipping when
        /// control is already removed, the game is paused or UI is hidden. It records the mission
        /// action, may start tutorial 6 and hides any trap preview.
        /// </summary>
        private void InventoryClicked(InputAction.CallbackContext obj)
        {
            if (GameController.PlayerHasControlRemoved(this))
                return;

            if (_gameState == GameState.Pause) return;
            if (!GameController.showUI) return;

            inventoryUI.gameObject.SetActive(true);
            ZoomInCharacter();
            GameController.RemovePlayerControl(this);

            GameController.PlayerDidAnAction(MissionActionType.OpenInventory, this);
            GameController.StartTutorialIfNeeded(6);
            //Hide traps if needed
            if (_trapIndicatorIsActive)
                HideTrapIndicator();
        }

        private void SkillTreeClicked(InputAction.CallbackContext obj)
        {
            if (GameController.PlayerHasControlRemoved(this))
                return;

            if (_gameState == GameState.Pause) return;
            if (!GameController.showUI) return;

            // The zoom choice reads the window's state before the toggle below: an open tree
            // resets the zoom, and a closed one zooms in.
            if (skillTreeUI.activeInHierarchy)
                ResetZoomCharacter(false);
            else
                ZoomInCharacter();
            
            skillTreeUI.SetActive(!skillTreeUI.activeInHierarchy);
            GameController.RemovePlayerControl(this);
        }

        /// <summary>
        /// Toggles the quest window on the co-op or main HUD, under the same guards as the other
        /// window buttons.
        /// </summary>
        private void QuestsWindowClicked(InputAction.CallbackContext obj)
        {
            if (GameController.PlayerHasControlRemoved(this))
                return;

            if (_gameState == GameState.Pause) return;
            if (!GameController.showUI) return;
            
            if (isCoopPlayer)
                GameController.HUD_Controller_Coop.ToggleQuestWindow();
            else
                GameController.HUD_Controller_Player.ToggleQuestWindow();
        }

        /// <summary>
        /// Drives the gamepad aim cursor from the right stick and releases any lock-on when the
        /// stick is pushed past the dead zone.
        /// </summary>
        private void MoveGamepadAimAction(InputAction.CallbackContext obj)
        {
            //If any UI is open or control is removed, don't do anything
            if (GameController.PlayerHasControlRemoved(this))
                return;

            if (_gameState == GameState.Pause) return;
            if (!GameController.IsThisPlayerPlayingWithGamepad(this)) return;
            
            // Aim is taken from the stick before the dead-zone test, so even a light push stops
            // movement from steering the cursor.
            _aimControlledByMovement = false;
            
            var dir = obj.ReadValue<Vector2>();

            //Joystick being pushed softly :P
            if (dir.sqrMagnitude < 0.2f)
            {
                _gamepadAimMovement = Vector2.zero;
                return;
            }

            _cursorDirection = dir;

            // The step is scaled by the frame time at the moment of the event. For example, a full
            // stick at 60 fps gives about 2000 × 0.0167 ≈ 33 units.
            var speed = 2000f;
            //Calculate current displacement based on direction, speed and current time
            dir *= speed * Time.deltaTime;

            _gamepadAimMovement = dir;

            // The locked target is told to drop this player according to the first matching
            // component type, checked in the order EnemyBehaviour, DraculaStatue, DraculasBat. The
            // lock is cleared in every case.
            if (_enemyLocked != null)
            {
                if (_enemyLocked.GetComponent<EnemyBehaviour>())
                {
                    _enemyLocked.GetComponent<EnemyBehaviour>().RemoveThisEnemyAsTarget(this);
                }
                else if (_enemyLocked.GetComponent<DraculaStatue>())
                {
                    _enemyLocked.GetComponent<DraculaStatue>().RemoveAsTarget();
                }
                else if (_enemyLocked.GetComponent<DraculasBat>())
                {
                    _enemyLocked.GetComponent<DraculasBat>().RemoveAsTarget();
                }
                _enemyLocked = null;
            }
        }

        /// <summary>
        /// Hands aim back to movement and recentres the cursor. It has no control-removed check, so
        /// this also happens while control is removed.
        /// </summary>
        private void StopMovingGamepadAim(InputAction.CallbackContext obj)
        {
            if (_gameState == GameState.Pause) return;
            if (!GameController.IsThisPlayerPlayingWithGamepad(this)) return;

            _aimControlledByMovement = true;
            _gamepadAimMovement = Vector2.zero;

            SetDefaultPositionToGamepadAim();
        }

        private void StartMovingGamepadAim(InputAction.CallbackContext obj)
        {
            if (_gameState == GameState.Pause) return;
            if (!GameController.IsThisPlayerPlayingWithGamepad(this)) return;
        }

        /// <summary>
        /// Toggles the Veggiepedia once it is unlocked in the save state; otherwise it shows the
        /// "can't do that yet" text on this player's HUD.
        /// </summary>
        private void VeggipediaClicked(InputAction.CallbackContext obj)
        {
            if (GameController.PlayerHasControlRemoved(this))
                return;

            if (_gameState == GameState.Pause) return;
            if (!GameController.showUI) return;

            if (!SaveStateBehaviour.instance.gameStateSave.veggiepediaIsUnlocked)
            {
                if (isCoopPlayer)
                    GameController.HUD_Controller_Coop.EnableCantDoThatYetText();
                else
                    GameController.HUD_Controller_Player.EnableCantDoThatYetText();
                return;
            }

            //Check if it's active
            var isActive = GameController.gameControllerBehaviour.veggiepedia.activeInHierarchy;

            // Opening records the mission action for the main player and, if present, the co-op
            // player, whichever of them pressed the button.
            if (!isActive)
            {
                //Do an action
                GameController.PlayerDidAnAction(MissionActionType.OpenVeggiepedia, GameController.player);
                if (GameController.coopPlayer != null)
                    GameController.PlayerDidAnAction(MissionActionType.OpenVeggiepedia, GameController.coopPlayer);
            }
            
            //Turn back on
            GameController.gameControllerBehaviour.veggiepedia.SetActive(!isActive);
            // The controller is handed this player on every press, both when opening and when
            // closing.
            GameController.gameControllerBehaviour.veggiepedia.GetComponent<VeggiepediaController>().Instantiate(this);
        }
    }
}
