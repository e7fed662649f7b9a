/*
 * Plain serializable record of one constructible's saved state: identity, stage, two resource
 * counts, unlock and interaction flags, plus kill-count and mob-spawn settings.
 */
using Database.Scripts;
using UnityEngine;
using Quaternion = UnityEngine.Quaternion;
using Random = UnityEngine.Random;
using Vector3 = UnityEngine.Vector3;

[System.Serializable]
public class ConstructibleSerializable
{
    public int instanceId;
    public ConstructibleStage stage;
    public int constructibleId;
    public int resourceOneInStorage;
    public int resourceTwoInStorage;
    public bool unlocked;
    public bool canInteract;
    //kills souls collector parameters
    public int numberOfKillsSoulsCollector;
    public bool demonicSpawnMobs;
}
