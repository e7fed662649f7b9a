/*
 * A snowball projectile that moves at a constant speed, either toward the house's current position
 * each frame or along a fixed direction set at launch. Initialize has to be called after
 * instantiating the ball. It turns off gravity, records the target and direction, and schedules a
 * burst after eight seconds. The ball bursts on that timer, on entering a Wall trigger, or when
 * House calls DestroyThisBall on contact. Each burst leaves a snow explosion and, while the boss
 * is alive, spawns three minions of the enemy type.
 */
using Database.Scripts;
using Enemies;
using UnityEngine;

public class GluttonSnowball : MonoBehaviour
{
    /// <summary>
    /// The enemy type spawned as minions when the ball bursts. Its prefabEnemy is the object
    /// instantiated.
    /// </summary>
    public EnemyDatabaseEntry enemy;
    /// <summary>
    /// Holds the explosion instance created by the most recent burst.
    /// </summary>
    public GameObject InstantiateOBJ;
    public GameObject SnowExplosion;

    /// <summary>
    /// Units per second, because MoveTowardsHouse scales it by Time.deltaTime. For example, speed
    /// 10 at 60 fps moves the ball about 0.167 per frame.
    /// </summary>
    public float speed;
    public float arcHeight;
    public bool isMoving;
    public float force;
    public Vector3 direction
    {
        get => _direction;
        set => _direction = value;
    }

    private Vector3 _startPos, _targetPos; 
    private Vector3 _direction;
    private Rigidbody _rigidbody;

    /// <summary>
    /// _spawned makes the burst happen once. _isMatriarch doubles the speed of the minions this
    /// ball spawns.
    /// </summary>
    private bool _targetIsHouse, _spawned, _isMatriarch;

    /// <summary>
    /// Until this runs, direction is zero and _targetIsHouse is false, so Update leaves the ball
    /// where it is.
    /// </summary>
    public void Initialize(Vector3 target, bool targetIsHouse, bool isMatriarch = false)
    {
        _targetIsHouse = targetIsHouse;
        isMoving = true;
        _startPos = transform.position;
        _targetPos = target;
        _rigidbody = GetComponent<Rigidbody>();
        _isMatriarch = isMatriarch;
        // With gravity off, only the code below changes the ball's position.
        _rigidbody.useGravity = false;

        // The direction keeps any height difference to the target, so a ball not aimed at the
        // house also rises or falls along it.
        Vector3 directionToTarget = (target - transform.position).normalized;
        direction = Quaternion.AngleAxis(0, Vector3.up) * directionToTarget;

        // Fallback burst if nothing else ends the ball within eight seconds.
        Invoke(nameof(DestroyThisBall), 8f);
    }

    void FixedUpdate()
    {
    }

    void Update()
    {
        MoveTowardsHouse();
    }

    void Move()
    {
        if (!isMoving) return;
        
        Vector3 nextPos = Vector3.MoveTowards(transform.position, _targetPos, speed);
        float cur = Vector3.Distance(new Vector3(transform.position.x,0 ,transform.position.z), new Vector3(_startPos.x,0, _startPos.z));
        float targetVar = Vector3.Distance(new Vector3(transform.position.x,0, transform.position.z), new Vector3(_targetPos.x,0, _targetPos.z));
        float yPos = 0;
        if (targetVar > cur)
        {
            yPos = transform.position.y + arcHeight;
        } 
        else
        {
            yPos = transform.position.y - arcHeight;
        }

        Vector3 result = new Vector3(nextPos.x, yPos, nextPos.z);
        Vector3 finalResult = Vector3.Lerp(transform.position, result,  3 * Time.fixedDeltaTime);
        transform.position = finalResult;
    }

    void MoveTowardsHouse()
    {
        float finalSpeed = speed * Time.deltaTime;
        if (_targetIsHouse)
        {
            // The house's position is read every frame, and its y is replaced by the ball's own y.
            // The ball therefore homes in horizontally and keeps its height.
            var pos = GameController.house.transform.position;
            pos.y = transform.position.y;
            transform.position = Vector3.MoveTowards(transform.position, pos, finalSpeed);
        }
        else
        {
            // Straight-line flight that is never re-aimed after Initialize.
            transform.position += direction * finalSpeed;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Wall"))
        {
            DestroyThisBall();
        }
    }

    public void DestroyThisBall()
    {
        // Wall, house and timer can all call this before the object is gone. The flag stops a
        // second call from spawning another three minions.
        if (_spawned) return;
        _spawned = true;
        // Minions spawn only while a boss object exists and its EnemyBehaviour reports it alive.
        // Otherwise the ball just explodes.
        if (GameController.gameControllerBehaviour.bossPrefab != null && !GameController.gameControllerBehaviour.bossPrefab.GetComponent<EnemyBehaviour>().IsDead())
        {
            for(int i = 0; i < 3; i++)
                SpawnEnemy();
        }
        InstantiateOBJ = Instantiate(SnowExplosion, transform.position, transform.rotation);
        Destroy(gameObject);
    }

    public bool TargetIsHouse() => _targetIsHouse;

    private void SpawnEnemy()
    {
        // Each minion is set up from the same entry and placed at a point GameController picks
        // around the ball, with 15f as the distance argument.
        GameObject g = Instantiate(enemy.prefabEnemy);
        g.GetComponent<Enemy>().SetEnemyInformation(enemy, 1f);
        g.transform.position = GameController.GetRandomPointAroundThisObject(transform.position, 15f);
        EnemyBehaviour enemyBehaviour = g.GetComponent<EnemyBehaviour>();
        // A matriarch's ball doubles the minion's base speed, so a movementSpeed of 5 becomes 10.
        if(_isMatriarch)
            enemyBehaviour.SetMovementSpeed(enemyBehaviour.enemyInstance.enemyInformation.movementSpeed * 2);
        // Each spawned minion adds one to the boss minion count and is registered with
        // GameController.
        GameController.gameControllerBehaviour.numberBossMinions += 1;
        GameController.AddEnemy(g.GetComponent<Enemy>());
        enemyBehaviour.SpawnIndicatorForThisEnemy();
    }
}
