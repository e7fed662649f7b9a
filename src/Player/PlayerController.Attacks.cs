/*
 * Turns the player's input callbacks into dashes, laser beams, primary and secondary attacks, and
 * trap placement. These spawn attack prefabs into the world and configure their behaviour
 * components with the player's current modifiers. Each input handler first checks pause state,
 * removed control and its own readiness flag, then hands off to UseAttack or the dash code. Both
 * aim by raycasting from the camera through the mouse or gamepad cursor onto the floor. Upgrade
 * flags on the controller (extra projectiles, melee patterns, night-only dash effects, mastery
 * flags, laser mode) decide which extra spawns follow the main one, and when mimicIsActive those
 * spawns are repeated at currentMimicPlayer.offset. Cooldown coroutines and GameController
 * notifications start only after an action goes through, so the readiness flags gate the next
 * press.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Database.Scripts;
using Enemies;
using MyBox;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Player
{
    public partial class PlayerController : MonoBehaviour
    {
        /// <summary>
        /// Dash handler. A press during a boss animation only skips that animation. Otherwise it
        /// spawns a left-behind effect at the start point and fires any night-only dash upgrades
        /// from that start point. It then moves the player to the nearest NavMesh position along
        /// the dash direction and starts both dash coroutines.
        /// </summary>
        private void DashAction(UnityEngine.InputSystem.InputAction.CallbackContext obj)
        {
            // Checked before pause and removed control, so the skip still works while the player
            // would otherwise be blocked from acting.
            if (GameController.gameControllerBehaviour.bossAnimationIsActive)
            {
                GameController.gameControllerBehaviour.SkipBossAnimation();
                return;
            }

            // The checks run in order: pause, removed control, then _canDash. Any failure ignores
            // the press with no side effects and no cooldown.
            if (_gameState == GameState.Pause)
                return;

            if (GameController.PlayerHasControlRemoved(this)) return;

            if (_canDash == false) return;

            // Spawned before the position changes, so the effect marks where the dash started.
            Instantiate(DashLeftBehindPrefab, transform.position,
                DashLeftBehindPrefab.transform.rotation);

            Vector3 playerPosition = transform.position;
            // With no movement input the dash follows the facing: (-1, 0) when rotated to the
            // left, otherwise (1, 0), so a standing player still dashes.
            var usedMovement = _movement;
            if (usedMovement == Vector2.zero)
            {
                if (_rotatedToTheLeft)
                {
                    usedMovement = new Vector2(-1, 0);
                }
                else
                {
                    usedMovement = new Vector2(1, 0);
                }
            }

            // Maps the 2D input (x, y) onto the ground plane as (x, 0, y) and normalizes it.
            // Adding and then subtracting playerPosition cancels out, so only the input direction
            // remains; for example input (1, 1) becomes about (0.707, 0, 0.707).
            Vector3 dashDirection =
                (new Vector3(playerPosition.x + usedMovement.x, playerPosition.y,
                    playerPosition.z + usedMovement.y) - playerPosition)
                .normalized;

            // The dash upgrades below fire only when currentTime equals TimePeriod.Night. They run
            // before the move, so they all use the pre-dash position.
            if (_leaveAoeOnDashLocation && GameController.currentTime == (int)TimePeriod.Night)
            {
                // The same rotated and scaled vector as the dash itself, turned by CAMERA_ANGLE
                // around the vertical axis so input directions line up with the camera view.
                Vector3 direction = Quaternion.AngleAxis(GameController.CAMERA_ANGLE, Vector3.up) * dashDirection *
                                    (30 + 30 * _dashLengthModifier);
                // Passes primary false, so the secondary size and lifespan modifiers apply to this
                // dash-spawned attack.
                UseSecondaryAttackOnPlayerPosition(playerCurrentSecondaryAttack, false, transform.position,
                    direction);

                if (mimicIsActive)
                    UseSecondaryAttackOnPlayerPosition(playerCurrentSecondaryAttack, false,
                        transform.position + currentMimicPlayer.offset, direction);
            }

            if (_projectilesOnDashLocation && GameController.currentTime == (int)TimePeriod.Night)
            {
                // Left unscaled here because it only steers the projectile fan and is not used as
                // a distance.
                Vector3 direction = Quaternion.AngleAxis(GameController.CAMERA_ANGLE, Vector3.up) * dashDirection;
                SpawnProjectilesOnDashLocation(direction, transform.position);
                if (mimicIsActive)
                    SpawnProjectilesOnDashLocation(direction,
                        transform.position + currentMimicPlayer.offset);
            }

            if (_doppelgangerOnDashLocation && GameController.currentTime == (int)TimePeriod.Night)
            {
                LeaveDoppelgangerOnPlayerPosition(transform.position);
                if (mimicIsActive)
                    LeaveDoppelgangerOnPlayerPosition(transform.position + currentMimicPlayer.offset);
            }

            // Unlike the other dash upgrades this one is not repeated for the mimic; it acts on
            // whatever GetAllEnemiesInRange returns.
            if (_fearScreamOnDash && GameController.currentTime == (int)TimePeriod.Night)
            {
                FearScreamOnDashLocation();
            }

            // Dash distance is 30 + 30 × _dashLengthModifier world units; a modifier of 0 gives 30
            // and a modifier of 0.5 gives 45.
            Vector3 moveDirection = Quaternion.AngleAxis(GameController.CAMERA_ANGLE, Vector3.up) * dashDirection *
                                    (30 + 30 * _dashLengthModifier);

            NavMeshHit hit;
            // Snaps the dash target to the nearest NavMesh point within 9999 units, restricted to
            // the areas in mask 1. This keeps a dash into a wall or off the edge on the mesh
            // instead of at the raw target.
            NavMesh.SamplePosition(transform.position+moveDirection, out hit, 9999,
                1);

            // -1 marks that no grounded height is set. When one is set the dash also snaps y to
            // it; otherwise the current height is kept and only x and z come from the NavMesh
            // sample.
            if (_groundedHeight != -1)
            {
                transform.position = new Vector3(hit.position.x, _groundedHeight,
                    hit.position.z);
            }
            else
            {
                transform.position = new Vector3(hit.position.x, transform.position.y,
                    hit.position.z);
            }

            // Both coroutines start only after a completed dash, so a blocked press never starts a
            // cooldown.
            StartCoroutine(DashCooldown());
            StartCoroutine(DashingCooldown());
            // Reports the dash to GameController only after the player has been moved.
            GameController.UsedDash(this, 2);
        }

        /// <summary>
        /// Beam start handler. It requires laser mode, the attack readiness flag and a currentTime
        /// other than 0, then turns on the player's laser and, when active, the mimic's laser too.
        /// _usingLaser stays true until StopAttack clears it, and UseAttack reads it to skip the
        /// animation of a secondary attack fired during the beam.
        /// </summary>
        private void StartBeam(UnityEngine.InputSystem.InputAction.CallbackContext obj)
        {
            if (_gameState == GameState.Pause)
                return;

            if (GameController.PlayerHasControlRemoved(this)) return;

            if (_canAttack == false) return;
            // The beam cannot start while currentTime is 0, when the attack buttons handle traps
            // instead.
            if (GameController.currentTime == 0) return;

            if (_laserAttack == false) return;

            laser.EnableLaser();
            _usingLaser = true;

            if (mimicIsActive)
                currentMimicPlayer.laserAttack.EnableLaser();
        }

        /// <summary>
        /// Primary attack handler. When currentTime is 0 it never attacks: it only places a trap,
        /// and only if the trap indicator is currently shown, which SecondaryAttack opens for mouse
        /// players.
        /// </summary>
        private void StartAttack(UnityEngine.InputSystem.InputAction.CallbackContext obj)
        {
            if (_gameState == GameState.Pause)
                return;

            if (GameController.PlayerHasControlRemoved(this)) return;

            if (_canAttack == false) return;

            if (GameController.currentTime == 0)
            {
                if (_trapIndicatorIsActive)
                {
                    StartCoroutine(UseTrap());
                }

                return;
            }


            // UseAttack runs first, then the cooldown coroutine and the GameController notice. The
            // cooldown starts even when UseAttack's raycast found no floor and nothing spawned.
            if (_canAttack)
            {
                UseAttack(playerCurrentAttack, true);
                StartCoroutine(AttackCooldown());
                GameController.UsedAttack(this);
            }
        }

        /// <summary>
        /// Release handler for the beam. It exits early unless laser mode is on and currentTime is
        /// not 0, so releasing a normal attack leaves _attacking and the animator untouched.
        /// </summary>
        private void StopAttack(UnityEngine.InputSystem.InputAction.CallbackContext obj)
        {
            if (_gameState == GameState.Pause)
                return;

            if (GameController.PlayerHasControlRemoved(this)) return;

            if (GameController.currentTime == 0) return;
            if (_laserAttack == false) return;

            laser.DisableLaser();
            _usingLaser = false;

            if (mimicIsActive)
                currentMimicPlayer.laserAttack.DisableLaser();

            // Clears the attacking state on both the controller and the vampire animator, so the
            // attack pose ends together with the beam.
            _attacking = false;
            ChangeBoolOnVampireAnimator(Attacking, false);
        }

        /// <summary>
        /// Spawns a secondary-style attack at a given point instead of at the aim point; the dash
        /// upgrade uses it. Only the Ranged and Spawn attack types produce an object. Other types
        /// spawn nothing but still play the attack animation.
        /// </summary>
        private void UseSecondaryAttackOnPlayerPosition(AttackDatabaseEntry currentAttack,
            bool primary, Vector3 initialPosition, Vector3 direction)
        {
            Vector3 playerPosition = initialPosition;
            // Height is forced to 0.5 whatever the input's y, so mimic offsets and dash positions
            // only change x and z.
            playerPosition.y = 0.5f;

            switch (currentAttack.attackType)
            {
                case AttackType.Ranged:
                {
                    var attackGameObject = Instantiate(currentAttack.attackGameObject);
                    attackGameObject.transform.position = playerPosition;
                    // The ranged behaviour is filled in field by field, and SetSizeAndDuration is
                    // called last, after the size and lifespan modifiers it depends on are set.
                    attackGameObject.GetComponent<PlayerRangedAttackBehaviour>().playerThatAttacks = this;
                    attackGameObject.GetComponent<PlayerRangedAttackBehaviour>().pullEnemiesToTheCenter =
                        _pullEnemiesToTheCenter;
                    // primary picks the primary or secondary modifiers; the dash caller always
                    // passes false.
                    attackGameObject.GetComponent<PlayerRangedAttackBehaviour>().lifeSpanModifier =
                        primary ? _primaryAttackLifeSpanModifier : _secondaryAttackLifeSpanModifier;
                    attackGameObject.GetComponent<PlayerRangedAttackBehaviour>().sizeModifier =
                        primary ? _primaryAttackSizeModifier : _secondaryAttackSizeModifier;
                    attackGameObject.GetComponent<PlayerRangedAttackBehaviour>().SetSizeAndDuration();
                    break;
                }
                case AttackType.Spawn:
                {
                    var spawn = Instantiate(currentAttack.attackGameObject, playerPosition, Quaternion.identity);
                    Vineplant vineplantBehaviour = spawn.GetComponent<Vineplant>();
                    vineplantBehaviour.attackDatabaseEntry = currentAttack;
                    // The Spawn case always takes the secondary modifiers, whatever primary is.
                    vineplantBehaviour.lifeSpanModifier = _secondaryAttackLifeSpanModifier;
                    vineplantBehaviour.sizeModifier = _secondaryAttackSizeModifier;
                    vineplantBehaviour.StartAttack();
                    break;
                }
            }

            // AttackAnimation(false) selects the non-primary attack animation.
            StartCoroutine(AttackAnimation(false));
            AnimationController(2);
        }

        /// <summary>
        /// Places a doppelganger at the given point with y forced to 0.5, starts it as a follower
        /// with the bat, dog and frog dash flags, then plays the secondary attack animation.
        /// </summary>
        private void LeaveDoppelgangerOnPlayerPosition(Vector3 initialPosition)
        {
            Vector3 playerPosition = initialPosition;
            playerPosition.y = 0.5f;

            var doppelgangerSpawned = Instantiate(doppelganger, playerPosition, Quaternion.identity);
            doppelgangerSpawned.GetComponent<Scarecrow>()
                .StartFollower(_doppelgangerOnDashWithBat, _doppelgangerOnDashWithDog,
                    _doppelgangerOnDashWithFrog);

            StartCoroutine(AttackAnimation(false));
            AnimationController(2);
        }

        /// <summary>
        /// Fires a fan of _numberProjectilesOnDashLocation projectiles from the given point. They
        /// use the primary size and lifespan modifiers and the ranged explode-on-hit and piercing
        /// flags.
        /// </summary>
        private void SpawnProjectilesOnDashLocation(Vector3 direction, Vector3 initialPosition)
        {
            // The default prefab is the first ProjectileRanged entry in the attack database; LINQ
            // First throws InvalidOperationException if there is none. Pyromancer and Zoologist
            // players use their current primary attack prefab instead, which must carry a
            // PlayerProjectileRangedAttackBehaviour for the GetComponent below to return a
            // component.
            GameObject objectToUse = GameController.databasesController.attackDatabase.attacks
                .First(x => x.attackType == AttackType.ProjectileRanged).attackGameObject;

            if (playerInformation.currentClassType == ClassType.Pyromancer)
            {
                objectToUse = playerCurrentAttack.attackGameObject;
            }
            else if (playerInformation.currentClassType == ClassType.Zoologist)
            {
                objectToUse = playerCurrentAttack.attackGameObject;
            }

            for (int i = 0; i < _numberProjectilesOnDashLocation; i++)
            {
                var attack = Instantiate(objectToUse, initialPosition,
                    Quaternion.identity);
                PlayerProjectileRangedAttackBehaviour attackBehaviour =
                    attack.GetComponent<PlayerProjectileRangedAttackBehaviour>();

                attackBehaviour.playerThatAttacks = this;
                attackBehaviour.sizeModifier = _primaryAttackSizeModifier;
                attackBehaviour.lifeSpanModifier = _primaryAttackLifeSpanModifier;
                attackBehaviour.explodeOnHit = _rangedProjectileExplodeOnHit;
                attackBehaviour.piercing = _rangedProjectilePiercing;
                attackBehaviour.SetSizeAndDuration();

                // Even indices rotate by +20 × (i / 2) degrees and odd ones by −20 × (i / 2 + 1),
                // alternating sides. So i = 0, 1, 2, 3, 4 give 0°, −20°, +20°, −40°, +40°, and an
                // odd count makes a symmetric fan around the dash direction.
                if (i % 2 == 0)
                {
                    attackBehaviour.direction =
                        Quaternion.AngleAxis(20 * (i / 2), Vector3.up) * direction;
                }
                else
                {
                    attackBehaviour.direction =
                        Quaternion.AngleAxis(-20 * (i / 2 + 1), Vector3.up) *
                        direction;
                }
            }
        }

        /// <summary>
        /// Scares every non-boss enemy returned by GetAllEnemiesInRange for 3 seconds, passing
        /// vampireSprite's position to ScareThisEnemyForXSeconds. It then shows fearScream and
        /// starts the coroutine that hides it.
        /// </summary>
        private void FearScreamOnDashLocation()
        {
            var listOfEnemies = GetAllEnemiesInRange();

            if (listOfEnemies.Count != 0)
            {
                foreach (var enemy in listOfEnemies)
                {
                    // Objects without an Enemy component are skipped, and bosses are never scared.
                    if (enemy.GetComponent<Enemy>() != null && !enemy.GetComponent<Enemy>().enemyInformation.boss)
                        StartCoroutine(enemy.GetComponent<Enemy>()
                            .ScareThisEnemyForXSeconds(3, vampireSprite.transform.position));
                }
            }

            // The scream visual is shown even when no enemy was in range.
            fearScream.SetActive(true);
            StartCoroutine(TurnOffScream());
        }

        /// <summary>
        /// Waits 0.9 seconds of real time, so pausing or slowing Time.timeScale does not stretch
        /// how long the scream stays visible.
        /// </summary>
        public IEnumerator TurnOffScream()
        {
            yield return new WaitForSecondsRealtime(0.9f);

            fearScream.SetActive(false);
        }

        /// <summary>
        /// Secondary attack handler. When currentTime is 0 it handles traps: gamepad players place
        /// a trap at once if _canAttack, while mouse players toggle the trap indicator that
        /// StartAttack then uses. Otherwise it fires the secondary attack, starts its cooldown and
        /// reports a reduced cooldown to GameController.
        /// </summary>
        private void SecondaryAttack(UnityEngine.InputSystem.InputAction.CallbackContext obj)
        {
            if (_gameState == GameState.Pause)
                return;

            if (GameController.PlayerHasControlRemoved(this)) return;

            if (_canUseSecondaryAttack == false) return;

            if (GameController.currentTime == 0)
            {
                if (GameController.IsThisPlayerPlayingWithGamepad(this))
                {
                    if (_canAttack == true)
                        StartCoroutine(UseTrap());
                }
                else
                {
                    // A second press while the indicator is shown hides it and returns, so for
                    // mouse players the button toggles.
                    if (_trapIndicatorIsActive)
                    {
                        HideTrapIndicator();
                        return;
                    }

                    // The indicator is not shown while the inventory UI is open.
                    if (inventoryUI.gameObject.activeInHierarchy)
                        return;
                    ShowTrapIndicator();
                }

                return;
            }


            // Unlike StartAttack there is no _canAttack check here; only _canUseSecondaryAttack
            // gates the secondary attack.
            UseAttack(playerCurrentSecondaryAttack, false);
            StartCoroutine(SecondaryAttackCooldown());

            // The reported cooldown is the entry's cooldown minus _reduceSkillCooldownModifier,
            // floored at 0.1. For example 1.0 − 0.3 gives 0.7, while 1.0 − 0.95 = 0.05 is raised
            // to 0.1. Only the value passed to UsedSecondaryAttack changes;
            // SecondaryAttackCooldown was already started above.
            var cooldown = playerCurrentSecondaryAttack.cooldown;
            if (cooldown - _reduceSkillCooldownModifier < 0.1f)
                cooldown = 0.1f;
            else
                cooldown -= _reduceSkillCooldownModifier;

            GameController.UsedSecondaryAttack(this, cooldown);
        }

        /// <summary>
        /// Core attack routine shared by the primary and secondary handlers. It raycasts from the
        /// camera through the aim cursor against _hitLayer and acts only when the hit rigidbody's
        /// object is tagged Floor. That floor point fixes the spawn point, the direction for extras
        /// and the sprite facing. After the main spawn it adds the upgrade spawns, repeats
        /// everything for the mimic, turns the sprite and plays the attack animation.
        /// </summary>
        private void UseAttack(AttackDatabaseEntry currentAttack, bool primary)
        {
            // Repeated here because more than one handler calls UseAttack.
            if (GameController.PlayerHasControlRemoved(this)) return;

            // Gamepad players aim with gamepadAimCursor, converted to a screen point by
            // GameController, while mouse players aim with Input.mousePosition.
            Ray ray = playerCamera.ScreenPointToRay(
                GameController.IsThisPlayerPlayingWithGamepad(this)
                    ? GameController.GetCursorPosition(gamepadAimCursor, playerCamera)
                    : Input.mousePosition);

            if (Physics.Raycast(ray, out RaycastHit hit, float.MaxValue, _hitLayer))
            {
                if (hit.rigidbody.gameObject.tag.Equals("Floor"))
                {
                    //We still want the spawn in the 3 dimensions, so the player can only do damage in the right location, and not in a place where cannot see (like behind a wall)
                    Vector3 playerPosition = new Vector3(transform.position.x, hit.point.y, transform.position.z);
                    // point is the horizontal offset from the player to the hit at the hit's
                    // height, so playerPosition + point equals hit.point. For example a player at
                    // (2, 0, 3) and a hit at (5, 1, 7) give playerPosition (2, 1, 3), point (3, 0,
                    // 4), and the attack lands at (5, 1, 7).
                    Vector3 point = hit.point - playerPosition;
                    Vector3 pointOnScreen = playerCamera.WorldToScreenPoint(hit.point);
                    Vector3 playerOnScreen = playerCamera.WorldToScreenPoint(transform.position);

                    // The attack faces left when the aim point is at or left of the player on
                    // screen; an exact tie counts as left.
                    bool rotateThisAttack = false;
                    if (pointOnScreen.x <= playerOnScreen.x)
                        rotateThisAttack = true;

                    // Stays null when a case breaks out early or the attack type has no case. That
                    // later skips the mimic offset and makes RotateSprite receive false.
                    GameObject attackGameObject = null;

                    switch (currentAttack.attackType)
                    {
                        case AttackType.Ranged:
                        {
                            // In laser mode the primary button drives the beam, so no primary
                            // object spawns here; secondary attacks still spawn.
                            if (primary && _laserAttack)
                                break;

                            attackGameObject = Instantiate(currentAttack.attackGameObject);
                            attackGameObject.transform.position = new Vector3(playerPosition.x + point.x,
                                playerPosition.y, playerPosition.z + point.z);
                            PlayerRangedAttackBehaviour attackGameObjectAttackBehaviour =
                                attackGameObject.GetComponent<PlayerRangedAttackBehaviour>();
                            attackGameObjectAttackBehaviour.playerThatAttacks = this;
                            attackGameObjectAttackBehaviour.pullEnemiesToTheCenter =
                                _pullEnemiesToTheCenter;
                            attackGameObjectAttackBehaviour.sizeModifier = primary
                                ? _primaryAttackSizeModifier
                                : _secondaryAttackSizeModifier;
                            attackGameObjectAttackBehaviour.lifeSpanModifier =
                                primary
                                    ? _primaryAttackLifeSpanModifier
                                    : _secondaryAttackLifeSpanModifier;
                            attackGameObjectAttackBehaviour.SetSizeAndDuration();
                            attackGameObjectAttackBehaviour.doubleDamage = playerInformation.doubleDamageAttack;
                            break;
                        }
                        case AttackType.ProjectileRanged:
                        {
                            if (primary && _laserAttack)
                                break;

                            // Projectiles start at the player and fly toward the aim point at the
                            // player's own height. With the example above and the player at y 0,
                            // the direction is (3, 0, 4) normalized to (0.6, 0, 0.8).
                            attackGameObject =
                                Instantiate(currentAttack.attackGameObject, transform.position,
                                    Quaternion.identity);
                            Vector3 target = new Vector3(playerPosition.x + point.x,
                                transform.position.y, playerPosition.z + point.z);
                            PlayerProjectileRangedAttackBehaviour attackGameObjectAttackBehaviour =
                                attackGameObject.GetComponent<PlayerProjectileRangedAttackBehaviour>();
                            attackGameObjectAttackBehaviour.direction = (target - transform.position).normalized;
                            attackGameObjectAttackBehaviour.playerThatAttacks = this;
                            attackGameObjectAttackBehaviour.explodeOnHit = _rangedProjectileExplodeOnHit;
                            attackGameObjectAttackBehaviour.piercing = _rangedProjectilePiercing;
                            attackGameObjectAttackBehaviour.lifeSpanModifier =
                                primary
                                    ? _primaryAttackLifeSpanModifier
                                    : _secondaryAttackLifeSpanModifier;
                            attackGameObjectAttackBehaviour.SetSizeAndDuration();
                            attackGameObjectAttackBehaviour.doubleDamage = playerInformation.doubleDamageAttack;
                            break;
                        }
                        case AttackType.Melee:
                        {
                            // Unlike the other cases this checks _laserAttack alone, so in laser
                            // mode no melee object spawns for either the primary or the secondary
                            // button.
                            if (_laserAttack)
                                break;

                            attackGameObject =
                                Instantiate(currentAttack.attackGameObject, transform.position,
                                    currentAttack.attackGameObject.transform.rotation);
                            Vector3 target = new Vector3(playerPosition.x + point.x,
                                transform.position.y, playerPosition.z + point.z);
                            Vector3 meleeAttackDirection = (target - transform.position).normalized;

                            // Places the melee object currentAttack.range units from the player
                            // toward the aim point. With range 2 and direction (0.6, 0, 0.8) the
                            // offset is (1.2, 0, 1.6).
                            if (rotateThisAttack)
                                attackGameObject.transform.position =
                                    transform.position + meleeAttackDirection * (float)currentAttack.range;
                            else
                                attackGameObject.transform.position =
                                    transform.position + meleeAttackDirection * (float)currentAttack.range;

                            Attacks.PlayerMeleeAttackBehaviour attackGameObjectAttackBehaviour =
                                attackGameObject.GetComponent<Attacks.PlayerMeleeAttackBehaviour>();
                            attackGameObjectAttackBehaviour.playerThatAttacks = this;
                            attackGameObjectAttackBehaviour.sizeModifier = primary
                                ? _primaryAttackSizeModifier
                                : _secondaryAttackSizeModifier;
                            attackGameObjectAttackBehaviour.lifeSpanModifier =
                                primary
                                    ? _primaryAttackLifeSpanModifier
                                    : _secondaryAttackLifeSpanModifier;
                            attackGameObjectAttackBehaviour.SetSizeAndDuration();
                            attackGameObjectAttackBehaviour.doubleAttack = playerInformation.doubleDamageAttack;
                            break;
                        }
                        case AttackType.Spawn:
                        {
                            if (primary && _laserAttack)
                                break;

                            attackGameObject = Instantiate(currentAttack.attackGameObject,
                                new Vector3(playerPosition.x + point.x,
                                    playerPosition.y, playerPosition.z + point.z),
                                Quaternion.identity);
                            // Spawn prefabs without a Vineplant component are still placed but get
                            // no attack entry, modifiers or StartAttack call.
                            Vineplant vineplantBehaviour = attackGameObject.GetComponent<Vineplant>();
                            if (vineplantBehaviour)
                            {
                                vineplantBehaviour.attackDatabaseEntry = currentAttack;
                                vineplantBehaviour.lifeSpanModifier = _secondaryAttackLifeSpanModifier;
                                vineplantBehaviour.sizeModifier = _secondaryAttackSizeModifier;
                                vineplantBehaviour.StartAttack();
                            }

                            break;
                        }
                    }

                    // Horizontal direction toward the aim point at the player's height, shared by
                    // every extra spawn below.
                    var direction = (new Vector3(playerPosition.x + point.x, transform.position.y,
                            playerPosition.z + point.z) - transform.position)
                        .normalized;
                    // Each extra pattern below is gated by its upgrade flag and by the mastery and
                    // laser flags. Ranged extras need _meleeMastery off, melee patterns need
                    // _rangedMastery off, and every one except the bat swarm needs a primary
                    // attack outside laser mode. The swarm only follows secondary attacks.
                    if (_numberOfExtraPrimaryRangedAttacks > 0)
                    {
                        if (primary && !_meleeMastery && !_laserAttack)
                            SpawnExtraRangedAttack(primary,
                                currentAttack.attackType == AttackType.ProjectileRanged, direction,
                                transform.position);
                    }

                    if (_numberOfExtraMeleeAttacks > 0 && !_rangedMastery && primary && !_laserAttack)
                    {
                        SpawnExtraMeleeAttack(direction, transform.position);
                    }

                    if (_numberOfExtraPrimaryBackwardsRangedAttacks > 0 && primary &&
                        !_meleeMastery && !_laserAttack)
                        SpawnExtraBackwardsRangedAttack(primary,
                            currentAttack.attackType == AttackType.ProjectileRanged, direction,
                            transform.position);

                    if (_meleeInCross && primary && !_rangedMastery && !_laserAttack)
                        SpawnMeleeInCross(direction, transform.position);

                    if (_2HorizontalMelee && primary && !_rangedMastery && !_laserAttack)
                        Spawn2HorizontalMelee(direction, transform.position);

                    if (_2VerticalMelee && primary && !_rangedMastery && !_laserAttack)
                        Spawn2VerticalMelee(direction, transform.position);

                    // SpawnMeleeInLine and SpawnBackwardsMeleeInLine are IEnumerators, so they are
                    // started with StartCoroutine rather than called directly.
                    if (_meleeInLine && primary && !_rangedMastery && !_laserAttack)
                        StartCoroutine(SpawnMeleeInLine(direction, transform.position));

                    if (_swarmOfBats && !primary && !_meleeMastery)
                        SpawnSwarmOfBats(direction, transform.position);

                    if (_backwardsMeleeInLine && primary && !_rangedMastery && !_laserAttack)
                        StartCoroutine(SpawnBackwardsMeleeInLine(direction, transform.position));


                    //Do the mimic
                    if (mimicIsActive)
                    {
                        // Read as: mirror unless this is a primary attack in laser mode, which
                        // matches the main spawn's rule above.
                        if ((!_laserAttack) || (_laserAttack && !primary))
                        {
                            // Rebuilds the main attack with the same settings, still aimed at the
                            // player's point. The finished object is then shifted by
                            // currentMimicPlayer.offset. The Ranged, ProjectileRanged and Spawn
                            // cases need no laser check, because the condition above already
                            // excludes primary laser attacks.
                            switch (currentAttack.attackType)
                            {
                                case AttackType.Ranged:
                                {
                                    attackGameObject = Instantiate(currentAttack.attackGameObject);
                                    attackGameObject.transform.position = new Vector3(playerPosition.x + point.x,
                                        playerPosition.y, playerPosition.z + point.z);
                                    PlayerRangedAttackBehaviour attackGameObjectAttackBehaviour =
                                        attackGameObject.GetComponent<PlayerRangedAttackBehaviour>();
                                    attackGameObjectAttackBehaviour.playerThatAttacks = this;
                                    attackGameObjectAttackBehaviour.pullEnemiesToTheCenter =
                                        _pullEnemiesToTheCenter;
                                    attackGameObjectAttackBehaviour.sizeModifier = primary
                                        ? _primaryAttackSizeModifier
                                        : _secondaryAttackSizeModifier;
                                    attackGameObjectAttackBehaviour.lifeSpanModifier =
                                        primary
                                            ? _primaryAttackLifeSpanModifier
                                            : _secondaryAttackLifeSpanModifier;
                                    attackGameObjectAttackBehaviour.SetSizeAndDuration();
                                    attackGameObjectAttackBehaviour.doubleDamage =
                                        playerInformation.doubleDamageAttack;
                                    break;
                                }
                                case AttackType.ProjectileRanged:
                                {
                                    attackGameObject =
                                        Instantiate(currentAttack.attackGameObject, transform.position,
                                            Quaternion.identity);
                                    Vector3 target = new Vector3(playerPosition.x + point.x,
                                        transform.position.y, playerPosition.z + point.z);
                                    PlayerProjectileRangedAttackBehaviour attackGameObjectAttackBehaviour =
                                        attackGameObject.GetComponent<PlayerProjectileRangedAttackBehaviour>();
                                    attackGameObjectAttackBehaviour.direction =
                                        (target - transform.position).normalized;
                                    attackGameObjectAttackBehaviour.playerThatAttacks = this;
                                    attackGameObjectAttackBehaviour.explodeOnHit =
                                        _rangedProjectileExplodeOnHit;
                                    attackGameObjectAttackBehaviour.piercing = _rangedProjectilePiercing;
                                    attackGameObjectAttackBehaviour.lifeSpanModifier =
                                        primary
                                            ? _primaryAttackLifeSpanModifier
                                            : _secondaryAttackLifeSpanModifier;
                                    attackGameObjectAttackBehaviour.SetSizeAndDuration();
                                    attackGameObjectAttackBehaviour.doubleDamage =
                                        playerInformation.doubleDamageAttack;
                                    break;
                                }
                                case AttackType.Melee:
                                {
                                    // Same rule as the main melee case: nothing is mirrored for
                                    // melee in laser mode.
                                    if (_laserAttack)
                                        break;

                                    attackGameObject =
                                        Instantiate(currentAttack.attackGameObject, transform.position,
                                            currentAttack.attackGameObject.transform.rotation);
                                    Vector3 target = new Vector3(playerPosition.x + point.x,
                                        transform.position.y, playerPosition.z + point.z);
                                    Vector3 meleeAttackDirection = (target - transform.position).normalized;

                                    if (rotateThisAttack)
                                        attackGameObject.transform.position =
                                            transform.position + meleeAttackDirection * (float)currentAttack.range;
                                    else
                                        attackGameObject.transform.position =
                                            transform.position + meleeAttackDirection * (float)currentAttack.range;

                                    Attacks.PlayerMeleeAttackBehaviour attackGameObjectAttackBehaviour =
                                        attackGameObject.GetComponent<Attacks.PlayerMeleeAttackBehaviour>();
                                    attackGameObjectAttackBehaviour.playerThatAttacks = this;
                                    attackGameObjectAttackBehaviour.sizeModifier = primary
                                        ? _primaryAttackSizeModifier
                                        : _secondaryAttackSizeModifier;
                                    attackGameObjectAttackBehaviour.lifeSpanModifier =
                                        primary
                                            ? _primaryAttackLifeSpanModifier
                                            : _secondaryAttackLifeSpanModifier;
                                    attackGameObjectAttackBehaviour.SetSizeAndDuration();
                                    attackGameObjectAttackBehaviour.doubleAttack =
                                        playerInformation.doubleDamageAttack;
                                    break;
                                }
                                case AttackType.Spawn:
                                {
                                    attackGameObject = Instantiate(currentAttack.attackGameObject,
                                        new Vector3(playerPosition.x + point.x,
                                            playerPosition.y, playerPosition.z + point.z),
                                        Quaternion.identity);
                                    Vineplant vineplantBehaviour = attackGameObject.GetComponent<Vineplant>();
                                    if (vineplantBehaviour)
                                    {
                                        vineplantBehaviour.attackDatabaseEntry = currentAttack;
                                        vineplantBehaviour.lifeSpanModifier = _secondaryAttackLifeSpanModifier;
                                        vineplantBehaviour.sizeModifier = _secondaryAttackSizeModifier;
                                        vineplantBehaviour.StartAttack();
                                    }

                                    break;
                                }
                            }

                            // Shifting after setup moves the object but keeps its direction. For
                            // example an offset of (1, 0, 0) moves the mimic's ranged attack from
                            // (5, 1, 7) to (6, 1, 7).
                            if (attackGameObject != null)
                                attackGameObject.transform.position += currentMimicPlayer.offset;

                            // The mimic's extras reuse the player's aim direction but start from
                            // the mimic's position.
                            if (_numberOfExtraPrimaryRangedAttacks > 0)
                            {
                                if (primary && !_meleeMastery && !_laserAttack)
                                    SpawnExtraRangedAttack(primary,
                                        currentAttack.attackType == AttackType.ProjectileRanged, direction,
                                        transform.position + currentMimicPlayer.offset);
                            }

                            if (_numberOfExtraMeleeAttacks > 0 && !_rangedMastery && primary && !_laserAttack)
                            {
                                SpawnExtraMeleeAttack(direction,
                                    transform.position + currentMimicPlayer.offset);
                            }

                            if (_numberOfExtraPrimaryBackwardsRangedAttacks > 0 && primary &&
                                !_meleeMastery && !_laserAttack)
                                SpawnExtraBackwardsRangedAttack(primary,
                                    currentAttack.attackType == AttackType.ProjectileRanged, direction,
                                    transform.position + currentMimicPlayer.offset);

                            if (_meleeInCross && primary && !_rangedMastery && !_laserAttack)
                                SpawnMeleeInCross(direction, transform.position + currentMimicPlayer.offset);

                            if (_2HorizontalMelee && primary && !_rangedMastery && !_laserAttack)
                                Spawn2HorizontalMelee(direction, transform.position + currentMimicPlayer.offset);

                            if (_2VerticalMelee && primary && !_rangedMastery && !_laserAttack)
                                Spawn2VerticalMelee(direction, transform.position + currentMimicPlayer.offset);

                            if (_meleeInLine && primary && !_rangedMastery && !_laserAttack)
                                StartCoroutine(SpawnMeleeInLine(direction,
                                    transform.position + currentMimicPlayer.offset));

                            if (_swarmOfBats && !primary && !_meleeMastery)
                                SpawnSwarmOfBats(direction, transform.position + currentMimicPlayer.offset);

                            if (_backwardsMeleeInLine && primary && !_rangedMastery && !_laserAttack)
                                StartCoroutine(SpawnBackwardsMeleeInLine(direction,
                                    transform.position + currentMimicPlayer.offset));
                        }
                    }

                    // When the mimic is active, attackGameObject here holds the mimic's object;
                    // otherwise it holds the main one. A primary in laser mode uses the screen
                    // test directly. Otherwise the sprite turns left only when something spawned
                    // and the aim was to the left.
                    if (primary && _laserAttack)
                        RotateSprite(rotateThisAttack);
                    else
                        RotateSprite(attackGameObject != null && rotateThisAttack);

                    // A secondary attack fired while the beam is on returns here, skipping
                    // AttackAnimation and AnimationController.
                    if (primary == false && _usingLaser)
                        return;

                    StartCoroutine(AttackAnimation(primary));
                    AnimationController(2);
                }
            }
        }

        /// <summary>
        /// Repeats UseAttack's aim raycast and left-right screen test but only turns the sprite.
        /// Nothing happens when the ray misses or hits an object not tagged Floor.
        /// </summary>
        public void SpriteRotateWithLaser()
        {
            Ray ray = playerCamera.ScreenPointToRay(
                GameController.IsThisPlayerPlayingWithGamepad(this)
                    ? GameController.GetCursorPosition(gamepadAimCursor, playerCamera)
                    : Input.mousePosition);

            if (Physics.Raycast(ray, out RaycastHit hit, float.MaxValue, _hitLayer))
            {
                if (hit.rigidbody.gameObject.tag.Equals("Floor"))
                {
                    Vector3 pointOnScreen = playerCamera.WorldToScreenPoint(hit.point);
                    Vector3 playerOnScreen = playerCamera.WorldToScreenPoint(transform.position);

                    bool rotateThisAttack = false;
                    if (pointOnScreen.x <= playerOnScreen.x)
                        rotateThisAttack = true;

                    RotateSprite(rotateThisAttack);
                }
            }
        }

        /// <summary>
        /// Spawns _numberOfExtraMeleeAttacks copies of the first Melee entry in the attack database
        /// around the given point. Each sits range units out along a rotated direction and uses the
        /// primary modifiers, even if the current attack is a different melee.
        /// </summary>
        private void SpawnExtraMeleeAttack(Vector3 direction, Vector3 initialPosition)
        {
            AttackDatabaseEntry currentAttack = GameController.databasesController.attackDatabase.attacks
                .First(x => x.attackType == AttackType.Melee);

            var objectToUse = currentAttack.attackGameObject;
            for (int i = 1; i <= _numberOfExtraMeleeAttacks; i++)
            {
                var attack = Instantiate(objectToUse, initialPosition,
                    Quaternion.identity);
                Attacks.PlayerMeleeAttackBehaviour attackBehaviour =
                    attack.GetComponent<Attacks.PlayerMeleeAttackBehaviour>();

                attackBehaviour.playerThatAttacks = this;
                attackBehaviour.sizeModifier = _primaryAttackSizeModifier;
                attackBehaviour.lifeSpanModifier = _primaryAttackLifeSpanModifier;

                Vector3 attackDirection = Vector3.zero;
                // i starts at 1, so the first extra is already off the aim line: i = 1, 2, 3, 4
                // give −40°, +40°, −80°, +80°, leaving the main melee attack in the centre.
                if (i % 2 == 0)
                {
                    attackDirection =
                        Quaternion.AngleAxis(40 * (i / 2), Vector3.up) * direction;
                }
                else
                {
                    attackDirection =
                        Quaternion.AngleAxis(-40 * (i / 2 + 1), Vector3.up) * direction;
                }

                // With range 1.5 and a rotated direction d, the hitbox sits at initialPosition +
                // 1.5 × d.
                var attackPosition = initialPosition + attackDirection * (float)currentAttack.range;

                attack.transform.position = attackPosition;

                // Size and duration are applied after the position is set and the primary
                // modifiers are in place.
                attackBehaviour.SetSizeAndDuration();
            }
        }

        /// <summary>
        /// Spawns a fan of extra projectiles from the given point. The prefab is chosen as in
        /// SpawnProjectilesOnDashLocation, and the count comes from the primary or secondary
        /// extra-count field. UseAttack only calls it with primary true.
        /// </summary>
        private void SpawnExtraRangedAttack(bool primary, bool attackAlreadyProjectileRanged, Vector3 direction,
            Vector3 initialPosition)
        {
            GameObject objectToUse = GameController.databasesController.attackDatabase.attacks
                .First(x => x.attackType == AttackType.ProjectileRanged).attackGameObject;

            if (playerInformation.currentClassType == ClassType.Pyromancer)
            {
                objectToUse = playerCurrentAttack.attackGameObject;
            }
            else if (playerInformation.currentClassType == ClassType.Zoologist)
            {
                objectToUse = playerCurrentAttack.attackGameObject;
            }

            var numberOfExtraAttacks =
                primary ? _numberOfExtraPrimaryRangedAttacks : _numberOfExtraSecondaryRangedAttacks;
            for (int i = 1; i <= numberOfExtraAttacks; i++)
            {
                var attack = Instantiate(objectToUse, initialPosition,
                    Quaternion.identity);
                PlayerProjectileRangedAttackBehaviour attackBehaviour =
                    attack.GetComponent<PlayerProjectileRangedAttackBehaviour>();
                attackBehaviour.playerThatAttacks = this;
                attackBehaviour.sizeModifier = _primaryAttackSizeModifier;
                attackBehaviour.lifeSpanModifier = _primaryAttackLifeSpanModifier;
                attackBehaviour.explodeOnHit = _rangedProjectileExplodeOnHit;
                attackBehaviour.piercing = _rangedProjectilePiercing;
                attackBehaviour.SetSizeAndDuration();

                // When the main primary attack was not itself a projectile, the first extra takes
                // 0° along the aim line. Otherwise i = 1, 2, 3, 4 give −20°, +20°, −40°, +40° and
                // leave the centre to the main projectile. For example a melee primary with 3
                // extras gives 0°, +20°, −40°.
                if (primary && attackAlreadyProjectileRanged == false && i == 1)
                {
                    attackBehaviour.direction =
                        Quaternion.AngleAxis(0, Vector3.up) * direction;
                }
                else if (i % 2 == 0)
                {
                    attackBehaviour.direction =
                        Quaternion.AngleAxis(20 * (i / 2), Vector3.up) * direction;
                }
                else
                {
                    attackBehaviour.direction =
                        Quaternion.AngleAxis(-20 * (i / 2 + 1), Vector3.up) * direction;
                }
            }
        }

        /// <summary>
        /// Same fan as SpawnExtraRangedAttack but around -direction, so the projectiles fly behind
        /// the player. The count always comes from _numberOfExtraPrimaryBackwardsRangedAttacks,
        /// whatever primary is.
        /// </summary>
        private void SpawnExtraBackwardsRangedAttack(bool primary, bool attackAlreadyProjectileRanged,
            Vector3 direction, Vector3 initialPosition)
        {
            GameObject objectToUse = GameController.databasesController.attackDatabase.attacks
                .First(x => x.attackType == AttackType.ProjectileRanged).attackGameObject;

            if (playerInformation.currentClassType == ClassType.Pyromancer)
            {
                objectToUse = playerCurrentAttack.attackGameObject;
            }
            else if (playerInformation.currentClassType == ClassType.Zoologist)
            {
                objectToUse = playerCurrentAttack.attackGameObject;
            }

            var numberOfExtraAttacks = _numberOfExtraPrimaryBackwardsRangedAttacks;
            for (int i = 1; i <= numberOfExtraAttacks; i++)
            {
                var attack = Instantiate(objectToUse, initialPosition,
                    Quaternion.identity);
                PlayerProjectileRangedAttackBehaviour attackBehaviour =
                    attack.GetComponent<PlayerProjectileRangedAttackBehaviour>();
                attackBehaviour.playerThatAttacks = this;
                attackBehaviour.sizeModifier = _primaryAttackSizeModifier;
                attackBehaviour.lifeSpanModifier = _primaryAttackLifeSpanModifier;
                attackBehaviour.explodeOnHit = _rangedProjectileExplodeOnHit;
                attackBehaviour.piercing = _rangedProjectilePiercing;
                attackBehaviour.SetSizeAndDuration();

                // The 0°-first rule also applies behind the player. With a non-projectile primary
                // the first backward shot goes straight back; otherwise the backward fan starts at
                // −20° and leaves the straight-back line empty.
                if (primary && attackAlreadyProjectileRanged == false && i == 1)
                {
                    attackBehaviour.direction =
                        Quaternion.AngleAxis(0, Vector3.up) * -direction;
                }
                else if (i % 2 == 0)
                {
                    attackBehaviour.direction =
                        Quaternion.AngleAxis(20 * (i / 2), Vector3.up) * -direction;
                }
                else
                {
                    attackBehaviour.direction =
                        Quaternion.AngleAxis(-20 * (i / 2 + 1), Vector3.up) * -direction;
                }
            }
        }
    }
}
