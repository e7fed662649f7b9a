/*
 * Moves a snowball either toward the house or along a fixed direction. It replaces itself with an
 * explosion effect five seconds after Initialize. Initialize must be called after spawning. It
 * records the start and target, switches off Rigidbody gravity, computes a unit direction and
 * schedules DestroyThisBall. Update moves the ball each frame through MoveTowardsHouse.
 */
using System;
using Enemies;
using Player;
using UnityEngine;
using Random = UnityEngine.Random;

public class YeetusSnowball : MonoBehaviour
{
    public GameObject InstantiateOBJ;
    public GameObject SnowExplosion;
    public float speed;
    public float arcHeight;
    public bool isMoving;
    public float force;
    Vector3 _startPos;

    Vector3 _targetPos;
    
    Vector3 _direction;

    Rigidbody _rigidbody;

    bool _targetIsHouse;

    public Vector3 direction
    {
        get => _direction;
        set => _direction = value;
    }

    public void Initialize(Vector3 target, bool targetIsHouse)
    {
        _targetIsHouse = targetIsHouse;
        isMoving = true;
        _startPos = transform.position;
        _targetPos = target; 
        _rigidbody = GetComponent<Rigidbody>();
        _rigidbody.useGravity = false;
        // The direction includes height, so a target below the spawn point makes the ball descend.
        // The zero-degree AngleAxis leaves it unchanged.
        direction = (target - transform.position).normalized;
        direction = Quaternion.AngleAxis(0, Vector3.up) * direction;
        Invoke(nameof(DestroyThisBall), 5);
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
        if (isMoving == false)
        {
            return;
        }
        float _distance = Vector3.Distance(_targetPos, _startPos);
        // Steps at most speed units per call, independent of frame time.
        Vector3 destination = Vector3.MoveTowards(transform.position, _targetPos, speed);
        
        var startingDistance = Vector3.Distance(new Vector3(transform.position.x, 0, transform.position.z), new Vector3(_startPos.x, 0, _startPos.z));
        var targetDistance = Vector3.Distance(new Vector3(transform.position.x, 0, transform.position.z), new Vector3(_targetPos.x, 0, _targetPos.z));

        float _newHeight = 0;

        // Rises by arcHeight while horizontally nearer the start than the target and falls once
        // past the midpoint, which traces an arc.
        if (targetDistance > startingDistance)
        {
            _newHeight = transform.position.y + arcHeight;
        }
        else
        {
            _newHeight = transform.position.y - arcHeight;
        }
        
        Vector3 newDestination = new Vector3(destination.x, _newHeight, destination.z);
        // Moves only 3 × fixedDeltaTime of the way. With Unity's default 0.02 fixed step, that is
        // 6 percent per call.
        Vector3 linearLerp = Vector3.Lerp(transform.position, newDestination, 3 * Time.fixedDeltaTime);

        transform.position = linearLerp;
    }

    void MoveTowardsHouse()
    {
        // speed is in units per second, scaled by frame time.
        float step =  speed * Time.deltaTime; // calculate distance to move
        if (_targetIsHouse)
        {
            Vector3 houseTargetThisBall = GameController.house.transform.position;
            // Holds the ball's current height while homing on the house, and follows the house if
            // it moves.
            houseTargetThisBall.y = transform.position.y;
            transform.position = Vector3.MoveTowards(transform.position, houseTargetThisBall, step);
        }
        else
        {
            transform.position += direction * step;
        }
        

    }
    

    void OnTriggerEnter(Collider other)
    {
    }

    public void DestroyThisBall()
    {
        // The spawned explosion replaces whatever InstantiateOBJ held.
        InstantiateOBJ = Instantiate(SnowExplosion, transform.position, transform.rotation);
        Destroy(this.gameObject);
    }

    public bool TargetIsHouse()
    {
        return _targetIsHouse;
    }
}
