/*
 * Defines the saved form of a world construction (storage counts, flags, type) and a base
 * InteractableSlot whose save and load hooks are virtual, for subclasses to override.
 */
using MyBox;
using Player;
using UnityEngine;
using Random = UnityEngine.Random;


[System.Serializable]

public class WorldConstructionsSerializable
{
    public int instanceId;
    public int woodInStorage;
    public int stoneInStorage;
    public bool unlocked;
    public bool canInteract;
    public WorldConstructionType worldConstructionType;
}
public class WorldConstruction : InteractableSlot
{
    [MyBox.SeparatorAttribute("--- World Construction Info ---")]
    public int instanceId;

    public WorldConstructionDatabaseEntry worldConstruction;

    public int wood_in_storage;
    public int stone_in_storage;


    /// <summary>
    /// The base version returns a default-valued object without copying this instance's fields.
    /// </summary>
    public virtual WorldConstructionsSerializable GetConstructionSerialized()
    {

        return new WorldConstructionsSerializable();
    }

    public virtual void Deserialize(WorldConstructionsSerializable construction)
    {

    }
}
