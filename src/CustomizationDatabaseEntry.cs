/*
 * Asset describing one wardrobe customization: id, name, description, cost, flags and UI sprites,
 * plus sprites for day and night poses. The pose sprites are kept as two separate sets, one for
 * the main player and one for the coop player, with matching fields in each.
 */
using MyBox;
using UnityEngine;

[CreateAssetMenu(fileName = "New Customization", menuName = "Database/Customization/Customization")]

public class CustomizationDatabaseEntry : ScriptableObject
{
    [Header("Info")]
    [Space(20)]
    public int id = -1;

    public string customName;
    public string customDesc;
    public int cost;
    public Sprite wardrobeSprite;

    public bool isDefaultCustom;
    public bool earlyAccessSkin;
    
    public bool isClassSkin;
    /// <summary>
    /// Shown in the inspector only while isClassSkin is true, since the MyBox ConditionalField
    /// compares that field against true without inversion.
    /// </summary>
    [ConditionalField("isClassSkin", false, true)] public ClassType classType;
    
    public Sprite uiSprite;

    [Header("Visuals Player")]
    [Space(20)]
    public Sprite idleDay;
    public Sprite moveDay;
    public Sprite plantDay;
    
    public Sprite idleNight;
    public Sprite moveNight;
    
    public Sprite attack1Night;
    public Sprite attack2Night;

    public Sprite voltaireSkeleton;
    
    [Header("Visuals Coop")]
    [Space(20)]
    
    public Sprite idleDayCoop;
    public Sprite moveDayCoop;
    public Sprite plantDayCoop;
    
    public Sprite idleNightCoop;
    public Sprite moveNightCoop;
    
    public Sprite attack1NightCoop;
    public Sprite attack2NightCoop;

    public Sprite voltaireSkeletonCoop;
}
