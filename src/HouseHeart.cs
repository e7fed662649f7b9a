/*
 * Runs the house heart: a trigger zone that shows an interaction canvas while a player stands in
 * it and lets that player spend wood, stone or both to heal the shared house. Awake keeps one
 * static instance. Start links the canvas's resource panel back to this heart. The trigger
 * callbacks cache the entering player and switch the canvas and that player's interact flag on or
 * off. StartInteract and EndInteract start and cancel the panel's hold animation. Interact makes
 * the purchase, with a cost set by the current biome and by the value of the unlocked house-heart
 * boon.
 */
using Player;
using UnityEngine;

/// <summary>
/// Works as a singleton through the static instance field, so other code can reach the heart as
/// HouseHeart.instance without a scene reference.
/// </summary>
public class HouseHeart : MonoBehaviour
{
    #region HUDS

    /// <summary>
    /// The canvas shown while a player is inside the trigger. It is expected to carry a
    /// UI_ResourcesInformation component, which the methods here look up each time they need it
    /// instead of caching it.
    /// </summary>
    public GameObject interactCanvas;

    #endregion

    /// <summary>
    /// Static handle to the first HouseHeart to run Awake. Any later copy leaves it unchanged and
    /// destroys its own GameObject.
    /// </summary>
    public static HouseHeart instance;
    /// <summary>
    /// The player currently inside the trigger, set on enter and cleared on exit. Interact does
    /// nothing while it is null, so this field is also the gate for every purchase.
    /// </summary>
    public PlayerController player;


    /// <summary>
    /// Keeps only the first instance. A second HouseHeart destroys its whole GameObject, not just
    /// this component, and instance keeps pointing at the first one.
    /// </summary>
    private void Awake()
    {
        //singleton
        if (instance != null)
            Destroy(this.gameObject);
        else
            instance = this;
    }

    /// <summary>
    /// Gives the resource panel a reference back to this heart. If the canvas has no
    /// UI_ResourcesInformation, the link is skipped and nothing else changes.
    /// </summary>
    private void Start()
    {
        // The component is used in a Unity boolean test, which is false when the canvas lacks it.
        // That guards the assignment on the next line.
        if (interactCanvas.GetComponent<UI_ResourcesInformation>())
            interactCanvas.GetComponent<UI_ResourcesInformation>().houseHeart = this;
    }


    /// <summary>
    /// Starts the interaction window for a player who walks in, as long as the collider passes the
    /// tag check below.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        // The tag is compared with an exact, case-sensitive string match. Any collider tagged
        // Player must also carry a PlayerController, because the flag below is written without a
        // null check.
        if (other.tag.Equals("Player"))
        {
            // Caching the entering player is what later lets Interact check and charge that
            // player's inventory.
            player = other.GetComponent<PlayerController>();

            interactCanvas.SetActive(true);
            // Tells the player side that this player may interact with the heart. OnTriggerExit
            // clears the flag again.
            other.GetComponent<PlayerController>().thisPlayerCanInteractWithHouseHeart = true;
            // Unlike Start, this assumes the canvas has the panel component, so the panel knows
            // whose resources to show.
            interactCanvas.GetComponent<UI_ResourcesInformation>().player =
                other.GetComponent<PlayerController>();
        }
    }


    /// <summary>
    /// Closes the interaction window when a tagged collider leaves the trigger.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            // Whichever tagged collider leaves, the cached player is cleared and the canvas
            // hidden, so Interact stays idle until a player enters again.
            player = null;
            interactCanvas.SetActive(false);
            // Same assumption as on enter: the leaving collider must have a PlayerController.
            other.GetComponent<PlayerController>().thisPlayerCanInteractWithHouseHeart = false;
        }
    }

    /// <summary>
    /// Passes the interacting player to the panel and starts its hold animation. It does nothing if
    /// the canvas has no panel component. It does not set the cached player, so Interact still
    /// relies on OnTriggerEnter having run.
    /// </summary>
    public void StartInteract(PlayerController playerController)
    {
        UI_ResourcesInformation ui_resourcesInformation = interactCanvas.GetComponent<UI_ResourcesInformation>();

        if (ui_resourcesInformation)
        {
            ui_resourcesInformation.player = playerController;
            // EndInteract passes the same false argument when it cancels this animation.
            ui_resourcesInformation.StartHoldAnimation(false);
        }
    }

    /// <summary>
    /// Cancels the hold animation that StartInteract began. It does nothing if the canvas lacks the
    /// panel component.
    /// </summary>
    public void EndInteract()
    {
        if (interactCanvas.GetComponent<UI_ResourcesInformation>())
            interactCanvas.GetComponent<UI_ResourcesInformation>().CancelHoldAnimation(false);
    }

    /// <summary>
    /// Spends the cached player's materials to heal the house once per call. In every biome the
    /// inventory is checked before anything is used, so a failed check spends nothing and shows the
    /// no-materials text instead.
    /// </summary>
    public void Interact()
    {
        // Three shared conditions must all hold: a player is inside, GameController reports the
        // heart as unlocked, and the house's hp is below maxHP. Once hp reaches maxHP, further
        // calls are ignored, so materials are never spent on a full house.
        if (player != null && GameController.houseHeartUnlocked && GameController.house.hp < GameController.house.maxHP)
        {
            // The HouseHeart boon's valueToBeAddedToModifier, cast to int, sets the cost.
            // Single-material biomes use it directly as the amount, and mixed-material biomes use
            // it as a key from 6 to 10.
            var unlockedBoon = GameController.GetCurrentUnlockedBoonByType(BuffModifierType.HouseHeart);
            // Biomes that have no case below match nothing, so the call spends nothing, heals
            // nothing and shows no message.
            switch (GameController.currentBiome.type)
            {
                // Wood only. With a boon value of 5, for example, the player needs at least 5
                // wood, loses 5, and the house heals once.
                case BiomeType.HuntsmanGrove:

                    if (player.inventory.HasWoodAmount((int)unlockedBoon.valueToBeAddedToModifier))
                    {
                        // Used only after the Has check above, so the amount taken is exactly the
                        // amount just checked.
                        player.inventory.UseWood((int)unlockedBoon.valueToBeAddedToModifier);
                        GameController.house.Heal();

                        //Force to update UI
                        interactCanvas.SetActive(false);
                        // Turning the canvas off and back on re-runs the OnDisable and OnEnable
                        // callbacks of its components. That is how the panel refreshes after the
                        // spend.
                        interactCanvas.SetActive(true);
                    }
                    else
                    {
                        // The message goes to the HUD of the player who tried: the co-op HUD if
                        // the cached player is the co-op player, otherwise the main player's HUD.
                        if (GameController.coopPlayer == player)
                            GameController.HUD_Controller_Coop.EnableNoMaterialsText();
                        else
                            GameController.HUD_Controller_Player.EnableNoMaterialsText();
                    }


                    break;
                // Stone only, priced the same way as wood in HuntsmanGrove: the boon value is the
                // stone amount.
                case BiomeType.MonasteryGraveyard:
                    //stone
                    if (player.inventory.HasStoneAmount((int)unlockedBoon.valueToBeAddedToModifier))
                    {
                        player.inventory.UseStone((int)unlockedBoon.valueToBeAddedToModifier);
                        GameController.house.Heal();

                        //Force to update UI
                        interactCanvas.SetActive(false);
                        interactCanvas.SetActive(true);
                    }
                    else
                    {
                        if (GameController.coopPlayer == player)
                            GameController.HUD_Controller_Coop.EnableNoMaterialsText();
                        else
                            GameController.HUD_Controller_Player.EnableNoMaterialsText();
                    }

                    break;
                // Mixed cost: stone stays at 3 and wood is the boon value minus 3. A value of 6
                // needs 3 wood, 8 needs 5 wood and 10 needs 7 wood.
                case BiomeType.GlowbugForest:

                    // Only values 6 to 10 have a case. Any other value matches nothing, so the
                    // interaction spends nothing, heals nothing and shows no message.
                    switch ((int)unlockedBoon.valueToBeAddedToModifier)
                    {
                        case 6:
                            // Both amounts must be present. The && stops at the first missing
                            // material, and both materials are used only when both checks pass.
                            if (player.inventory.HasWoodAmount(3) && player.inventory.HasStoneAmount(3))
                            {
                                player.inventory.UseWood(3);
                                player.inventory.UseStone(3);
                                GameController.house.Heal();

                                //Force to update UI
                                interactCanvas.SetActive(false);
                                interactCanvas.SetActive(true);
                            }
                            else
                            {
                                if (GameController.coopPlayer == player)
                                    GameController.HUD_Controller_Coop.EnableNoMaterialsText();
                                else
                                    GameController.HUD_Controller_Player.EnableNoMaterialsText();
                            }

                            break;
                        // Each step up in the boon value adds one wood: 7 costs 4 wood and 3
                        // stone.
                        case 7:
                            if (player.inventory.HasWoodAmount(4) && player.inventory.HasStoneAmount(3))
                            {
                                player.inventory.UseWood(4);
                                player.inventory.UseStone(3);
                                GameController.house.Heal();

                                //Force to update UI
                                interactCanvas.SetActive(false);
                                interactCanvas.SetActive(true);
                            }
                            else
                            {
                                if (GameController.coopPlayer == player)
                                    GameController.HUD_Controller_Coop.EnableNoMaterialsText();
                                else
                                    GameController.HUD_Controller_Player.EnableNoMaterialsText();
                            }

                            break;
                        case 8:
                            if (player.inventory.HasWoodAmount(5) && player.inventory.HasStoneAmount(3))
                            {
                                player.inventory.UseWood(5);
                                player.inventory.UseStone(3);
                                GameController.house.Heal();

                                //Force to update UI
                                interactCanvas.SetActive(false);
                                interactCanvas.SetActive(true);
                            }
                            else
                            {
                                if (GameController.coopPlayer == player)
                                    GameController.HUD_Controller_Coop.EnableNoMaterialsText();
                                else
                                    GameController.HUD_Controller_Player.EnableNoMaterialsText();
                            }

                            break;
                        case 9:
                            if (player.inventory.HasWoodAmount(6) && player.inventory.HasStoneAmount(3))
                            {
                                player.inventory.UseWood(6);
                                player.inventory.UseStone(3);
                                GameController.house.Heal();

                                //Force to update UI
                                interactCanvas.SetActive(false);
                                interactCanvas.SetActive(true);
                            }
                            else
                            {
                                if (GameController.coopPlayer == player)
                                    GameController.HUD_Controller_Coop.EnableNoMaterialsText();
                                else
                                    GameController.HUD_Controller_Player.EnableNoMaterialsText();
                            }

                            break;
                        // The highest value handled: 7 wood and 3 stone.
                        case 10:
                            if (player.inventory.HasWoodAmount(7) && player.inventory.HasStoneAmount(3))
                            {
                                player.inventory.UseWood(7);
                                player.inventory.UseStone(3);
                                GameController.house.Heal();

                                //Force to update UI
                                interactCanvas.SetActive(false);
                                interactCanvas.SetActive(true);
                            }
                            else
                            {
                                if (GameController.coopPlayer == player)
                                    GameController.HUD_Controller_Coop.EnableNoMaterialsText();
                                else
                                    GameController.HUD_Controller_Player.EnableNoMaterialsText();
                            }

                            break;
                    }

                    break;
                // Wood only, priced directly by the boon value, as in HuntsmanGrove.
                case BiomeType.SouthernBarrens:
                    //wood
                    if (player.inventory.HasWoodAmount((int)unlockedBoon.valueToBeAddedToModifier))
                    {
                        player.inventory.UseWood((int)unlockedBoon.valueToBeAddedToModifier);
                        GameController.house.Heal();

                        //Force to update UI
                        interactCanvas.SetActive(false);
                        interactCanvas.SetActive(true);
                    }
                    else
                    {
                        if (GameController.coopPlayer == player)
                            GameController.HUD_Controller_Coop.EnableNoMaterialsText();
                        else
                            GameController.HUD_Controller_Player.EnableNoMaterialsText();
                    }

                    break;

                // The GlowbugForest table with the materials swapped: wood stays at 3 and stone is
                // the boon value minus 3. For example, 7 needs 4 stone and 3 wood.
                case BiomeType.HuntingGrounds:

                    // Values outside 6 to 10 again match no case and do nothing.
                    switch ((int)unlockedBoon.valueToBeAddedToModifier)
                    {
                        case 6:
                            // Stone is checked first here, but since nothing is used unless both
                            // checks pass, the order does not change the result.
                            if (player.inventory.HasStoneAmount(3) && player.inventory.HasWoodAmount(3))
                            {
                                player.inventory.UseStone(3);
                                player.inventory.UseWood(3);

                                GameController.house.Heal();

                                //Force to update UI
                                interactCanvas.SetActive(false);
                                interactCanvas.SetActive(true);
                            }
                            else
                            {
                                if (GameController.coopPlayer == player)
                                    GameController.HUD_Controller_Coop.EnableNoMaterialsText();
                                else
                                    GameController.HUD_Controller_Player.EnableNoMaterialsText();
                            }

                            break;
                        case 7:
                            if (player.inventory.HasStoneAmount(4) && player.inventory.HasWoodAmount(3))
                            {
                                player.inventory.UseStone(4);
                                player.inventory.UseWood(3);
                                GameController.house.Heal();

                                //Force to update UI
                                interactCanvas.SetActive(false);
                                interactCanvas.SetActive(true);
                            }
                            else
                            {
                                if (GameController.coopPlayer == player)
                                    GameController.HUD_Controller_Coop.EnableNoMaterialsText();
                                else
                                    GameController.HUD_Controller_Player.EnableNoMaterialsText();
                            }

                            break;
                        case 8:
                            if (player.inventory.HasStoneAmount(5) && player.inventory.HasWoodAmount(3))
                            {
                                player.inventory.UseStone(5);
                                player.inventory.UseWood(3);
                                GameController.house.Heal();

                                //Force to update UI
                                interactCanvas.SetActive(false);
                                interactCanvas.SetActive(true);
                            }
                            else
                            {
                                if (GameController.coopPlayer == player)
                                    GameController.HUD_Controller_Coop.EnableNoMaterialsText();
                                else
                                    GameController.HUD_Controller_Player.EnableNoMaterialsText();
                            }

                            break;
                        case 9:
                            if (player.inventory.HasStoneAmount(6) && player.inventory.HasWoodAmount(3))
                            {
                                player.inventory.UseStone(6);
                                player.inventory.UseWood(3);
                                GameController.house.Heal();

                                //Force to update UI
                                interactCanvas.SetActive(false);
                                interactCanvas.SetActive(true);
                            }
                            else
                            {
                                if (GameController.coopPlayer == player)
                                    GameController.HUD_Controller_Coop.EnableNoMaterialsText();
                                else
                                    GameController.HUD_Controller_Player.EnableNoMaterialsText();
                            }

                            break;
                        case 10:
                            // The top of the table: 7 stone and 3 wood.
                            if (player.inventory.HasStoneAmount(7) && player.inventory.HasWoodAmount(3))
                            {
                                player.inventory.UseStone(7);
                                player.inventory.UseWood(3);
                                GameController.house.Heal();

                                //Force to update UI
                                interactCanvas.SetActive(false);
                                interactCanvas.SetActive(true);
                            }
                            else
                            {
                                if (GameController.coopPlayer == player)
                                    GameController.HUD_Controller_Coop.EnableNoMaterialsText();
                                else
                                    GameController.HUD_Controller_Player.EnableNoMaterialsText();
                            }

                            break;
                    }

                    break;

                // Same cost table as HuntingGrounds: 3 wood plus the boon value minus 3 in stone,
                // so 10 costs 7 stone and 3 wood.
                case BiomeType.SnowscaleTundra:
                    switch ((int)unlockedBoon.valueToBeAddedToModifier)
                    {
                        case 6:
                            if (player.inventory.HasStoneAmount(3) && player.inventory.HasWoodAmount(3))
                            {
                                player.inventory.UseStone(3);
                                player.inventory.UseWood(3);

                                GameController.house.Heal();

                                //Force to update UI
                                interactCanvas.SetActive(false);
                                interactCanvas.SetActive(true);
                            }
                            else
                            {
                                if (GameController.coopPlayer == player)
                                    GameController.HUD_Controller_Coop.EnableNoMaterialsText();
                                else
                                    GameController.HUD_Controller_Player.EnableNoMaterialsText();
                            }

                            break;
                        case 7:
                            if (player.inventory.HasStoneAmount(4) && player.inventory.HasWoodAmount(3))
                            {
                                player.inventory.UseStone(4);
                                player.inventory.UseWood(3);
                                GameController.house.Heal();

                                //Force to update UI
                                interactCanvas.SetActive(false);
                                interactCanvas.SetActive(true);
                            }
                            else
                            {
                                if (GameController.coopPlayer == player)
                                    GameController.HUD_Controller_Coop.EnableNoMaterialsText();
                                else
                                    GameController.HUD_Controller_Player.EnableNoMaterialsText();
                            }

                            break;
                        case 8:
                            if (player.inventory.HasStoneAmount(5) && player.inventory.HasWoodAmount(3))
                            {
                                player.inventory.UseStone(5);
                                player.inventory.UseWood(3);
                                GameController.house.Heal();

                                //Force to update UI
                                interactCanvas.SetActive(false);
                                interactCanvas.SetActive(true);
                            }
                            else
                            {
                                if (GameController.coopPlayer == player)
                                    GameController.HUD_Controller_Coop.EnableNoMaterialsText();
                                else
                                    GameController.HUD_Controller_Player.EnableNoMaterialsText();
                            }

                            break;
                        case 9:
                            if (player.inventory.HasStoneAmount(6) && player.inventory.HasWoodAmount(3))
                            {
                                player.inventory.UseStone(6);
                                player.inventory.UseWood(3);
                                GameController.house.Heal();

                                //Force to update UI
                                interactCanvas.SetActive(false);
                                interactCanvas.SetActive(true);
                            }
                            else
                            {
                                if (GameController.coopPlayer == player)
                                    GameController.HUD_Controller_Coop.EnableNoMaterialsText();
                                else
                                    GameController.HUD_Controller_Player.EnableNoMaterialsText();
                            }

                            break;
                        case 10:
                            if (player.inventory.HasStoneAmount(7) && player.inventory.HasWoodAmount(3))
                            {
                                player.inventory.UseStone(7);
                                player.inventory.UseWood(3);
                                GameController.house.Heal();

                                //Force to update UI
                                interactCanvas.SetActive(false);
                                interactCanvas.SetActive(true);
                            }
                            else
                            {
                                if (GameController.coopPlayer == player)
                                    GameController.HUD_Controller_Coop.EnableNoMaterialsText();
                                else
                                    GameController.HUD_Controller_Player.EnableNoMaterialsText();
                            }

                            break;
                    }

                    break;

                // Wood only, priced directly by the boon value.
                case BiomeType.SilverbaneBay:
                    //Wood
                    if (player.inventory.HasWoodAmount((int)unlockedBoon.valueToBeAddedToModifier))
                    {
                        player.inventory.UseWood((int)unlockedBoon.valueToBeAddedToModifier);
                        GameController.house.Heal();

                        //Force to update UI
                        interactCanvas.SetActive(false);
                        interactCanvas.SetActive(true);
                    }
                    else
                    {
                        if (GameController.coopPlayer == player)
                            GameController.HUD_Controller_Coop.EnableNoMaterialsText();
                        else
                            GameController.HUD_Controller_Player.EnableNoMaterialsText();
                    }

                    break;

                // Stone only, priced directly by the boon value, as in MonasteryGraveyard.
                case BiomeType.CastleGardens:
                    //Stone
                    if (player.inventory.HasStoneAmount((int)unlockedBoon.valueToBeAddedToModifier))
                    {
                        player.inventory.UseStone((int)unlockedBoon.valueToBeAddedToModifier);
                        GameController.house.Heal();

                        //Force to update UI
                        interactCanvas.SetActive(false);
                        interactCanvas.SetActive(true);
                    }
                    else
                    {
                        if (GameController.coopPlayer == player)
                            GameController.HUD_Controller_Coop.EnableNoMaterialsText();
                        else
                            GameController.HUD_Controller_Player.EnableNoMaterialsText();
                    }

                    break;
            }
        }
    }
}
