/*
 * Places a one-shot trap that stuns the first non-boss enemy entering it and then fires whichever
 * follow-ups Initialize enabled: a replacement trap after 4 s, a ring of six projectiles, a fire
 * wall, a suction effect, and up to seven plants. After 4.9 s the trap unregisters from its player
 * and refreshes the HUD, and at 5 s it is destroyed. Initialize supplies the player references and
 * options that these later steps read, and it turns the collider on. The _alreadyTriggered flag
 * limits all of this to one enemy per trap.
 */
using System;
using Database.Scripts;
using Enemies;
using Player;
using UnityEngine;
using UnityEngine.UI;

public class TrapAttack : MonoBehaviour
{
    public GameObject trapPrefab;
    public GameObject suctionEffect;
    public SpriteRenderer spriteRenderer;
    public GameObject afterTriggerGameObject;
    public GameObject pyroWallEffect;
    private Player.Player _playerAssociated;
    private PlayerController _playerController;
    private int _damageModifier;
    private float _increasedSize;
    private bool _spawnAnotherOneAfterTrigger;
    private bool _spawnRangedNovaAfterTrigger;
    private bool _spawnPyroWallAfterTrigger;
    private bool _canSpawnAfterTriggered;
    private bool _suctionEffect;
    private bool _trapSpawnOnTrigger;
    private bool _trapSpawnOnTriggerBroodvine;
    private bool _trapSpawnOnTriggerDartvine;
    private bool _trapSpawnOnTriggerFangmaw;
    private bool _trapSpawnOnTriggerHellvine;
    private bool _trapSpawnOnTriggerThornmaw;
    private bool _trapSpawnOnTriggerVinecrow;
    private AttackDatabaseEntry _trapSpawn;
    private AttackDatabaseEntry _trapSpawnBroodvine;
    private AttackDatabaseEntry _trapSpawnDartvine;
    private AttackDatabaseEntry _trapSpawnFangmaw;
    private AttackDatabaseEntry _trapSpawnHellvine;
    private AttackDatabaseEntry _trapSpawnThornmaw;
    private AttackDatabaseEntry _trapSpawnVinecrow;
    /// <summary>
    /// Fixed world-space offsets from the trap, five units apart on the X/Z grid and raised 0.3, so
    /// the six named plants spawn in separate spots. They do not rotate with the trap.
    /// </summary>
    private Vector3 positionBroodvine = new Vector3(5f, .3f, 0f); 
    private Vector3 positionDartvine = new Vector3(0f,.3f,5f); 
    private Vector3 positionFangmaw = new Vector3(5f,.3f, 5f); 
    private Vector3 positionHellvine = new Vector3(-5f,.3f, -5f); 
    private Vector3 positionThornmaw = new Vector3(-5f,.3f,0f); 
    private Vector3 positionVinecrow = new Vector3(0f,.3f,-5f); 
    private bool _alreadyTriggered;

    /// <summary>
    /// Copies every option into fields that OnTriggerEnter and SpawnAnotherOne read later. The
    /// parameter order mixes flags and entries (the pyro wall flag sits between trapSpawn and the
    /// Broodvine flag), so positional callers such as SpawnAnotherOne must follow it exactly.
    /// </summary>
    public void Initialize(Player.Player player, PlayerController playerController, int damageModifier, bool spawnAnother, bool spawnRanged, bool suctionEffect, float increasedSize, bool trapSpawnOnTrigger, AttackDatabaseEntry trapSpawn, bool pyroWallEffect, bool trapSpawnOnTriggerBroodvine, bool trapSpawnOnTriggerDartvine, bool trapSpawnOnTriggerFangmaw, bool trapSpawnOnTriggerHellvine, bool trapSpawnOnTriggerThornmaw, bool trapSpawnOnTriggerVinecrow, AttackDatabaseEntry trapSpawnBroodvine, AttackDatabaseEntry trapSpawnDartvine, AttackDatabaseEntry trapSpawnFangmaw, AttackDatabaseEntry trapSpawnHellvine, AttackDatabaseEntry trapSpawnThornmaw, AttackDatabaseEntry trapSpawnVinecrow)
    {
        // The collider is turned on here and off again in RemoveTrapFromList. The suction visual
        // starts hidden until a trigger.
        GetComponent<BoxCollider>().enabled = true;
        this.suctionEffect.SetActive(false);
        _playerAssociated = player;
        _playerController = playerController;
        _damageModifier = damageModifier;
        _spawnAnotherOneAfterTrigger = spawnAnother;
        _spawnRangedNovaAfterTrigger = spawnRanged;
        // A trap may respawn only if spawnAnother was passed. SpawnAnotherOne passes false, so a
        // replacement never spawns a further one.
        _canSpawnAfterTriggered = _spawnAnotherOneAfterTrigger;
        _suctionEffect = suctionEffect;
        _increasedSize = increasedSize;
        _trapSpawnOnTrigger = trapSpawnOnTrigger;
        _trapSpawn = trapSpawn;

        _spawnPyroWallAfterTrigger = pyroWallEffect;
        
        _trapSpawnOnTriggerBroodvine = trapSpawnOnTriggerBroodvine;
        _trapSpawnBroodvine = trapSpawnBroodvine;
        
        _trapSpawnOnTriggerDartvine = trapSpawnOnTriggerDartvine;
        _trapSpawnDartvine = trapSpawnDartvine;       

        _trapSpawnOnTriggerFangmaw = trapSpawnOnTriggerFangmaw;
        _trapSpawnFangmaw = trapSpawnFangmaw; 
        
        _trapSpawnOnTriggerHellvine = trapSpawnOnTriggerHellvine;
        _trapSpawnHellvine = trapSpawnHellvine;  
        
        _trapSpawnOnTriggerThornmaw = trapSpawnOnTriggerThornmaw;
        _trapSpawnThornmaw = trapSpawnThornmaw; 
        
        _trapSpawnOnTriggerVinecrow = trapSpawnOnTriggerVinecrow;
        _trapSpawnVinecrow = trapSpawnVinecrow;
        
        // Uniform scale is 1.4 plus increasedSize; for example, 0.6 gives 2.0 on every axis. The
        // value is absolute, not relative to the prefab's scale.
        transform.localScale = new Vector3(1.4f + increasedSize, 1.4f + increasedSize, 1.4f + increasedSize);
    }

    private void OnTriggerEnter(Collider other)
    {
        // A trap reacts to one enemy only; later entries are ignored for the rest of its life.
        if (_alreadyTriggered)
        {
            return;
        }
        
        // The tag test comes first, so non-enemy colliders are rejected without a GetComponent
        // call.
        if (other.tag.Equals("Enemy"))
        {
            var e = other.GetComponent<Enemy>();
            if (e != null)
            {
                // Bosses return before _alreadyTriggered is set, so the trap stays armed for the
                // next ordinary enemy.
                if (e.enemyInformation.boss)
                {
                    return;
                }
                
                e.StunThisEnemy(_damageModifier);
                
                if (_canSpawnAfterTriggered && _spawnAnotherOneAfterTrigger)
                {
                    // Delayed 4 s, so the replacement appears before this trap unregisters at 4.9
                    // s and is destroyed at 5 s.
                    Invoke(nameof(SpawnAnotherOne), 4f);
                }

                if (_spawnRangedNovaAfterTrigger)
                {
                    SpawnRangedNova(other.transform.position);
                }

                if (_spawnPyroWallAfterTrigger)
                {
                    SpawnPyroWall(other.transform.position);
                }

                if (_suctionEffect)
                {
                    SpawnSuctionEffect();
                }

                if (_trapSpawnOnTrigger)
                {
                    // The generic plant spawns on the trap itself; the six named plants below use
                    // the offset fields. Each prefab is instantiated even if it lacks the expected
                    // component, but only a found component gets its entry and then its
                    // StartAttack call.
                    var pos = transform.position;
                    var plant = Instantiate(_trapSpawn.attackGameObject, new Vector3(pos.x,pos.y,pos.z), Quaternion.identity).GetComponent<Vineplant>();
                    if (plant)
                    {
                        plant.attackDatabaseEntry = _trapSpawn;
                        plant.StartAttack();
                    }
                } 
                if (_trapSpawnOnTriggerBroodvine)
                {
                    var plant = Instantiate(_trapSpawnBroodvine.attackGameObject, transform.position + positionBroodvine, Quaternion.identity).GetComponent<Broodvine>();
                    if (plant)
                    {
                        plant.attackDatabaseEntry = _trapSpawnBroodvine;
                        plant.StartAttack();
                    }
                }
                if (_trapSpawnOnTriggerVinecrow)
                {
                    var plant = Instantiate(_trapSpawnVinecrow.attackGameObject, transform.position + positionVinecrow, Quaternion.identity).GetComponent<Vinecrow>();
                    if (plant)
                    {
                        plant.attackDatabaseEntry = _trapSpawnVinecrow;
                        plant.StartAttack();
                    }
                }
                if (_trapSpawnOnTriggerThornmaw)
                {
                    var plant = Instantiate(_trapSpawnThornmaw.attackGameObject, transform.position + positionThornmaw, Quaternion.identity).GetComponent<Thornmaw>();
                    if (plant)
                    {
                        plant.attackDatabaseEntry = _trapSpawnThornmaw;
                        plant.StartAttack();
                    }
                }
                if (_trapSpawnOnTriggerHellvine)
                {
                    var plant = Instantiate(_trapSpawnHellvine.attackGameObject, transform.position + positionHellvine, Quaternion.identity).GetComponent<Hellvine>();
                    if (plant)
                    {
                        plant.attackDatabaseEntry = _trapSpawnHellvine;
                        plant.StartAttack();
                    }
                }  
                if (_trapSpawnOnTriggerFangmaw)
                {
                    var plant = Instantiate(_trapSpawnFangmaw.attackGameObject, transform.position + positionFangmaw, Quaternion.identity).GetComponent<Fangmaw>();
                    if (plant)
                    {
                        plant.attackDatabaseEntry = _trapSpawnFangmaw;
                        plant.StartAttack();
                    }
                } 
                if (_trapSpawnOnTriggerDartvine)
                {
                    var plant = Instantiate(_trapSpawnDartvine.attackGameObject, transform.position + positionDartvine, Quaternion.identity).GetComponent<Dartvine>();
                    if (plant)
                    {
                        plant.attackDatabaseEntry = _trapSpawnDartvine;
                        plant.StartAttack();
                    }
                } 

                // Unregistration runs 0.1 s before destruction, so RemoveTrap and the HUD update
                // still act on a live object.
                Invoke(nameof(RemoveTrapFromList), 4.9f);

                if (!_suctionEffect)
                {
                    Destroy(gameObject, 5f);
                }
                else
                {
                    Destroy(gameObject, 5f);
                }

                if (afterTriggerGameObject != null)
                {
                    afterTriggerGameObject.SetActive(true);
                }

                _alreadyTriggered = true;

            }
        }
    }

    private void SpawnAnotherOne()
    {
        // The replacement takes this trap's position and the prefab's rotation. It is then
        // appended to the player's trap list and to both coordinate lists, in the same order.
        var trap = Instantiate(trapPrefab, transform.position, trapPrefab.GetComponent<Transform>().rotation);
        trap.GetComponent<TrapAttack>().Initialize(_playerAssociated, _playerController, _damageModifier, false, _spawnRangedNovaAfterTrigger, _suctionEffect, _increasedSize, _trapSpawnOnTrigger, _trapSpawn, _spawnPyroWallAfterTrigger, _trapSpawnOnTriggerBroodvine, _trapSpawnOnTriggerDartvine, _trapSpawnOnTriggerFangmaw, _trapSpawnOnTriggerHellvine, _trapSpawnOnTriggerThornmaw, _trapSpawnOnTriggerVinecrow, _trapSpawnBroodvine, _trapSpawnDartvine, _trapSpawnFangmaw, _trapSpawnHellvine, _trapSpawnThornmaw, _trapSpawnVinecrow);
        _playerAssociated.playerTraps.Add(trap);
        _playerAssociated.xPositionPlayerTraps.Add(trap.transform.position.x);
        _playerAssociated.zPositionPlayerTraps.Add(trap.transform.position.z);
        trap.GetComponent<TrapAttack>()._canSpawnAfterTriggered = false;
    }

    private void SpawnRangedNova(Vector3 positionEnemy)
    {
        // The default projectile is the first ProjectileRanged attack in the attack database; a
        // Pyromancer instead fires the player's current attack prefab. Either prefab needs a
        // PlayerProjectileRangedAttackBehaviour component.
        GameObject prefab = GameController.databasesController.attackDatabase.attacks.Find(x => x.attackType == AttackType.ProjectileRanged).attackGameObject;
        if (_playerAssociated.currentClassType == ClassType.Pyromancer)
        {
            prefab = _playerController.playerCurrentAttack.attackGameObject;
        }
            
        var sphereCount = 6;
        // Six shots spaced 60° apart around the vertical axis, starting from the trap-to-enemy
        // direction; 0°, 60° and so on up to 300° cover the full circle.
        for (var i = 0; i < sphereCount; i++)
        {
            var trap = Instantiate(prefab, transform.position, Quaternion.identity).GetComponent<PlayerProjectileRangedAttackBehaviour>();
            trap.playerThatAttacks = _playerController;
            trap.SetSizeAndDuration();
            var dir = (positionEnemy - transform.position).normalized; 
            trap.direction = Quaternion.AngleAxis(60 * i, Vector3.up) * dir;
        }
    }

    private void SpawnSuctionEffect()
    {
        suctionEffect.SetActive(true);
    }
    
    private void SpawnPyroWall(Vector3 position)
    {
        // The wall appears at the enemy's position. Its owner is set right after Instantiate, and
        // the wall's deferred FacePlayer then reads it.
        var wall = Instantiate(pyroWallEffect, position, Quaternion.identity);
        wall.GetComponent<PyromancerRangedAttackBehaviour>().playerThatAttacks = _playerController;
    }

    private void RemoveTrapFromList()
    {
        // Disabling the collider ends trigger contact for the trap's remaining 0.1 s.
        GetComponent<BoxCollider>().enabled = false;
        _playerAssociated.RemoveTrap(gameObject);
        // The HUD refresh is skipped when there is no controller. Co-op players update the co-op
        // HUD, and others update the single-player HUD.
        if (_playerController)
        {
            if (_playerController.isCoopPlayer)
            {
                GameController.HUD_Controller_Coop.UpdateTrapsLayout();
            }
            else
            {
                GameController.HUD_Controller_Player.UpdateTrapsLayout();
            }
            
        }
    }
}
