/*
 * One slot in the veggiepedia grid, showing either a vegetable entry or an enemy entry. Unlocked
 * slots are tinted white and get a star until the entry's id is in the save state's seen list.
 * Selecting an unlocked slot for the first time adds the id to that list, asks the controller to
 * refresh its notification markers and hides the star. Every selection then shows the selector and
 * hands the entry to the controller.
 */
using Database.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class SlotVeggiepedia : MonoBehaviour
{

    public Image slotImage;
    public Image bgImage;

    public GameObject selector;
    
    public VeggiepediaController veggiepedia;

    public VegetableDatabaseEntry vegetable;
    public EnemyDatabaseEntry enemy;
    public bool isUnlocked;

    public GameObject star;
   
    /// <summary>
    /// Locked slots keep the tint they already have. The star is only ever turned on here, never
    /// off.
    /// </summary>
    public void Populate(VegetableDatabaseEntry vegetableEntry, bool unlocked)
    {
        vegetable = vegetableEntry;
        slotImage.sprite = vegetable.inventoryImage;
        isUnlocked = unlocked;
        if (unlocked)
        {
            slotImage.color = Color.white;

            if (!SaveStateBehaviour.instance.gameStateSave.listVeggiesSeenInVeggiepedia.Contains(vegetableEntry.itemID))
            {
                star.SetActive(true);
            }
        }
    }

    public void Populate(EnemyDatabaseEntry enemyEntry, bool unlocked)
    {
        enemy = enemyEntry;
        slotImage.sprite = enemy.veggiepediaSprite;
        isUnlocked = unlocked;
        if (unlocked)
        {
            slotImage.color = Color.white;

            if (!SaveStateBehaviour.instance.gameStateSave.listEnemiesSeenInVeggiepedia.Contains(enemyEntry.id))
            {
                star.SetActive(true);
            }
        }
    }

    /// <summary>
    /// The vegetable reference is tested first, so a slot holding both entries acts as a vegetable.
    /// </summary>
    public void SelectThisSlot()
    {
        if (vegetable)
        {
            if (isUnlocked)
            {
                if(!SaveStateBehaviour.instance.gameStateSave.listVeggiesSeenInVeggiepedia.Contains(vegetable.itemID))
                {
                    SaveStateBehaviour.instance.gameStateSave.listVeggiesSeenInVeggiepedia.Add(vegetable.itemID);
                    veggiepedia.CheckMarkersNotifs();
                    star.SetActive(false);
                }
                
            }
            // Locked slots can still be selected and passed to the controller, with isUnlocked
            // false.
            selector.SetActive(true);
            veggiepedia.SelectSlot(vegetable, isUnlocked, this);
        }
        else if(enemy)
        {
            if (isUnlocked)
            {
                if(!SaveStateBehaviour.instance.gameStateSave.listEnemiesSeenInVeggiepedia.Contains(enemy.id))
                {
                    SaveStateBehaviour.instance.gameStateSave.listEnemiesSeenInVeggiepedia.Add(enemy.id);
                    veggiepedia.CheckMarkersNotifs();
                    star.SetActive(false);
                }
                
            }
            selector.SetActive(true);
            veggiepedia.SelectSlot(enemy, isUnlocked, this);
        }
    }

    /// <summary>
    /// Hides only this slot's selector; the controller is not notified.
    /// </summary>
    public void DeselectThisSlot()
    {
        selector.SetActive(false);
    }
}
