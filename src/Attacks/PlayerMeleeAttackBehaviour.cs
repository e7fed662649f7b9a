using Database.Scripts;
using Player;
using UnityEngine;

namespace Attacks
{
    public class PlayerMeleeAttackBehaviour : MonoBehaviour
    {
        public PlayerController playerThatAttacks;
        public AttackDatabaseEntry attackInformation;
        public float sizeModifier;
        public float lifeSpanModifier;

        public bool doubleAttack = false;
        public Vector3 vector3;
        
        /// <summary>
        /// The collider is removed after 0.2 seconds, so the attack only hits during that first
        /// window.
        /// </summary>
        void Start()
        {
            //Destroys collider so as to not cause unintended issues to intended ones.
            Destroy(GetComponent<Collider>(),0.2f);
        }

        //Destroys the collider when the attach join the attack of the player, for enemies and chained attacks
        public void DestroyCollider()
        {
            Collider thisCollider = GetComponent<Collider>();
            if (thisCollider)
            {
                Destroy(thisCollider);
            }
        }

        //Modifies the size of an attack and it's duration
        public void SetSizeAndDuration()
        {
            //SIZE
            Vector3 mathVector = transform.localScale;
            // Each axis grows by its own share. A scale of 2 with a sizeModifier of 0.5 becomes 3;
            // a modifier of 0 leaves it unchanged.
            mathVector = new Vector3(mathVector.x + (mathVector.x * sizeModifier),
                mathVector.y + (mathVector.y * sizeModifier), mathVector.z + (mathVector.z * sizeModifier));
            transform.localScale = mathVector;
            
            // This turns the hitbox's forward axis toward the attacking player.
            Quaternion newLocation =
                Quaternion.LookRotation(playerThatAttacks.transform.position - transform.position, Vector3.up);
            transform.rotation = newLocation;
            
            //LIFESPAN
            Destroy(gameObject, 1+(1 * lifeSpanModifier));
        }
    }
}
