/*
 * Handles the player's camera zoom, co-op split-screen layout and off-screen indicators, house
 * entry and exit, and collision reactions such as stuns from enemy attacks, boss dashes and
 * thunder. Zoom is the camera's local z offset clamped to [-50, 50]: scroll input moves it by 0.05
 * per unit, and held zoom keys set two flags that ZoomWithKeys turns into a one-unit step per
 * call. Both store the result in _cameraSize, which ResetZoomCharacter can restore. Most input
 * handlers return early when GameController has removed this player's control or the player is
 * inside the house. Animator changes go through ChangeBoolOnVampireAnimator so an active mimic
 * copies them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Database.Scripts;
using Enemies;
using MyBox;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Rendering;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Player
{
    public partial class PlayerController : MonoBehaviour
    {
        private bool _projectilesOnDashLocation = true;

        private bool _aimControlledByMovement = true;

        /// <summary>
        /// Stays -1 until OnControllerColliderHit records a floor contact; after that it holds the
        /// player's y at the last floor hit.
        /// </summary>
        private float _groundedHeight = -1f;

        /// <summary>
        /// Setting mimicIsActive makes ChangeBoolOnVampireAnimator forward every later animator
        /// bool to the new mimic, which spawns at the player's current position and rotation.
        /// </summary>
        private void SpawnLivingShadow()
        {
            mimicIsActive = true;
            currentMimicPlayer = Instantiate(mimicPlayer.gameObject, transform.position, transform.rotation).GetComponent<MimicPlayer>();
            currentMimicPlayer.currentPlayerToMimic = this;
        }

        private void ProjectilesOnDashLocation(int numberOfProjectiles)
        {
            _projectilesOnDashLocation = true;
            // Stores the projectile count and sets the flag to true.
            _numberProjectilesOnDashLocation = numberOfProjectiles;
        }

        /// <summary>
        /// These modifiers accumulate additively: two calls with 0.25 leave a total of 0.5.
        /// </summary>
        private void IncreasePrimarySize(float value)
        {
            _primaryAttackSizeModifier += value;
        }

        private void IncreasePrimaryLifeSpan(float value)
        {
            _primaryAttackLifeSpanModifier += value;
        }

        private void IncreaseSecondarySize(float value)
        {
            _secondaryAttackSizeModifier += value;
        }

        private void IncreaseSecondaryLifeSpan(float value)
        {
            _secondaryAttackLifeSpanModifier += value;
        }

        private void IncreaseDashLengthModifier(float value)
        {
            _dashLengthModifier += value;
        }

        /// <summary>
        /// Enables ShakeCam for two seconds, then disables it and writes back duration 2, amount 2
        /// and decrease factor 1, so the next enable starts from those values.
        /// </summary>
        public IEnumerator ShakeMyCamera()
        {
            playerCamera.GetComponent<ShakeCam>().enabled = true;
            yield return new WaitForSeconds(2f);
            playerCamera.GetComponent<ShakeCam>().enabled = false;
            playerCamera.GetComponent<ShakeCam>().shakeDuration = 2f;
            playerCamera.GetComponent<ShakeCam>().shakeAmount = 2f;
            playerCamera.GetComponent<ShakeCam>().decreaseFactor = 1f;
        }

        /// <summary>
        /// player is true for the main player, which takes the full screen alone or the left half
        /// once co-op is added; the co-op player always gets the right half, starting at x = 0.5.
        /// </summary>
        public void SetUICameraPosition(bool coopAdded, bool player)
        {
            if (player)
            {
                if (playerUICamera != null)
                {
                    playerUICamera.rect = coopAdded ? new Rect(0, 0, 0.5f, 1) : new Rect(0, 0, 1, 1);
                }
            }
            else
            {
                if (playerUICamera != null)
                {
                    playerUICamera.rect = new Rect(0.5f, 0, 0.5f, 1);
                }
            }
        }

        /// <summary>
        /// Only the main player can show this indicator. It appears when neither player is in the
        /// house or carnival, this player still has control, and its mesh is not visible to the
        /// co-op camera.
        /// </summary>
        public bool ShowIndicatorOnCoopCamera()
        {
            if (isCoopPlayer) return false;

            if (_isInsideHouse || _insideCarnival || GameController.PlayerHasControlRemoved(this)) return false;

            if (GameController.coopPlayer._isInsideHouse || GameController.coopPlayer._insideCarnival) return false;

            if (GameController.IsRenderVisible(GameController.coopPlayer.playerCamera, GetComponent<MeshRenderer>())) return false;

            return true;
        }

        /// <summary>
        /// Mirror of ShowIndicatorOnCoopCamera: only the co-op player qualifies, and visibility is
        /// tested against the main player's camera.
        /// </summary>
        public bool ShowIndicatorOnPlayerCamera()
        {
            if (!isCoopPlayer) return false;

            if (_isInsideHouse || _insideCarnival || GameController.PlayerHasControlRemoved(this)) return false;

            if (GameController.player._isInsideHouse || GameController.player._insideCarnival) return false;

            if (GameController.IsRenderVisible(GameController.player.playerCamera, GetComponent<MeshRenderer>())) return false;

            return true;
        }

        private void ZoomInOutCamera(InputAction.CallbackContext obj)
        {
            if (GameController.PlayerHasControlRemoved(this)) return;

            if (_isInsideHouse) return;

            float min = -50;
            float max = 50f;
            float increaseValue = 0.05f;

            var t = playerCamera.transform.localPosition.z;
            // Only the y axis of the scroll vector is used. Example: z = -25 and scroll y = 120
            // give -25 + 6 = -19, which is inside the clamp.
            t += obj.ReadValue<Vector2>().y * increaseValue;
            t = Mathf.Clamp(t, min, max);
            // x and y are forced to 0, so the camera only slides along its local z axis.
            playerCamera.transform.localPosition = new Vector3(0, 0, t);
            _cameraSize = t;
        }

        private void ZoomInActionStart(InputAction.CallbackContext obj)
        {
            if (GameController.PlayerHasControlRemoved(this)) return;

            if (_isInsideHouse) return;

            // Setting one direction clears the other, so only one key zoom is active at a time.
            _zoomOutWithKey = false;
            _zoomInWithKey = true;
        }

        private void ZoomOutActionStart(InputAction.CallbackContext obj)
        {
            if (GameController.PlayerHasControlRemoved(this)) return;

            if (_isInsideHouse) return;

            _zoomOutWithKey = true;
            _zoomInWithKey = false;
        }

        /// <summary>
        /// There is no house check here, so releasing the key while inside the house still stops a
        /// key zoom.
        /// </summary>
        private void ZoomWithKeysCanceled(InputAction.CallbackContext obj)
        {
            if (GameController.PlayerHasControlRemoved(this)) return;

            _zoomOutWithKey = false;
            _zoomInWithKey = false;
        }

        /// <summary>
        /// Each call moves z by one unit in the active direction. Going from 10 to the 50 limit
        /// takes 40 calls; further calls stay clamped at 50.
        /// </summary>
        private void ZoomWithKeys()
        {
            if (GameController.PlayerHasControlRemoved(this)) return;

            if (!_zoomInWithKey && !_zoomOutWithKey) return;

            if (_isInsideHouse) return;

            float min = -50;
            float max = 50f;
            float increaseValue = 1f;

            if (_zoomInWithKey)
            {
                var t = playerCamera.transform.localPosition.z;
                t += increaseValue;
                t = Mathf.Clamp(t, min, max);
                playerCamera.transform.localPosition = new Vector3(0, 0, t);
                _cameraSize = t;
            }
            else if (_zoomOutWithKey)
            {
                var t = playerCamera.transform.localPosition.z;
                t -= increaseValue;
                t = Mathf.Clamp(t, min, max);
                playerCamera.transform.localPosition = new Vector3(0, 0, t);
                _cameraSize = t;
            }
        }

        public void ResetCameraSize(InputAction.CallbackContext obj)
        {
            if (_isInsideHouse) return;
            // The input context is ignored; this always resets to the default offset.
            ResetZoomCharacter(true);
        }

        /// <summary>
        /// Does not update _cameraSize, so a later ResetZoomCharacter() without an argument returns
        /// to the zoom the player had chosen.
        /// </summary>
        public void ZoomInCharacter()
        {
            playerCamera.transform.localPosition = new Vector3(0f, 0f, 25f);
        }

        public void ResetZoomCharacter(bool resetToDefault = false)
        {
            if (resetToDefault)
            {
                // The default offset is zero when currentTime is 0 and -25 otherwise.
                playerCamera.transform.localPosition = GameController.currentTime == 0 ? Vector3.zero : new Vector3(0, 0, -25);
            }
            else
            {
                playerCamera.transform.localPosition = new Vector3(0, 0, _cameraSize);
            }

            // Keeps _cameraSize in step with the camera so the next scroll or key zoom starts from
            // here.
            _cameraSize = playerCamera.transform.localPosition.z;
        }

        public void ResetPosition()
        {
            // Fixed spawn points; the co-op player overrides the main player's position.
            transform.localPosition = new Vector3(-10.4f, 3.49f, 16.4f);
            if (isCoopPlayer)
            {
                transform.localPosition = new Vector3(-12.7f, 3.49f, 9f);
            }

            // Stops the leaf sound and particles so they don't keep playing after the teleport.
            if (playerIsWalkingOnLeaves)
            {
                SpawnLeaves _spawnLeaves = _leafBlowObj.GetComponent<SpawnLeaves>();
                _spawnLeaves.StopAudioSource();
                _spawnLeaves.ps.Stop();
                playerIsWalkingOnLeaves = false;
            }
        }

        /// <summary>
        /// Hashing the parameter names once lets animator calls skip string lookups.
        /// </summary>
        private static readonly int Idle = Animator.StringToHash("Idle");
        private static readonly int Moving = Animator.StringToHash("Moving");
        private static readonly int Attacking = Animator.StringToHash("Attacking");
        private static readonly int Action = Animator.StringToHash("Action");
        private static readonly int Night = Animator.StringToHash("Night");
        private static readonly int GoToNight = Animator.StringToHash("GoToNight");
        private static readonly int Dash = Animator.StringToHash("Dash");

        private void ChangeBoolOnVampireAnimator(int idBool, bool value)
        {
            // Unity's implicit bool check skips the call when the animator is unassigned or
            // destroyed.
            if (vampireAnimator)
            {
                vampireAnimator.SetBool(idBool, value);
            }

            if (mimicIsActive)
            {
                currentMimicPlayer.SetBoolOnVampireAnimator(idBool, value);
            }
        }

        public void SetAlpha(float alpha)
        {
            // The fade image is tinted white, and only alpha varies.
            goToSleepFade.color = new Color(1f, 1f, 1f, alpha);
        }

        public IEnumerator ResetAlphaAfterSleep()
        {
            // Alpha falls linearly from 1 to 0 over two seconds as timer / 2; for example, 0.5 s
            // in, the timer is 1.5 and alpha is 0.75.
            float timer = 2f;
            while (timer > 0)
            {
                timer -= Time.deltaTime;
                SetAlpha(timer / 2);
                yield return null;
            }
        }

        /// <summary>
        /// Effects are only hidden and their active flags are kept, which lets LeaveHouse restore
        /// them.
        /// </summary>
        public void EnterHouse()
        {
            if (_hellfireTrailActive)
            {
                hellfireTrail.SetActive(false);
            }

            thisPlayerCanEnterHouse = false;

            if (_blazingAuraIsActive) blazingAura.SetActive(false);
            if (_frostbiteAuraIsActive) frostbiteAura.SetActive(false);
            if (_hellscreamAuraIsActive) hellscreamAura.SetActive(false);
        }

        public void LeaveHouse()
        {
            if (_hellfireTrailActive)
            {
                hellfireTrail.SetActive(true);
            }

            // The hellfire trail returns at any time, but the auras reappear only at night.
            if (_blazingAuraIsActive && GameController.currentTime == (int)TimePeriod.Night) blazingAura.SetActive(true);
            if (_frostbiteAuraIsActive && GameController.currentTime == (int)TimePeriod.Night) frostbiteAura.SetActive(true);
            if (_hellscreamAuraIsActive && GameController.currentTime == (int)TimePeriod.Night) hellscreamAura.SetActive(true);
        }

        public void HouseIsDead()
        {
            GameController.RemovePlayerControl(this);
        }

        /// <summary>
        /// Called when player hit by enemy attack
        /// </summary>
        private void OnTriggerEnter(Collider other)
        {
            if (other.tag.Equals("EnemyAttack"))
            {
                // Both snowball components are checked on the same collider; a Yeetus snowball
                // takes priority.
                YeetusSnowball yeetusSnowBall = other.GetComponent<YeetusSnowball>();
                GluttonSnowball gluttonSnowBall = other.GetComponent<GluttonSnowball>();

                if (yeetusSnowBall)
                {
                    // Whether the target is the house or a player, this player is stunned.
                    if (yeetusSnowBall.TargetIsHouse()) // is House
                    {
                        StunThisPlayer();
                    }
                    else // is player
                    {
                        StunThisPlayer();
                    }

                    yeetusSnowBall.DestroyThisBall();
                }
                else if (gluttonSnowBall)
                {
                    // A Glutton snowball is only removed, with no stun.
                    gluttonSnowBall.DestroyThisBall();
                }
            }
            else if (other.tag.Equals("Enemy"))
            {
                // Touching an enemy stuns only during a Sandrhino dash or a HogRider HogDashing or
                // RiderDashing state; non-boss enemies and other bosses have no effect here.
                EnemyBehaviour enemyBehaviour = other.GetComponent<EnemyBehaviour>();

                if (enemyBehaviour)
                {
                    EnemyDatabaseEntry enemy = enemyBehaviour.enemyInstance.enemyInformation;

                    if (enemy.boss)
                    {
                        if (enemy.bossName == Boss.Sandrhino)
                        {
                            if (enemyBehaviour._sandrhinoIsDashing)
                            {
                                StunThisPlayer();
                            }
                        }
                        else if (enemy.bossName == Boss.HogRider)
                        {
                            if (enemyBehaviour._hogriderState == HogriderState.HogDashing || enemyBehaviour._hogriderState == HogriderState.RiderDashing)
                            {
                                StunThisPlayer();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called when player hit by thunder
        /// </summary>
        private void OnParticleCollision(GameObject other)
        {
            if (other.tag.Equals("Thunder"))
            {
                // Thunder marks the player stunned, shows the skeleton sprite, removes control via
                // RemovePlayerControlFor1Sec, shakes the camera for two seconds and unlocks the
                // STRIKE achievement.
                _stunned = true;
                vampireSprite.sprite = playerInformation.voltaireSkeleton;
                GameController.RemovePlayerControlFor1Sec(this);
                StartCoroutine(ShakeMyCamera());
                SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.STRIKE);
            }
        }

        private void OnControllerColliderHit(ControllerColliderHit hit)
        {
            // Only objects tagged Floor set grounded; this method never clears it.
            if (hit.gameObject.tag.Equals("Floor"))
            {
                _isGrounded = true;
                _groundedHeight = transform.position.y;
            }
        }

        private void OnDestroy()
        {
            // Unsubscribing keeps the game-state and daytime events from calling into a destroyed
            // player.
            GameStateManager.Instance.OnGameStateChanged -= OnGameStateChanged;
            GameController.OnDaytimeChanged -= OnDaytimeChanged;

            // When the co-op player goes away, the main player's indicator is hidden, since there
            // is no co-op camera left for it.
            if (isCoopPlayer)
            {
                if (GameController.player)
                {
                    if (GameController.player.indicator)
                    {
                        GameController.player.indicator.SetActive(false);
                    }
                }
            }

            // At night, playerInformation is switched back to day movement speed.
            if (GameController.currentTime == (int)TimePeriod.Night)
            {
                playerInformation.SetMovementSpeedDay();
            }
        }
    }
}
