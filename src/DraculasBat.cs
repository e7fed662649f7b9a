/*
 * Drives a bat in one of two modes. Set up through Initialize with a reference to Dracula, it
 * flies to the house along a precomputed curve. Set up by InitializeBiomeMob, it flies straight at
 * a random vegetable or at the house. Update moves the bat each frame toward housePosition, and
 * for biome bats that point is re-aimed whenever the chosen target disappears. Hits from tagged
 * player and vegetable attacks call KillThisBat, which runs once per bat, settles counts and
 * unlocks for biome bats, removes the bat's indicators and destroys it. SetAsTarget and
 * RemoveAsTarget switch the circles that mark the bat as a player's target.
 */
using System.Collections.Generic;
using Enemies;
using Player;
using UnityEngine;

public class DraculasBat : MonoBehaviour
{
  public float speed = 10f;

  /// <summary>
  /// Sideways detour of the curve. Initialize zeroes one axis of it and may negate the other.
  /// </summary>
  [SerializeField] 
  private Vector3 offset = new Vector3(50f, 0f, 50f);

  public bool _parabolicMovement;
  public float arcHeight = 1f;
  public float timePeriod = 2f;
  public float height = 30f;
  public Vector3 housePosition;
  private Vector3 _startPos;

  private EnemyBehaviour _dracula;

  private List<Vector3> _allPositions;

  private int _counter;

  const float DistanceToTarget = 1f;

  private float timeSinceStart;

  private bool _dead;
  private bool _bossIsMatriarch;

  /// <summary>
  /// Number of curve samples; the path holds these plus the house point.
  /// </summary>
  private const int _T = 80;

  public List<EnemyIndicator> enemyIndicator;

  public GameObject hitMarkerPrefab;

  public GameObject playerTargetCircle;
  public GameObject coopTargetCircle;

  private bool _biomeMob;
  private bool _biomeMobTarget;
  private GameObject _target;
  private Vegetable.Vegetable _vegetable;

  public void Initialize(bool parabolicMovement, EnemyBehaviour dracula, bool invertedMovement, bool valueOnX,
    bool isMatriarch)
  {
    gameObject.GetComponent<Animator>().SetBool("Moving", true);
    enemyIndicator = new List<EnemyIndicator>();
    _dead = false;
    _bossIsMatriarch = isMatriarch;
    _dracula = dracula;
    _startPos = transform.position;
    housePosition = GameController.house.houseTarget.transform.position;
    _parabolicMovement = parabolicMovement;

    GameController.gameControllerBehaviour.AddEnemyToList(gameObject);

    // Example: valueOnX true keeps (50, 0, 0), and adding invertedMovement turns the detour into
    // (-50, 0, 0).
    if (valueOnX)
    {
      offset.z = 0;
    }
    else
    {
      offset.x = 0;
    }

    if (invertedMovement)
    {
      offset.x = -offset.x;
      offset.z = -offset.z;
    }

    // Both control points sit on the same detour point, so the curve bows toward it without
    // passing through it.
    if (parabolicMovement)
    {
      _allPositions = new List<Vector3>(_T);
      // The house point is moved to the start height, so the whole path stays level.
      housePosition.y = _startPos.y;
      // Samples run from t = 0 up to 79/80, which is why the house point is appended afterwards.
      for (int i = 0; i < _T; i++)
      {
        var point = CubicCurve(_startPos, _startPos + offset, _startPos + offset, housePosition, i / (float)_T);
        _allPositions.Add(point);
      }

      _allPositions.Add(housePosition);
    }
  }

  public void InitializeBiomeMob()
  {
    gameObject.GetComponent<Animator>().SetBool("Moving", true);
    enemyIndicator = new List<EnemyIndicator>();
    _dead = false;
    _biomeMob = true;
    _startPos = transform.position;
    var randomVegetable = GameController.GetRandomVegetable();

    // If the player is in debt or no vegetable is found, the bat heads for the house instead.
    // Vegetable targets are aimed 1 unit above the vegetable.
    if (randomVegetable != null && !GameController.gameControllerBehaviour.playerOnDebt)
    {
      housePosition = randomVegetable.gameObject.transform.position;
      housePosition.y = randomVegetable.gameObject.transform.position.y + 1f;

      _target = randomVegetable.gameObject;
      _vegetable = randomVegetable;
    }
    else
    {
      housePosition = GameController.house.houseTarget.transform.position;
      housePosition.y = _startPos.y;
      _target = GameController.house.gameObject;
      _vegetable = null;
    }


    _parabolicMovement = false;
    GameController.gameControllerBehaviour.AddEnemyToList(gameObject);
  }


  private void Update()
  {
    // Curve bats only follow their path. The retargeting and vegetable damage below apply only to
    // the straight-flying biome bats.
    if (_parabolicMovement)
    {
      ParabolicMovement();
      return;
    }

    MoveTowardsMovement();


    if (_biomeMob)
    {
      // A destroyed target compares equal to null, so the bat picks a new vegetable, or the house
      // when none is left.
      if (_target == null)
      {
        var randomVegetable = GameController.GetRandomVegetable();

        if (randomVegetable != null)
        {
          housePosition = randomVegetable.gameObject.transform.position;
          housePosition.y = randomVegetable.gameObject.transform.position.y + 1f;

          _target = randomVegetable.gameObject;
          _vegetable = randomVegetable;
        }
        else
        {
          housePosition = GameController.house.houseTarget.transform.position;
          housePosition.y = _startPos.y;
          _target = GameController.house.gameObject;
          _vegetable = null;
        }
      }

      // Within 0.5 units of a vegetable, the bat damages it once and dies. When the house is the
      // target nothing here stops the bat; that ending is left to HitHouse.
      if (Vector3.Distance(transform.position, housePosition) < 0.5f)
      {
        if (_vegetable != null)
        {
          _vegetable.TakeDamage();
          KillThisBat();
        }
      }
    }
  }

  private void ParabolicMovement()
  {
    // A waypoint counts as reached within DistanceToTarget, and then the next one is used. After
    // the last waypoint the bat stays where it is.
    if (_counter < _allPositions.Count)
    {
      transform.position = Vector3.MoveTowards(transform.position, _allPositions[_counter], Time.deltaTime * speed);
      if (Vector3.Distance(transform.position, _allPositions[_counter]) < DistanceToTarget)
      {
        _counter++;
      }
    }
  }

  private void MoveTowardsMovement()
  {
    var thisPosition = transform.position;
    var newPosition = Vector3.MoveTowards(thisPosition, housePosition, speed * Time.deltaTime);
    transform.position = newPosition;
  }

  public void HitHouse()
  {
    // Curve bats report the hit to Dracula, while biome bats have no _dracula and only die.
    if (_dracula != null)
      _dracula.BatHitHouse();

    KillThisBat();
  }

  public void SpawnIndicatorForThisEnemy()
  {
    // In foggy patches no indicator is shown. Otherwise one indicator is made for the main player
    // and, in co-op, one for the second player.
    if (GameController.currentBiome.weather.type == WeatherType.FoggyPatch)
      return;
    
    GameController.gameControllerBehaviour.SpawnBatsIndicator(gameObject, GameController.player.playerCamera,
      GameController.player.playerCanvas, GameController.player,
      GameController.player.playerHelpPerspectiveCamera);
    if (GameController.coopPlayer != null)
      GameController.gameControllerBehaviour.SpawnBatsIndicator(gameObject, GameController.coopPlayer.playerCamera,
        GameController.coopPlayer.playerCanvas, GameController.coopPlayer,
        GameController.coopPlayer.playerHelpPerspectiveCamera);
  }

  public void KillThisBat()
  {
    // Several triggers can land in the same frame before Destroy takes effect, and this flag makes
    // the counts and unlocks happen only once.
    if (_dead)
      return;

    _dead = true;

    if (_biomeMob)
    {
      // The first biome bat to die unlocks the bat entry and notifies the HUDs. It then checks
      // whether every listed enemy that is neither a boss nor a boss minion is unlocked, and if so
      // grants the all-enemies achievement.
      if (!SaveStateBehaviour.instance.gameStateSave.listEnemiesUnlocked.Contains(
        GameController.databasesController.GetBatId()))
      {
        SaveStateBehaviour.instance.gameStateSave.listEnemiesUnlocked.Add(GameController.databasesController
          .GetBatId());
        GameController.HUD_Controller_Player.NotificationVeggiepedia(true);
        if (GameController.coopPlayer)
          GameController.HUD_Controller_Coop.NotificationVeggiepedia(true);
        
        var all = GameController.databasesController.enemyDatabase.enemies.FindAll(x => !x.boss && !x.bossMinionEnemy && !x.dontShowOnVeggiepedia);

        bool unlockedAll = true;
        foreach (var enemy in all)
        {
          if (!SaveStateBehaviour.instance.gameStateSave.listEnemiesUnlocked.Contains(
            enemy.id))
          {
            unlockedAll = false;
          }
        }

        if (unlockedAll)
        {
          SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.ALL_ENEMIES);
        }
      }
      
      // Only biome bats lower the enemy total and refresh the HUD count.
      GameController.gameControllerBehaviour.totalNumberOfEnemies--;
      GameController.UpdateHUDEnemies();
    }

    // Every bat, curve or biome, leaves the enemy list, calls CastleGardensBatDied and leaves a
    // hit marker behind.
    GameController.gameControllerBehaviour.RemoveEnemyFromList(gameObject);
    GameController.CastleGardensBatDied();
    Instantiate(hitMarkerPrefab, transform.position, transform.rotation);

    foreach (var indicator in enemyIndicator)
    {
      Destroy(indicator.gameObject);
    }

    Destroy(gameObject);
  }

  private Vector3 CubicCurve(Vector3 start, Vector3 control1, Vector3 control2, Vector3 end, float t)
  {
    // This is a cubic Bezier curve written as a polynomial in t: t = 0 gives start and t = 1 gives
    // end.
    Vector3 point = (-start + 3 * (control1 - control2) + end) * t * t * t
                    + (3 * (start + control2) - 6 * control1) * t * t
                    + 3 * (control1 - start) * t
                    + start;

    return point;
  }

  private void OnDrawGizmos()
  {
    if (_parabolicMovement)
    {
      for (int i = 0; i < _T; i++)
      {
        // Built from the same fields, so the editor preview matches the path that Initialize
        // sampled.
        Gizmos.DrawSphere(CubicCurve(_startPos, _startPos + offset, _startPos + offset, housePosition, i / (float)_T),
          1f);
      }
    }
  }

  private void OnTriggerEnter(Collider other)
  {
    // Any single matching hit kills the bat. Only piercing ranged projectiles, hellfire attacks
    // and area attacks survive the contact.
    if (other.gameObject.tag.Equals("PlayerAttack"))
    {
      var isPlayerMeleeAttack = other.GetComponent<Attacks.PlayerMeleeAttackBehaviour>();

      if (isPlayerMeleeAttack)
      {
        KillThisBat();
        Destroy(other.gameObject);
      }

      var ranged = other.GetComponent<PlayerProjectileRangedAttackBehaviour>();

      if (ranged)
      {
        KillThisBat();
        if (!ranged.piercing)
          Destroy(other.gameObject);
      }

      if (other.GetComponent<PlayerHellFireAttackBehaviour>())
      {
        KillThisBat();
      }

      if (other.GetComponent<VegetableAttackBehaviour>())
      {
        KillThisBat();
        Destroy(other.gameObject);
      }

      if (other.GetComponent<VegetableDartAttackBehaviour>())
      {
        KillThisBat();
        Destroy(other.gameObject);
      }

      if (other.GetComponent<VegetableAOEAttackBehaviour>())
      {
        KillThisBat();
      }

      if (other.gameObject.name.Contains("HitMarkerExplosive_Prefab"))
      {
        KillThisBat();
        Destroy(other.gameObject);
      }
    }
  }
  
  public void SetAsTarget(PlayerController playerController)
  {
    // Shows only the circle of the player who is targeting the bat and hides the other one.
    if (playerController.isCoopPlayer)
    {
      coopTargetCircle.SetActive(true);
      playerTargetCircle.SetActive(false);
    }
    else
    {
      coopTargetCircle.SetActive(false);
      playerTargetCircle.SetActive(true);
    }
  }

  public void RemoveAsTarget()
  {
    coopTargetCircle.SetActive(false);
    playerTargetCircle.SetActive(false);
  }
  
}
