/*
 * Drives a five-slot seed selector. After a short delay it copies every Seed-type item from the
 * player's inventory, or the co-op player's, into listSeeds. It then paints those seeds onto the
 * rtChildren images, with slot 2 holding the selected seed, whose amount and localized name go
 * into the two texts. ChangeSeedWheel reads a scroll value and moves currentPosition one step with
 * wrap-around through Next_Seed or Previous_Seed, at most once per 0.2 seconds and never at night.
 * With two or more seeds each step plays a sound and passes the new seed to the PlayerController.
 * UpdateSeedContent re-reads the inventory and repaints when the seed count has changed.
 */
using System.Collections;
using System.Collections.Generic;
using Player;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

/// <summary>
/// Every non-empty layout in the class follows one rule: slot i of rtChildren shows
/// listSeeds[(currentPosition + i - 2) mod Count]. So slot 2 is the current seed, with two
/// neighbours on each side that wrap around the list. Example with 5 seeds and currentPosition 0:
/// the slots show seeds 3, 4, 0, 1, 2. With fewer than five seeds, the same seed repeats across
/// slots, e.g. two seeds give 0, 1, 0, 1, 0.
/// </summary>
public class SeedContent_Controller : MonoBehaviour
{
    public Animator animator;

    /// <summary>
    /// Chosen once in WaitPopulateSeeds; UpdateSeedContent reads its itemList again on every call.
    /// </summary>
    private Inventory inventory;

    /// <summary>
    /// Expects at least five entries, indexes 0 to 4, each with an Image component; index 2 is the
    /// selected slot. The one-seed and empty branches loop over every entry, while the other
    /// branches write only the first five.
    /// </summary>
    public RectTransform[] rtChildren;
    /// <summary>
    /// Index into listSeeds of the seed in the middle slot. It is public, so Unity serializes it.
    /// Next_Seed and Previous_Seed wrap it within 0 to Count-1, and UpdateSeedContent pulls it back
    /// by one when it equals a new, smaller Count.
    /// </summary>
    public int currentPosition;

    private GameControlsInputActions _controlsInputActions;
    /// <summary>
    /// Stays null until WaitPopulateSeeds runs, and Next_Seed, Previous_Seed and UpdateSeedContent
    /// do nothing while it is null. Each rebuild is a new list from FindAll, so it holds the Seed
    /// items in inventory order.
    /// </summary>
    public List<InventoryItem> listSeeds;
    /// <summary>
    /// This sprite and emptySlotMiddle are used only by UpdateSeedContent when the seed count drops
    /// to zero; the middle variant goes on slot 2.
    /// </summary>
    public Sprite emptySlot;
    public Sprite emptySlotMiddle;
    /// <summary>
    /// Both texts are written through UpdateAmountText, except the empty-list paths in
    /// WaitPopulateSeeds and Previous_Seed, which clear nameText directly.
    /// </summary>
    public TextMeshProUGUI amountText;
    public TextMeshProUGUI nameText;

    /// <summary>
    /// Receives SeedChanged with the selected seed's vegetable after a Next_Seed or Previous_Seed
    /// step, but only when there are two or more seeds.
    /// </summary>
    public PlayerController player;

    /// <summary>
    /// Starts false, so wheel input is ignored until DelayCanClick runs 0.2 seconds after Start.
    /// Each accepted wheel step sets it false again for another 0.2 seconds.
    /// </summary>
    private bool _canClick;

    /// <summary>
    /// Both timers start together. Clicking unlocks at 0.2 s and the list fills at 0.1 s, so
    /// listSeeds is normally ready before the first wheel step is accepted.
    /// </summary>
    private void Start()
    {
        Invoke(nameof(DelayCanClick), 0.2f);
        StartCoroutine(WaitPopulateSeeds());
    }

    /// <summary>
    /// Waits 0.1 seconds before reading GameController's players, then fills listSeeds and paints
    /// the position-0 layout. currentPosition is not touched, so the painted slots and texts assume
    /// it is 0.
    /// </summary>
    private IEnumerator WaitPopulateSeeds()
    {
        yield return new WaitForSeconds(0.1f);
        
        inventory = GameController.player.inventory;        
        // An instance whose root object is not named exactly "Canvas" (a case-sensitive
        // comparison) uses the co-op player's inventory instead of the main one.
        if (!transform.root.gameObject.name.Equals("Canvas"))
        {
            inventory = GameController.coopPlayer.inventory;
        }

        // Only items whose itemType is Seed are kept, in the order they appear in the inventory.
        listSeeds = inventory.itemList.FindAll(x => x.itemType == InventoryItem.ItemType.Seed);
        switch (listSeeds.Count)
        {
            // With no seeds only the name is cleared; the slot sprites and amountText keep
            // whatever they held before.
            case 0:
                nameText.text = "";
                break;
            // One seed fills every slot with the same sprite.
            case 1:
                foreach (var child in rtChildren)
                {
                    child.GetComponent<Image>().sprite = listSeeds[0].GetImage();
                }
                
                UpdateAmountText(listSeeds[0].amount, listSeeds[0].vegetable.itemName);
                break;
            // Two seeds alternate 0, 1, 0, 1, 0, which puts seed 0 in the middle slot.
            case 2:
                rtChildren[0].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                rtChildren[1].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                rtChildren[2].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                rtChildren[3].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                rtChildren[4].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                
                UpdateAmountText(listSeeds[0].amount, listSeeds[0].vegetable.itemName);
                break;
            // Three or more seeds: the index-from-end operator fills the two left slots with the
            // last two seeds. With 4 seeds the slots show 2, 3, 0, 1, 2.
            default:
                rtChildren[0].GetComponent<Image>().sprite = listSeeds[^2].GetImage();
                rtChildren[1].GetComponent<Image>().sprite = listSeeds[^1].GetImage();
                rtChildren[2].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                rtChildren[3].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                rtChildren[4].GetComponent<Image>().sprite = listSeeds[2].GetImage();
                
                UpdateAmountText(listSeeds[0].amount, listSeeds[0].vegetable.itemName);
                break;
        }
    }

    private void OnEnable()
    {
    }

    /// <summary>
    /// Restarts the Switch pulse. A pulse that is still running is stopped and the bool forced back
    /// to false first, so rapid steps never leave Switch stuck at true.
    /// </summary>
    private void DoAnimationSwitch()
    {
        if (animCoroutine != null)
        {
            StopCoroutine(animCoroutine);
            animator.SetBool("Switch", false);
        }

        animCoroutine = StartCoroutine(TimedAnimation());
    }

    /// <summary>
    /// Handle of the most recent TimedAnimation, or null before the first one; it still holds the
    /// last handle after that pulse ends.
    /// </summary>
    private Coroutine animCoroutine;

    /// <summary>
    /// Holds Switch true for about 0.3 seconds. The 0.01-second wait makes the false written by
    /// DoAnimationSwitch and the following true land in different frames, so the animator can see
    /// the bool drop before it rises again.
    /// </summary>
    private IEnumerator TimedAnimation()
    {
        yield return new WaitForSeconds(0.01f);
        animator.SetBool("Switch", true);
        yield return new WaitForSeconds(0.3f);
        animator.SetBool("Switch", false);
    }

    /// <summary>
    /// Moves to the next seed, wrapping from the last back to 0, and repaints all five slots by the
    /// rule on the class. The callback context is never read, so ChangeSeedWheel can pass its own.
    /// Example with 5 seeds at position 4: the position becomes 0 and the slots show 3, 4, 0, 1, 2.
    /// </summary>
    public void Next_Seed(InputAction.CallbackContext obj)
    {
        if (listSeeds != null)
        {
            // The Switch animation plays only when GameController.currentTime is 0 and the object
            // is active in the hierarchy, since Unity cannot start a coroutine on an inactive
            // object.
            if (GameController.currentTime == 0 && gameObject.activeInHierarchy)
            {
                DoAnimationSwitch();
            }

            // With an empty list nothing is repainted, no sound plays and the player is not
            // notified.
            if (listSeeds.Count != 0)
            {
                // One seed: the position is forced to 0. No sound plays, and the later check that
                // needs more than one seed skips the player notification.
                if (listSeeds.Count == 1)
                {
                    currentPosition = 0;
                    foreach (var child in rtChildren)
                    {
                        child.GetComponent<Image>().sprite = listSeeds[0].GetImage();
                    }
                    UpdateAmountText(listSeeds[0].amount, listSeeds[0].vegetable.itemName);
                }
                else if (listSeeds.Count == 2)
                {
                    // Two seeds just toggle between positions 0 and 1, so Next_Seed and
                    // Previous_Seed give the same result.
                    if (currentPosition == 0)
                    {
                        currentPosition = 1;
                        rtChildren[0].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                        rtChildren[1].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                        rtChildren[2].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                        rtChildren[3].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                        rtChildren[4].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                        UpdateAmountText(listSeeds[1].amount, listSeeds[1].vegetable.itemName);
                    }
                    else
                    {
                        currentPosition = 0;
                        rtChildren[0].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                        rtChildren[1].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                        rtChildren[2].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                        rtChildren[3].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                        rtChildren[4].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                        UpdateAmountText(listSeeds[0].amount, listSeeds[0].vegetable.itemName);
                    }
                    
                    GameController.gameControllerBehaviour.soundController.PlayOver();
                }
                else if (listSeeds.Count == 3)
                {
                    // Wraps 2 back to 0. Any position at or above Count-1 also resets to 0, so a
                    // stale larger value recovers here.
                    if (currentPosition < listSeeds.Count - 1)
                    {
                        currentPosition++;
                    }
                    else
                    {
                        currentPosition = 0;
                    }

                    // The three cases spell out the rule on the class. For example, position 1
                    // shows seeds 2, 0, 1, 2, 0 and position 2 shows 0, 1, 2, 0, 1.
                    switch (currentPosition)
                    {
                        case 0:
                            rtChildren[0].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                            rtChildren[1].GetComponent<Image>().sprite = listSeeds[2].GetImage();
                            rtChildren[2].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                            rtChildren[3].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                            rtChildren[4].GetComponent<Image>().sprite = listSeeds[2].GetImage();
                            UpdateAmountText(listSeeds[0].amount, listSeeds[0].vegetable.itemName);
                            break;
                        case 1:
                            rtChildren[0].GetComponent<Image>().sprite = listSeeds[2].GetImage();
                            rtChildren[1].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                            rtChildren[2].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                            rtChildren[3].GetComponent<Image>().sprite = listSeeds[2].GetImage();
                            rtChildren[4].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                            UpdateAmountText(listSeeds[1].amount, listSeeds[1].vegetable.itemName);
                            break;
                        case 2:
                            rtChildren[0].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                            rtChildren[1].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                            rtChildren[2].GetComponent<Image>().sprite = listSeeds[2].GetImage();
                            rtChildren[3].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                            rtChildren[4].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                            UpdateAmountText(listSeeds[2].amount, listSeeds[2].vegetable.itemName);
                            break;
                    }
                    
                    GameController.gameControllerBehaviour.soundController.PlayOver();
                }
                else
                {
                    // Four or more seeds use the same wrap as above. The branches below differ
                    // only in how the neighbour indexes wrap near either end of the list.
                    if (currentPosition < listSeeds.Count - 1)
                    {
                        currentPosition++;
                    }
                    else
                    {
                        currentPosition = 0;
                    }

                    // Position 0 takes the last two seeds for the left slots, and position 1 takes
                    // only the last seed, shown in slot 0.
                    if (currentPosition == 0)
                    {
                        rtChildren[0].GetComponent<Image>().sprite = listSeeds[listSeeds.Count - 2].GetImage();
                        rtChildren[1].GetComponent<Image>().sprite = listSeeds[listSeeds.Count - 1].GetImage();
                        rtChildren[2].GetComponent<Image>().sprite = listSeeds[currentPosition].GetImage();
                        rtChildren[3].GetComponent<Image>().sprite = listSeeds[currentPosition + 1].GetImage();
                        rtChildren[4].GetComponent<Image>().sprite = listSeeds[currentPosition + 2].GetImage();
                        UpdateAmountText(listSeeds[currentPosition].amount, listSeeds[currentPosition].vegetable.itemName);
                    }
                    else if (currentPosition == 1)
                    {
                        rtChildren[0].GetComponent<Image>().sprite = listSeeds[listSeeds.Count - 1].GetImage();
                        rtChildren[1].GetComponent<Image>().sprite = listSeeds[currentPosition - 1].GetImage();
                        rtChildren[2].GetComponent<Image>().sprite = listSeeds[currentPosition].GetImage();
                        rtChildren[3].GetComponent<Image>().sprite = listSeeds[currentPosition + 1].GetImage();
                        rtChildren[4].GetComponent<Image>().sprite = listSeeds[currentPosition + 2].GetImage();
                        UpdateAmountText(listSeeds[currentPosition].amount, listSeeds[currentPosition].vegetable.itemName);
                    }
                    else if (currentPosition == listSeeds.Count - 1)
                    {
                        // Last position: the two right slots wrap to seeds 0 and 1. With 5 seeds
                        // at position 4 this shows 2, 3, 4, 0, 1.
                        rtChildren[0].GetComponent<Image>().sprite = listSeeds[currentPosition - 2].GetImage();
                        rtChildren[1].GetComponent<Image>().sprite = listSeeds[currentPosition - 1].GetImage();
                        rtChildren[2].GetComponent<Image>().sprite = listSeeds[currentPosition].GetImage();
                        rtChildren[3].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                        rtChildren[4].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                        UpdateAmountText(listSeeds[currentPosition].amount, listSeeds[currentPosition].vegetable.itemName);
                    }
                    else if (currentPosition == listSeeds.Count - 2)
                    {
                        // Second-to-last position: only slot 4 wraps, to seed 0. With 4 seeds at
                        // position 2 this shows 0, 1, 2, 3, 0.
                        rtChildren[0].GetComponent<Image>().sprite = listSeeds[currentPosition - 2].GetImage();
                        rtChildren[1].GetComponent<Image>().sprite = listSeeds[currentPosition - 1].GetImage();
                        rtChildren[2].GetComponent<Image>().sprite = listSeeds[currentPosition].GetImage();
                        rtChildren[3].GetComponent<Image>().sprite = listSeeds[currentPosition + 1].GetImage();
                        rtChildren[4].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                        UpdateAmountText(listSeeds[currentPosition].amount, listSeeds[currentPosition].vegetable.itemName);
                    }
                    else
                    {
                        // Any other position has two real neighbours on each side. For example, 6
                        // seeds at position 2 show 0, 1, 2, 3, 4.
                        rtChildren[0].GetComponent<Image>().sprite = listSeeds[currentPosition - 2].GetImage();
                        rtChildren[1].GetComponent<Image>().sprite = listSeeds[currentPosition - 1].GetImage();
                        rtChildren[2].GetComponent<Image>().sprite = listSeeds[currentPosition].GetImage();
                        rtChildren[3].GetComponent<Image>().sprite = listSeeds[currentPosition + 1].GetImage();
                        rtChildren[4].GetComponent<Image>().sprite = listSeeds[currentPosition + 2].GetImage();
                        UpdateAmountText(listSeeds[currentPosition].amount, listSeeds[currentPosition].vegetable.itemName);
                    }
                    
                    GameController.gameControllerBehaviour.soundController.PlayOver();
                }
            }

            // The player is told the new selection only when there are two or more seeds, after
            // the repaint, using the position just written.
            if (listSeeds.Count > 1)
            {
                player.SeedChanged(listSeeds[currentPosition].vegetable);
            }
        }
    }

    /// <summary>
    /// Mirror of Next_Seed. It steps currentPosition down, wrapping from 0 to Count-1, and repaints
    /// with the same layouts. Example with 5 seeds at position 0: the position becomes 4 and the
    /// slots show 2, 3, 4, 0, 1.
    /// </summary>
    public void Previous_Seed(InputAction.CallbackContext obj)
    {
        if (listSeeds !=null)
        {
            if (GameController.currentTime == 0 && gameObject.activeInHierarchy)
            {
                DoAnimationSwitch();
            }

            // Unlike Next_Seed, an empty list also clears nameText here.
            if (listSeeds.Count == 0)
            {
                nameText.text = "";
            }
            else if (listSeeds.Count == 1)
            {
                currentPosition = 0;
                foreach (var child in rtChildren)
                {
                    child.GetComponent<Image>().sprite = listSeeds[0].GetImage();
                }
                
                UpdateAmountText(listSeeds[0].amount, listSeeds[0].vegetable.itemName);
            }
            else if (listSeeds.Count == 2)
            {
                // Two seeds toggle exactly as in Next_Seed, whichever way the wheel turned.
                if (currentPosition == 0)
                {
                    currentPosition = 1;
                    rtChildren[0].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                    rtChildren[1].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                    rtChildren[2].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                    rtChildren[3].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                    rtChildren[4].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                    UpdateAmountText(listSeeds[1].amount, listSeeds[1].vegetable.itemName);
                }
                else
                {
                    currentPosition = 0;
                    rtChildren[0].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                    rtChildren[1].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                    rtChildren[2].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                    rtChildren[3].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                    rtChildren[4].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                    UpdateAmountText(listSeeds[0].amount, listSeeds[0].vegetable.itemName);
                }
                
                GameController.gameControllerBehaviour.soundController.PlayOver();
            }
            else if (listSeeds.Count == 3)
            {
                // Steps down by one and wraps only from 0 to 2. The switch below paints only when
                // the result is 0, 1 or 2.
                if (currentPosition > 0)
                {
                    currentPosition--;
                }
                else
                {
                    currentPosition = listSeeds.Count - 1;
                }

                switch (currentPosition)
                {
                    case 0:
                        rtChildren[0].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                        rtChildren[1].GetComponent<Image>().sprite = listSeeds[2].GetImage();
                        rtChildren[2].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                        rtChildren[3].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                        rtChildren[4].GetComponent<Image>().sprite = listSeeds[2].GetImage();
                        UpdateAmountText(listSeeds[0].amount, listSeeds[0].vegetable.itemName);
                        break;
                    case 1:
                        rtChildren[0].GetComponent<Image>().sprite = listSeeds[2].GetImage();
                        rtChildren[1].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                        rtChildren[2].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                        rtChildren[3].GetComponent<Image>().sprite = listSeeds[2].GetImage();
                        rtChildren[4].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                        UpdateAmountText(listSeeds[1].amount, listSeeds[1].vegetable.itemName);
                        break;
                    case 2:
                        rtChildren[0].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                        rtChildren[1].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                        rtChildren[2].GetComponent<Image>().sprite = listSeeds[2].GetImage();
                        rtChildren[3].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                        rtChildren[4].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                        UpdateAmountText(listSeeds[2].amount, listSeeds[2].vegetable.itemName);
                        break;
                }
                
                GameController.gameControllerBehaviour.soundController.PlayOver();
            }
            else
            {
                // Four or more seeds: step down with a wrap from 0 to Count-1, then the same five
                // layouts as in Next_Seed pick the neighbours.
                if (currentPosition > 0)
                {
                    currentPosition--;
                }
                else
                {
                    currentPosition = listSeeds.Count - 1;
                }

                // For example, 4 seeds at position 0 show 2, 3, 0, 1, 2.
                if (currentPosition == 0)
                {
                    rtChildren[0].GetComponent<Image>().sprite = listSeeds[listSeeds.Count - 2].GetImage();
                    rtChildren[1].GetComponent<Image>().sprite = listSeeds[listSeeds.Count - 1].GetImage();
                    rtChildren[2].GetComponent<Image>().sprite = listSeeds[currentPosition].GetImage();
                    rtChildren[3].GetComponent<Image>().sprite = listSeeds[currentPosition + 1].GetImage();
                    rtChildren[4].GetComponent<Image>().sprite = listSeeds[currentPosition + 2].GetImage();
                    UpdateAmountText(listSeeds[currentPosition].amount, listSeeds[currentPosition].vegetable.itemName);
                }
                else if (currentPosition == 1)
                {
                    rtChildren[0].GetComponent<Image>().sprite = listSeeds[listSeeds.Count - 1].GetImage();
                    rtChildren[1].GetComponent<Image>().sprite = listSeeds[currentPosition - 1].GetImage();
                    rtChildren[2].GetComponent<Image>().sprite = listSeeds[currentPosition].GetImage();
                    rtChildren[3].GetComponent<Image>().sprite = listSeeds[currentPosition + 1].GetImage();
                    rtChildren[4].GetComponent<Image>().sprite = listSeeds[currentPosition + 2].GetImage();
                    UpdateAmountText(listSeeds[currentPosition].amount, listSeeds[currentPosition].vegetable.itemName);
                }
                else if (currentPosition == listSeeds.Count - 1)
                {
                    rtChildren[0].GetComponent<Image>().sprite = listSeeds[currentPosition - 2].GetImage();
                    rtChildren[1].GetComponent<Image>().sprite = listSeeds[currentPosition - 1].GetImage();
                    rtChildren[2].GetComponent<Image>().sprite = listSeeds[currentPosition].GetImage();
                    rtChildren[3].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                    rtChildren[4].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                    UpdateAmountText(listSeeds[currentPosition].amount, listSeeds[currentPosition].vegetable.itemName);
                }
                else if (currentPosition == listSeeds.Count - 2)
                {
                    rtChildren[0].GetComponent<Image>().sprite = listSeeds[currentPosition - 2].GetImage();
                    rtChildren[1].GetComponent<Image>().sprite = listSeeds[currentPosition - 1].GetImage();
                    rtChildren[2].GetComponent<Image>().sprite = listSeeds[currentPosition].GetImage();
                    rtChildren[3].GetComponent<Image>().sprite = listSeeds[currentPosition + 1].GetImage();
                    rtChildren[4].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                    UpdateAmountText(listSeeds[currentPosition].amount, listSeeds[currentPosition].vegetable.itemName);
                }
                else
                {
                    rtChildren[0].GetComponent<Image>().sprite = listSeeds[currentPosition - 2].GetImage();
                    rtChildren[1].GetComponent<Image>().sprite = listSeeds[currentPosition - 1].GetImage();
                    rtChildren[2].GetComponent<Image>().sprite = listSeeds[currentPosition].GetImage();
                    rtChildren[3].GetComponent<Image>().sprite = listSeeds[currentPosition + 1].GetImage();
                    rtChildren[4].GetComponent<Image>().sprite = listSeeds[currentPosition + 2].GetImage();
                    UpdateAmountText(listSeeds[currentPosition].amount, listSeeds[currentPosition].vegetable.itemName);
                }
                
                GameController.gameControllerBehaviour.soundController.PlayOver();
            }

            // Same notification rule as in Next_Seed: the player hears about a change only when
            // there are two or more seeds.
            if (listSeeds.Count > 1)
            {
                player.SeedChanged(listSeeds[currentPosition].vegetable);
            }
        }
    }

    private void OnDisable()
    {
    }

    /// <summary>
    /// Shows the count and the name localized by GameStrings.GetUIString. An amount of 0 clears
    /// both texts and skips the lookup, which is how UpdateSeedContent blanks the display for an
    /// empty list. Any other amount, negative included, is printed as it is.
    /// </summary>
    private void UpdateAmountText(int amount, string nameVegetable ="")
    {
        if (amount == 0)
        {
            amountText.text = "";
            nameText.text = "";
            return;
        }

        amountText.text = amount.ToString();
        nameText.text = GameStrings.GetUIString(nameVegetable);
    }

    /// <summary>
    /// Brings the selector back in step with the inventory. A changed seed count rebuilds listSeeds
    /// and repaints every slot around a pulled-back currentPosition. An unchanged count refreshes
    /// only the texts, so a different set of seeds with the same count keeps the old sprites.
    /// Neither path plays a sound, starts the animation or notifies the player.
    /// </summary>
    public void UpdateSeedContent()
    {
        // Before WaitPopulateSeeds has run, listSeeds and inventory are null and the call does
        // nothing.
        if (listSeeds != null && inventory != null && inventory.itemList != null)
        {
            
            // Counts the seeds without replacing listSeeds yet, so the comparison below is against
            // the list that was last drawn.
            int fullCount = inventory.itemList.FindAll(x => x.itemType == InventoryItem.ItemType.Seed).Count;
            
            if (listSeeds.Count != fullCount)
            {
                listSeeds = inventory.itemList.FindAll(x => x.itemType == InventoryItem.ItemType.Seed);
                if (listSeeds.Count == 0)
                {
                    foreach (var child in rtChildren)
                    {
                        child.GetComponent<Image>().sprite = emptySlot;
                    }
                    // The loop first paints every slot with the empty sprite, then slot 2 gets the
                    // middle variant. In the other order the middle sprite would be overwritten.
                    rtChildren[2].GetComponent<Image>().sprite = emptySlotMiddle;
                    UpdateAmountText(0, "");
                }
                else if (listSeeds.Count == 1)
                {
                    // A single seed pins the position to 0.
                    currentPosition = 0;
                    foreach (var child in rtChildren)
                    {
                        child.GetComponent<Image>().sprite = listSeeds[0].GetImage();
                    }
                    UpdateAmountText(listSeeds[0].amount, listSeeds[0].vegetable.itemName);
                }
                else if (listSeeds.Count == 2)
                {
                    // If the seed at the last position was removed, the position equals the new
                    // Count and steps back one, onto the new last seed. With 3 seeds at position 2
                    // dropping to 2 seeds, the position becomes 1. Only this exact case is
                    // adjusted; a position further out stays as it is, and the else branch below
                    // then draws the seed-1 layout.
                    if (currentPosition == listSeeds.Count)
                    {
                        currentPosition--;
                    }

                    if (currentPosition == 0)
                    {
                        rtChildren[0].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                        rtChildren[1].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                        rtChildren[2].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                        rtChildren[3].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                        rtChildren[4].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                        UpdateAmountText(listSeeds[0].amount, listSeeds[0].vegetable.itemName);
                    }
                    else
                    {
                        rtChildren[0].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                        rtChildren[1].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                        rtChildren[2].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                        rtChildren[3].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                        rtChildren[4].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                        UpdateAmountText(listSeeds[1].amount, listSeeds[1].vegetable.itemName);
                    }
                }
                else if (listSeeds.Count == 3)
                {
                    // Same one-step pull-back. A position still above 2 afterwards matches no
                    // case, and the slots keep their previous sprites.
                    if (currentPosition == listSeeds.Count)
                    {
                        currentPosition--;
                    }

                    switch (currentPosition)
                    {
                        case 0:
                            rtChildren[0].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                            rtChildren[1].GetComponent<Image>().sprite = listSeeds[2].GetImage();
                            rtChildren[2].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                            rtChildren[3].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                            rtChildren[4].GetComponent<Image>().sprite = listSeeds[2].GetImage();
                            UpdateAmountText(listSeeds[0].amount, listSeeds[0].vegetable.itemName);
                            break;
                        case 1:
                            rtChildren[0].GetComponent<Image>().sprite = listSeeds[2].GetImage();
                            rtChildren[1].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                            rtChildren[2].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                            rtChildren[3].GetComponent<Image>().sprite = listSeeds[2].GetImage();
                            rtChildren[4].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                            UpdateAmountText(listSeeds[1].amount, listSeeds[1].vegetable.itemName);
                            break;
                        case 2:
                            rtChildren[0].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                            rtChildren[1].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                            rtChildren[2].GetComponent<Image>().sprite = listSeeds[2].GetImage();
                            rtChildren[3].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                            rtChildren[4].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                            UpdateAmountText(listSeeds[2].amount, listSeeds[2].vegetable.itemName);
                            break;
                    }
                }
                else
                {
                    // Same pull-back for four or more seeds. With 5 seeds at position 4 dropping
                    // to 4 seeds, the position moves to 3 and the last-position layout shows 1, 2,
                    // 3, 0, 1. When the count grows, the position keeps its index.
                    if (currentPosition == listSeeds.Count)
                    {
                        currentPosition--;
                    }

                    if (currentPosition == 0)
                    {
                        rtChildren[0].GetComponent<Image>().sprite = listSeeds[listSeeds.Count - 2].GetImage();
                        rtChildren[1].GetComponent<Image>().sprite = listSeeds[listSeeds.Count - 1].GetImage();
                        rtChildren[2].GetComponent<Image>().sprite = listSeeds[currentPosition].GetImage();
                        rtChildren[3].GetComponent<Image>().sprite = listSeeds[currentPosition + 1].GetImage();
                        rtChildren[4].GetComponent<Image>().sprite = listSeeds[currentPosition + 2].GetImage();
                        UpdateAmountText(listSeeds[currentPosition].amount, listSeeds[currentPosition].vegetable.itemName);
                    }
                    else if (currentPosition == 1)
                    {
                        rtChildren[0].GetComponent<Image>().sprite = listSeeds[listSeeds.Count - 1].GetImage();
                        rtChildren[1].GetComponent<Image>().sprite = listSeeds[currentPosition - 1].GetImage();
                        rtChildren[2].GetComponent<Image>().sprite = listSeeds[currentPosition].GetImage();
                        rtChildren[3].GetComponent<Image>().sprite = listSeeds[currentPosition + 1].GetImage();
                        rtChildren[4].GetComponent<Image>().sprite = listSeeds[currentPosition + 2].GetImage();
                        UpdateAmountText(listSeeds[currentPosition].amount, listSeeds[currentPosition].vegetable.itemName);
                    }
                    else if (currentPosition == listSeeds.Count - 1)
                    {
                        rtChildren[0].GetComponent<Image>().sprite = listSeeds[currentPosition - 2].GetImage();
                        rtChildren[1].GetComponent<Image>().sprite = listSeeds[currentPosition - 1].GetImage();
                        rtChildren[2].GetComponent<Image>().sprite = listSeeds[currentPosition].GetImage();
                        rtChildren[3].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                        rtChildren[4].GetComponent<Image>().sprite = listSeeds[1].GetImage();
                        UpdateAmountText(listSeeds[currentPosition].amount, listSeeds[currentPosition].vegetable.itemName);
                    }
                    else if (currentPosition == listSeeds.Count - 2)
                    {
                        rtChildren[0].GetComponent<Image>().sprite = listSeeds[currentPosition - 2].GetImage();
                        rtChildren[1].GetComponent<Image>().sprite = listSeeds[currentPosition - 1].GetImage();
                        rtChildren[2].GetComponent<Image>().sprite = listSeeds[currentPosition].GetImage();
                        rtChildren[3].GetComponent<Image>().sprite = listSeeds[currentPosition + 1].GetImage();
                        rtChildren[4].GetComponent<Image>().sprite = listSeeds[0].GetImage();
                        UpdateAmountText(listSeeds[currentPosition].amount, listSeeds[currentPosition].vegetable.itemName);
                    }
                    else
                    {
                        rtChildren[0].GetComponent<Image>().sprite = listSeeds[currentPosition - 2].GetImage();
                        rtChildren[1].GetComponent<Image>().sprite = listSeeds[currentPosition - 1].GetImage();
                        rtChildren[2].GetComponent<Image>().sprite = listSeeds[currentPosition].GetImage();
                        rtChildren[3].GetComponent<Image>().sprite = listSeeds[currentPosition + 1].GetImage();
                        rtChildren[4].GetComponent<Image>().sprite = listSeeds[currentPosition + 2].GetImage();
                        UpdateAmountText(listSeeds[currentPosition].amount, listSeeds[currentPosition].vegetable.itemName);
                    }
                }
            }
            else
            {
                // With the same count, the list is rebuilt and only the texts are refreshed from
                // it; the sprites stay as they were.
                listSeeds = inventory.itemList.FindAll(x => x.itemType == InventoryItem.ItemType.Seed);
                // Guards the index, so with an empty list or an out-of-range position the texts
                // are left unchanged.
                if (currentPosition < listSeeds.Count)
                {
                    UpdateAmountText(listSeeds[currentPosition].amount, listSeeds[currentPosition].vegetable.itemName);
                }
            }
        }
    }
    
    /// <summary>
    /// Input callback that turns a scroll value into one step: a positive reading goes to the
    /// previous seed, while zero or a negative reading goes to the next. Input is ignored while
    /// GameController reports control removed from the main player, at night, or within 0.2 seconds
    /// of the last accepted step. The control check uses GameController.player even when this
    /// instance reads the co-op inventory.
    /// </summary>
    public void ChangeSeedWheel(InputAction.CallbackContext obj)
    {
        if (GameController.PlayerHasControlRemoved(GameController.player) || !_canClick ||
            GameController.currentTime == (int)TimePeriod.Night)
        {
            return;
        }

        if (obj.ReadValue<float>() > 0)
        {
            Previous_Seed(obj);
        }
        else
        {
            Next_Seed(obj);
        }
        
        // canClick
        _canClick = false;
        // Re-arms input after 0.2 seconds, which limits scrolling to about five steps per second.
        // Invoke runs on scaled time, so with Time.timeScale at 0 the unlock waits until time
        // resumes.
        Invoke(nameof(DelayCanClick), 0.2f);
        
    }

    /// <summary>
    /// Target of both Invoke calls, from Start and from ChangeSeedWheel; it only sets the flag back
    /// to true.
    /// </summary>
    private void DelayCanClick()
    {
        _canClick = true;
    }
    
}
