/*
 * Drives an interaction prompt that sits under a world object. On enable it matches its scale to
 * the HUD option and then fills its labels. It finds which interactable component its parent
 * carries, takes the acting player from it, and fills cost labels, icons and text colors that show
 * whether that player can afford the action. With isHeartInfo set, it shows the house heart's heal
 * cost in wood and/or stone for the current biome instead. StartHoldAnimation and
 * CancelHoldAnimation drive hold-to-interact with one tracked coroutine that fills or drains
 * holdSlider, and a completed fill calls the first assigned target field. OnDisable releases the
 * HUD scale subscription made in OnEnable and resets all hold state.
 */
using System.Collections;
using System.Collections.Generic;
using Database.Scripts;
using Player;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Prompt component whose widget references are assigned in the Inspector. The hidden target fields
/// further down are only read by this class and never assigned by it, so whatever sets them decides
/// which object a completed hold acts on.
/// </summary>
public class UI_ResourcesInformation : MonoBehaviour
{
    /// <summary>
    /// Main cost label. Depending on the target it shows the hunger or energy cost, the remaining
    /// amount for a bulk request, or the first vegetable's remaining amount for a pacifist request.
    /// </summary>
    public TextMeshProUGUI interactionCost;
    /// <summary>
    /// Verb line of the prompt. Its text is set per target, and its color is the main affordable
    /// (white) or unaffordable (noEnergyColor) signal.
    /// </summary>
    public TextMeshProUGUI interactionActionText;
    public GameObject nameGO;
    public TextMeshProUGUI interactionActionObjectText;
    /// <summary>
    /// Animator driven through its "isHolding" bool; every start, cancel, completion and disable
    /// path writes that bool.
    /// </summary>
    public Animator holdButton;
    /// <summary>
    /// Fill bar for hold-to-interact, treated as running from 0 to 1; reaching 1 completes the
    /// interaction.
    /// </summary>
    public Slider holdSlider;
    /// <summary>
    /// Container of the main cost label; hidden for free actions, for treasure camps and dig
    /// chests, and while materials are still short for unbuilt structures.
    /// </summary>
    public GameObject costGO;
    /// <summary>
    /// Shared color for every "cannot afford" marking, on cost numbers as well as on the action
    /// text.
    /// </summary>
    public Color noEnergyColor;
    /// <summary>
    /// Selects the house heart layout in OnEnable and a 1.5x enlarged scale instead of 1.2x.
    /// </summary>
    public bool isHeartInfo;
    /// <summary>
    /// Exactly one of the locked, full-HP and heal objects is left active by
    /// UpdateHouseHeartCanvas.
    /// </summary>
    public GameObject heart_lockedGO;
    public GameObject heart_fullhpGO;
    public GameObject heart_healGO;
    public TextMeshProUGUI heart_interactionText;
    public TextMeshProUGUI heart_costText;
    public TextMeshProUGUI heart_cost2Text;
    /// <summary>
    /// Second heart cost slot, shown only in the biomes whose heal costs both wood and stone.
    /// </summary>
    public GameObject heart_cost2GO;
    /// <summary>
    /// Also reused by SetValues as the icon of a pacifist request's first vegetable.
    /// </summary>
    public Image heart_costImage;
    public Image heart_cost2Image;
    /// <summary>
    /// Second and third cost slots, used for the two construction materials and for the second and
    /// third vegetables of a pacifist request.
    /// </summary>
    public GameObject cost2GO;
    public GameObject cost3GO;
    public TextMeshProUGUI interactionCost2;
    public TextMeshProUGUI interactionCost3;
    public Image interactionImg2;
    public Image interactionImg3;
    /// <summary>
    /// Description panel; shown for shrines, ranged statues and demonic archways once they are
    /// built.
    /// </summary>
    public GameObject descGO;
    public GameObject mainGO;
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI descText;
    /// <summary>
    /// Secondary label reused for the seed name over compost, the requested item's name, the days
    /// left for events, or an NPC name; OnDisable hides it.
    /// </summary>
    public GameObject nameSeedGO;
    public TextMeshProUGUI nameSeedText;

    /// <summary>
    /// Set from the parent's interactable on each refresh. HoldAnimation passes it to the target,
    /// and OnDisable uses it to clear the compost registration.
    /// </summary>
    public PlayerController player;
    /// <summary>
    /// Hidden from the Inspector; HoldAnimation dispatches to the first of these that is non-null,
    /// in the order it tests them.
    /// </summary>
    [HideInInspector] public DigSlot digSlot;
    [HideInInspector] public WaterOrbit waterOrbit;
    [HideInInspector] public HouseHeart houseHeart;
    [HideInInspector] public ResourceSource resourceSource;
    [HideInInspector] public WaterWell waterWell;
    [HideInInspector] public TreasureEnemyCamp treasureEnemyCamp;
    [HideInInspector] public CompostController compostController;
    [HideInInspector] public ChestDig chestDig;
    [HideInInspector] public ConstructibleWorldInstance constructibleWorldInstance;
    [HideInInspector] public BulkEvent bulkEvent;
    [HideInInspector] public ActionEvent actionEvent;
    [HideInInspector] public MerchantEvent merchantEvent;
    [HideInInspector] public PacifistEvent pacifistEvent;
    [HideInInspector] public CarnivalBoothController carnivalBooth;
    /// <summary>
    /// The single fill or drain coroutine in flight; every start path stops the previous one first,
    /// so fill and drain never run together.
    /// </summary>
    private Coroutine holdCoroutine;

    /// <summary>
    /// Mirror of holdSlider.value, written on every coroutine frame and checked once the fill loop
    /// ends.
    /// </summary>
    private float valorHolded = 0;

    /// <summary>
    /// (-1,-1,-1) is a sentinel meaning "not captured yet", so the real scale is read only on the
    /// first OnEnable.
    /// </summary>
    private Vector3 defaultSize = new Vector3(-1, -1, -1);
    private Vector3 scaledSize = new Vector3(-1,-1,-1);
    
    /// <summary>
    /// Applies the enlarged scale or the captured default, and is re-run through
    /// OptionsController.OnHUDScaleChanged whenever that option changes.
    /// </summary>
    private void HUDScaleChanged()
    {
        // Scale index 2 is the only option value that picks the enlarged size here; every other
        // index uses defaultSize.
        var hudScale = SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.scaleIndex;

        // Enlargement also requires that no co-op player exists, so in co-op the prompt stays at
        // default size even with index 2 selected.
        if (hudScale == 2 && GameController.coopPlayer == null)
        {
            transform.localScale = scaledSize;   
        }
        else
        {
            transform.localScale = defaultSize;
        }
    }

    /// <summary>
    /// Captures sizes, subscribes to HUD scale changes, applies the scale, then refreshes whichever
    /// layout this prompt uses.
    /// </summary>
    private void OnEnable()
    {
        // Guarded by the sentinel because HUDScaleChanged may already have set localScale to
        // scaledSize; re-reading it then would compound the factor (1 becomes 1.2, then 1.44 on
        // the next enable).
        if (defaultSize == new Vector3(-1, -1, -1))
        {
            defaultSize = transform.localScale;
            if (isHeartInfo)
            {
                // Heart prompts grow by 1.5 and other prompts by 1.2, relative to the scale
                // captured on the first enable.
                scaledSize = transform.localScale * 1.5f;
            }
            else
            {
                scaledSize = transform.localScale * 1.2f;
            }
        }
        
        // Paired with the unsubscribe in OnDisable, so each active instance holds exactly one
        // handler on the static event.
        OptionsController.OnHUDScaleChanged += HUDScaleChanged;
        
        // Applied now as well, because the event only fires when the option changes and not for
        // its current value.
        HUDScaleChanged();

        // Heart prompts skip SetValues entirely and return after filling their own widgets.
        if (isHeartInfo)
        {
            UpdateHouseHeartCanvas();
            return;
        }

        SetValues();
    }
    
    /// <summary>
    /// Rebuilds the house heart prompt. It resets the four state objects and takes the player from
    /// the parent HouseHeart. It then shows the locked state, the full-HP state, or the heal state
    /// with a cost that depends on the biome and the unlocked HouseHeart boon.
    /// </summary>
    public void UpdateHouseHeartCanvas()
    {
        // All four are hidden first so that only the branch taken below re-enables its own
        // objects; the second cost slot stays hidden in single-resource biomes.
        heart_lockedGO.SetActive(false);
        heart_fullhpGO.SetActive(false);
        heart_healGO.SetActive(false);
        heart_cost2GO.SetActive(false);

        // The parent must carry a HouseHeart; otherwise GetComponent returns null and reading
        // .player throws.
        PlayerController playerAux = transform.parent.GetComponent<HouseHeart>().player;
        player = playerAux;
        
        if (GameController.houseHeartUnlocked)
        {
            // At full HP no cost is computed at all, and only the full-HP indicator is shown.
            if (GameController.house.hp == GameController.house.maxHP)
            {
                heart_fullhpGO.SetActive(true);
            }
            else
            {
                // The boon's valueToBeAddedToModifier, truncated to int, is the total heal cost
                // that the biome cases below split into labels.
                var unlockedModifier = GameController.GetCurrentUnlockedBoonByType(BuffModifierType.HouseHeart);

                // Biomes without a case here leave the cost labels and colors from the previous
                // refresh, while the heal object is still shown.
                switch (GameController.currentBiome.type)
                {
                    // Single-resource biomes charge the whole boon value in one material; for a
                    // value of 8 the label reads "8" wood and turns white only if HasWoodAmount(8)
                    // is true.
                    case BiomeType.HuntsmanGrove:
                        heart_costText.text = ((int)unlockedModifier.valueToBeAddedToModifier).ToString();
                        heart_costImage.sprite = GameController.databasesController.resourcesDatabase.resources.Find(x => x.resourceType == InventoryItem.ResourceType.Wood).image;
                        if (player.inventory.HasWoodAmount((int)unlockedModifier.valueToBeAddedToModifier))
                        {
                            heart_interactionText.color = Color.white;
                            heart_costText.color = Color.black;
                        }
                        else
                        {
                            heart_interactionText.color = noEnergyColor;
                            heart_costText.color = noEnergyColor;
                        }

                        break;
                    case BiomeType.MonasteryGraveyard:
                        heart_costText.text = ((int)unlockedModifier.valueToBeAddedToModifier).ToString();
                        heart_costImage.sprite = GameController.databasesController.resourcesDatabase.resources.Find(x => x.resourceType == InventoryItem.ResourceType.Stone).image;
                        if (player.inventory.HasStoneAmount((int)unlockedModifier.valueToBeAddedToModifier))
                        {
                            heart_interactionText.color = Color.white;
                            heart_costText.color = Color.black;
                        }
                        else
                        {
                            heart_interactionText.color = noEnergyColor;
                            heart_costText.color = noEnergyColor;
                        }

                        break;
                    // Two-resource layout: wood in the main slot and a fixed 3 stone in the second
                    // slot. The main amount is the boon value minus 3, so both slots add up to the
                    // boon value.
                    case BiomeType.GlowbugForest:
                        heart_costImage.sprite = GameController.databasesController.resourcesDatabase.resources.Find(x => x.resourceType == InventoryItem.ResourceType.Wood).image;
                        heart_cost2Image.sprite = GameController.databasesController.resourcesDatabase.resources.Find(x => x.resourceType == InventoryItem.ResourceType.Stone).image;
                        heart_cost2GO.SetActive(true);
                        heart_cost2Text.text = "3";
                        // The second slot is colored on its own stone check; the action text is
                        // colored further down, once the wood amount is known.
                        if (player.inventory.HasStoneAmount(3))
                        {
                            heart_cost2Text.color = Color.black;
                        }
                        else
                        {
                            heart_cost2Text.color = noEnergyColor;
                        }

                        // Only boon values 6 through 10 are handled; any other value leaves
                        // heart_costText and the action text color from the previous refresh.
                        switch ((int)unlockedModifier.valueToBeAddedToModifier)
                        {
                            // Worked case: a boon value of 10 shows 7 wood plus 3 stone, which is
                            // 10 in total.
                            case 10:
                                heart_costText.text = "7";
                                if (player.inventory.HasWoodAmount(7))
                                {
                                    heart_costText.color = Color.black;
                                }
                                else
                                {
                                    heart_costText.color = noEnergyColor;
                                }

                                // The action text turns white only when both materials are
                                // available, while each cost label reflects only its own material.
                                if (player.inventory.HasWoodAmount(7) && player.inventory.HasStoneAmount(3))
                                {
                                    heart_interactionText.color = Color.white;
                                }
                                else
                                {
                                    heart_interactionText.color = noEnergyColor;
                                }

                                break;
                            case 9:
                                heart_costText.text = "6";
                                if (player.inventory.HasWoodAmount(6))
                                {
                                    heart_costText.color = Color.black;
                                }
                                else
                                {
                                    heart_costText.color = noEnergyColor;
                                }

                                if (player.inventory.HasWoodAmount(6) && player.inventory.HasStoneAmount(3))
                                {
                                    heart_interactionText.color = Color.white;
                                }
                                else
                                {
                                    heart_interactionText.color = noEnergyColor;
                                }

                                break;
                            case 8:
                                heart_costText.text = "5";
                                if (player.inventory.HasWoodAmount(5))
                                {
                                    heart_costText.color = Color.black;
                                }
                                else
                                {
                                    heart_costText.color = noEnergyColor;
                                }

                                if (player.inventory.HasWoodAmount(5) && player.inventory.HasStoneAmount(3))
                                {
                                    heart_interactionText.color = Color.white;
                                }
                                else
                                {
                                    heart_interactionText.color = noEnergyColor;
                                }

                                break;
                            case 7:
                                heart_costText.text = "4";
                                if (player.inventory.HasWoodAmount(4))
                                {
                                    heart_costText.color = Color.black;
                                }
                                else
                                {
                                    heart_costText.color = noEnergyColor;
                                }

                                if (player.inventory.HasWoodAmount(4) && player.inventory.HasStoneAmount(3))
                                {
                                    heart_interactionText.color = Color.white;
                                }
                                else
                                {
                                    heart_interactionText.color = noEnergyColor;
                                }

                                break;
                            case 6:
                                heart_costText.text = "3";
                                if (player.inventory.HasWoodAmount(3))
                                {
                                    heart_costText.color = Color.black;
                                }
                                else
                                {
                                    heart_costText.color = noEnergyColor;
                                }

                                if (player.inventory.HasWoodAmount(3) && player.inventory.HasStoneAmount(3))
                                {
                                    heart_interactionText.color = Color.white;
                                }
                                else
                                {
                                    heart_interactionText.color = noEnergyColor;
                                }

                                break;
                        }

                        break;
                    case BiomeType.SouthernBarrens:
                        heart_costText.text = ((int)unlockedModifier.valueToBeAddedToModifier).ToString();
                        heart_costImage.sprite = GameController.databasesController.resourcesDatabase.resources.Find(x => x.resourceType == InventoryItem.ResourceType.Wood).image;
                        if (player.inventory.HasWoodAmount((int)unlockedModifier.valueToBeAddedToModifier))
                        {
                            heart_interactionText.color = Color.white;
                            heart_costText.color = Color.black;
                        }
                        else
                        {
                            heart_interactionText.color = noEnergyColor;
                            heart_costText.color = noEnergyColor;
                        }

                        break;
                    // Same split as GlowbugForest with the materials swapped: stone in the main
                    // slot as the boon value minus 3, and a fixed 3 wood in the second slot.
                    case BiomeType.HuntingGrounds:
                        heart_costImage.sprite = GameController.databasesController.resourcesDatabase.resources.Find(x => x.resourceType == InventoryItem.ResourceType.Stone).image;
                        heart_cost2Image.sprite = GameController.databasesController.resourcesDatabase.resources.Find(x => x.resourceType == InventoryItem.ResourceType.Wood).image;
                        heart_cost2GO.SetActive(true);
                        heart_cost2Text.text = "3";
                        if (player.inventory.HasWoodAmount(3))
                        {
                            heart_cost2Text.color = Color.black;
                        }
                        else
                        {
                            heart_cost2Text.color = noEnergyColor;
                        }


                        // Covers boon values 6 through 10 only; a value of 9, for example, shows 6
                        // stone plus 3 wood.
                        switch ((int)unlockedModifier.valueToBeAddedToModifier)
                        {

                            case 10:
                                heart_costText.text = "7";
                                if (player.inventory.HasStoneAmount(7))
                                {
                                    heart_costText.color = Color.black;
                                }
                                else
                                {
                                    heart_costText.color = noEnergyColor;
                                }

                                if (player.inventory.HasStoneAmount(7) && player.inventory.HasWoodAmount(3))
                                {
                                    heart_interactionText.color = Color.white;
                                }
                                else
                                {
                                    heart_interactionText.color = noEnergyColor;
                                }

                                break;
                            case 9:
                                heart_costText.text = "6";
                                if (player.inventory.HasStoneAmount(6))
                                {
                                    heart_costText.color = Color.black;
                                }
                                else
                                {
                                    heart_costText.color = noEnergyColor;
                                }

                                if (player.inventory.HasStoneAmount(6) && player.inventory.HasWoodAmount(3))
                                {
                                    heart_interactionText.color = Color.white;
                                }
                                else
                                {
                                    heart_interactionText.color = noEnergyColor;
                                }

                                break;
                            case 8:
                                heart_costText.text = "5";
                                if (player.inventory.HasStoneAmount(5))
                                {
                                    heart_costText.color = Color.black;
                                }
                                else
                                {
                                    heart_costText.color = noEnergyColor;
                                }

                                if (player.inventory.HasStoneAmount(5) && player.inventory.HasWoodAmount(3))
                                {
                                    heart_interactionText.color = Color.white;
                                }
                                else
                                {
                                    heart_interactionText.color = noEnergyColor;
                                }

                                break;
                            case 7:
                                heart_costText.text = "4";
                                if (player.inventory.HasStoneAmount(4))
                                {
                                    heart_costText.color = Color.black;
                                }
                                else
                                {
                                    heart_costText.color = noEnergyColor;
                                }

                                if (player.inventory.HasStoneAmount(4) && player.inventory.HasWoodAmount(3))
                                {
                                    heart_interactionText.color = Color.white;
                                }
                                else
                                {
                                    heart_interactionText.color = noEnergyColor;
                                }

                                break;
                            case 6:
                                heart_costText.text = "3";
                                if (player.inventory.HasStoneAmount(3))
                                {
                                    heart_costText.color = Color.black;
                                }
                                else
                                {
                                    heart_costText.color = noEnergyColor;
                                }

                                if (player.inventory.HasStoneAmount(3) && player.inventory.HasWoodAmount(3))
                                {
                                    heart_interactionText.color = Color.white;
                                }
                                else
                                {
                                    heart_interactionText.color = noEnergyColor;
                                }

                                break;
                        }

                        break;
                    // Single-resource wood case, handled the same way as HuntsmanGrove.
                    case BiomeType.SilverbaneBay:
                        heart_costText.text = ((int)unlockedModifier.valueToBeAddedToModifier).ToString();
                        heart_costImage.sprite = GameController.databasesController.resourcesDatabase.resources.Find(x => x.resourceType == InventoryItem.ResourceType.Wood).image;
                        if (player.inventory.HasWoodAmount((int)unlockedModifier.valueToBeAddedToModifier))
                        {
                            heart_interactionText.color = Color.white;
                            heart_costText.color = Color.black;
                        }
                        else
                        {
                            heart_interactionText.color = noEnergyColor;
                            heart_costText.color = noEnergyColor;
                        }

                        break;
                    // Single-resource stone case, handled the same way as MonasteryGraveyard.
                    case BiomeType.CastleGardens:
                        heart_costText.text = ((int)unlockedModifier.valueToBeAddedToModifier).ToString();
                        heart_costImage.sprite = GameController.databasesController.resourcesDatabase.resources.Find(x => x.resourceType == InventoryItem.ResourceType.Stone).image;
                        if (player.inventory.HasStoneAmount((int)unlockedModifier.valueToBeAddedToModifier))
                        {
                            heart_interactionText.color = Color.white;
                            heart_costText.color = Color.black;
                        }
                        else
                        {
                            heart_interactionText.color = noEnergyColor;
                            heart_costText.color = noEnergyColor;
                        }

                        break;
                    // Same stone-plus-3-wood split as HuntingGrounds, with the same boon values 6
                    // through 10 handled.
                    case BiomeType.SnowscaleTundra:
                        heart_costImage.sprite = GameController.databasesController.resourcesDatabase.resources.Find(x => x.resourceType == InventoryItem.ResourceType.Stone).image;
                        heart_cost2Image.sprite = GameController.databasesController.resourcesDatabase.resources.Find(x => x.resourceType == InventoryItem.ResourceType.Wood).image;
                        heart_cost2GO.SetActive(true);
                        heart_cost2Text.text = "3";
                        if (player.inventory.HasWoodAmount(3))
                        {
                            heart_cost2Text.color = Color.black;
                        }
                        else
                        {
                            heart_cost2Text.color = noEnergyColor;
                        }


                        switch ((int)unlockedModifier.valueToBeAddedToModifier)
                        {

                            case 10:
                                heart_costText.text = "7";
                                if (player.inventory.HasStoneAmount(7))
                                {
                                    heart_costText.color = Color.black;
                                }
                                else
                                {
                                    heart_costText.color = noEnergyColor;
                                }

                                if (player.inventory.HasStoneAmount(7) && player.inventory.HasWoodAmount(3))
                                {
                                    heart_interactionText.color = Color.white;
                                }
                                else
                                {
                                    heart_interactionText.color = noEnergyColor;
                                }

                                break;
                            case 9:
                                heart_costText.text = "6";
                                if (player.inventory.HasStoneAmount(6))
                                {
                                    heart_costText.color = Color.black;
                                }
                                else
                                {
                                    heart_costText.color = noEnergyColor;
                                }

                                if (player.inventory.HasStoneAmount(6) && player.inventory.HasWoodAmount(3))
                                {
                                    heart_interactionText.color = Color.white;
                                }
                                else
                                {
                                    heart_interactionText.color = noEnergyColor;
                                }

                                break;
                            case 8:
                                heart_costText.text = "5";
                                if (player.inventory.HasStoneAmount(5))
                                {
                                    heart_costText.color = Color.black;
                                }
                                else
                                {
                                    heart_costText.color = noEnergyColor;
                                }

                                if (player.inventory.HasStoneAmount(5) && player.inventory.HasWoodAmount(3))
                                {
                                    heart_interactionText.color = Color.white;
                                }
                                else
                                {
                                    heart_interactionText.color = noEnergyColor;
                                }

                                break;
                            case 7:
                                heart_costText.text = "4";
                                if (player.inventory.HasStoneAmount(4))
                                {
                                    heart_costText.color = Color.black;
                                }
                                else
                                {
                                    heart_costText.color = noEnergyColor;
                                }

                                if (player.inventory.HasStoneAmount(4) && player.inventory.HasWoodAmount(3))
                                {
                                    heart_interactionText.color = Color.white;
                                }
                                else
                                {
                                    heart_interactionText.color = noEnergyColor;
                                }

                                break;
                            case 6:
                                heart_costText.text = "3";
                                if (player.inventory.HasStoneAmount(3))
                                {
                                    heart_costText.color = Color.black;
                                }
                                else
                                {
                                    heart_costText.color = noEnergyColor;
                                }

                                if (player.inventory.HasStoneAmount(3) && player.inventory.HasWoodAmount(3))
                                {
                                    heart_interactionText.color = Color.white;
                                }
                                else
                                {
                                    heart_interactionText.color = noEnergyColor;
                                }

                                break;
                        }

                        break;
                }

                // The heal object is shown whenever HP is below max, whether or not the player can
                // pay; affordability is shown only through the text colors.
                heart_healGO.SetActive(true);
            }
        }
        else
        {
            // While the heart is locked, no cost or player inventory is looked at.
            heart_lockedGO.SetActive(true);
        }
    }

    /// <summary>
    /// Refreshes a non-heart prompt in three passes. First it picks the acting player from
    /// whichever interactable it finds; with no match, or with a mailbox nobody stands at, it
    /// returns without touching anything. It then fills the labels for each target type present. A
    /// final block sets the action text color from the target's own affordability rule or from the
    /// player's energy.
    /// </summary>
    public void SetValues()
    {
        // These locals shadow the same-named fields for the rest of this method, so the fields
        // read by HoldAnimation are not updated here.
        ResourceSource resourceSource = transform.parent.GetComponent<ResourceSource>();
        Mailbox mailbox = transform.parent.GetComponent<Mailbox>();
        WaterOrbit waterOrbit = transform.parent.GetComponent<WaterOrbit>();
        DigSlot digSlot = transform.parent.GetComponent<DigSlot>();
        WaterWell waterWell = transform.parent.GetComponent<WaterWell>();
        // The portal only supplies the player; no portal-specific labels are set below.
        PortalController portalController = transform.parent.GetComponent<PortalController>();
        ConstructibleWorldInstance constructibleWorldInstance = transform.parent.GetComponent<ConstructibleWorldInstance>();
        
        // The first matching component picks the player. From treasureEnemyCamp onward the tests
        // read the fields, not components looked up on the parent.
        if (resourceSource)
        {
            PlayerController playerAux = transform.parent.GetComponent<ResourceSource>().playerTrigger;
            player = playerAux;
        }
        else if (mailbox)
        {
            // The main player takes precedence over the co-op player when both are on the mailbox
            // trigger.
            if (mailbox.playerOnTrigger)
            {
                player = GameController.player;
            }
            else if (mailbox.coopOnTrigger)
            {
                player = GameController.coopPlayer;
            }
            else
                return;
        }
        else if (waterOrbit)
        {
            PlayerController playerAux = transform.parent.GetComponent<WaterOrbit>().playerTrigger;
            player = playerAux;
        }
        else if (digSlot)
        {
            PlayerController playerAux = transform.parent.GetComponent<DigSlot>().playerTrigger;
            player = playerAux;
        }
        else if (waterWell)
        {
            PlayerController playerAux = transform.parent.GetComponent<WaterWell>().player;
            player = playerAux;
        }
        else if (treasureEnemyCamp)
        {
            PlayerController playerAux = transform.parent.GetComponent<TreasureEnemyCamp>().player;
            player = playerAux;
            // Fills the treasure text with kills done for [X] and the camp total for [Y], for
            // example 2 of 5.
            interactionActionObjectText.text = GameStrings.GetUIString("ActionOpenTreasureNumberEnemies").Replace("[X]", transform.parent.GetComponent<TreasureEnemyCamp>().enemyCamp.NumberOfEnemiesKilled().ToString()).Replace("[Y]", transform.parent.GetComponent<TreasureEnemyCamp>().enemyCamp.GetMaxNumberOfEnemies().ToString());
        }
        else if (chestDig)
        {
            PlayerController playerAux = transform.parent.GetComponent<ChestDig>().player;
            player = playerAux;
        }
        else if (compostController)
        {
            PlayerController playerAux = transform.parent.GetComponent<CompostController>().player;
            player = playerAux;
            
            // Registers this prompt on the player as the compost prompt; OnDisable clears that
            // registration with SetOverCompost(null).
            playerAux.SetOverCompost(this);

            // With an empty seed list a fixed message is shown; otherwise currentPosition must be
            // a valid index into listSeeds.
            if (player.seedContent_Controller.listSeeds.Count == 0)
            {
                nameSeedText.text = GameStrings.GetUIString("OverPlant_NoSeeds");
            }
            else
            {
                if (compostController.isSingleCompost)
                {
                    nameSeedText.text = GameStrings.GetUIString(player.seedContent_Controller.listSeeds[player.seedContent_Controller.currentPosition].vegetable.itemName + "Seed");
                }
                else
                {
                    // Multi-compost prompts append how many of the selected seed the player holds,
                    // for example "name (4)", while single compost shows the name alone.
                    nameSeedText.text = GameStrings.GetUIString(player.seedContent_Controller.listSeeds[player.seedContent_Controller.currentPosition].vegetable.itemName + "Seed") + " (" + player.inventory.HowMuchSeeds(player.seedContent_Controller.listSeeds[player.seedContent_Controller.currentPosition].vegetable) + ")";
                }
            }
            
            nameSeedGO.SetActive(true);
        }
        else if (portalController)
        {
            PlayerController playerAux = portalController.playerController;
            player = playerAux;
        }
        else if (constructibleWorldInstance)
        {
            PlayerController playerAux = transform.parent.GetComponent<ConstructibleWorldInstance>().player;
            player = playerAux;
        }
        else if (bulkEvent)
        {
            PlayerController playerAux = transform.parent.GetComponent<BulkEvent>().player;
            player = playerAux;
        }
        else if (pacifistEvent)
        {
            PlayerController playerAux = transform.parent.GetComponent<PacifistEvent>().player;
            player = playerAux;
        }
        else if (actionEvent)
        {
            PlayerController playerAux = transform.parent.GetComponent<ActionEvent>().player;
            player = playerAux;

        }
        else if (merchantEvent)
        {
            PlayerController playerAux = transform.parent.GetComponent<MerchantEvent>().player;
            player = playerAux;
        }
        else if (carnivalBooth)
        {
            PlayerController playerAux = carnivalBooth.player;
            player = playerAux;
        }
        else
            return;
        
        
        // Reset to white before the per-target passes, which may turn it red; the final block at
        // the end of the method sets it once more.
        interactionActionText.color = Color.white;
        
        if (resourceSource)
        {
            // Free sources show 0. During a BloodMoon the displayed cost is raised by 3, so a cost
            // of 2 shows as 5.
            if (resourceSource.interactIsFree)
            {
                interactionCost.text = 0.ToString();
            }
            else if (GameController.currentBiome.weather.type == WeatherType.BloodMoon)
            {
                interactionCost.text = (player.playerInformation.GetCollectResourceCost() + 3).ToString();
            }
            else
            {
                interactionCost.text = player.playerInformation.GetCollectResourceCost().ToString();
            }

            // This only hides the cost; nothing in this branch re-shows costGO for a source that
            // is not free, which is left to EnableCost or to its earlier state.
            if (resourceSource.interactIsFree)
            {
                costGO.SetActive(false);
            }
        }
        
        if (waterOrbit)
        {
            // Fishing and digging always show their cost, with the same +3 BloodMoon raise applied
            // to the displayed value.
            costGO.SetActive(true);
            if (GameController.currentBiome.weather.type == WeatherType.BloodMoon)
            {
                interactionCost.text = (player.playerInformation.GetFishingCost() + 3).ToString();
            }
            else
            {
                interactionCost.text = player.playerInformation.GetFishingCost().ToString();
            }
        }
        
        if (digSlot)
        {
            costGO.SetActive(true);
            if (GameController.currentBiome.weather.type == WeatherType.BloodMoon)
            {
                interactionCost.text = (player.playerInformation.GetDigCost() + 3).ToString();
            }
            else
            {
                interactionCost.text = player.playerInformation.GetDigCost().ToString();
            }
        }
        
        if (waterWell)
        {
            // An unbuilt well shows the hunger cost plus the wood and stone still needed.
            // Materials carried by the player and those already stored in the well both count
            // toward the total.
            if (!waterWell.unlocked)
            {
                costGO.SetActive(true);
                cost2GO.SetActive(true);
                cost3GO.SetActive(true);
                
                if (GameController.currentBiome.weather.type == WeatherType.BloodMoon)
                {
                    interactionCost.text = (waterWell.HUNGER_COST + 3).ToString();
                }
                else
                {
                    interactionCost.text = waterWell.HUNGER_COST.ToString();
                }

                interactionActionText.text = GameStrings.GetUIString("ActionBuildWell");
				
                interactionCost2.text = waterWell.WOOD_COST.ToString();
                interactionCost3.text = waterWell.STONE_COST.ToString();
				
                // This black reset is kept by the affordable branch below, which does not set
                // colors again.
                interactionCost2.color = Color.black;
                interactionCost3.color = Color.black;
				
                int playerWood = player.inventory.GetWoodAmount();
                int playerStone = player.inventory.GetStoneAmount();
				
                // Affordable only when carried plus stored covers both costs; for example a wood
                // cost of 10 with 4 stored and 6 carried passes.
                if (playerWood + waterWell.wood_in_storage >= waterWell.WOOD_COST && playerStone + waterWell.stone_in_storage >= waterWell.STONE_COST)
                {
                    costGO.SetActive(true);
                    cost2GO.SetActive(true);
                    cost3GO.SetActive(true);
				
                    if (GameController.currentBiome.weather.type == WeatherType.BloodMoon)
                    {
                        interactionCost.text = (waterWell.HUNGER_COST + 3).ToString();
                    }
                    else
                    {
                        interactionCost.text = waterWell.HUNGER_COST.ToString();
                    }
				
                    interactionActionText.text = GameStrings.GetUIString("ActionBuildWell");
					
                    // The remaining amount subtracts only what is stored, not what is carried;
                    // when it reaches 0 a TextMeshPro checkmark sprite replaces the number.
                    var restWood = waterWell.WOOD_COST - waterWell.wood_in_storage;
                    var restStone = waterWell.STONE_COST - waterWell.stone_in_storage;
					
                    if (restWood == 0)
                    {
                        interactionCost2.text = "<sprite name=\"/checkmark\">";
                    }
                    else
                    {
                        interactionCost2.text = restWood + "";
                    }
					
                    if (restStone == 0)
                    {
                        interactionCost3.text = "<sprite name=\"/checkmark\">";
                    }
                    else
                    {
                        interactionCost3.text = restStone + "";
                    }
					
                }
                else
                {
                    // While materials are short, the hunger cost is hidden and the text switches
                    // to the "store materials" wording, since the interaction now deposits
                    // materials.
                    costGO.SetActive(false);
                    GameController.Fix_Size_For_Content(cost2GO);
                    cost2GO.SetActive(true);
                    cost3GO.SetActive(true);
				
                    if (GameController.currentBiome.weather.type == WeatherType.BloodMoon)
                    {
                        interactionCost.text = (waterWell.HUNGER_COST + 3).ToString();
                    }
                    else
                    {
                        interactionCost.text = waterWell.HUNGER_COST.ToString();
                    }
				
                    interactionActionText.text = GameStrings.GetUIString("ActionBuildWellStoreMaterials");
					
                    var restWood = waterWell.WOOD_COST - waterWell.wood_in_storage;
                    var restStone = waterWell.STONE_COST - waterWell.stone_in_storage;
					
                    if (restWood == 0)
                    {
                        interactionCost2.text = "<sprite name=\"/checkmark\">";
                    }
                    else
                    {
                        interactionCost2.text = restWood + "";
                        
                        // Worked case: with a cost of 10, 4 stored and 3 carried, the label shows
                        // 6 in noEnergyColor because 3 + 4 is less than 10.
                        if (playerWood + waterWell.wood_in_storage < waterWell.WOOD_COST)
                        {
                            interactionCost2.color = noEnergyColor;
                        }
                        else
                        {
                            interactionCost2.color = Color.black;
                        }
                    }
					
                    if (restStone == 0)
                    {
                        interactionCost3.text = "<sprite name=\"/checkmark\">";
                    }
                    else
                    {
                        interactionCost3.text = restStone + "";
                        
                        if (playerStone + waterWell.stone_in_storage < waterWell.STONE_COST)
                        {
                            interactionCost3.color = noEnergyColor;
                        }
                        else
                        {
                            interactionCost3.color = Color.black;
                        }
                    }
                    
                }
            }
            else if (waterWell.canInteractOnThisDay)
            {
                // A built well shows no costs; the text only tells whether today's interaction is
                // still available.
                costGO.SetActive(false);
                cost2GO.SetActive(false);
                cost3GO.SetActive(false);
                interactionActionText.text = GameStrings.GetUIString("ActionWellInteract");
                
            }
            else if (!waterWell.canInteractOnThisDay)
            {
                costGO.SetActive(false);
                cost2GO.SetActive(false);
                cost3GO.SetActive(false);
                interactionActionText.text = GameStrings.GetUIString("ActionWellInteractDone");
            }
        }

        if (constructibleWorldInstance)
        {
            // Unbuilt constructibles repeat the well logic, but the materials come from
            // worldConstruction.resourcesCost and their stored amounts from resourceOneInStorage
            // and resourceTwoInStorage.
            if (!constructibleWorldInstance.unlocked)
            {
                costGO.SetActive(true);
                cost2GO.SetActive(true);
                cost3GO.SetActive(true);
                
                // GetHungerCost is displayed as returned; this path adds no BloodMoon raise.
                interactionCost.text = constructibleWorldInstance.GetHungerCost().ToString();

                interactionActionText.text = GameStrings.GetUIString("ActionBuildWell");
				
                // Index 0 is read unconditionally, so resourcesCost must hold at least one entry.
                interactionImg2.sprite = constructibleWorldInstance.worldConstruction.resourcesCost[0]
                    .resource.image;
                
                interactionCost2.text = constructibleWorldInstance.worldConstruction.resourcesCost[0].amount.ToString();

                // The third slot is shown whenever there are more than one cost entries, and only
                // entries 0 and 1 are ever displayed.
                if (constructibleWorldInstance.worldConstruction.resourcesCost.Count > 1)
                {
                    interactionCost3.gameObject.SetActive(true);
                    interactionImg3.sprite = constructibleWorldInstance.worldConstruction
                        .resourcesCost[1].resource.image;

                    interactionCost3.text =
                        constructibleWorldInstance.worldConstruction.resourcesCost[1].amount
                            .ToString();
                }
                else
                {
                    interactionCost3.gameObject.SetActive(false);
                }
				
                interactionCost2.color = Color.black;
                interactionCost3.color = Color.black;
                interactionActionText.color = Color.white;

                var resource1 = constructibleWorldInstance.worldConstruction.resourcesCost[0];
                // The two-material affordability path runs only when there are exactly two cost
                // entries; any other count uses the single-material path below.
                var resource2IsAssigned = constructibleWorldInstance.worldConstruction.resourcesCost.Count == 2;

                ResourceCost resource2 = null;

                if (resource2IsAssigned)
                {
                    resource2 = constructibleWorldInstance.worldConstruction.resourcesCost[1];
                }

                if (resource2IsAssigned)
                {
                    // Both materials must be covered by stored plus carried before the "build"
                    // wording and the hunger cost appear.
                    if (constructibleWorldInstance.resourceOneInStorage + player.inventory.GetResourceAmount(resource1) >= resource1.amount && constructibleWorldInstance.resourceTwoInStorage + player.inventory.GetResourceAmount(resource2) >= resource2.amount)
                    {
                        costGO.SetActive(true);
                        cost2GO.SetActive(true);
                        cost3GO.SetActive(true);
				
                        interactionCost.text = constructibleWorldInstance.GetHungerCost().ToString();

                        interactionActionText.text = GameStrings.GetUIString("ActionBuildWell");
					
                        var resource1Rest = constructibleWorldInstance.worldConstruction.resourcesCost[0].amount - constructibleWorldInstance.resourceOneInStorage;
                        var resource2Rest = constructibleWorldInstance.worldConstruction.resourcesCost[1].amount - constructibleWorldInstance.resourceTwoInStorage;
					
                        if (resource1Rest == 0)
                        {
                            interactionCost2.text = "<sprite name=\"/checkmark\">";
                        }
                        else
                        {
                            interactionCost2.text = resource1Rest + "";
                        }

                        if (resource2Rest == 0)
                        {
                            interactionCost3.text = "<sprite name=\"/checkmark\">";
                        }
                        else
                        {
                            interactionCost3.text = resource2Rest + "";
                        }
                    }
                    else
                    {
                        // Tracks whether the player can make progress on at least one unfinished
                        // material, meaning either the total is covered or some of it is carried;
                        // if so, the action text stays white even though the build is not yet
                        // affordable.
                        bool enableActionText = false;
                        
                        costGO.SetActive(false);
                        GameController.Fix_Size_For_Content(cost2GO);
                        cost2GO.SetActive(true);
                        cost3GO.SetActive(true);
                        interactionCost.text = constructibleWorldInstance.GetHungerCost().ToString();

                        interactionActionText.text = GameStrings.GetUIString("ActionBuildWellStoreMaterials");
					
                        var resource1Rest = constructibleWorldInstance.worldConstruction.resourcesCost[0].amount - constructibleWorldInstance.resourceOneInStorage;
                        var resource2Rest = constructibleWorldInstance.worldConstruction.resourcesCost[1].amount - constructibleWorldInstance.resourceTwoInStorage;
					
                        if (resource1Rest == 0)
                        {
                            interactionCost2.text = "<sprite name=\"/checkmark\">";
                        }
                        else
                        {
                            interactionCost2.text = resource1Rest + "";
                            
                            // Worked case: with a cost of 8, 2 stored and 1 carried, the label
                            // shows 6 in red, yet enableActionText becomes true because 1 is
                            // carried and can be deposited.
                            if (player.inventory.GetResourceAmount(resource1) + constructibleWorldInstance.resourceOneInStorage < constructibleWorldInstance.worldConstruction.resourcesCost[0].amount)
                            {
                                interactionCost2.color = noEnergyColor;
                                
                                if (player.inventory.GetResourceAmount(resource1) > 0)
                                {
                                    enableActionText = true; 
                                }
                            }
                            else
                            {
                                interactionCost2.color = Color.black;
                                enableActionText = true;
                            }
                        }
					
                        // A material already fully stored shows a checkmark and does not enable
                        // the action text by itself.
                        if (resource2Rest == 0)
                        {
                            interactionCost3.text = "<sprite name=\"/checkmark\">";
                        }
                        else
                        {
                            interactionCost3.text = resource2Rest + "";
                            
                            if (player.inventory.GetResourceAmount(resource2) + constructibleWorldInstance.resourceTwoInStorage < constructibleWorldInstance.worldConstruction.resourcesCost[1].amount)
                            {
                                interactionCost3.color = noEnergyColor;
                                
                                if (player.inventory.GetResourceAmount(resource2) > 0 )
                                {
                                    enableActionText = true;
                                }
                            }
                            else
                            {
                                interactionCost3.color = Color.black;
                                enableActionText = true;
                            }
                        }

                        // If neither material can be progressed, the action text turns red.
                        if (enableActionText)
                        {
                            interactionActionText.color = Color.white;
                        }
                        else
                        {
                            interactionActionText.color = noEnergyColor;   
                        }
                    }
                }
                else
                {
                    // Single-material constructibles hide the third slot in both branches.
                    if (constructibleWorldInstance.resourceOneInStorage + player.inventory.GetResourceAmount(resource1) >= resource1.amount)
                    {
                        costGO.SetActive(true);
                        cost2GO.SetActive(true);
                        cost3GO.SetActive(false);
				
                        interactionCost.text = constructibleWorldInstance.GetHungerCost().ToString();

                        interactionActionText.text = GameStrings.GetUIString("ActionBuildWell");
					
                        var resource1Rest = constructibleWorldInstance.worldConstruction.resourcesCost[0].amount - constructibleWorldInstance.resourceOneInStorage;
					
                        if (resource1Rest == 0)
                        {
                            interactionCost2.text = "<sprite name=\"/checkmark\">";
                        }
                        else
                        {
                            interactionCost2.text = resource1Rest + "";

                        }
                    }
                    else
                    {
                        costGO.SetActive(false);
                        GameController.Fix_Size_For_Content(cost2GO);
                        cost2GO.SetActive(true);
                        cost3GO.SetActive(false);
                        interactionCost.text = constructibleWorldInstance.GetHungerCost().ToString();

                        interactionActionText.text = GameStrings.GetUIString("ActionBuildWellStoreMaterials");
					
                        var resource1Rest = constructibleWorldInstance.worldConstruction.resourcesCost[0].amount - constructibleWorldInstance.resourceOneInStorage;
					
                        if (resource1Rest == 0)
                        {
                            interactionCost2.text = "<sprite name=\"/checkmark\">";
                        }
                        else
                        {
                            interactionCost2.text = resource1Rest + "";
                            
                            // Here the action text follows this one material directly: red when
                            // carried plus stored is short, white otherwise.
                            if (player.inventory.GetResourceAmount(resource1) + constructibleWorldInstance.resourceOneInStorage < constructibleWorldInstance.worldConstruction.resourcesCost[0].amount)
                            {
                                interactionCost2.color = noEnergyColor;
                                interactionActionText.color = noEnergyColor;
                            }
                            else
                            {
                                interactionCost2.color = Color.black;
                                interactionActionText.color = Color.white;
                            }
                        }
                    }
                }
            }
            else
            {
                // Built constructibles show per-type text. Shrines and ranged statues show a name
                // and description panel instead of the main prompt.
                switch (constructibleWorldInstance.worldConstruction.constructibleType)
                {
                    case ConstructibleType.Shrine:
                    case ConstructibleType.RangedStatue:
                        nameText.text = GameStrings.GetUIString(constructibleWorldInstance.worldConstruction.constructionName);
                        // Takes the second line of the localized description split on CRLF, so
                        // that string must contain at least one line break.
                        descText.text = GameStrings.GetUIString(constructibleWorldInstance.worldConstruction.constructionName + "Desc").Split(("\r\n"))[1];
                        mainGO.SetActive(false);

                        // Fix_Size_For_Content is called around turning descGO on, off and on
                        // again, so the description is resized both before and after the panel is
                        // re-enabled.
                        GameController.Fix_Size_For_Content(descText.gameObject);
                        
                        descGO.SetActive(true);
                        
                        GameController.Fix_Size_For_Content(descText.gameObject);
                        descGO.SetActive(false);
                        GameController.Fix_Size_For_Content(descText.gameObject);
                        descGO.SetActive(true);
                        break;
                    default:
                        // For the remaining types the wording depends on whether today's
                        // interaction is still available, and all cost slots are hidden except the
                        // portal's bait counter.
                        if (constructibleWorldInstance.canInteractOnThisDay)
                        {
                            costGO.SetActive(false);
                            cost2GO.SetActive(false);
                            cost3GO.SetActive(false);

                            switch (constructibleWorldInstance.worldConstruction.constructibleType)
                            {
                                case ConstructibleType.Well:
                                    interactionActionText.text = GameStrings.GetUIString("ActionWellInteract");
                                    break;
                                case ConstructibleType.Mine:
                                    interactionActionText.text = GameStrings.GetUIString("ActionMineInteract");
                                    break;
                                case ConstructibleType.LumberMill:
                                    interactionActionText.text = GameStrings.GetUIString("ActionLumbermillInteract");
                                    break;
                                case ConstructibleType.UndertidePortal:
                                    interactionActionText.text = GameStrings.GetUIString("ActionUndertidePortalInteract");
                                    cost3GO.SetActive(true);
                                    interactionCost3.gameObject.SetActive(true);
                                    interactionImg3.sprite = GameController.databasesController.resourcesDatabase.resources.Find(x => x.resourceType == InventoryItem.ResourceType.CommonBait)
                                        .image;
                                    // The bait counter shows 10 minus numberOfKills; with 3 kills
                                    // it reads 7.
                                    interactionCost3.text = (10 - constructibleWorldInstance.numberOfKills).ToString();
                                    break;
                                // Demonic archways show the same panel in both day states, and
                                // their action text offers to disable or enable mob spawning
                                // according to spawnMobs.
                                case ConstructibleType.DemonicArchway:
                                    nameText.text = GameStrings.GetUIString(constructibleWorldInstance.worldConstruction.constructionName);
                                    descText.text = GameStrings.GetUIString(constructibleWorldInstance.worldConstruction.constructionName + "Desc");
                                    GameController.Fix_Size_For_Content(descText.gameObject);
                                    descGO.SetActive(true);
                                    GameController.Fix_Size_For_Content(descText.gameObject);
                                    descGO.SetActive(false);
                                    GameController.Fix_Size_For_Content(descText.gameObject);
                                    descGO.SetActive(true);

                                    if (constructibleWorldInstance.spawnMobs)
                                    {
                                        interactionActionText.text = GameStrings.GetUIString("ActionDemonicArchwayDisable");
                                    }
                                    else
                                    {
                                        interactionActionText.text = GameStrings.GetUIString("ActionDemonicArchwayEnable");
                                    }
                                    break;
                                case ConstructibleType.SoulsCollector:
                                    interactionActionText.text = GameStrings.GetUIString("ActionSoulCollectorInteract");
                                    break;
                            }
                        }
                        else
                        {
                            costGO.SetActive(false);
                            cost2GO.SetActive(false);
                            cost3GO.SetActive(false);
                            
                            switch (constructibleWorldInstance.worldConstruction.constructibleType)
                            {
                                case ConstructibleType.Well:
                                    interactionActionText.text = GameStrings.GetUIString("ActionWellInteractDone");
                                    break;
                                case ConstructibleType.Mine:
                                    interactionActionText.text = GameStrings.GetUIString("ActionMineInteractDone");
                                    break;
                                case ConstructibleType.LumberMill:
                                    interactionActionText.text = GameStrings.GetUIString("ActionLumbermillInteractDone");
                                    break;
                                case ConstructibleType.UndertidePortal:
                                    // The portal keeps its normal interaction wording even after
                                    // today's interaction is used.
                                    interactionActionText.text = GameStrings.GetUIString("ActionUndertidePortalInteract");
                                    break;
                                case ConstructibleType.DemonicArchway:
                                    nameText.text = GameStrings.GetUIString(constructibleWorldInstance.worldConstruction.constructionName);
                                    descText.text = GameStrings.GetUIString(constructibleWorldInstance.worldConstruction.constructionName + "Desc");
                                    GameController.Fix_Size_For_Content(descText.gameObject);
                                    descGO.SetActive(true);
                                    GameController.Fix_Size_For_Content(descText.gameObject);
                                    descGO.SetActive(false);
                                    GameController.Fix_Size_For_Content(descText.gameObject);
                                    descGO.SetActive(true);
                                    
                                    if (constructibleWorldInstance.spawnMobs)
                                    {
                                        interactionActionText.text = GameStrings.GetUIString("ActionDemonicArchwayDisable");
                                    }
                                    else
                                    {
                                        interactionActionText.text = GameStrings.GetUIString("ActionDemonicArchwayEnable");
                                    }
                                    break;
                                case ConstructibleType.SoulsCollector:
                                    interactionActionText.text = GameStrings.GetUIString("ActionSoulCollectorInteractDone");
                                    break;
                            }
                        }
                        break;
                }
            }
        }

        // Bulk requests show the remaining amount, the item icon and name, and the days left while
        // ongoing; otherwise they show the NPC name and the days left.
        if (bulkEvent)
        {
            interactionActionText.color = Color.white;

            if (bulkEvent.eventController.stage == EventStage.EventOngoing)
            {
                BulkRequestOption request = bulkEvent.request;

                // Remaining is the requested amount minus what has already been delivered; for
                // example 10 requested with 4 delivered shows 6.
                int remaining = request.amount - bulkEvent.amountDelivered;
                interactionCost.color = Color.black;

                switch (request.item.itemType)
                {
                    case InventoryItem.ItemType.Vegetable:
                        // Vegetable requests are counted through a one-unit inventory item built
                        // from the vegetable entry, while resource and bait requests count
                        // request.item directly; other item types leave both colors as set above.
                        InventoryItem vegetable1 = GameController.GetVegetableInventoryItem(request.item.vegetable, 1);
                        if (player.inventory.HowMuchAmountHasOfThisItem(vegetable1) < remaining)
                        {
                            interactionCost.color = noEnergyColor;
                            interactionActionText.color = noEnergyColor;
                        }
                        break;
                    case InventoryItem.ItemType.Resource:
                    case InventoryItem.ItemType.Bait:
                        if (player.inventory.HowMuchAmountHasOfThisItem(request.item) < remaining)
                        {
                            interactionCost.color = noEnergyColor;
                            interactionActionText.color = noEnergyColor;
                        }
                        break;
                }
                
                interactionCost.text = remaining.ToString();
                interactionImg2.sprite = request.item.GetImage();
                
                nameSeedGO.SetActive(true);
                nameSeedText.text = request.item.GetName();
                
                mainGO.SetActive(true);
                // Days left are shown as daysUntilItsGone + 1, so a value of 0 reads as 1.
                nameText.text = GameStrings.GetUIString("EventUI_DaysToLeave").Replace("[X]", (bulkEvent.daysUntilItsGone + 1).ToString());
            }
            else
            {
                // Outside the ongoing stage the NPC's name goes into the description label and the
                // day count into the secondary label.
                mainGO.SetActive(true);
                descText.text = GameStrings.GetCharacterName(bulkEvent.request.npc.nameIdentifier);
                
                nameSeedGO.SetActive(true);
                nameSeedText.text = GameStrings.GetUIString("EventUI_DaysToLeave").Replace("[X]", (bulkEvent.daysUntilItsGone + 1).ToString());
            }
        }
        
        // Action and merchant events always show the NPC name and days left, using the same +1 day
        // count.
        if (actionEvent)
        {
            mainGO.SetActive(true);
            descText.text = GameStrings.GetCharacterName(actionEvent.actionRequest.npc.nameIdentifier);
            
            nameSeedGO.SetActive(true);
            nameSeedText.text = GameStrings.GetUIString("EventUI_DaysToLeave").Replace("[X]", (actionEvent.daysUntilItsGone + 1).ToString());
        }
        
        if (merchantEvent)
        {
            mainGO.SetActive(true);
            descText.text = GameStrings.GetCharacterName(merchantEvent.merchantRequest.npc.nameIdentifier);
            
            nameSeedGO.SetActive(true);
            nameSeedText.text = GameStrings.GetUIString("EventUI_DaysToLeave").Replace("[X]", (merchantEvent.daysUntilItsGone + 1).ToString());
        }

        // Pacifist requests list three vegetables, each with its remaining amount, a checkmark
        // once nothing remains, and red when the player carries fewer than remain.
        if (pacifistEvent)
        {
            if (pacifistEvent.eventController.stage == EventStage.EventOngoing)
            {
                PacifistRequestOption request = pacifistEvent.request;

                // Each vegetable is counted through a one-unit inventory item built from its
                // database entry.
                InventoryItem vegetable1 = GameController.GetVegetableInventoryItem(request.vegetable1, 1);
                InventoryItem vegetable2 = GameController.GetVegetableInventoryItem(request.vegetable2, 1);
                InventoryItem vegetable3 = GameController.GetVegetableInventoryItem(request.vegetable3, 1);
                int vegetable1Amount = player.inventory.HowMuchAmountHasOfThisItem(vegetable1);
                int vegetable2Amount = player.inventory.HowMuchAmountHasOfThisItem(vegetable2);
                int vegetable3Amount = player.inventory.HowMuchAmountHasOfThisItem(vegetable3);
            
                interactionCost.color = Color.black;
                interactionCost2.color = Color.black;
                interactionCost3.color = Color.black;
            
                // Remaining equals amount to deliver minus amount delivered; for example 5 to
                // deliver with 2 delivered shows 3.
                var restVegetable1 = pacifistEvent.amountToDeliverVegetable1 - pacifistEvent.amountDeliveredVegetable1;
                interactionCost.text = restVegetable1.ToString();

                // Zero or a negative remainder replaces the number with the checkmark sprite.
                if (pacifistEvent.amountToDeliverVegetable1 - pacifistEvent.amountDeliveredVegetable1 <= 0)
                {
                    interactionCost.text = "<sprite name=\"/checkmark\">";
                }
                
                // The first vegetable's icon goes into heart_costImage, which this layout reuses
                // for the main cost slot.
                heart_costImage.sprite = request.vegetable1.inventoryImage;
                
                var restVegetable2 = pacifistEvent.amountToDeliverVegetable2 - pacifistEvent.amountDeliveredVegetable2;
            
                interactionCost2.text = restVegetable2.ToString();
                
                if (pacifistEvent.amountToDeliverVegetable2 - pacifistEvent.amountDeliveredVegetable2 <= 0)
                {
                    interactionCost2.text = "<sprite name=\"/checkmark\">";
                }
                
                interactionImg2.sprite = request.vegetable2.inventoryImage;
                
                var restVegetable3 = pacifistEvent.amountToDeliverVegetable3 - pacifistEvent.amountDeliveredVegetable3;
            
                interactionCost3.text = restVegetable3.ToString();

                if (pacifistEvent.amountToDeliverVegetable3 - pacifistEvent.amountDeliveredVegetable3 <= 0)
                {
                    interactionCost3.text = "<sprite name=\"/checkmark\">";
                }
                
                interactionImg3.sprite = request.vegetable3.inventoryImage;

                // Colors compare what is carried with what remains; for example 2 carried against
                // 3 remaining turns that slot red.
                if (vegetable1Amount < restVegetable1)
                {
                    interactionCost.color = noEnergyColor;
                }

                if (vegetable2Amount< restVegetable2)
                {
                    interactionCost2.color = noEnergyColor;
                }

                if (vegetable3Amount < restVegetable3)
                {
                    interactionCost3.color = noEnergyColor;
                }
            }
            else
            {
                // Outside the ongoing stage only the NPC's name is shown.
                nameSeedGO.SetActive(true);
                nameSeedText.text = GameStrings.GetCharacterName(pacifistEvent.request.npc.nameIdentifier);
            }
        }
        
        
        
        // Treasure camps and dig chests hide the cost entirely, and their action below is checked
        // as the no-cost collect.
        if (treasureEnemyCamp ||  chestDig)
        {
            costGO.SetActive(false);
        }

        // The first booth flag that is true picks the title; with no flag set, nameText keeps its
        // previous text.
        if (carnivalBooth)
        {
            if (carnivalBooth.wheelOfFortune)
            {
                nameText.text = GameStrings.GetUIString("CarnivalWheelOfFortune_Title");
            }
            else if (carnivalBooth.broomRace)
            {
                nameText.text = GameStrings.GetUIString("CarnivalBroomVroom_Title");
            }
            else if (carnivalBooth.cupMixer)
            {
                nameText.text = GameStrings.GetUIString("CarnivalCupMixer_Title");
            }
            else if (carnivalBooth.alpinista)
            {
                nameText.text = GameStrings.GetUIString("CarnivalAlpinista_Title");
            }
            else if (carnivalBooth.plinko)
            {
                nameText.text = GameStrings.GetUIString("CarnivalPlinko_Title");
            }
            else if (carnivalBooth.wackomole)
            {
                nameText.text = GameStrings.GetUIString("CarnivalWackomole_Title");
            }
            else if (carnivalBooth.ticketTrade)
            {
                nameText.text = GameStrings.GetUIString("CarnivalTicketWindow_Title");
            }
        }
        
        
        // Energy check used by the final else branch; each later matching test overrides the
        // earlier ones, so a dig slot yields Dig even if other targets matched.
        PlayerActions currentPlayerActionNeeded = PlayerActions.InteractToCollectResource;
        
        if (resourceSource && resourceSource.interactIsFree)
        {
            currentPlayerActionNeeded = PlayerActions.CollectResourceWithNoCost;
        }

        if (waterOrbit)
        {
            currentPlayerActionNeeded = PlayerActions.Fishing;
        }

        if (digSlot)
        {
            currentPlayerActionNeeded = PlayerActions.Dig;
        }
        
        if (treasureEnemyCamp ||  chestDig)
        {
            currentPlayerActionNeeded = PlayerActions.CollectResourceWithNoCost;
        }

        // Final color pass in which exactly one branch applies, tested in this order: compost,
        // well, constructible, carnival booth, then the energy check.
        if (compostController)
        {
            // Compost needs seeds rather than energy; with no player resolved the text is white.
            if (player != null && !player.PlayerHasSeeds())
            {
                interactionActionText.color = noEnergyColor;
            }
            else
            {
                interactionActionText.color = Color.white;
            }
        }
        else if (waterWell)
        {
            // A well's text is white in both its locked and unlocked states whenever a player is
            // resolved.
            if (player != null)
            {
                if (!waterWell.unlocked)
                {
                    interactionActionText.color = Color.white;
                }
                else if (waterWell.unlocked)
                {
                    interactionActionText.color = Color.white;
                }
                
            }
        }
        else if (constructibleWorldInstance)
        {
            // Among constructibles, only a built portal is recolored here, by whether the player
            // has common bait; all others keep the color set by the constructible pass above.
            if (constructibleWorldInstance.worldConstruction && constructibleWorldInstance.worldConstruction.constructibleType == ConstructibleType.UndertidePortal && constructibleWorldInstance.unlocked)
            {
                if (player != null && !player.inventory.HasCommonBait())
                {
                    interactionActionText.color = noEnergyColor;
                }
                else
                {
                    interactionActionText.color = Color.white;
                }
            }
        }
        else 
        if (carnivalBooth)
        {
            // Every booth except the ticket window needs at least one carnival ticket.
            if (player != null && !carnivalBooth.ticketTrade && !player.inventory.HasEnoughCarnivalTickets(1))
            {
                interactionActionText.color = noEnergyColor;
            }
            else
            {
                interactionActionText.color = Color.white;
            }
        }
        else
        {
            // Everything else is checked against the player's energy for the chosen action.
            // Mailboxes are never turned red, and with no player the text is white.
            if (player != null && !player.PlayerHasEnoughEnergy(currentPlayerActionNeeded))
            {
                if (!transform.parent.GetComponent<Mailbox>())
                {
                    interactionActionText.color = noEnergyColor;
                }
            }
            else
            {
                interactionActionText.color = Color.white;
            }
        }
        
    }

    /// <summary>
    /// Replaces the seed label with the given vegetable's seed name; unlike the multi-compost text
    /// in SetValues it never appends the held count.
    /// </summary>
    public void UpdateOverText(VegetableDatabaseEntry vegetable)
    {
        nameSeedText.text = GameStrings.GetUIString(vegetable.itemName + "Seed");
    }

    public void EnableCost()
    {
        costGO.SetActive(true);
    }

    public void DisableCost()
    {
        costGO.SetActive(false);
    }
    
    /// <summary>
    /// Starts or resumes filling the hold bar. With doubleTime the fill takes twice
    /// GameController.holdTimeInteract.
    /// </summary>
    public void StartHoldAnimation(bool doubleTime = false)
    {
        holdButton.SetBool("isHolding", true);

        // Stopping the previous coroutine keeps a single fill or drain in flight, so a drain
        // cannot fight the new fill.
        if (holdCoroutine != null)
        {
            StopCoroutine(holdCoroutine);
        }
        
        // Unity cannot start a coroutine on an inactive object, so nothing fills then, although
        // the animator bool above is already set to true.
        if (gameObject.activeInHierarchy)
        {
            if (doubleTime)
            {
                holdCoroutine = StartCoroutine(HoldAnimation(GameController.holdTimeInteract * 2));
            }
            else
            {
                holdCoroutine = StartCoroutine(HoldAnimation(GameController.holdTimeInteract));
            }
        }
    }

    /// <summary>
    /// Advances the bar once per frame until it reaches 1, then resets the bar and triggers the
    /// interaction on the first assigned target.
    /// </summary>
    IEnumerator HoldAnimation(float time)
    {
        // Starting from the current value lets a partly drained bar resume; at 0.4 with a 1 s
        // hold, about 0.6 s of holding is left.
        float percent = holdSlider.value;
        float start = 0;
        float end = 1;

        while (holdSlider.value < 1)
        {
            // At 60 fps with a 0.5 s hold, each frame adds about 0.033, so a fill from 0 takes
            // about 30 frames.
            percent += Time.deltaTime / time;
            // Mathf.Lerp clamps percent to the 0 to 1 range, so the value lands exactly on 1 and
            // the loop ends.
            holdSlider.value = Mathf.Lerp(start, end, percent);
            valorHolded = holdSlider.value;
            yield return null;
        }

        // The bar and animator are reset before dispatching, so a new hold starts from empty.
        if (valorHolded == 1)
        {
            holdButton.SetBool("isHolding", false);
            holdSlider.value = 0;
            valorHolded = 0;
            
            // Dispatch reads the fields in this order and calls only the first non-null one; a
            // target with no test here, or none assigned, falls back to player.InteractWithWorld.
            if (digSlot)
            {
                digSlot.InteractAction(player);
            }
            else if (waterOrbit)
            {
                waterOrbit.InteractAction(player);
            }
            else if (resourceSource)
            {
                resourceSource.InteractAction(player);
            }
            else if (houseHeart)
            {
                // The house heart is the only target here that is called without the player.
                houseHeart.Interact();
            }
            else if (waterWell)
            {
                waterWell.InteractAction(player);
            }
            else if (constructibleWorldInstance)
            {
                constructibleWorldInstance.Interact(player);
            }
            else if (treasureEnemyCamp)
            {
                treasureEnemyCamp.InteractAction(player);
            }
            else if (chestDig)
            {
                chestDig.InteractAction(player);
            }
            else if (compostController)
            {
                compostController.InteractAction(player);
            }
            else if (bulkEvent)
            {
                bulkEvent.InteractAction(player);
            }
            else if (pacifistEvent)
            {
                pacifistEvent.InteractAction(player);
            }
            else if (carnivalBooth)
            {
                carnivalBooth.InteractAction(player);
            }
            else
            {
                player.InteractWithWorld();
            }
            // A puff effect is spawned at the prompt's position after every completed hold,
            // whichever target handled it.
            player.InstantiatePoof(gameObject.transform.position);
        }
    }

    /// <summary>
    /// Drains the bar from its current value down to 0 at half the fill rate, and triggers nothing.
    /// </summary>
    IEnumerator HoldAnimationReturn(float time)
    {
        float percent = holdSlider.value;
        float start = 0;
        float end = 1;

        while (holdSlider.value > 0)
        {
            // Dividing by twice the time halves the rate, so with a 1 s hold a full bar empties in
            // 2 s, or 4 s with doubleTime.
            percent -= Time.deltaTime/(time*2);
            holdSlider.value = Mathf.Lerp(start, end, percent);
            valorHolded = holdSlider.value;
            yield return null;
        }
    }

    /// <summary>
    /// Releases the hold: it stops the fill and starts a drain. It does nothing while inactive,
    /// leaving OnDisable to reset the state.
    /// </summary>
    public void CancelHoldAnimation(bool doubleTime = false)
    {
        if (gameObject.activeInHierarchy)
        {
            holdButton.SetBool("isHolding", false);

            if (holdCoroutine != null)
            {
                StopCoroutine(holdCoroutine);
            }

            if (doubleTime)
            {
                holdCoroutine = StartCoroutine(HoldAnimationReturn(GameController.holdTimeInteract*2));
            }
            else
            {
                holdCoroutine = StartCoroutine(HoldAnimationReturn(GameController.holdTimeInteract));
            }
            
        }
    }

    /// <summary>
    /// Undoes everything OnEnable and the hold logic set up, so a re-enabled prompt starts with an
    /// empty bar and no stale coroutine.
    /// </summary>
    void OnDisable()
    {
        // Removes the handler added in OnEnable; without it the static event would keep calling a
        // disabled prompt and gain a duplicate on each enable.
        OptionsController.OnHUDScaleChanged -= HUDScaleChanged;

        if (nameSeedGO)
        {
            nameSeedGO.SetActive(false);
        }

        // Clears the compost registration for whichever player was last resolved, even when that
        // prompt was not over compost.
        if (player)
        {
            player.SetOverCompost(null);
        }
        
        if (holdButton)
        {
            holdButton.SetBool("isHolding", false);
        }

        if (holdSlider)
        {
            holdSlider.value = 0;
        }
        
        // Resets the mirror together with the slider, so the completion check in HoldAnimation
        // cannot see a leftover 1.
        valorHolded = 0;
        if (holdCoroutine != null)
        {
            StopCoroutine(holdCoroutine);
            holdCoroutine = null;
        }
    }

    /// <summary>
    /// Sets the coffin prompt to name the other time period: the "Day" text at night and the
    /// "Night" text at any other time.
    /// </summary>
    public void SetCoffinText()
    {
        // GameController.currentTime is compared with TimePeriod.Night cast to int, so it must
        // hold the enum's integer value.
        if (GameController.currentTime == (int)TimePeriod.Night)
        {
            interactionActionText.text = GameStrings.GetUIString("Coffin_Embrace_Day");
        }
        else
        {
            interactionActionText.text = GameStrings.GetUIString("Coffin_Embrace_Night");
        }
    }
}
