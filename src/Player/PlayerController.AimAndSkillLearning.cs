/*
 * Runs one player's hold-to-change-time input, gamepad aiming and enemy lock-on, coop device loss,
 * and class and skill learning. Started and canceled input events drive a HUD hold animation, and
 * the performed event, or the public overload, asks the game controller to change day with a flag
 * saying whether either player is in debt. The day change then disables the camera animators after
 * a short delay. Gamepad aim places a screen cursor relative to the arrow pointer, and lock-on
 * snaps it to the enemy nearest the point under that cursor. Class changes reset attacks and
 * reapply skill modifiers through coroutines that pause before ChangeSpawn skills.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Database.Scripts;
using Enemies;
using MyBox;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Player
{
    public partial class PlayerController : MonoBehaviour
    {
        /// <summary>
        /// Fires when the change-time hold completes. If the press that started the hold only hid
        /// the trap indicator, this handler clears that flag and returns, so one press never both
        /// hides the indicator and changes day.
        /// </summary>
        private void ChangeTimeClicked(InputAction.CallbackContext obj)
        {
            if (GameController.PlayerHasControlRemoved(this)) return;
            if (_gameState == GameState.Pause) return;
            if (!GameController.showUI) return;

            if (_trapIndicatorWasActive)
            {
                _trapIndicatorWasActive = false;
                return;
            }

            // The debt argument is true when the main player or an existing coop player is in
            // debt; && binds tighter than ||, so IsOnDebt is called on the coop player only when
            // one exists.
            GameController.gameControllerBehaviour.ChangeDay(
                GameController.player.playerInformation.IsOnDebt() ||
                GameController.coopPlayer != null && GameController.coopPlayer.playerInformation.IsOnDebt());

            GameController.HUD_Controller_Player.CancelHoldAnimation();
            if (GameController.coopPlayer != null)
                GameController.HUD_Controller_Coop.CancelHoldAnimation();

            // The handle stays non-null until the coroutine ends, which lets ChangeTimeCanceled
            // know that a delayed animator disable is already pending.
            _disableAnimator = StartCoroutine(DisableAnimatorCamera());
        }

        /// <summary>
        /// Overload for calls from code. Passing auto skips the control-removed check; unlike the
        /// input handler it neither checks showUI nor cancels the HUD hold animations.
        /// </summary>
        public void ChangeTimeClicked(bool fainted = false, bool auto = false)
        {
            if (!auto && GameController.PlayerHasControlRemoved(this)) return;
            if (_gameState == GameState.Pause) return;

            if (_trapIndicatorWasActive)
            {
                _trapIndicatorWasActive = false;
                return;
            }

            GameController.gameControllerBehaviour.ChangeDay(
                GameController.player.playerInformation.IsOnDebt() ||
                GameController.coopPlayer != null && GameController.coopPlayer.playerInformation.IsOnDebt());


            _disableAnimator = StartCoroutine(DisableAnimatorCamera());
        }

        /// <summary>
        /// Starts the hold. For a gamepad player with the trap indicator shown, the press only
        /// hides it and sets the flag that makes the later performed or canceled event return
        /// early. Keyboard players fall through to the time check even when the indicator is
        /// active.
        /// </summary>
        private void ChangeTimeStarted(InputAction.CallbackContext obj)
        {
            if (GameController.PlayerHasControlRemoved(this)) return;
            if (_gameState == GameState.Pause) return;

            if (_trapIndicatorIsActive)
                if (GameController.IsThisPlayerPlayingWithGamepad(this))
                {
                    HideTrapIndicator();
                    _trapIndicatorWasActive = true;
                    return;
                }

            // At night, when canGoToDay is false, no hold animation starts, so the day cannot be
            // changed.
            if (GameController.currentTime == (int)TimePeriod.Night && !GameController.canGoToDay) return;

            if (!isCoopPlayer)
                GameController.HUD_Controller_Player.StartHoldAnimation();
            else
                GameController.HUD_Controller_Coop.StartHoldAnimation();
        }

        /// <summary>
        /// Ends an unfinished hold and consumes the trap-indicator flag the same way the performed
        /// handler does.
        /// </summary>
        private void ChangeTimeCanceled(InputAction.CallbackContext obj)
        {
            if (GameController.PlayerHasControlRemoved(this)) return;
            if (_gameState == GameState.Pause) return;

            if (_trapIndicatorWasActive)
            {
                _trapIndicatorWasActive = false;
                return;
            }

            if (GameController.currentTime == (int)TimePeriod.Night && !GameController.canGoToDay) return;

            // Each player cancels the animation on its own HUD: the main player's or the coop
            // player's.
            if (!isCoopPlayer)
                GameController.HUD_Controller_Player.CancelHoldAnimation();
            else
                GameController.HUD_Controller_Coop.CancelHoldAnimation();

            // Turns this camera's animator off at once only when no delayed disable is pending, so
            // it does not cut across the running DisableAnimatorCamera.
            if (_disableAnimator == null)
                playerCamera.GetComponent<Animator>().enabled = false;
        }

        /// <summary>
        /// Waits 1.1 seconds, then disables this player's camera animator and the other player's,
        /// if a coop player exists. It then clears the handle so later cancels can disable the
        /// animator directly again.
        /// </summary>
        private IEnumerator DisableAnimatorCamera()
        {
            yield return new WaitForSeconds(1.1f);
            playerCamera.GetComponent<Animator>().enabled = false;
            if (isCoopPlayer)
                GameController.player.playerCamera.GetComponent<Animator>().enabled = false;
            else if (GameController.coopPlayer != null)
                GameController.coopPlayer.playerCamera.GetComponent<Animator>().enabled = false;
            _disableAnimator = null;
        }


        /// <summary>
        /// Moves the gamepad cursor out from the arrow pointer along _cursorDirection. It returns
        /// early when control is removed, time is paused, input is not a gamepad, the aim is locked
        /// with no aim-stick input, or both stick vectors have squared length under 0.1, that is, a
        /// length under about 0.32.
        /// </summary>
        private void MoveGamepadAim()
        {
            if (GameController.PlayerHasControlRemoved(this) || Time.timeScale <= 0) return;

            if (!GameController.IsThisPlayerPlayingWithGamepad(this))
                return;

            if (_aimLockedWithGamepad && _gamepadAimMovement == Vector2.zero)
                return;

            if (_cursorDirection.sqrMagnitude < 0.1f && _movement.sqrMagnitude < 0.1f)
                return;

            var cursorPosition = playerCamera.WorldToScreenPoint(gamepadArrowPointer.transform.position);
            // The pointer's screen position is clamped into this camera's pixel rectangle before
            // the offset is added.
            cursorPosition.x = Mathf.Clamp(cursorPosition.x, 0, playerCamera.pixelWidth);
            cursorPosition.y = Mathf.Clamp(cursorPosition.y, 0, playerCamera.pixelHeight);

            if (GameController.coopPlayer != null)
            {
                // Only the coop player, and only when a coop player exists, has a quarter of the
                // screen width added to x.
                if (isCoopPlayer)
                    cursorPosition.x += Screen.width / 4f;
            }

            // yValue is the absolute vertical part of the unit direction, from 0 to 1.
            var yValue = Math.Abs(
                new Vector3(_cursorDirection.x, _cursorDirection.y, 0)
                    .normalized.y);

            // The divider runs from 0.7 to 1.7 and is raised to at least 1, so a horizontal
            // direction gives an offset of 230 px. A diagonal (1,1) gives y ≈ 0.707, a divider ≈
            // 1.407 and about 163 px; straight up or down gives about 135 px.
            var divider = 0.7f + yValue;

            cursorPosition += new Vector3(_cursorDirection.x, _cursorDirection.y, 0)
                .normalized * (230 / (divider < 1f ? 1f : divider));

            GameController.SetCursorPosition(gamepadAimCursor, cursorPosition, playerCanvas, playerCamera);
        }

        /// <summary>
        /// Places the cursor 100 px from the arrow pointer in _cursorDirection when there is no
        /// aim-stick input and no lock. It then turns the arrow pointer toward the floor point
        /// under the cursor. A zero direction normalizes to zero, which leaves the cursor on the
        /// pointer.
        /// </summary>
        private void SetDefaultPositionToGamepadAim()
        {
            if (GameController.PlayerHasControlRemoved(this) || Time.timeScale <= 0) return;

            if (!GameController.IsThisPlayerPlayingWithGamepad(this))
                return;
            if (_gamepadAimMovement != Vector2.zero)
                return;

            if (_aimLockedWithGamepad)
                return;

            var cursorPosition = playerCamera.WorldToScreenPoint(gamepadArrowPointer.transform.position);
            cursorPosition.x = Mathf.Clamp(cursorPosition.x, 0, playerCamera.pixelWidth);
            cursorPosition.y = Mathf.Clamp(cursorPosition.y, 0, playerCamera.pixelHeight);
            if (GameController.coopPlayer != null)
                if (isCoopPlayer)
                    cursorPosition.x += Screen.width / 4f;

            cursorPosition += new Vector3(_cursorDirection.x, _cursorDirection.y, 0)
                .normalized * 100;
            GameController.SetCursorPosition(gamepadAimCursor, cursorPosition, playerCanvas, playerCamera);


            // The arrow turns only when the ray hits an object whose rigidbody's GameObject is
            // tagged Floor; any other hit leaves the rotation unchanged.
            if (Physics.Raycast(playerCamera.ScreenPointToRay(GameController.GetCursorPosition(gamepadAimCursor,
                    playerCamera)), out var hit, float.MaxValue, _hitLayer) &&
                hit.rigidbody.gameObject.tag.Equals("Floor"))
            {
                // The hit point is raised or lowered to the pointer's height, so the direction is
                // purely horizontal.
                var point = new Vector3(hit.point.x,
                    gamepadArrowPointer.transform.position.y,
                    hit.point.z);

                // The direction is rotated by CAMERA_ANGLE about the up axis before Atan2 turns
                // its x-z components into the z-euler angle, while x stays tilted at 60 degrees.
                var dir = Quaternion.AngleAxis(GameController.CAMERA_ANGLE, Vector3.up) *
                          (point - gamepadArrowPointer.transform.position);

                var angle = Mathf.Atan2(dir.z, dir.x) * Mathf.Rad2Deg;
                gamepadArrowPointer.transform.localRotation = Quaternion.Euler(60, 0, angle);
            }
        }

        public void SetLocked(bool locked)
        {
            _aimLockedWithGamepad = locked;
        }

        /// <summary>
        /// Runs lock-on only for gamepad players with lockAimWithGamepad on and no aim-stick input.
        /// When GetClosestEnemy finds something, that object is locked, marked as targeted and the
        /// cursor moves onto it; otherwise the lock is released.
        /// </summary>
        private void GamepadAimLock()
        {
            if (!GameController.IsThisPlayerPlayingWithGamepad(this))
                return;

            if (!GameController.gameControllerBehaviour.lockAimWithGamepad)
                return;

            if (_gamepadAimMovement != Vector2.zero)
                return;

            _enemyLocked = GetClosestEnemy()?.gameObject;
            if (_enemyLocked != null)
            {
                SetLocked(true);
                
                var cursorPosition = playerCamera.WorldToScreenPoint(_enemyLocked.transform.position);
                
                // Targeting depends on which component the object has. A DraculaStatue is marked
                // only while its dracula is in the Silhouette state.
                if (_enemyLocked.GetComponent<EnemyBehaviour>())
                    _enemyLocked.GetComponent<EnemyBehaviour>().SetThisEnemyAsTarget(this);
                else if (_enemyLocked.GetComponent<DraculaStatue>())
                {
                    if (_enemyLocked.GetComponent<DraculaStatue>().dracula._draculaState ==
                        DraculaState.Silhouette)
                        _enemyLocked.GetComponent<DraculaStatue>().SetAsTarget(this);
                }
                else if (_enemyLocked.GetComponent<DraculasBat>())
                    _enemyLocked.GetComponent<DraculasBat>().SetAsTarget(this);


                // The coop player's x is clamped between its camera's pixel width and the screen
                // width; the main player's x is clamped between 0 and its camera's pixel width.
                if (isCoopPlayer)
                {
                    cursorPosition.x = Mathf.Clamp(cursorPosition.x, playerCamera.pixelWidth, Screen.width);
                    cursorPosition.y = Mathf.Clamp(cursorPosition.y, 0, playerCamera.pixelHeight);
                }
                else
                {
                    cursorPosition.x = Mathf.Clamp(cursorPosition.x, 0, playerCamera.pixelWidth);
                    cursorPosition.y = Mathf.Clamp(cursorPosition.y, 0, playerCamera.pixelHeight);
                }

                cursorPosition += new Vector3(0, 0, 0)
                    .normalized * 200;
                GameController.SetCursorPosition(gamepadAimCursor, cursorPosition, playerCanvas, playerCamera);
                return;
            }

            SetLocked(false);
        }

        /// <summary>
        /// Returns null for non-gamepad players, when currentTime is 0, or when there is no enemy
        /// list. An existing lock is kept while it is within 10 units and is not a dead
        /// EnemyBehaviour. Otherwise a new search runs from the floor point under the cursor.
        /// </summary>
        private GameObject GetClosestEnemy()
        {
            if (!GameController.IsThisPlayerPlayingWithGamepad(this))
                return null;

            if (GameController.currentTime == 0)
                return null;

            if (GameController.gameControllerBehaviour.enemiesOnMap == null)
                return null;

            if (_enemyLocked != null)
            {
                // Past 10 units the lock is dropped. The target mark is removed according to the
                // component type, the aim is unlocked and the cursor is reset before the new
                // search.
                if (GameController.GetDistanceToPlayer(new Vector3(_enemyLocked.transform.position.x, 0f,
                    _enemyLocked.transform.position.z)) > 10)
                {
                    if (_enemyLocked.GetComponent<EnemyBehaviour>())
                        _enemyLocked.GetComponent<EnemyBehaviour>().RemoveThisEnemyAsTarget(this);
                    else if (_enemyLocked.GetComponent<DraculaStatue>())
                        _enemyLocked.GetComponent<DraculaStatue>().RemoveAsTarget();
                    else if (_enemyLocked.GetComponent<DraculasBat>())
                        _enemyLocked.GetComponent<DraculasBat>().RemoveAsTarget();

                    _enemyLocked = null;
                    SetLocked(false);
                    SetDefaultPositionToGamepadAim();
                }
                else if (_enemyLocked.GetComponent<EnemyBehaviour>())
                {
                    if (!_enemyLocked.GetComponent<EnemyBehaviour>().IsDead())
                        return _enemyLocked;
                }
                else
                    return _enemyLocked;
            }

            GameObject bestMatch = null;
            // The search compares squared horizontal distances against 3000, so only enemies
            // within about 54.8 units of the hit point qualify. Null list entries are skipped, and
            // a missed ray returns null.
            var minDist = 3000f;

            if (Physics.Raycast(
                playerCamera.ScreenPointToRay(GameController.GetCursorPosition(gamepadAimCursor, playerCamera)),
                out var hitResult, float.MaxValue, _hitLayer))
            {
                var hitPosition = hitResult.point;
                hitPosition.y = 0;

                foreach (var enemy in GameController.gameControllerBehaviour.enemiesOnMap)
                {
                    if (enemy == null) continue;
                    var enemyPosition = enemy.transform.position;
                    enemyPosition.y = 0;

                    var distance = (enemyPosition - hitPosition).sqrMagnitude;
                    if (!(distance < minDist)) continue;
                    minDist = distance;
                    bestMatch = enemy;
                }
            }

            return bestMatch;
        }

        /// <summary>
        /// Only for the coop player: its information and inventory are saved to the coop state
        /// before the whole root object is destroyed.
        /// </summary>
        public void OnDeviceLostEvent(PlayerInput playerInput)
        {
            if (!isCoopPlayer) return;
            SaveStateBehaviour.instance.UpdateCoopState(this.playerInformation, this.inventory);
            Destroy(transform.root.gameObject);
        }

        public void OnDeviceRegainedEvent(PlayerInput playerInput)
        {
        }

        //Set skill methods
        public void ChangeClass(ClassType newClass, int currentLevel)
        {
            // Modifiers are cleared before the class is switched, so LearnSkillByClass starts from
            // an empty set for the new class and level.
            ClearSkillModifiers();
            playerInformation.currentClassType = newClass;
            LearnSkillByClass(newClass, currentLevel);
        }

        public void DeserializeSkillsAndTraps()
        {
            // Both coroutines start in the same frame and run side by side.
            StartCoroutine(DeserializeSkillAndSetModifiers());
            StartCoroutine(DeserializeTraps());
        }

        private IEnumerator DeserializeSkillAndSetModifiers()
        {
            // Relearns the saved class's skills at the class level recorded in GameController
            // after a 2-second wait.
            yield return new WaitForSeconds(2f);
            LearnSkillByClass(playerInformation.currentClassType,
                GameController.GetCurrentClassLevel(playerInformation.currentClassType));
        }

        public void LearnSkillByClass(ClassType classType, int currentLevel)
        {
            // Any learning coroutine still running is stopped first, so two of them never apply
            // modifiers at the same time.
            if (_learnSkillsCoroutine != null)
            {
                StopCoroutine(_learnSkillsCoroutine);
                _learnSkillsCoroutine = null;
            }

            if (_learnClassSkillsCoroutine != null)
            {
                StopCoroutine(_learnClassSkillsCoroutine);
                _learnClassSkillsCoroutine = null;
            }

            // Default uses fixed attacks from the attack database (entries 0 and 1, and the
            // one with id 4) plus the skills the player has bought; other classes take their
            // attacks from the class entry and every class skill up to the current level.
            if (classType == ClassType.Default)
            {
                ChangePlayerCurrentAttack(GameController.databasesController.attackDatabase.attacks[0]);
                ChangePlayerCurrentSecondaryAttack(GameController.databasesController.attackDatabase.attacks[1]);
                ChangePlayerCurrentTrapAttack(GameController.databasesController.attackDatabase.attacks
                    .First(x => x.id == 4));

                // Pets are reactivated from the saved flags only on the Default class path.
                if (playerInformation.meleeVeggiePetActive)
                    ActivateMeleeVeggiePet();

                if (playerInformation.rangedVeggiePetActive)
                    ActivateRangedVeggiePet();

                _learnSkillsCoroutine =
                    StartCoroutine(LearnSkills(playerInformation.idSkills));
            }
            else
            {
                var @class = GameController.databasesController.GetClassByType(classType);
                ChangePlayerCurrentAttack(@class.primaryAttack);
                ChangePlayerCurrentSecondaryAttack(@class.secondaryAttack);
                ChangePlayerCurrentTrapAttack(@class.trapAttack);

                var skillDatabase = DatabasesController.instance.GetSkillDatabaseByClassType(classType);

                // Every class skill at or below the current level is applied in database order; at
                // level 3, for example, skills of levels 1, 2 and 3 are applied.
                _learnClassSkillsCoroutine =
                    StartCoroutine(LearnClassSkills(skillDatabase.skills
                        .FindAll(x => x.skillLevel <= currentLevel)));
            }
        }

        /// <summary>
        /// Applies each bought skill id in list order. Before a ChangeSpawn skill it waits 0.5
        /// seconds, and if the class is then Pyromancer the loop ends, so neither that skill nor
        /// any later one is applied.
        /// </summary>
        public IEnumerator LearnSkills(List<int> skills)
        {
            foreach (var id in skills)
            {
                var skill = GameController.databasesController.GetSkillById(id);
                if (skill.skillEffect == SkillEffect.ChangeSpawn)
                {
                    yield return new WaitForSeconds(0.5f);
                    if (playerInformation.currentClassType == ClassType.Pyromancer)
                        break;
                }

                SetSkillsModifiers(skill);
            }
        }


        /// <summary>
        /// Same pattern as LearnSkills, but with no early stop: every entry is applied, with a
        /// 0.5-second wait before each ChangeSpawn skill.
        /// </summary>
        public IEnumerator LearnClassSkills(List<SkillDatabaseEntry> skills)
        {
            foreach (var skill in skills)
            {
                if (skill.skillEffect == SkillEffect.ChangeSpawn)
                    yield return new WaitForSeconds(0.5f);

                SetSkillsModifiers(skill);
            }
        }

        /// <summary>
        /// Applies one skill of the current class by id and does no ownership or skill-point check.
        /// </summary>
        public void LearnClassSkill(int id)
        {
            var skill = GameController.databasesController.GetClassSkillById(playerInformation.currentClassType, id);
            SetSkillsModifiers(skill);
        }

        /// <summary>
        /// Applies the current class's skill for the given level and does no ownership or
        /// skill-point check.
        /// </summary>
        public void LearnClassSkillByLevel(int level)
        {
            var skill =
                GameController.databasesController.GetClassSkillByLevel(playerInformation.currentClassType, level);
            SetSkillsModifiers(skill);
        }

        /// <summary>
        /// Buys a general skill. It returns false with nothing changed if no points remain, the id
        /// is already owned or the skill does not exist. On success it records the id, applies the
        /// modifiers, spends one point, refreshes the skill-point indicator and clears the level-up
        /// popup wait flag.
        /// </summary>
        public bool LearnSkill(int id)
        {
            if (playerInformation.skillPoints == 0) return false;
            if (playerInformation.idSkills.Contains(id)) return false;
            if (!GameController.databasesController.SkillExists(id)) return false;

            playerInformation.idSkills.Add(id);
            SetSkillsModifiers(GameController.databasesController.GetSkillById(id));

            playerInformation.skillPoints--;
            GameController.PlayerHasSkillPointToUse(playerInformation.skillPoints != 0, playerInformation);
            GameController.playerIsWatingToShowLevelUpPopup = false;

            // The GET_PETS achievement is unlocked through the Steam script only when skill 37 is
            // bought while skills 10, 16 and 28 are already owned.
            if (id == 37)
                if (playerInformation.idSkills.Contains(10) && 
                    playerInformation.idSkills.Contains(16) && 
                    playerInformation.idSkills.Contains(28))
                {
                    SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.GET_PETS);
                }
            
            return true;
        }
    }
}
