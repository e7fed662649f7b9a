/*
 * A reward asset listing the Rewards it grants; id -1 means the database has not numbered it yet.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Reward Item", menuName = "Database/Reward Item/Reward")]
public class RewardItemDatabaseEntry : ScriptableObject
{
    public int id = -1;
    public string nameReward;
    public Sprite imageReward;
    public List<Reward> itemsToGive;
    
}
