using UnityEngine;

/// <summary>
/// Unity saves these by number, so reordering or inserting changes saved stages.
/// </summary>
[System.Serializable]
public enum ActionStage
{
    // This should be the first condition
    NeverInteracted,

    // The action has been triggered but still in progress
    AlreadyInteracted,

    // The action was completed, but we still need to gather rewards and others
    AlreadyCompletedButRewardUnclaimed,

    // Completed, rewards are already with the player
    CompletedAndRewardClaimed
}
