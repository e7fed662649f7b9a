/*
 * Holds the settings of a player's hellfire area attack, and SetSizeAndDuration scales the area
 * and schedules its destruction.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerHellFireAttackBehaviour : MonoBehaviour
{
    public Player.PlayerController playerThatAttacks;

    public Database.Scripts.AttackDatabaseEntry attackInformation;

    private List<Enemies.Enemy> _listEnemiesInsideArea;

    private List<RootNodeStart> _listRootsInsideArea;

    private List<BugBugEgg> _listBugBugEggs;

    public float sizeModifier;

    public float lifeSpanModifier;

    public bool pullEnemiesToTheCenter = false;

    public bool doubleDamage = false;

    /// <summary>
    /// Both values grow by their modifiers as fractions: sizeModifier 0.5 turns scale (2,2,2) into
    /// (3,3,3), and a lifeSpan of 4 with lifeSpanModifier 0.25 destroys the object after 5 seconds.
    /// Each call scales again.
    /// </summary>
    public void SetSizeAndDuration()
    {
        Vector3 currentScale = transform.localScale;
        currentScale = new Vector3(currentScale.x + currentScale.x * sizeModifier, currentScale.y + currentScale.y * sizeModifier,
            currentScale.z + currentScale.z * sizeModifier);
        transform.localScale = currentScale;

        Destroy(gameObject, attackInformation.lifeSpan + attackInformation.lifeSpan * lifeSpanModifier);
    }
}
