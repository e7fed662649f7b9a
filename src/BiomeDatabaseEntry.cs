/*
 * Stores one biome's settings as an asset made from the Database menu, including its modifier,
 * weather, boss and day and night post-processing.
 */
using Database.Scripts;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Rendering.PostProcessing;

[CreateAssetMenu(fileName = "New Biome", menuName = "Database/Biomes/Biome")]
public class BiomeDatabaseEntry : ScriptableObject
{
    public int id = -1;
    public BiomeType type;
    /// <summary>
    /// When this is PlantsDropExtraSeed, Vegetable.GetNumberOfDrops adds positiveModifierValue to
    /// every harvest.
    /// </summary>
    public BiomeModifier positiveModifier;
    public int positiveModifierValue;
    public WeatherDatabaseEntry weather;
    public EnemyDatabaseEntry boss;
    public Sprite biomeSprite;
    public PostProcessProfile pp_Day;
    public PostProcessProfile pp_Night;
    public AssetReference biomePrefabReference;
    public DialogsDatabaseEntry dialogAfterBoss;
}
