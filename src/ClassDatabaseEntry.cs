/*
 * Asset that bundles a class type with its skill database, costume, unlock cost, three attacks and
 * a per-level experience table. SetExperience is an inspector button that rewrites
 * experienceToNextLevel for every entry of that table from the entry's level.
 */
using System.Collections.Generic;
using Database.Scripts;
using MyBox;
using UnityEngine;

[CreateAssetMenu(fileName = "New Class", menuName = "Database/Classes/Class")]
public class ClassDatabaseEntry : ScriptableObject
{
    public ClassType classType;
    public int id = -1;
    
    public string classStringIdentifier;
    
    public SkillDatabase skillDatabase;
    
    public CustomizationDatabaseEntry costume;
    public List<ExperienceToNextLevel> experienceToNextLevels;
    public int costAmount;
    
    [Separator("Attacks")]
    public AttackDatabaseEntry primaryAttack;
    public AttackDatabaseEntry secondaryAttack;
    public AttackDatabaseEntry trapAttack;

    [ButtonMethod(ButtonMethodDrawOrder.AfterInspector)]
    public void SetExperience()
    {
        // baseValue is not reset between entries. A level outside 10–19 keeps the value set by the
        // previous entry, and entries before any such level use 250, so the result depends on the
        // list order.
        int baseValue = 250;

        foreach (var e in experienceToNextLevels)
        {
            switch (e.level)
            {
                case 10:
                    baseValue = 300;
                    
                    break;
                case 11:
                    baseValue = 350;
                    
                    break;
                case 12:
                    baseValue = 400;
                    
                    break;
                case 13:
                    baseValue = 450;
                    
                    break;
                case 14:
                    baseValue = 500;
                    
                    break;
                case 15:
                    baseValue = 600;
                    
                    break;
                case 16:
                    baseValue = 700;
                    
                    break;
                case 17:
                    baseValue = 800;
                    
                    break;
                case 18:
                    baseValue = 900;
                    
                    break;
                case 19:
                    baseValue = 1000;
                    
                    break;
            }
            
            // Example: level 5 with base 250 needs 250 × 6 = 1500, and level 12 needs 400 × 13 =
            // 5200.
            e.experienceToNextLevel = baseValue * (e.level + 1);
        }
    }
}
