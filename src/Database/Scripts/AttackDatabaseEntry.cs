/*
 * An editor-created asset that holds one attack's settings. The defensive plants read its lifeSpan
 * as the base number of seconds before removal.
 */
using MyBox;
using UnityEngine;

namespace Database.Scripts
{
    [CreateAssetMenu(fileName = "New Attack", menuName = "Database/Attacks/Attack")]
    public class AttackDatabaseEntry : ScriptableObject
    {
        public int id = -1;
        public AttackType attackType;
        public int damage;
        public int range;
        public float cooldown;
        public float lifeSpan;
        
        public GameObject attackGameObject;
        
        
        [Separator("Images")]
        public Sprite attackSprite;
    }
}
