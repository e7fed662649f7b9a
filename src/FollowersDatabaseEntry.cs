/*
 * Asset holding one follower type's settings, created from the Database/Followers menu.
 * FollowerBehaviour reads it for orbit speed, targeting range, sprite and which attack to use. id
 * starts at -1 until set.
 */
using UnityEngine;
using UnityEngine.Serialization;

[CreateAssetMenu(fileName = "New Follower", menuName = "Database/Followers/Follower")]
public class FollowersDatabaseEntry : ScriptableObject
{
    [Space(20)]
    [Header("Vital Information")]
    public int id = -1;
    public int baseDamage;
    public int movementSpeed;
    public int angle;
    public float attackRange;
    public bool isMelee;
    public bool isRanged;
    public bool scaresEnemies;
    public bool gooSpit;
    public GameObject prefabFollower;
    [Space(20)]
    [Header("Visuals")]
    public Sprite followerSprite;
    
}
