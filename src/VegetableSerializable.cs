/*
 * Plain serializable containers for saved game state: player stats, inventory slots, farm squares
 * and the vegetables on them. They use only primitive fields, strings and lists, with no Unity
 * types. Kinds such as item, resource and vegetable entry are stored as int ids. A farm square
 * embeds its VegetableSerializable directly instead of referring to it.
 */
using System.Collections.Generic;

/// <summary>
/// Field initializers give a fresh instance its starting values, for example 100 maximum thirst, 20
/// thirst debt and 200 experience to the next level.
/// </summary>
[System.Serializable]
public class PlayerInformationSerializable
{
    public string characterName = "Voltaire";
    public int currentThirstForBlood;
    public int playerLevel;
    public int experiencePoints;
    public int experienceCurrentLevel;
    public int skillPoints;
    public int attackId;
    public int secondaryAttackId;
    public int baseDamage = 1;
    public int currentDamage = 1;
    public float attacksPerSecond = 2;
    public int harvestThirstCost;
    public int consecutiveTimesEatingTheSameVegetable = 0;
    public List<int> idSkills = new ();
    public float movementSpeed = 28;
    public float attackSpeedModifier = 0;
    public float movementSpeedModifier = 0;

    public bool doubleDamageAttack;
    
    public int maxThirstForBlood = 100;
    public int debtThirstForBlood = 20;

    public int experienceToNextLevel = 200;
    
    public int plantThirstCost = 5;
    public int collectResourceThirstCost = 5;
    public int cleanFieldThirstCost = 5;
    public int morningThirstIncrease = 20;
    public int prepareFieldThirstCost = 15;
    public int waterCropThirstCost = 5;

    public bool movementSpeedVegetableBuff;
    public int lastEatenVegetable = -1;

    /// <summary>
    /// Trap positions are kept as two separate float lists, one for x and one for z, rather than as
    /// a list of vectors.
    /// </summary>
    public List<float> xPositionTraps = new List<float>();
    public List<float> zPositionTraps = new List<float>();
    
    public  int chanceToFaint;
    public bool midnightSnack;
    public bool veggieLover;

    public bool meleeVeggiePetActive;
    public bool rangedVeggiePetActive;

    public ClassType currentClass; 
}

[System.Serializable]
public class InventorySerializable
{
    /// <summary>
    /// Capacity defaults to 25 while the slots list starts empty.
    /// </summary>
    public int maxNumberOfItems = 25;
    public List<InventorySlotSerializable> slots = new ();
}

[System.Serializable]
public class FarmSquareSerializable
{
    public int col;
    public int row;
    public int currentState;
    /// <summary>
    /// hasVegetable is stored alongside currentVegetable rather than derived from it.
    /// </summary>
    public bool hasVegetable;
    public VegetableSerializable currentVegetable;
}

[System.Serializable]
public class VegetableSerializable
{
    public string instanceID;
    public int currentState;
    public int idVegetableEntry;
    public int currentHitPoints;
    public int maxHitPoints;
    public int dayThatWasPlanted;
    public int dayThatWillBeReady;
    public int dayThatWillBeAlmostReady;
    public int currentWater;
    public int dayThatWillSpoil;
    public int waterToBeReady;
    public int daySetToBeWatered;
    public int dayThatWillBeDry;
    public int numberOfInteractionsOnThisDay;
    public List<int> currentBuffs = new List<int>();
    /// <summary>
    /// Scale is split into three floats rather than stored as a Vector3.
    /// </summary>
    public float localScaleX;
    public float localScaleY;
    public float localScaleZ;
    public bool canInteractOnThisDay;
    public List<int> listInitialDaysSetToBeWatered = new List<int>();
}

[System.Serializable]
public class InventorySlotSerializable
{
    public int itemType;
    public int idVegetable;
    public int resourceType;
    public int amount;
}
