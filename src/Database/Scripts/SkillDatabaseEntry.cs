/*
 * Defines a skill as an editor-created asset that holds its id, level, display text and icon, the
 * kind of effect it applies, and the data for that effect.
 */
using System.Collections.Generic;
using MyBox;
using UnityEngine;

namespace Database.Scripts
{ 
    [CreateAssetMenu(fileName = "New Skill", menuName = "Database/Skills/Skill")]
    public class SkillDatabaseEntry : ScriptableObject
    {
        public int id = -1;
        public int skillLevel;
        public string skillName;
        public string description;
        public Sprite skillIcon;
        public SkillEffect skillEffect;
        public List<EffectChange> effectChange;
        /// <summary>
        /// The inspector shows this field only when skillEffect is ChangePassive; follower below is
        /// shown in the same way, only for ChangeSpawn.
        /// </summary>
        [ConditionalField("skillEffect", false, SkillEffect.ChangePassive)] public PassiveEffect passiveEffect;
        public AttackDatabaseEntry newAttack;
        /// <summary>
        /// For multipliers, 0.5 stands for +50%, so the same field carries either a fraction or a
        /// plain amount depending on the effect.
        /// </summary>
        [Tooltip("Decimal to represent percentage, if needed (multiplier) (0.5 = +50%)\nNormal float to all the other values")]
        public float value;
        [ConditionalField("skillEffect", false, SkillEffect.ChangeSpawn)] public FollowersDatabaseEntry follower;
        
        
    }
}
