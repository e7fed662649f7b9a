/*
 * Runs one planted crop on a farm grid. On Awake it registers with GameController and sets up a
 * table of scales, one per growth day; it then grows through that table, drops items when
 * harvested, and loses hit points to enemy attacks until it reaches zero and removes and destroys
 * itself. GameController.OnDaytimeChanged drives the rest: at night defender plants start a
 * coroutine that scares, taunts or shoots at enemies, and at day changes the square's NewDay runs.
 * Growth, water and buff data live on the sibling VegetableStateManager. GetVegetableSerializable
 * and DeserializeVegetable copy that data, plus hit points and scale, to and from a
 * VegetableSerializable.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Database.Scripts;
using Enemies;
using Fields;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Vegetable
{
    public class Vegetable : MonoBehaviour
    {
        //NORMAL INFORMATION
        public string instanceID;
        /// <summary>
        /// Asset data read throughout: hit points, drop count, attack flags, attack range and
        /// attack rate.
        /// </summary>
        public VegetableDatabaseEntry vegetableInformation;
        public GameObject prefabVegetableDrop;
        public GameObject DestroyedPrefab;
        /// <summary>
        /// Heal, TakeDamage, ChangeDayTime and DestroyThisObject all dereference this square, so it
        /// must be set before any of them run.
        /// </summary>
        public FarmSquare CurrentSquare
        {
            get { return _currentSquare; }
            set { _currentSquare = value; }
        }

        //sprite with size behaviour
        public GameObject HitMarker;
        /// <summary>
        /// Holds the most recent hit marker spawned in OnTriggerEnter; the snowball path spawns its
        /// marker without storing it here.
        /// </summary>
        public GameObject HitMarkerInstance;
        /// <summary>
        /// The inspector values for both sizes are divided by 6 once in Awake, and every later size
        /// is built from the divided values.
        /// </summary>
        public float startSizePlant;
        public float endSizePlant;
        public GameObject plantSprite;
        /// <summary>
        /// Scaled in step with plantSprite everywhere the plant's scale is set.
        /// </summary>
        public List<GameObject> spritesToScale;
        /// <summary>
        /// Index into sizesList of the size the plant has reached; Lerp advances it and
        /// DeserializeVegetable recomputes it from the saved scale.
        /// </summary>
        private int currentSize;
        /// <summary>
        /// One scale per growth day, with index 0 being the start size; built by CalculateSizes.
        /// </summary>
        private List<float> sizesList;

        public HP_Canvas hp_Canvas;
        /// <summary>
        /// Saved and restored as numberOfInteractionsOnThisDay.
        /// </summary>
        public int treeInteractions;
        /// <summary>
        /// Set back to true at time 0 in ChangeDayTime.
        /// </summary>
        public bool canInteractOnThisDay;
        /// <summary>
        /// Cleared by HealAdjacent for one attack period, then set again.
        /// </summary>
        public bool canHealAdjacent;

        /// <summary>
        /// TakeDamage lowers this by one per hit, and HealThisVegetable raises it by one, never
        /// above _maxHitPoints.
        /// </summary>
        public int _currentHitPoints;
        public int _maxHitPoints;
        private FarmSquare _currentSquare;

        [HideInInspector] public VegetableStateManager _vegetableStateManager;


        private List<Enemy> _listOfEnemiesInRange;
        /// <summary>
        /// Handle of the running CanAttack loop, kept so ChangeDayTime can stop it when night ends.
        /// </summary>
        private Coroutine _attackCoroutine;
        /// <summary>
        /// Target of a shooting plant, kept across shots until it leaves range or is destroyed.
        /// </summary>
        private GameObject _currentEnemyForDefensivePlant;
        private GameObject DestroyedInstance;

        //Function runs when script is first initialized - Happens first
        private void Awake()
        {
            treeInteractions = 0;
            canInteractOnThisDay = true;
            // Each instance takes a fresh ID from GameController and registers its state manager;
            // DeserializeVegetable may later overwrite the ID with a saved one, and OnTriggerEnter
            // matches attacks to their target by this ID.
            instanceID = GameController.GetVegetableInstanceID();
            _vegetableStateManager = GetComponent<VegetableStateManager>();
            GameController.AddVegetable(_vegetableStateManager);
            // This division must come before PopulateInfo, because CalculateSizes builds sizesList
            // from these fields. Example: inspector values 6 and 12 become 1 and 2.
            startSizePlant /= 6;
            endSizePlant /= 6;
            plantSprite.transform.localScale = new Vector3(startSizePlant, startSizePlant, startSizePlant);
            foreach (var sprite in spritesToScale)
            {
                sprite.transform.localScale = new Vector3(startSizePlant, startSizePlant, startSizePlant);
            }

            PopulateInfo();
        }

        private void PopulateInfo()
        {
            // The float modifier is truncated by the cast before it is added; for example, 3 hits
            // with a modifier of 1.7 gives 4 hit points.
            _currentHitPoints = vegetableInformation.numberOfHitsToBeDestroyed +
                                (int) GameController.globalPlantHealthModifier;
            _maxHitPoints = vegetableInformation.numberOfHitsToBeDestroyed +
                            (int) GameController.globalPlantHealthModifier;
            // Built fresh here; Lerp and DeserializeVegetable both index into it.
            sizesList = new List<float>();
            CalculateSizes();
            hp_Canvas.SetMaxHP(_maxHitPoints);
            if (vegetableInformation.isATree && !canInteractOnThisDay)
            {
                _vegetableStateManager.overPlant.isATreeCantInteract = false;
            }

            // Paired with the unsubscribe in OnDestroy, so a destroyed plant stops reacting to day
            // changes.
            GameController.OnDaytimeChanged += ChangeDayTime;
        }

        public bool IsReady()
        {
            // Compares state objects by reference against the manager's readyState.
            return _vegetableStateManager.currentState == _vegetableStateManager.readyState;
        }

        public bool IsAlmostReady()
        {
            return _vegetableStateManager.currentState == _vegetableStateManager.almostReadyState;
        }

        public bool IsAlive()
        {
            return _currentHitPoints > 0;
        }

        /// <summary>
        /// Removes the plant from GameController's list, spawns its drops and the destroyed effect
        /// at height 1, then destroys the plant.
        /// </summary>
        public void Harvest()
        {
            GameController.RemoveVegetable(_vegetableStateManager);
            SpawnDroppableItem();
            DestroyedInstance = Instantiate(DestroyedPrefab,
                new Vector3(transform.position.x, 1f, transform.position.z), DestroyedPrefab.transform.rotation);
            DestroyThisObject();
        }

        /// <summary>
        /// Spawns the same drops but leaves the plant, its registration and its square as they are.
        /// </summary>
        public void HarvestWithoutDestroy()
        {
            SpawnDroppableItem();
        }

        /// <summary>
        /// Returns whatever the state manager reports from WaterVegetableIfNeeded.
        /// </summary>
        public bool Water()
        {
            return _vegetableStateManager.WaterVegetableIfNeeded();
        }

        private void SpawnDroppableItem()
        {
            // Each drop is its own instance holding one item; with givesRandomVegetableWhenHarvest
            // a new random consumable is picked for each drop, so the drops can differ.
            int dropNumber = GetNumberOfDrops();
            for (int i = 0; i < dropNumber; i++)
            {
                var vegetableDrop = Instantiate(prefabVegetableDrop);
                // The drop prefab must carry ItemWorld on its first child.
                var itemWorld = vegetableDrop.transform.GetChild(0).GetComponent<ItemWorld>();

                if (vegetableInformation.givesRandomVegetableWhenHarvest)
                {
                    itemWorld.vegetableDatabaseEntry =
                        DatabasesController.instance.GetRandomConsumableVegetable();
                }
                else
                {
                    itemWorld.vegetableDatabaseEntry = vegetableInformation;
                }
                itemWorld.SetItem(1);
                // Placed 3 units above the plant before GameController scatters it.
                vegetableDrop.transform.position = new Vector3(transform.position.x, transform.position.y + 3f,
                    transform.position.z);
                GameController.RandomizeSpawnPosWithRandomDirection(vegetableDrop, gameObject);
            }
        }

        /// <summary>
        /// Order matters: the biome bonus is added before doubling, so it is doubled, while the
        /// currency bonus is added afterwards and is not. Example: dropNumber 2 plus a biome bonus
        /// of 1 gives 3, DoubleDrops makes it 6, then currencyDroppedModifier 1.5 and a permanent
        /// boon of 0.9 add 1 and 0 after truncation, for 7.
        /// </summary>
        private int GetNumberOfDrops()
        {
            int numberOfDrops = vegetableInformation.dropNumber;
            if (GameController.currentBiome.positiveModifier == BiomeModifier.PlantsDropExtraSeed)
            {
                numberOfDrops += GameController.currentBiome.positiveModifierValue;
            }
            if (_vegetableStateManager.currentBuffs.Contains(VegetableBuff.DoubleDrops))
            {
                numberOfDrops *= 2;
            }

            if (vegetableInformation.isCurrency)
            {
                numberOfDrops += (int) GameController.currencyDroppedModifier +
                                (int)GameController.GetPermanentBoonValue(BuffModifierType.Perm_SoulstonesDropped);
            }

            return numberOfDrops;
        }

        private void RandomizeSpawnPos(GameObject obj)
        {
            var x = Random.Range(obj.transform.localPosition.x - 5f, obj.transform.localPosition.x + 5f);
            var z = Random.Range(obj.transform.localPosition.z - 5f, obj.transform.localPosition.z + 5f);
            obj.transform.localPosition = new Vector3(x, obj.transform.localPosition.y + 1f, z);
            obj.GetComponent<Rigidbody>().AddForce(obj.transform.up * 100f);
        }

        /// <summary>
        /// Splits the span from start size to end size into GetDaysToBeReady equal steps and stores
        /// every step, both ends included. Example: sizes 1 and 2 over 4 days give 1, 1.25, 1.5,
        /// 1.75 and 2.
        /// </summary>
        public void CalculateSizes()
        {
            float distance = endSizePlant - startSizePlant;
            float difPerPlantedDay = distance / _vegetableStateManager.GetDaysToBeReady();
            // Uses <= so the list has one more entry than there are days.
            for (int i = 0; i <= _vegetableStateManager.GetDaysToBeReady(); i++)
            {
                sizesList.Add(startSizePlant + i * difPerPlantedDay);
            }
        }

        /// <summary>
        /// Each call animates one step of sizesList; calls made after the last step do nothing.
        /// </summary>
        public void Grow()
        {
            StartCoroutine(Lerp());
        }

        /// <summary>
        /// Scales the plant and its extra sprites from the current size to the next over one second
        /// of frame time, then advances currentSize.
        /// </summary>
        private IEnumerator Lerp()
        {
            // Stops at the last entry, so growth never indexes past the list.
            if (currentSize == sizesList.Count - 1) yield break;
            float lerpDuration = 1.0f;
            var startValue = sizesList[currentSize];
            var endValue = sizesList[currentSize + 1];
            float timeElapsed = 0;
            while (timeElapsed < lerpDuration)
            {
                var value = Mathf.Lerp(startValue, endValue, timeElapsed / lerpDuration);
                plantSprite.transform.localScale = new Vector3(value, value, value);
                foreach (var sprite in spritesToScale)
                {
                    sprite.transform.localScale = new Vector3(value, value, value);
                }

                timeElapsed += Time.deltaTime;
                yield return null;
            }

            currentSize++;
        }

        /// <summary>
        /// Loops only while the time stays Night. Each plant is handled by the first flag that
        /// matches: scaresEnemies scares every non-boss enemy in range, payback taunts them, and
        /// any other plant without healAdjacent shoots at its nearest target; heal-adjacent plants
        /// loop without acting.
        /// </summary>
        private System.Collections.IEnumerator CanAttack()
        {
            while (GameController.currentTime == (int)TimePeriod.Night)
            {
                // Reset on each pass, so the wait below reflects only this pass.
                var enemiesInRange = new List<Enemy>();
                if (vegetableInformation.scaresEnemies)
                {
                    enemiesInRange = GetAllEnemiesInRange();
                    if (enemiesInRange.Count != 0)
                    {
                        foreach (var enemy in enemiesInRange)
                        {
                            // Bosses are never scared, but they still count toward enemiesInRange
                            // and so toward the attack wait below.
                            if(enemy.enemyInformation.boss) continue;
                            // Each enemy runs its own 3-second scare coroutine, driven by the
                            // plant's position.
                            enemy.StartCoroutine(enemy.ScareThisEnemyForXSeconds(3f, plantSprite.transform.position));
                        }

                        plantSprite.GetComponent<Animator>().SetBool("Melee",true);
                    }
                }
                else if (vegetableInformation.payback)
                {
                    enemiesInRange = GetAllEnemiesInRange();
                    if (enemiesInRange.Count != 0)
                    {
                        foreach (var enemy in enemiesInRange)
                        {
                            if(enemy.enemyInformation.boss) continue;
                            // While the field's force field is on, no enemy is taunted.
                            if (_currentSquare.farmField.hasForceFieldActivated) continue;
                            enemy.TauntThisEnemy(this);
                        }
                    }
                }
                else if (!vegetableInformation.healAdjacent)
                {
                    // A target is kept while it stays in range; a destroyed target compares equal
                    // to null in Unity, so a new one is picked.
                    if (_currentEnemyForDefensivePlant == null)
                    {
                        _currentEnemyForDefensivePlant = GetClosestEnemy();
                    }

                    if (_currentEnemyForDefensivePlant != null)
                    {
                        // If the target has moved out of range, the nearest in-range enemy
                        // replaces it, or null if there is none.
                        if (!EnemyStillInRange())
                        {
                            _currentEnemyForDefensivePlant = GetClosestEnemy();
                        }

                        if (_currentEnemyForDefensivePlant != null)
                        {
                            ShootProjectile(0);
                            if (_vegetableStateManager.currentBuffs.Contains(VegetableBuff.DoubleAmmoRangedPlant))
                            {
                                // With the double-ammo buff, a second projectile is fired with its
                                // aim rotated 10 degrees around its spawn point.
                                ShootProjectile(10f);
                            }
                            // The animation flag depends on ranged; both flags are cleared after
                            // the 0.1 second wait below.
                            plantSprite.GetComponent<Animator>()
                                .SetBool(vegetableInformation.ranged ? "Ranged" : "Melee", true);
                        }
                    }
                }
                yield return new WaitForSeconds(0.1f);
                plantSprite.GetComponent<Animator>().SetBool("Ranged", false);
                plantSprite.GetComponent<Animator>().SetBool("Melee", false);

                // With a target or enemies in range, the loop waits out the rest of one attack
                // period, counting the 0.1 seconds above. Example: attacksPerSecond 2 gives 0.5 -
                // 0.1 = 0.4 more seconds, and with the doubled speed buff 0.25 - 0.1 = 0.15.
                if (_currentEnemyForDefensivePlant != null || enemiesInRange.Count != 0)
                {
                    if (_vegetableStateManager.currentBuffs.Contains(VegetableBuff.DoubleAttackSpeedRangedPlant))
                    {
                        yield return new WaitForSeconds(1f / (vegetableInformation.attacksPerSecond * 2f) - 0.1f);
                    }
                    else
                    {
                        yield return new WaitForSeconds(1f / vegetableInformation.attacksPerSecond - 0.1f);
                    }
                }
                else
                {
                    // With nothing in range, it checks again the next frame.
                    yield return new WaitForEndOfFrame();
                }
            }
        }

        /// <summary>
        /// Gooey and Hellvine projectiles spawn 5 units up; all others spawn 2 units up. The aim
        /// vector is flattened to the ground plane and normalized again, so its length stays 1.
        /// </summary>
        private void ShootProjectile(float angle)
        {
            // Requires _currentEnemyForDefensivePlant to be non-null; CanAttack calls this only
            // after checking it.
            var projectileAttack = Instantiate(vegetableInformation.attackPrefab);
            if (projectileAttack.GetComponent<VegetableGooeyAttackBehaviour>())
            {
                projectileAttack.transform.position = plantSprite.transform.position + new Vector3(0, 5f, 0);
            }
            else if (projectileAttack.GetComponent<VegetableHellvineAttackBehaviour>())
            {
                projectileAttack.transform.position = plantSprite.transform.position + new Vector3(0, 5f, 0);
            }
            else
            {
                projectileAttack.transform.position = plantSprite.transform.position + new Vector3(0, 2f, 0);
            }

            // The first attack component found decides how the aim is set; Gooey and Hellvine
            // projectiles also get ApplyForce(true).
            if (projectileAttack.GetComponent<VegetableAttackBehaviour>())
            {
                var atkObj = projectileAttack.GetComponent<VegetableAttackBehaviour>();
                // The angle rotates the aim vector around the projectile's spawn point, so an
                // offset shot keeps the same angle from the main shot wherever the enemy stands.
                atkObj.direction = Quaternion.AngleAxis(angle, Vector3.up) * (_currentEnemyForDefensivePlant.transform.position - projectileAttack.transform.position);
                // Example: spawned 2 units up and aiming at an enemy on the ground 4 units ahead,
                // the raw vector (0,-2,4) normalizes to about (0,-0.45,0.89); dropping y and
                // normalizing again gives (0,0,1).
                atkObj.direction = atkObj.direction.normalized;
                projectileAttack.GetComponent<VegetableAttackBehaviour>().direction.y = 0;
                projectileAttack.GetComponent<VegetableAttackBehaviour>().direction.Normalize();
            }
            else if (projectileAttack.GetComponent<VegetableDartAttackBehaviour>())
            {
                var atkObj = projectileAttack.GetComponent<VegetableDartAttackBehaviour>();
                atkObj.direction = Quaternion.AngleAxis(angle, Vector3.up) * (_currentEnemyForDefensivePlant.transform.position - projectileAttack.transform.position);
                atkObj.direction = atkObj.direction.normalized;
                projectileAttack.GetComponent<VegetableDartAttackBehaviour>().direction.y = 0;
                projectileAttack.GetComponent<VegetableDartAttackBehaviour>().direction.Normalize();
            }
            else if (projectileAttack.GetComponent<VegetableAOEAttackBehaviour>())
            {
                var atkObj = projectileAttack.GetComponent<VegetableAOEAttackBehaviour>();
                atkObj.direction = Quaternion.AngleAxis(angle, Vector3.up) * (_currentEnemyForDefensivePlant.transform.position - projectileAttack.transform.position);
                atkObj.direction = atkObj.direction.normalized;
                projectileAttack.GetComponent<VegetableAOEAttackBehaviour>().direction.y = 0;
                projectileAttack.GetComponent<VegetableAOEAttackBehaviour>().direction.Normalize();
            }
            else if (projectileAttack.GetComponent<VegetableGooeyAttackBehaviour>() || projectileAttack.GetComponent<VegetableHellvineAttackBehaviour>())
            {
                var gooeyObj = projectileAttack.GetComponent<VegetableGooeyAttackBehaviour>();
                var hellvineObj = projectileAttack.GetComponent<VegetableHellvineAttackBehaviour>();
                if (gooeyObj)
                {
                    gooeyObj.direction = Quaternion.AngleAxis(angle, Vector3.up) * (_currentEnemyForDefensivePlant.transform.position - projectileAttack.transform.position);
                    gooeyObj.direction = gooeyObj.direction.normalized;
                    gooeyObj.direction = new Vector3(gooeyObj.direction.x, 0, gooeyObj.direction.z).normalized;
                    // Only these two types are pushed here; the other types only receive a
                    // direction.
                    gooeyObj.ApplyForce(true);
                }
                else if (hellvineObj)
                {
                    hellvineObj.direction = Quaternion.AngleAxis(angle, Vector3.up) * (_currentEnemyForDefensivePlant.transform.position - projectileAttack.transform.position);
                    hellvineObj.direction = hellvineObj.direction.normalized;
                    hellvineObj.direction = new Vector3(hellvineObj.direction.x, 0, hellvineObj.direction.z).normalized;
                    hellvineObj.ApplyForce(true);
                }
            }
        }

        /// <summary>
        /// Starts one heal pulse, unless currentTime is 0 or the plant has no hit points left.
        /// </summary>
        public void DoHeal()
        {
            if (GameController.currentTime == 0) return;
            if (_currentHitPoints <= 0) return;

            StartCoroutine(HealAdjacent());
        }

        /// <summary>
        /// Heals the neighbours once and plays the Ranged animation for 0.1 seconds.
        /// canHealAdjacent stays false for one full period of 1/attacksPerSecond.
        /// </summary>
        public System.Collections.IEnumerator HealAdjacent()
        {
            canHealAdjacent = false;
            Heal();
            plantSprite.GetComponent<Animator>().SetBool("Ranged", true);
            yield return new WaitForSeconds(0.1f);
            plantSprite.GetComponent<Animator>().SetBool("Ranged", false);
            yield return new WaitForSeconds(1f / vegetableInformation.attacksPerSecond - 0.1f);
            canHealAdjacent = true;
        }

        /// <summary>
        /// Heals each of the up to eight neighbouring squares that holds a vegetable, checking x
        /// against grid dimension 0 and y against dimension 1. Example: at (0,0) in a 3x3 grid,
        /// only (1,0), (0,1) and (1,1) are healed.
        /// </summary>
        private void Heal()
        {
            // indexInField holds float coordinates, which are cast to int for indexing.
            var posInField = CurrentSquare.indexInField;
            var grid = CurrentSquare.farmField.currentGrid;
            if (posInField.x > 0)
            {
                var squareScript = grid[(int) posInField.x - 1, (int) posInField.y].GetComponent<FarmSquare>();
                if (squareScript != null && squareScript._currentVegetable != null)
                {
                    squareScript._currentVegetable.HealThisVegetable();
                }
            }

            if (posInField.x < grid.GetLength(0) - 1)
            {
                var squareScript = grid[(int) posInField.x + 1, (int) posInField.y].GetComponent<FarmSquare>();
                if (squareScript != null && squareScript._currentVegetable != null)
                {
                    squareScript._currentVegetable.HealThisVegetable();
                }
            }

            if (posInField.y > 0)
            {
                var squareScript = grid[(int) posInField.x, (int) posInField.y - 1].GetComponent<FarmSquare>();
                if (squareScript != null && squareScript._currentVegetable != null)
                {
                    squareScript._currentVegetable.HealThisVegetable();
                }
            }

            if (posInField.y < grid.GetLength(1) - 1)
            {
                var squareScript = grid[(int) posInField.x, (int) posInField.y + 1].GetComponent<FarmSquare>();
                if (squareScript != null && squareScript._currentVegetable != null)
                {
                    squareScript._currentVegetable.HealThisVegetable();
                }
            }

            if (posInField.x > 0 && posInField.y > 0)
            {
                var squareScript = grid[(int) posInField.x - 1, (int) posInField.y - 1].GetComponent<FarmSquare>();
                if (squareScript != null && squareScript._currentVegetable != null)
                {
                    squareScript._currentVegetable.HealThisVegetable();
                }
            }

            if (posInField.x > 0 && posInField.y < grid.GetLength(1) - 1)
            {
                var squareScript = grid[(int) posInField.x - 1, (int) posInField.y + 1].GetComponent<FarmSquare>();
                if (squareScript != null && squareScript._currentVegetable != null)
                {
                    squareScript._currentVegetable.HealThisVegetable();
                }
            }

            if (posInField.x < grid.GetLength(0) - 1 && posInField.y > 0)
            {
                var squareScript = grid[(int) posInField.x + 1, (int) posInField.y - 1].GetComponent<FarmSquare>();
                if (squareScript != null && squareScript._currentVegetable != null)
                {
                    squareScript._currentVegetable.HealThisVegetable();
                }
            }

            if (posInField.x < grid.GetLength(0) - 1 && posInField.y < grid.GetLength(1) - 1)
            {
                var squareScript = grid[(int) posInField.x + 1, (int) posInField.y + 1].GetComponent<FarmSquare>();
                if (squareScript != null && squareScript._currentVegetable != null)
                {
                    squareScript._currentVegetable.HealThisVegetable();
                }
            }
        }

        /// <summary>
        /// Dead plants are skipped; at full health no point is added, but the square's heal effect
        /// still plays.
        /// </summary>
        public void HealThisVegetable()
        {
            if (_currentHitPoints <= 0) return;
            if (_currentHitPoints < _maxHitPoints)
            {
                _currentHitPoints++;
                if (_currentHitPoints > _maxHitPoints) _currentHitPoints = _maxHitPoints;
                hp_Canvas.UpdateCurrentHP(_currentHitPoints, _maxHitPoints, false);
            }

            _currentSquare.ActivateHealEffect();
        }

        /// <summary>
        /// Heights are zeroed so only ground distance counts, and the squared distance is compared
        /// strictly with attackRange. Example: with attackRange 25, an enemy 4 units away gives 16
        /// &lt; 25 and is in range; at 5 units, 25 is not less than 25.
        /// </summary>
        public bool EnemyInRange(GameObject enemy)
        {
            var distance = vegetableInformation.attackRange;
            var myPos = plantSprite.transform.position;
            myPos.y = 0;
            var enemyPos = enemy.transform.position;
            enemyPos.y = 0;
            var dif = enemyPos - myPos;

            return dif.sqrMagnitude < distance;
        }

        /// <summary>
        /// Scans enemiesOnMap, skipping null entries, ElCapitan bosses, and Dracula unless
        /// materialized. The threshold starts at attackRange and shrinks to each closer squared
        /// distance, so the result is the nearest in-range enemy, or null. Example: with
        /// attackRange 25, enemies at squared distances 16 and 9 give the one at 9.
        /// </summary>
        private GameObject GetClosestEnemy()
        {
            GameObject closestEnemy = null;
            var distance = vegetableInformation.attackRange;
            var myPos = plantSprite.transform.position;
            myPos.y = 0;
            foreach (var enemy in GameController.gameControllerBehaviour.enemiesOnMap)
            {
                if (enemy == null) continue;
                var enemyScript = enemy.GetComponent<Enemy>();
                if (enemyScript != null && enemyScript.IsBoss)
                {
                    if(enemyScript.enemyInformation.bossName == Boss.ElCapitan) continue;
                    if(enemyScript.enemyInformation.bossName == Boss.Dracula && enemyScript.GetComponent<EnemyBehaviour>()._draculaState != DraculaState.Materialized) continue;
                }
                var enemyPos = enemy.transform.position;
                enemyPos.y = 0;
                var dif = enemyPos - myPos;
                var difSqrMagnitude = dif.sqrMagnitude;
                if (difSqrMagnitude < distance)
                {
                    distance = difSqrMagnitude;
                    closestEnemy = enemy;
                }
            }

            return closestEnemy;
        }

        /// <summary>
        /// Applies the same test as EnemyInRange to the current target, which must not be null.
        /// </summary>
        private bool EnemyStillInRange()
        {
            var distance = vegetableInformation.attackRange;
            var myPos = plantSprite.transform.position;
            myPos.y = 0;
            var enemyPos = _currentEnemyForDefensivePlant.transform.position;
            enemyPos.y = 0;
            var dif = enemyPos - myPos;
            var difSqrMagnitude = dif.sqrMagnitude;
            return difSqrMagnitude < distance;
        }

        /// <summary>
        /// Returns a new list, empty when enemiesSpawned is null; bosses are included and left for
        /// callers to skip.
        /// </summary>
        private List<Enemy> GetAllEnemiesInRange()
        {
            var list = new List<Enemy>();
            if (GameController.enemiesSpawned == null)
            {
                return list;
            }

            var distance = vegetableInformation.attackRange;
            var myPos = plantSprite.transform.position;
            myPos.y = 0;
            foreach (var enemy in GameController.enemiesSpawned)
            {
                var enemyPos = enemy.transform.position;
                enemyPos.y = 0;
                var dif = enemyPos - myPos;
                var difSqrMagnitude = dif.sqrMagnitude;
                if (difSqrMagnitude < distance)
                {
                    list.Add(enemy);
                }
            }

            return list;
        }

        /// <summary>
        /// At Night the HP bar appears only if the plant is damaged; at any other time it is
        /// hidden.
        /// </summary>
        private void ChangeDayTime(int time)
        {
            //day
            if (time == (int)TimePeriod.Night)
            {
                if (_currentHitPoints < _maxHitPoints && hp_Canvas != null) hp_Canvas.gameObject.SetActive(true);
            }
            else //morning and night
            {
                if (hp_Canvas != null) hp_Canvas.gameObject.SetActive(false);
            }

            // Defender plants start CanAttack at Night only when their square is PreparedWatered.
            // On every other time change they stop the loop and call the square's NewDay.
            if (vegetableInformation.defenderPlant)
            {
                _listOfEnemiesInRange = new List<Enemy>();
                if (time == (int)TimePeriod.Night)
                {
                    if (_currentSquare.currentState == FarmSquare.FieldSlotState.PreparedWatered)
                    {
                        // The handle is kept so the loop can be stopped at the next change.
                        _attackCoroutine = StartCoroutine(CanAttack());
                    }
                }
                else
                {
                    if (_attackCoroutine != null)
                    {
                        StopCoroutine(_attackCoroutine);
                    }

                    _currentSquare.NewDay();
                }
            }
            else if(time == 0)
            {
                if (!canInteractOnThisDay)
                {
                    canInteractOnThisDay = true;
                    _vegetableStateManager.overPlant.isATreeCantInteract = false;
                }
                _currentSquare.NewDay();
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            // handle catching enemy attack here
            if (other.tag.Equals("EnemyAttack"))
            {
                // A Glutton snowball always costs one hit and is destroyed; it is handled before
                // the target and force field checks.
                var gluttonSnowball = other.GetComponent<GluttonSnowball>();
                if (gluttonSnowball)
                {
                    TakeDamage();
                    Instantiate(HitMarker, other.transform.position,
                        HitMarker.transform.rotation);
                    other.GetComponent<GluttonSnowball>().DestroyThisBall();
                    return;
                }
                var attackScript = other.GetComponent<EnemyAttack>();
                // A single-target attack aimed at another vegetable passes through, while one with
                // no vegetable set hits whatever it touches.
                if (!attackScript.aoeAttack)
                {
                    if (attackScript.vegetable != null && !attackScript.vegetable.instanceID.Equals(instanceID))
                        return;
                }

                // An active force field blocks the hit without using up the attack.
                if (_currentSquare != null && _currentSquare.farmField != null &&
                    _currentSquare.farmField.hasForceFieldActivated)
                {
                    return;
                }

                HitMarkerInstance = Instantiate(HitMarker, other.transform.position,
                    HitMarker.transform.rotation);

                // Single-target attacks are destroyed on contact. An AOE attack ends only when it
                // reaches its own target vegetable, so it can damage other plants on the way.
                if (!attackScript.aoeAttack)
                {
                    Destroy(other.gameObject);
                }
                else
                {
                    if (attackScript.vegetable != null && attackScript.vegetable.instanceID.Equals(instanceID))
                    {
                        attackScript.InvokeDestroyAOE();
                    }
                }

                // Hits on a dead plant still use up the attack but deal no damage.
                if (_vegetableStateManager.currentState == _vegetableStateManager.deadState) return;
                TakeDamage();
                // Payback plants return 1 damage to the attacking enemy.
                if (vegetableInformation.payback)
                {
                    if (attackScript.enemyThatAttacks != null) attackScript.enemyThatAttacks.TakeDamage(1, false);
                }
            }
            else if (other.tag.Equals("Enemy"))
            {
                // Among enemies touching the plant, only Sandrhino and HogRider bosses deal a hit.
                var enemy = other.GetComponent<EnemyBehaviour>();
                var enemyVariation = enemy.enemyInstance.enemyInformation;
                if (enemyVariation.boss)
                {
                    if (enemyVariation.bossName == Boss.Sandrhino || enemyVariation.bossName == Boss.HogRider)
                    {
                        TakeDamage();
                    }
                }
            }
        }

        /// <summary>
        /// Each call removes one hit point and shows the HP bar when the plant is below its
        /// maximum.
        /// </summary>
        public void TakeDamage()
        {
            _currentHitPoints--;
            hp_Canvas.UpdateCurrentHP(_currentHitPoints, _maxHitPoints, false);
            if (_currentHitPoints < _maxHitPoints)
            {
                hp_Canvas.gameObject.SetActive(true);
            }

            // Death triggers only when hit points land exactly on 0. The square is set to
            // PreparedDirty and told the plant died, the plant is removed from GameController, and
            // the destroyed effect spawns before the object is destroyed.
            if (_currentHitPoints == 0)
            {
                _currentSquare.SwitchState(FarmSquare.FieldSlotState.PreparedDirty);
                _currentSquare.VegetableDied();
                GameController.RemoveVegetable(_vegetableStateManager);
                DestroyedInstance = Instantiate(DestroyedPrefab,
                    new Vector3(transform.position.x, 1f, transform.position.z), DestroyedPrefab.transform.rotation);
                DestroyThisObject();
                // Unity's Destroy takes effect after the current frame, so enemies can still be
                // told to retarget away from this plant after DestroyThisObject.
                if (GameController.currentTime == (int)TimePeriod.Night)
                {
                    GameController.EnemiesChangeTarget(this);
                }
            }
        }

        /// <summary>
        /// Lets the field re-check buffs for this square before the GameObject goes away; needs
        /// CurrentSquare and its farmField.
        /// </summary>
        public void DestroyThisObject()
        {
            CurrentSquare.farmField.CheckBuffsWhenVegetableDisappears(CurrentSquare);
            Destroy(gameObject);
        }

        /// <summary>
        /// Copies hit points, the state manager's day and water counters, the sprite scale, tree
        /// data, watering days and buffs into a new VegetableSerializable; lists are copied into
        /// new lists, and buffs are stored as ints.
        /// </summary>
        public VegetableSerializable GetVegetableSerializable()
        {
            VegetableSerializable vegetableSerializable = new VegetableSerializable
            {
                instanceID = instanceID,
                idVegetableEntry = vegetableInformation.itemID,
                currentHitPoints = _currentHitPoints,
                maxHitPoints = _maxHitPoints,
                dayThatWasPlanted = _vegetableStateManager._dayThatWasPlanted,
                dayThatWillBeReady = _vegetableStateManager._dayThatWillBeReady,
                dayThatWillBeAlmostReady = _vegetableStateManager._dayThatWillBeAlmostReady,
                currentWater = _vegetableStateManager._currentWater,
                dayThatWillSpoil = _vegetableStateManager._dayThatWillSpoil,
                waterToBeReady = _vegetableStateManager._waterToBeReady,
                daySetToBeWatered = _vegetableStateManager._daySetToBeWatered,
                dayThatWillBeDry = _vegetableStateManager._dayThatWillBeDry,
                localScaleX = plantSprite.transform.localScale.x,
                localScaleY = plantSprite.transform.localScale.y,
                localScaleZ = plantSprite.transform.localScale.z,
                listInitialDaysSetToBeWatered = new List<int>(),
                currentBuffs = new List<int>()
            };

            // Only readyState is saved as 1; every other state, almostReadyState included, is
            // saved as 0 and loads as plantedState.
            int currentState = 0;
            if (_vegetableStateManager.currentState == _vegetableStateManager.readyState)
            {
                currentState = 1;
            }

            vegetableSerializable.currentState = currentState;

            // if it is a tree
            vegetableSerializable.canInteractOnThisDay = canInteractOnThisDay;
            vegetableSerializable.numberOfInteractionsOnThisDay = treeInteractions;

            foreach (var day in _vegetableStateManager.listInitialDaysSetToBeWatered)
            {
                vegetableSerializable.listInitialDaysSetToBeWatered.Add(day);
            }

            foreach (var buff in _vegetableStateManager.currentBuffs)
            {
                vegetableSerializable.currentBuffs.Add((int) buff);
            }

            return vegetableSerializable;
        }

        /// <summary>
        /// Restores the fields written by GetVegetableSerializable; it relies on the sizesList
        /// built in Awake.
        /// </summary>
        public void DeserializeVegetable(VegetableSerializable serializableVegetable)
        {
            instanceID = serializableVegetable.instanceID;
            _currentHitPoints = serializableVegetable.currentHitPoints;
            _maxHitPoints = serializableVegetable.maxHitPoints;
            _vegetableStateManager._dayThatWasPlanted = serializableVegetable.dayThatWasPlanted;
            _vegetableStateManager._dayThatWillBeReady = serializableVegetable.dayThatWillBeReady;
            _vegetableStateManager._dayThatWillBeAlmostReady = serializableVegetable.dayThatWillBeAlmostReady;
            _vegetableStateManager._currentWater = serializableVegetable.currentWater;
            _vegetableStateManager._dayThatWillSpoil = serializableVegetable.dayThatWillSpoil;
            _vegetableStateManager._waterToBeReady = serializableVegetable.waterToBeReady;
            _vegetableStateManager._daySetToBeWatered = serializableVegetable.daySetToBeWatered;
            _vegetableStateManager._dayThatWillBeDry = serializableVegetable.dayThatWillBeDry;

            // if it is a tree
            canInteractOnThisDay = serializableVegetable.canInteractOnThisDay;
            treeInteractions = serializableVegetable.numberOfInteractionsOnThisDay;
            // Tree blocking follows the saved flag.
            _vegetableStateManager.overPlant.isATreeCantInteract = !canInteractOnThisDay;

            plantSprite.transform.localScale = new Vector3(serializableVegetable.localScaleX,
                serializableVegetable.localScaleY, serializableVegetable.localScaleZ);

            // Picks the sizesList entry nearest the saved x scale, so the next Grow continues from
            // there; ties keep the lower index. Example: sizes 1, 1.25, 1.5, 1.75 and 2 with a
            // saved scale of 1.3 give index 1.
            currentSize = 0;
            for (int i = 1; i < sizesList.Count; i++)
            {
                if (Mathf.Abs(sizesList[i] - serializableVegetable.localScaleX) <
                    Mathf.Abs(sizesList[currentSize] - serializableVegetable.localScaleX))
                {
                    currentSize = i;
                }
            }

            foreach (var sprite in spritesToScale)
            {
                sprite.transform.localScale = new Vector3(serializableVegetable.localScaleX,
                    serializableVegetable.localScaleY, serializableVegetable.localScaleZ);
            }

            _vegetableStateManager.listInitialDaysSetToBeWatered = new List<int>();
            foreach (var day in serializableVegetable.listInitialDaysSetToBeWatered)
            {
                _vegetableStateManager.listInitialDaysSetToBeWatered.Add(day);
            }

            // Saved buffs are cast back to VegetableBuff and added to whatever currentBuffs
            // already holds.
            foreach (var buff in serializableVegetable.currentBuffs)
            {
                _vegetableStateManager.currentBuffs.Add((VegetableBuff) buff);
            }

            // Values other than 0 and 1 leave currentState as it is.
            switch (serializableVegetable.currentState)
            {
                case 0: //planted 
                    _vegetableStateManager.currentState = _vegetableStateManager.plantedState;
                    break;
                case 1: //ready 
                    _vegetableStateManager.currentState = _vegetableStateManager.readyState;
                    _vegetableStateManager.overPlant.IsReady(true);
                    break;
            }

            // The water check runs before the state is entered, and the HP bar is refreshed last
            // with the saved values.
            _vegetableStateManager.VerifyIfNeedsWater();
            _vegetableStateManager.currentState.EnterState(_vegetableStateManager);
            hp_Canvas.UpdateCurrentHP(_currentHitPoints, _maxHitPoints, true);
        }

        /// <summary>
        /// This unsubscribe matches the subscription in PopulateInfo.
        /// </summary>
        private void OnDestroy()
        {
            GameController.OnDaytimeChanged -= ChangeDayTime;
        }
    }
}
