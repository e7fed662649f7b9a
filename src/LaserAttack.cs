/*
 * Handles a held beam weapon for a player, or for a mimic that copies one. EnableLaser shows the
 * beam, turns on its trigger box and starts DamageEnemies. While the beam stays on, Update aims
 * and stretches it toward the cursor and forwards the held state to the attached effect and audio
 * objects. Objects tagged Enemy take 1 damage when they enter the box and are kept in listEnemies,
 * and DamageEnemies hits them again every half second. DisableLaser turns the box and the
 * coroutine off and empties the list.
 */
using System.Collections;
using System.Collections.Generic;
using Database.Scripts;
using Enemies;
using Player;
using UnityEngine;

public class LaserAttack : MonoBehaviour
{
  public MimicPlayer mimicPlayer;
  public PlayerController playerController;
  public Camera playerCamera;
  public Transform shootingPoint;

  private bool _laserEnabled;
  
  /// <summary>
  /// Layer mask for the floor, set in Start, so aiming rays only hit floor colliders.
  /// </summary>
  private int _hitLayer;
  
  private LineRenderer _lineRenderer;
  private BoxCollider _boxCollider;
  
  /// <summary>
  /// Objects currently inside the beam; each is added once on entry and removed on exit.
  /// </summary>
  public List<GameObject> listEnemies;
  private Coroutine _damageEnemies;

  public List<ConLaser> conLasers;
  public MouseTargetLasers mouseTargetLasers;
  public MetaAudioController metaAudioController;
  public void Start()
  {
    listEnemies = new List<GameObject>();
    _boxCollider = GetComponent<BoxCollider>();
    _hitLayer = LayerMask.GetMask("Floor");
  }

  void Update()
  {
    if (_laserEnabled)
    {
      foreach (var conLaser in conLasers)
      {
        conLaser.OnMouseButtonHeld();
      }

      mouseTargetLasers.OnMouseButtonHeld();
      metaAudioController.OnMouseButtonHeld();
      UpdateLaser(); 
    }
  }
  
  public void EnableLaser()
  {
    _laserEnabled = true;
    gameObject.transform.GetChild(0).gameObject.SetActive(true);
    _boxCollider.enabled = true;
    _damageEnemies = StartCoroutine(DamageEnemies());
    
    foreach (var conLaser in conLasers)
    {
      conLaser.OnMouseButtonDown();
    }
    
    mouseTargetLasers.OnMouseButtonDown();
    metaAudioController.OnMouseButtonDown();
  }

  public void UpdateLaser()
  {
    // A mimic starts without a controller of its own and takes the player it copies, along with
    // that player's camera. The first call sets both.
    if (mimicPlayer != null && playerController == null)
    {
      playerController = mimicPlayer.currentPlayerToMimic;
      playerCamera = playerController.playerCamera;
    }
    
    // Gamepad players aim with their on-screen cursor, everyone else with the mouse.
    var ray = playerCamera.ScreenPointToRay(GameController.IsThisPlayerPlayingWithGamepad(playerController) ? GameController.GetCursorPosition(playerController.gamepadAimCursor,playerCamera) : Input.mousePosition);

    if (Physics.Raycast(ray, out var hit,float.MaxValue,_hitLayer))
    {
      if (hit.rigidbody.gameObject.tag.Equals("Floor"))
      {
        var position = transform.position;
        // The beam origin is moved to the hit height so the direction is horizontal. The end point
        // is then placed at the sprite's height.
        position = new Vector3(position.x, hit.point.y, position.z);
        
        var hitPosition = hit.point;
        var direction = hitPosition - position;
        
        var newPoint = new Vector3(position.x + direction.x, playerController.vampireSprite.transform.position.y, position.z + direction.z);
        
        if (_lineRenderer != null)
        {
          _lineRenderer.SetPosition(0,shootingPoint.position);
          _lineRenderer.SetPosition(1,newPoint); 
        }
        
        // LookAt turns the local z axis toward the end point, and the z scale below sets the
        // beam's length along that axis.
        transform.LookAt(newPoint);

        var distance = Vector3.Distance(playerController.vampireSprite.transform.position, newPoint);

        if (mimicPlayer != null)
        {
          // A mimic measures from the copied sprite shifted by its own offset.
          distance = Vector3.Distance(playerController.vampireSprite.transform.position + mimicPlayer.offset, newPoint);
        }
        
        // The length is half the distance, capped at 15: a target 40 units away gives 20, cut to
        // 15, while one 10 away gives 5.
        var localScale = distance / 2;
        
        if (localScale > 15)
          localScale = 15;
        
        transform.localScale = new Vector3(1, 1, localScale);
      }
    }

    playerController.SpriteRotateWithLaser();
  }

  public void DisableLaser()
  {
    _laserEnabled = false;
    if (_lineRenderer != null)
    {
      _lineRenderer.enabled = false;
    }

    if (_boxCollider != null)
    {
      _boxCollider.enabled = false;
    }

    if (_damageEnemies != null)
    {
      StopCoroutine(_damageEnemies);
    }

    mouseTargetLasers.OnMouseButtonRelease();
    
    // A new empty list means the next EnableLaser starts with no remembered targets.
    listEnemies = new List<GameObject>();
  }

  void OnTriggerEnter(Collider other)
  {
    // Contacts while the beam is off are ignored.
    if(!_laserEnabled)
      return;
    
    if(!other.CompareTag("Enemy"))
      return;

    var curEnemy = other.GetComponent<Enemy>();
    
    // An object that is already listed takes no extra damage on re-entry; the periodic coroutine
    // handles it.
    if(listEnemies.Contains(other.gameObject))
      return;

    if (curEnemy != null)
    {
      // El Capitan as a boss is never damaged or listed.
      if(curEnemy.IsBoss && curEnemy.enemyInformation.bossName == Boss.ElCapitan)
        return;
    }
    
    listEnemies.Add(other.gameObject);

    // Enemy is checked first, and the other damageable types are tried only on objects without an
    // Enemy component. Each type takes one point of damage, except a bat, which is killed.
    if (curEnemy)
    {
      curEnemy.TakeDamage(1);
    }else if (other.GetComponent<DraculaStatue>())
    {
      other.GetComponent<DraculaStatue>().TakeDamage(1);
    }else if (other.GetComponent<DraculasBat>())
    {
      other.GetComponent<DraculasBat>().KillThisBat();
    }else if (other.GetComponent<BugBugEgg>())
    {
      other.GetComponent<BugBugEgg>().TakeDamage(1);
    }
    else if (other.GetComponent<RootNodeStart>())
    {
      other.GetComponent<RootNodeStart>().TakeDamage(1);
    }else if (other.GetComponent<ElCapitansChest>())
    {
      other.GetComponent<ElCapitansChest>().TakeDamage(1);
    }
  }

  void OnTriggerExit(Collider other)
  {
    // Exits while the beam is off are ignored, since DisableLaser has already replaced the list.
    if(!_laserEnabled)
      return;
    
    if(!other.CompareTag("Enemy"))
      return;

    if(!listEnemies.Contains(other.gameObject))
      return;

    listEnemies.Remove(other.gameObject);
  }
  
  private IEnumerator DamageEnemies()
  {
    // Runs until DisableLaser stops it: the first pass happens at once, then one pass every 0.5
    // seconds.
    while (true)
    {
      foreach (var enemyFound in listEnemies)
      {
        // Destroyed targets can stay in the list and compare equal to null, so they are skipped.
        if(enemyFound == null)
          continue;

        var isBossElCapitan = false;

        var curEnemy = enemyFound.GetComponent<Enemy>();

        if (curEnemy != null)
        {
          isBossElCapitan = curEnemy.IsBoss && curEnemy.enemyInformation.bossName == Boss.ElCapitan;
        }

        if (isBossElCapitan)
          continue;

        if (curEnemy)
        {
          curEnemy.TakeDamage(1);
        }else if (enemyFound.GetComponent<DraculaStatue>())
        {
          enemyFound.GetComponent<DraculaStatue>().TakeDamage(1);
        }else if (enemyFound.GetComponent<DraculasBat>())
        {
          enemyFound.GetComponent<DraculasBat>().KillThisBat();
        }else if (enemyFound.GetComponent<BugBugEgg>())
        {
          enemyFound.GetComponent<BugBugEgg>().TakeDamage(1);
        }
        else if (enemyFound.GetComponent<RootNodeStart>())
        {
          enemyFound.GetComponent<RootNodeStart>().TakeDamage(1);
        }else if (enemyFound.GetComponent<ElCapitansChest>())
        {
          enemyFound.GetComponent<ElCapitansChest>().TakeDamage(1);
        }
      }

      yield return new WaitForSeconds(0.5f);
    }
  }
}
