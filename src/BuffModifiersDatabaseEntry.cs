/*
 * Asset holding one buff modifier's type, added value, cost, level and unlock level; nextBuff
 * references another entry of the same type, so entries can be chained.
 */
using MyBox;
using UnityEngine;

[CreateAssetMenu(fileName = "New Buff Modifier", menuName = "Database/Buff Modifiers/Buff Modifier")]
public class BuffModifiersDatabaseEntry : ScriptableObject
{
    public BuffModifierType buffModifierType;
    public int id = -1;
    public float valueToBeAddedToModifier;
    public BuffModifiersDatabaseEntry nextBuff;
    public int cost;
    public int level;
    public int maxLevel;
    public int playerLevelThatUnlocks;
    public Sprite boonSprite;

    [Separator("Permanent Passive")]
    public bool isPermanentPassive;
}
