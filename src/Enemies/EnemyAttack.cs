/*
 * Moves an enemy attack object each frame until it reaches or loses its target. Spit attacks fly
 * straight along direction. Other attacks home on one target, chosen in the order force field,
 * house, scarecrow, then vegetable, and are destroyed once that target is gone. The object also
 * holds still while the game state is Pause, is destroyed when its attacker is dead, and is
 * removed with a hit marker when it touches a Wall.
 */
using UnityEngine;
using Vegetable;

namespace Enemies
{
    public class EnemyAttack : MonoBehaviour
    {
        public EnemyBehaviour enemyThatAttacks;
        public bool spitAttack = false;
        
        public Vector3 direction;
        
        public string vegetableInstance;

        public Vegetable.Vegetable vegetable = null;

        public GameObject forceField;
        public GameObject scarecrow;
        
        /// <summary>
        /// The target flags are checked in the order force field, house, scarecrow; when none is
        /// set, vegetable is the target.
        /// </summary>
        public bool targetIsHouse = false;
        public bool targetIsForceField = false;
        public bool targetIsScarecrow = false;
        
        public GameObject hitMarkerPrefab;   
        
        /// <summary>
        /// When set, losing the vegetable target disables the BoxCollider and removes the object
        /// one second later instead of at once.
        /// </summary>
        public bool aoeAttack = false;   

        private GameState _gameState;
        
        void OnEnable()
        {
            // The handler is also called once with the current state, so an attack enabled during
            // a pause starts paused.
            GameStateManager.Instance.OnGameStateChanged += OnGameStateChanged;
            OnGameStateChanged(GameStateManager.Instance.CurrentGameState);
        }
        
        void OnDisable()
        {
            GameStateManager.Instance.OnGameStateChanged -= OnGameStateChanged;
        }
        
        private void OnGameStateChanged(GameState newGameState)
        {
            _gameState = newGameState;
        }

        void Update()
        {
            if (_gameState == GameState.Pause)
                return;
            
            // A null attacker skips this check.
            if(enemyThatAttacks != null)
                if (enemyThatAttacks.GetCurrentState() == EnemyState.Dead)
                {
                    Destroy(gameObject);
                    return;
                }
            
            // Homing attacks move 60 units per second toward the target's current position, and
            // MoveTowards never overshoots it. Spit attacks move 50 times direction per second, so
            // a direction longer than 1 also makes them faster.
            var speed = 60f * Time.deltaTime;
            if (spitAttack)
            {
                transform.position += direction * 50f * Time.deltaTime;
                
            }
            else
            {
                if (targetIsForceField)
                {
                    if (forceField == null)
                    {
                        Destroy(gameObject);
                        return;
                    }
                    transform.position = Vector3.MoveTowards(transform.position,forceField.transform.position, speed);
                }
                else
                {
                    if (targetIsHouse)
                    {
                        if (GameController.houseTarget == null)
                        {
                            Destroy(gameObject);
                            return;
                        }
                        transform.position = Vector3.MoveTowards(transform.position,
                            GameController.houseTarget.transform.position, speed);
                    }
                    else
                    {
                        if (targetIsScarecrow)
                        {
                            if (scarecrow == null)
                            {
                                Destroy(gameObject);
                                return;
                            }
                            transform.position = Vector3.MoveTowards(transform.position,scarecrow.transform.position, speed);
                        }
                        else
                        {
                            if (vegetable == null)
                            {
                                if (aoeAttack)
                                {
                                    if(GetComponent<BoxCollider>())
                                        GetComponent<BoxCollider>().enabled = false;
                                    Invoke("DestroyAOEAttack", 1f);
                                    return;
                                }
                                else
                                {
                                    Destroy(gameObject);
                                }
                                return;
                            }
                            transform.position = Vector3.MoveTowards(transform.position,vegetable.plantSprite.transform.position, speed);
                        }
                    }
                }
            }
        }

        public void OnTriggerEnter(Collider other)
        {
            // Without a hit marker prefab, walls do not stop the attack.
            if (hitMarkerPrefab == null)
                return;
            
            if (other.gameObject.CompareTag("Wall"))
            {
                // The marker is placed on the ground plane at y 0 under the attack and takes its
                // rotation.
                Instantiate(hitMarkerPrefab, new Vector3(transform.position.x, 0, transform.position.z), transform.rotation);
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Public form of the AOE ending: the collider is turned off and the object is removed one
        /// second later.
        /// </summary>
        public void InvokeDestroyAOE()
        {
            if(GetComponent<BoxCollider>())
                GetComponent<BoxCollider>().enabled = false;
            Invoke("DestroyAOEAttack", 1f);
        }
        private void DestroyAOEAttack()
        {
            Destroy(gameObject);
        }
    }
}
