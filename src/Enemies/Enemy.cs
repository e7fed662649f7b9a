/*
 * Holds one enemy's runtime state: health scaled from its database entry, per-boss flags that
 * drive animator parameters, and drop spawning. SetEnemyInformation sets both base and current
 * health, which damage and the recover methods clamp against. EnemyTookDamage subtracts damage and
 * routes the new value either to the world-space HP canvas or to the player and co-op boss bars.
 * On death it spawns drops, death effects and, for splitting bosses, the next generation of
 * copies. OnEnable and OnDisable keep the game controller's enemy list in step with the object's
 * active state.
 */
using MyBox;
using UnityEngine;

namespace Enemies
{
    public class Enemy : EnemyBehaviour
    {
        //Enemy Information 
        [Separator("Enemy Information")]
        public string instanceID;
        /// <summary>
        /// Flags checked in Awake set matching animator bools. IsBoss instead loads two shaders by
        /// name.
        /// </summary>
        public bool IsSkully;
        public bool IsGroveKeeper;
        public bool IsBugBug;
        public bool IsHogRider;
        public bool IsSandRhino;
        public bool IsElCapitan;
        public bool IsYeetus;
        public bool IsDracula;
        public bool IsFakeIntro;
        public bool IsBoss;
        public bool IsTreeEnt;
        public bool IsGlutton;
        public bool IsMatriarch;
        /// <summary>
        /// Generation of a splitting Sandrhino. It is 0 for the original and one higher for each
        /// pair of copies, and it selects the copies' size and health share.
        /// </summary>
        public int sandrhinoStage = 0;
        /// <summary>
        /// Cleared on stage 3 copies, so those die without splitting again.
        /// </summary>
        public bool sandrhinoCanSpawnTwoMore = true;
        public int matriarchStage = 0;
        [Separator("Matriarch")]
        public bool matriarchCanSpawnTwoMore = true;
        /// <summary>
        /// -1 for the main boss. Values 2 to 4 pick which extra boss bar and which tracked boss
        /// reference this enemy updates.
        /// </summary>
        public int bossRushExtraBossNumber = -1;
        
        
        public Sprite NoHit;
        public Sprite YesHit;
        public GameObject GroveKeeperArea;
        public Shader shaderGUItext;
        public Shader shaderSpritesDefault;
        //Reference
        public GameObject HitMarkerPrefab;
        public GameObject HitMarkerExplosivePrefab;
        public GameObject DeathPrefab;
        private GameObject HitMarkerInstance;
        public Database.Scripts.EnemyDatabaseEntry enemyInformation;
        /// <summary>
        /// Current health. It can drop below zero; death is checked as currentHitPoints &lt;= 0.
        /// </summary>
        internal int currentHitPoints;
        public GameObject bossSpriteHolder;
        public GameObject enemySprite;
        public GameObject shootPoint;
        public HP_Canvas hpCanvas;
        public GameObject scareGameObject;
        public GameObject stunGameObject;
        
        public bool bossRushExtraBoss = false;
        
        [Separator("Audio Source")]
        public AudioSource enemyAudioSource;
        
        
        private Animator _animator;
        /// <summary>
        /// Full health after scaling. The recover methods use it as the ceiling, and the HP canvas
        /// uses it as the maximum.
        /// </summary>
        internal int _baseHealth;
        private int _baseAttack;
        private SpriteRenderer _spriteRenderer;

        private void Awake()
        {
            // Awake runs during Instantiate, so the sprite renderer is cached before
            // SetEnemyInformation reaches PopulateInfo, which writes the sprite into it.
            _animator = GetComponent<Animator>();
            _spriteRenderer = enemySprite.GetComponent<SpriteRenderer>();
            _animator.SetBool("Moving", true);
            if (IsSkully)
            {
                _animator.SetBool("Skully", true);
            }
            if (IsGroveKeeper)
            {
                _animator.SetBool("GroveKeeper", true);
            }

            if (IsElCapitan)
            {
                _animator.SetBool("ElCapitan", true);
            }

            if (IsYeetus)
            {
                _animator.SetBool("Yeetus", true);
            }

            if (IsDracula)
            {
                _animator.SetBool("DraculaFirstStance", true);
            }

            if (IsFakeIntro)
            {
                _animator.SetBool("IntroAnim", true);
            }

            if (IsBoss)
            {
                // Bosses load the text and default sprite shaders by name, replacing whatever was
                // assigned in the inspector.
                shaderGUItext = Shader.Find("GUI/Text Shader");
                shaderSpritesDefault = Shader.Find("Sprites/Default");
            }

            if (IsGlutton)
            {
                _animator.SetBool("Glutton", true);
            }

            if (IsMatriarch)
            {
                _animator.SetBool("Matriarch", true);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Each enable gets a fresh instance ID and registers the object with the game
            // controller. OnDisable removes it again.
            instanceID = GameController.GetEnemyInstanceID();
            GameController.gameControllerBehaviour.AddEnemyToList(gameObject);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            GameController.gameControllerBehaviour.RemoveEnemyFromList(gameObject);
        }
        
        public void SetEnemyInformation(Database.Scripts.EnemyDatabaseEntry enemyInfo, float percentageHp = 1f, bool bossRushExtraBoss = false, int bossRushExtraBossNumber = -1)
        {
            enemyInformation = enemyInfo;
            PopulateInfo(percentageHp);
            // Extra-boss slot settings are stored only for bosses; non-bosses keep their defaults.
            if (enemyInformation.boss)
            {
                this.bossRushExtraBossNumber = bossRushExtraBossNumber;
                this.bossRushExtraBoss = bossRushExtraBoss;
                // For a boss the canvas maximum is a quarter of health using integer division, so
                // 250 gives 62.
                hpCanvas.SetMaxHP(currentHitPoints / 4);
            }
            else
            {
                hpCanvas.SetMaxHP(currentHitPoints);
            }
        }
        
        private void PopulateInfo(float percentageHp)
        {
            // enemyInstance is pointed at this object, and the recover methods read their health
            // ceiling through it.
            enemyInstance = this;
            _baseAttack = enemyInformation.baseDamage;
            if (enemyInformation.boss)
            {
                // The boss multiplier is half the current week, with a minimum of 1: week 1 gives
                // 1 and week 5 gives 2.5. In BossRush it is the week itself with no minimum, so
                // week 3 gives 3.
                var bossNumber = GameController.currentWeek / 2f;
                
                if (bossNumber < 1)
                {
                    bossNumber = 1;
                }

                if (GameController.GameMode == GameMode.BossRush)
                {
                    bossNumber = GameController.currentWeek;
                }
                
                if(enemyInformation.bossName == Database.Scripts.Boss.Sandrhino || enemyInformation.bossName == Database.Scripts.Boss.Matriarch)
                {
                    // Splitting bosses also take the caller's share, rounded up. For example,
                    // share 0.125 with base 100 and multiplier 2.5 gives ceil(31.25) = 32.
                    _baseHealth = Mathf.CeilToInt(percentageHp * enemyInformation.baseHealth * bossNumber);   
                    currentHitPoints = _baseHealth;
                }
                else if(enemyInformation.bossName != Database.Scripts.Boss.ElCapitan)
                {
                    _baseHealth = Mathf.CeilToInt(enemyInformation.baseHealth * bossNumber);
                    currentHitPoints = Mathf.CeilToInt(enemyInformation.baseHealth * bossNumber);
                }
                else if (enemyInformation.bossName == Database.Scripts.Boss.ElCapitan)
                {   
                    // El Capitan ignores both the multiplier and the share.
                    _baseHealth = enemyInformation.baseHealth;
                    currentHitPoints = enemyInformation.baseHealth;
                }
            }
            else
            {
                // Non-bosses use their database health unscaled and ignore percentageHp.
                _baseHealth = enemyInformation.baseHealth;
                currentHitPoints = enemyInformation.baseHealth;
            }

            _spriteRenderer.sprite = enemyInformation.enemySprite;
        }

        public void EnemyTookDamage(int damage, EnemyBehaviour enemyBehaviour, bool explosiveAttack = false)
        {
            // Explosive hits do not reduce health here. They still spawn their own hit marker and
            // go through the boss-bar and death checks below.
            if (!explosiveAttack)
            {
                currentHitPoints -= damage;
            }
            
            if (enemyInformation.boss)
            {
                if (enemyInformation.bossName == Database.Scripts.Boss.Sandrhino)
                {
                    if (!explosiveAttack)
                    {
                        // Sandrhino and Matriarch report each non-explosive hit to the game
                        // controller instead of updating a boss bar directly.
                        GameController.SandrhinoTookDamage(damage, this, bossRushExtraBossNumber);
                    }
                }
                else if (enemyInformation.bossName == Database.Scripts.Boss.Matriarch)
                {
                    if (!explosiveAttack)
                    {
                        GameController.MatriarchTookDamage(damage, this);
                    }
                }
                else if (GameController.gameControllerBehaviour.bossRushExtraBosses == 0)
                {
                    // With no extra bosses the single boss bar is updated; otherwise the bar
                    // chosen by bossRushExtraBossNumber is. The co-op HUD mirrors it when a co-op
                    // player exists.
                    GameController.HUD_Controller_Player.UpdateBossBar(currentHitPoints);
                    if (GameController.coopPlayer != null)
                    {
                        GameController.HUD_Controller_Coop.UpdateBossBar(currentHitPoints);
                    }
                }
                else
                {
                    GameController.HUD_Controller_Player.UpdateBossBarMultiple(currentHitPoints, bossRushExtraBossNumber);
                    if (GameController.coopPlayer != null)
                    {
                        GameController.HUD_Controller_Coop.UpdateBossBarMultiple(currentHitPoints, bossRushExtraBossNumber);
                    }
                } 
            }
            else
            {
                // Non-bosses show the world-space HP canvas from the first hit on and refresh it
                // on every hit.
                hpCanvas.UpdateCurrentHP(currentHitPoints, _baseHealth);
                hpCanvas.gameObject.SetActive(true);
            }

            // A hit marker is spawned on every call, explosive or not, before the death check.
            HitMarkerInstance = Instantiate(explosiveAttack ? HitMarkerExplosivePrefab : HitMarkerPrefab, transform.position, transform.rotation);

            if (currentHitPoints <= 0)
            {
                // enemy is dead
                if (enemyInformation.boss)
                {
                    // Because && binds before ||, drops come from every boss except Sandrhino,
                    // Matriarch and HogRider, plus HogRider when the passed behaviour reports
                    // _hogriderMode 1. This branch spawns nothing for splitting copies.
                    if (enemyInformation.bossName != Database.Scripts.Boss.Sandrhino && enemyInformation.bossName != Database.Scripts.Boss.HogRider && enemyInformation.bossName != Database.Scripts.Boss.Matriarch
                        || enemyInformation.bossName == Database.Scripts.Boss.HogRider && enemyBehaviour._hogriderMode == 1)
                    {
                        if (enemyInformation.bossName == Database.Scripts.Boss.Glutton)
                        {
                            // Glutton drops 15 mystery boxes. Other bosses drop 10 currency (20 in
                            // BossRush) plus one dark crystal, and InstantiateCurrency adds its
                            // modifiers to that count.
                            InstantiateMysteryBox(15);
                        }
                        else
                        {
                            InstantiateCurrency(GameController.GameMode == GameMode.BossRush ?  20 : 10);
                            InstantiateDarkCrystals(1);   
                        }
                    }

                    if (enemyInformation.bossName == Database.Scripts.Boss.Sandrhino)
                    {
                        // A dying Sandrhino splits into two smaller copies unless it is a
                        // final-stage copy.
                        if (sandrhinoCanSpawnTwoMore)
                        {
                            SandrhinoSpawnTwoMore();
                        }
                    }
                    
                    if (enemyInformation.bossName == Database.Scripts.Boss.Matriarch)
                    {
                        if (matriarchCanSpawnTwoMore)
                        {
                            // Matriarch splitting is handed to the game controller along with this
                            // entry and position.
                            GameController.gameControllerBehaviour.MatriarchSpawnTwoMore(enemyInformation, transform.position);
                        }
                    }

                    HitMarkerInstance = Instantiate(DeathPrefab, transform.position, DeathPrefab.transform.rotation);
                    // Boss death effects are scaled to 15 on each axis.
                    HitMarkerInstance.transform.localScale = new Vector3(15f, 15f, 15f);
                }
                else
                {
                    // The HP canvas is hidden when a non-boss dies.
                    hpCanvas.gameObject.SetActive(false);
                    HitMarkerInstance = Instantiate(DeathPrefab, transform.position, DeathPrefab.transform.rotation);
                }             
            }
        }

        public void DraculaRecoverHealth(int amount)
        {
            // Health rises by amount but is capped at the scaled base health, so at 90 of 100,
            // healing 15 gives 100.
            if (currentHitPoints + amount < enemyInstance._baseHealth)
            {
                currentHitPoints += amount;
            }
            else
            {
                currentHitPoints = enemyInstance._baseHealth;
            }

            // Same choice between the single bar and a per-boss bar as in EnemyTookDamage.
            if (GameController.gameControllerBehaviour.bossRushExtraBosses == 0)
            {
                GameController.HUD_Controller_Player.UpdateBossBar(currentHitPoints);
                if (GameController.coopPlayer != null)
                {
                    GameController.HUD_Controller_Coop.UpdateBossBar(currentHitPoints);
                }
            }
            else
            {
                GameController.HUD_Controller_Player.UpdateBossBarMultiple(currentHitPoints, bossRushExtraBossNumber);
                if (GameController.coopPlayer != null)
                {
                    GameController.HUD_Controller_Coop.UpdateBossBarMultiple(currentHitPoints, bossRushExtraBossNumber);
                }
            }
        }    
        
        public void MatriarchRecoverHealth(int amount)
        {
            if (currentHitPoints + amount < enemyInstance._baseHealth)
            {
                currentHitPoints += amount;
            }
            else
            {
                currentHitPoints = enemyInstance._baseHealth;
            }
            // This always updates the single boss bar, whatever bossRushExtraBosses is.
            GameController.HUD_Controller_Player.UpdateBossBar(currentHitPoints);
            if (GameController.coopPlayer != null)
            {
                GameController.HUD_Controller_Coop.UpdateBossBar(currentHitPoints);
            }
        }

        public void MatriarchDevourEnemy(int amount)
        {
            // Consume is switched on here, and GluttonAnimatorReset switches it off 0.1 seconds
            // later through Invoke.
            _animator.SetBool("Consume", true);
            if (currentHitPoints + amount < enemyInstance._baseHealth)
            {
                currentHitPoints += amount;
            }
            else
            {
                currentHitPoints = enemyInstance._baseHealth;
            }

            // Only the single boss bar is refreshed; when extra bosses exist, no bar changes here.
            if (GameController.gameControllerBehaviour.bossRushExtraBosses == 0)
            {
                GameController.HUD_Controller_Player.UpdateBossBar(currentHitPoints);
                if (GameController.coopPlayer != null)
                {
                    GameController.HUD_Controller_Coop.UpdateBossBar(currentHitPoints);
                }
            }
            
            Invoke("GluttonAnimatorReset", 0.1f);
        }

        public void GluttonRecoverHealth(int amount)
        {
            // Same capped healing and Consume pulse as MatriarchDevourEnemy.
            _animator.SetBool("Consume", true);
            if (currentHitPoints + amount < enemyInstance._baseHealth)
            {
                currentHitPoints += amount;
            }
            else
            {
                currentHitPoints = enemyInstance._baseHealth;
            }

            if (GameController.gameControllerBehaviour.bossRushExtraBosses == 0)
            {
                GameController.HUD_Controller_Player.UpdateBossBar(currentHitPoints);
                if (GameController.coopPlayer != null)
                {
                    GameController.HUD_Controller_Coop.UpdateBossBar(currentHitPoints);
                }
            }
            
            Invoke("GluttonAnimatorReset", 0.1f);
        }

        private void GluttonAnimatorReset()
        {
            _animator.SetBool("Consume", false);
        }

        public void InstantiateCurrency(int amount)
        {
            // The global modifier and the permanent boon are each truncated to int and then added.
            // For example, base 10 with modifiers 1.5 and 2.9 spawns 13 pickups.
            amount += (int)GameController.currencyDroppedModifier + (int)GameController.GetPermanentBoonValue(BuffModifierType.Perm_SoulstonesDropped);
            for (var i = 0; i < amount; i++)
            {
                // Each pickup is a separate prefab instance worth one unit, and its first child
                // carries the ItemWorld component.
                var resource = Instantiate(GameController.databasesController.resourcesDatabase.resources.Find(x => x.resourceType == InventoryItem.ResourceType.Currency).resourcePrefab);
                var worldItem = resource.transform.GetChild(0).GetComponent<ItemWorld>();
                worldItem.itemType = InventoryItem.ItemType.Currency;
                worldItem.SetItem(1);
                // Pickups start 3 units above the enemy and are then scattered by
                // RandomizeSpawnPos.
                resource.transform.position = new Vector3(transform.position.x, transform.position.y + 3f, transform.position.z);
                RandomizeSpawnPos(resource);
            }            
        }
        public void InstantiateDarkCrystals(int amount)
        {
            // Dark crystals get no drop modifiers and keep the prefab's own item type.
            for (var i = 0; i < amount; i++)
            {
                var resource = Instantiate(GameController.databasesController.resourcesDatabase.resources.Find(x => x.resourceType == InventoryItem.ResourceType.DarkCrystal).resourcePrefab);
                resource.transform.GetChild(0).GetComponent<ItemWorld>().SetItem(1);
                resource.transform.position = new Vector3(transform.position.x, transform.position.y + 3f, transform.position.z);  
                RandomizeSpawnPos(resource);
            }            
        }

        public void InstantiateMysteryBox(int amount)
        {
            for (var i = 0; i < amount; i++)
            {
                var resource = Instantiate(GameController.databasesController.resourcesDatabase.resources.Find(x => x.resourceType == InventoryItem.ResourceType.CarnivalBoxSingle).resourcePrefab);
                var worldItem = resource.transform.GetChild(0).GetComponent<ItemWorld>();
                // Mystery boxes are tagged as carnival boxes on their ItemWorld.
                worldItem.itemType = InventoryItem.ItemType.CarnivalBox;
                worldItem.SetItem(1);
                resource.transform.position = new Vector3(transform.position.x, transform.position.y + 3f, transform.position.z);  
                RandomizeSpawnPos(resource);
            }            
        }

        public void InstantiateSoulscrap(int amount)
        {
            // Soulscrap uses the same count modifiers as currency.
            amount += (int)GameController.currencyDroppedModifier + (int)GameController.GetPermanentBoonValue(BuffModifierType.Perm_SoulstonesDropped);
            for (var i = 0; i < amount; i++)
            {
                var resource = Instantiate(GameController.databasesController.resourcesDatabase.resources.Find(x => x.resourceType == InventoryItem.ResourceType.SoulScrap).resourcePrefab);
                var worldItem = resource.transform.GetChild(0).GetComponent<ItemWorld>();
                worldItem.itemType = InventoryItem.ItemType.Resource;
                worldItem.SetItem(1);
                resource.transform.position = new Vector3(transform.position.x, transform.position.y + 3f, transform.position.z);  
                RandomizeSpawnPos(resource);
            }            
        }
        
        public void InstantiateCarnivalInvite(int amount)
        {
            for (var i = 0; i < amount; i++)
            {
                // Invitations get no count modifiers.
                var resource = Instantiate(GameController.databasesController.resourcesDatabase.resources.Find(x => x.resourceType == InventoryItem.ResourceType.CarnivalInvitation).resourcePrefab);
                var worldItem = resource.transform.GetChild(0).GetComponent<ItemWorld>();
                worldItem.itemType = InventoryItem.ItemType.CarnivalInvitation;
                worldItem.SetItem(1);
                resource.transform.position = new Vector3(transform.position.x, transform.position.y + 3f, transform.position.z);  
                RandomizeSpawnPos(resource);
            }            
        }

        private void RandomizeSpawnPos(GameObject obj)
        {
            // Shifts the object by up to 5 units on X and Z and raises it 1 unit, all in local
            // space.
            var randX = Random.Range(obj.transform.localPosition.x - 5f, obj.transform.localPosition.x + 5f);
            var randZ = Random.Range(obj.transform.localPosition.z - 5f, obj.transform.localPosition.z + 5f);
            obj.transform.localPosition = new Vector3(randX, obj.transform.localPosition.y + 1f, randZ);
            
            float minForce = -5000;
            float maxForce = 0;
            float minVertForce = 6000;
            float maxVertForce = 9000;

            var rb = obj.GetComponent<Rigidbody>();

            // Forces follow the enemy's axes, not the pickup's. They are 16000 up, 6000 to 9000
            // toward the enemy's back, and 0 to 5000 toward its right, since the negated right
            // axis is multiplied by a value from -5000 to 0.
            rb.AddForce(transform.up * 16000);
            rb.AddForce(-transform.forward * Random.Range(minVertForce, maxVertForce));
            rb.AddForce(-transform.right * Random.Range(minForce, maxForce));
        }

        /// <summary>
        /// Set by SetEnragedBoss and read only through IsEnraged; nothing in this class clears it.
        /// </summary>
        private bool _enragedBoss;

        public void SetEnragedBoss()
        {
            _enragedBoss = true;
        }
        public bool IsEnraged()
        {
            return _enragedBoss;
        }

        /// <summary>
        /// Spawns two copies from the same prefab, each shrunk and given a smaller collider and
        /// health share. It then points the game controller's tracked boss for this slot at a live
        /// Sandrhino.
        /// </summary>
        private void SandrhinoSpawnTwoMore()
        {
            float newScale = 4f;
            float hpPercentage = 1f;
            float boxSizeXZ = 20f;
            bool canDonateToTheNextOne = true;

            // The dying copy's stage picks the values. Stage 0 or any unlisted stage keeps full
            // share and scale 4; stage 1 uses 0.125 and 3; stage 2 uses 0.0625 and 2.5; stage 3
            // uses 0.03125 and 2 and marks the copies as final.
            switch (sandrhinoStage)
            {
                case 1:
                    hpPercentage = 0.125f;
                    boxSizeXZ = 15f;
                    newScale = 3f;
                    break;
                case 2:
                    hpPercentage = 0.0625f;
                    boxSizeXZ = 12.5f;
                    newScale = 2.5f;
                    break;
                case 3:
                    canDonateToTheNextOne = false;
                    hpPercentage = 0.03125f;
                    boxSizeXZ = 10f;
                    newScale = 2f;
                    break;
            }
            
            // The minion count and the HUD are raised by two before the copies exist.
            GameController.gameControllerBehaviour.numberBossMinions += 2;
            GameController.UpdateHUDEnemies();
            
            for (var i = 0; i < 2; i++)
            {
                var newBoss = Instantiate(enemyInformation.prefabEnemy);
                var newBossBehaviour = newBoss.GetComponent<Enemy>();
                // Each copy's health becomes this share times the usual boss scaling, and it
                // inherits this boss's extra-boss slot.
                newBossBehaviour.SetEnemyInformation(enemyInformation, hpPercentage, bossRushExtraBoss, bossRushExtraBossNumber);
                newBossBehaviour.sandrhinoStage = sandrhinoStage+1;

                newBossBehaviour.sandrhinoCanSpawnTwoMore = canDonateToTheNextOne;
                newBossBehaviour.bossSpriteHolder.gameObject.transform.localScale = new Vector3(newScale, newScale, newScale);

                newBoss.GetComponent<BoxCollider>().size = new Vector3(boxSizeXZ, 30f, boxSizeXZ);
                    
                // The first copy spawns at this one's position and the second at an offset of
                // (-10, 0, -10).
                var spawnPos = transform.position + new Vector3(i == 0 ? i * 10f : i * -10f, 0f,
                    i == 0 ? i * 10f : i * -10f);
                newBoss.transform.position = spawnPos;
                
                GameController.AddEnemy(newBossBehaviour);
                
                newBoss.GetComponent<EnemyBehaviour>().SpawnIndicatorForThisEnemy();
            }
            
            // Looks for another copy still at this stage. If one exists, it becomes the tracked
            // boss for this slot, so the reference does not stay on the dying copy.
            var newestBoss = GameController.enemiesSpawned?.Find(x => x.sandrhinoStage == sandrhinoStage);

            if (newestBoss != null && newestBoss != this)
            {
                switch (bossRushExtraBossNumber)
                {
                    case -1:
                        GameController.gameControllerBehaviour.bossPrefab = newestBoss.gameObject;
                        break;
                    case 2:
                        GameController.gameControllerBehaviour.secondExtraBossPrefab = newestBoss.gameObject;
                        break;
                    case 3:
                        GameController.gameControllerBehaviour.thirdExtraBossPrefab = newestBoss.gameObject;
                        break;
                    case 4:
                        GameController.gameControllerBehaviour.fourthExtraBossPrefab = newestBoss.gameObject;
                        break;
                }
            }
            else
            {
                // then that is the last two bosses
                var lastSandrhino = GameController.enemiesSpawned?.Find(x => x.sandrhinoStage == sandrhinoStage + 1);
                // Otherwise one of the copies just spawned is tracked. Slot values other than -1
                // and 2 to 4 change nothing.
                if (lastSandrhino != null)
                {
                    switch (bossRushExtraBossNumber)
                    {
                        case -1:
                            GameController.gameControllerBehaviour.bossPrefab = lastSandrhino.gameObject;
                            break;
                        case 2:
                            GameController.gameControllerBehaviour.secondExtraBossPrefab = lastSandrhino.gameObject;
                            break;
                        case 3:
                            GameController.gameControllerBehaviour.thirdExtraBossPrefab = lastSandrhino.gameObject;
                            break;
                        case 4:
                            GameController.gameControllerBehaviour.fourthExtraBossPrefab = lastSandrhino.gameObject;
                            break;
                    }
                }
            }
        }

        public void HuntingHogMobDied()
        {
            // Restores full unscaled database health and swaps in the hog's after-death sprite.
            _baseHealth = enemyInformation.baseHealth;
            currentHitPoints = enemyInformation.baseHealth;
            _spriteRenderer.sprite = enemyInformation.hogSpriteAfterDeathBiomeMob;
        }
    }
}
