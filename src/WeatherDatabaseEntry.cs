/*
 * Stores one weather asset: an id that defaults to -1, and its WeatherType.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Weather", menuName = "Database/Weather/Weather")]
public class WeatherDatabaseEntry : ScriptableObject
{
    public int id = -1;
    public WeatherType type;
}
