/*
 * A reward entry paired with its relative weight for random picks.
 */
using System;
using UnityEngine;

[Serializable]
public class WeightedRewardItem
{
    public RewardItemDatabaseEntry item;
    public float weight;
}
