/*
 * Declares ten player actions in the Player namespace, with Plant at zero as the unset default.
 */
namespace Player
{
    public enum PlayerActions
    {
        Plant,
        Harvest,
        InteractToCollectResource,
        CleanField,
        PrepareField,
        WaterCrop,
        PlaceTrap,
        CollectResourceWithNoCost,
        Fishing,
        Dig
    }
}
