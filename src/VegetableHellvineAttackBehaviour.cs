/*
 * Moves a projectile in a straight line until it reaches the floor. There CreateWall stops it and
 * spawns a wall attack heading the same way.
 */
using System.Collections;
using UnityEngine;

public class VegetableHellvineAttackBehaviour : MonoBehaviour
{
  public GameObject gravityObject;
  
  [HideInInspector]
  public bool touchedFloor;

  public Vector3 direction = Vector3.zero;
  private Rigidbody _rigidBody;
  private bool _canTriggerWithFloor;
  public GameObject wall;
  private void OnEnable()
  {
    _rigidBody = GetComponent<Rigidbody>();
    _rigidBody.useGravity = true;
    gravityObject.SetActive(false);
  }

  private void Start()
  {
    // Floor contact counts only after 0.4 seconds, so a shot fired near the ground does not turn
    // into a wall at once.
    StartCoroutine(WaitSeconds(0.4f));
  }

  private IEnumerator WaitSeconds(float seconds)
  {
    yield return new WaitForSeconds(seconds);
    _canTriggerWithFloor = true;
  }

  void Update()
  {
    // A projectile with no direction set only falls under gravity.
    if (direction == Vector3.zero)
      return;
    
    if(touchedFloor)
      return;

    const float speedMove = 50f;
    // At 50 units per second, a 0.02 second frame moves it 1 unit.
    var movement = speedMove * Time.deltaTime;
    transform.position += direction * movement;
  }

  public void CreateWall()
  {
    // Only the first floor contact builds a wall.
    if(touchedFloor)
      return;

    _rigidBody.useGravity = false;
      
    // The projectile is held at height 1.5 with gravity and velocity switched off, and the wall
    // spawns there with the same direction.
    transform.position = new Vector3(transform.position.x,1.5f,transform.position.z);
    touchedFloor = true;
    _rigidBody.velocity = Vector3.zero;
    GetComponent<BoxCollider>().enabled = false;
    GetComponent<SphereCollider>().enabled = true;
    var newWall = Instantiate(wall, transform.position, Quaternion.identity);
    var attack = newWall.GetComponent<PyromancerRangedAttackBehaviour>();
    
    attack.setDirection = direction;
    Destroy(gameObject,1f);
  }

  public void OnTriggerEnter(Collider other)
  {
    if(other.tag.Equals("Floor") && _canTriggerWithFloor)
      CreateWall();
  }

  public void ApplyForce(bool fromPlant)
  {
    _rigidBody = GetComponent<Rigidbody>();
    
    _rigidBody.AddForce(transform.up * 500f);
    _rigidBody.AddForce(transform.forward * 500f);
  }
}
