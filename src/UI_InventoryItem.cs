/*
 * Backs one inventory slot in the UI. Pointer events tell the owning UI_Inventory which slot is
 * hovered, and the consume and drop actions work on the inventory behind that UI_Inventory.
 * uiInventory is hidden from the inspector and must be set before any of these run. Each action
 * returns early for an empty slot, where currentItem is null.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class UI_InventoryItem : MonoBehaviour
{
    //==================== SINGLETON ========================
    public static UI_InventoryItem Instance { get; private set; }
    //==================== SINGLETON ========================

    public InventoryItem currentItem;
    public Image slot_image;
    public TextMeshProUGUI amountText;

    [HideInInspector]
    public UI_Inventory uiInventory;

    public GameObject over;

    private void Awake()
    {
        // Each slot overwrites Instance in Awake, so it refers to whichever slot woke last.
        Instance = this;
    }

    public void ConsumeVegetableEvent()
    {
        if (currentItem == null)
        {
            return;
        }

        // Builds a one-unit request carrying the slot's type and vegetable; resourceType is copied
        // only for loot boxes, carnival invitations and carnival boxes.
        InventoryItem item = new InventoryItem();
        item.amount = 1;

        item.itemType = currentItem.itemType;
        item.vegetable = currentItem.vegetable;

        if (currentItem.itemType == InventoryItem.ItemType.Vegetable)
        {
            GameController.gameControllerBehaviour.soundController.PlayConsume();
        }
        else if (currentItem.itemType == InventoryItem.ItemType.LootBox)
        {
            item.resourceType = currentItem.resourceType;
            GameController.gameControllerBehaviour.soundController.PlayCompleteAction();
        }
        else if (currentItem.itemType == InventoryItem.ItemType.CarnivalInvitation)
        {
            item.resourceType = currentItem.resourceType;
        }
        else if (currentItem.itemType == InventoryItem.ItemType.CarnivalBox)
        {
            item.resourceType = currentItem.resourceType;
        }
        else
        {
            // Other types show the cannot-consume message on the HUD of whichever player owns this
            // inventory; UseItem below is still called for them.
            if (GameController.player == uiInventory.inventory.playerAssociated)
            {
                GameController.HUD_Controller_Player.EnableCantConsumeText();
            }
            else
            {
                GameController.HUD_Controller_Coop.EnableCantConsumeText();
            }
        }
        
        uiInventory.inventory.UseItem(item);
        uiInventory.DisableOverInventory();
    }

    public void OnPointerEnterEvent()
    {
        if(currentItem == null)
        {
            return;
        }

        uiInventory.currentOveringItem = this;
        // Closes any open hover panel first, then reopens it for this slot only while the
        // inventory is active in the hierarchy.
        uiInventory.DisableOverInventory();

        if (uiInventory.gameObject.activeInHierarchy)
        {
            uiInventory.EnableOverInventory(this);
        }
    }

    public void OnPointerExitEvent()
    {
        if(currentItem == null)
        {
            return;
        }

        uiInventory.currentOveringItem = null;
        uiInventory.DisableOverInventory();
    }

    public void DropThisItem()
    {
        if (currentItem == null)
        {
            return;
        }

        if (currentItem.itemType == InventoryItem.ItemType.Vegetable)
        {
            uiInventory.inventory.RemoveVegetableAmount(currentItem.vegetable, 1);
        }
        else if (currentItem.itemType == InventoryItem.ItemType.Seed)
        {
            uiInventory.inventory.RemoveSeedAmount(currentItem.vegetable, 1);
            uiInventory.inventory.playerAssociated.seedContent_Controller.UpdateSeedContent();
        }
        else
        {
            // Items that are neither vegetables nor seeds are removed by itemType and resourceType
            // with an amount of 1.
            uiInventory.inventory.RemoveItem(new InventoryItem { itemType = currentItem.itemType, resourceType = currentItem.resourceType, amount = 1 });
        }

        // The dropped item is spawned at the owning player's position.
        GameController.gameControllerBehaviour.InstantiateInventoryItem(currentItem, uiInventory.inventory.playerAssociated.transform.position);
    }

    private void OnDisable()
    {
        // When the slot is disabled, its clickable component gets a pointer-exit call with null
        // event data, as if the pointer had left.
        UIElement_Clickable uIElement_Clickable = GetComponent<UIElement_Clickable>();

        if (uIElement_Clickable)
        {
            uIElement_Clickable.OnPointerExit(null);
        }
    }
}
