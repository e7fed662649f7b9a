/*
 * Drives one on-screen pickup notification: PopulateInfo or PopulateInfoVeggiepedia fills in the
 * icon and name, and enabling starts a timer. After 5 s the timer sets the Animator's Hide flag,
 * and 2 s later it removes the notification from the HUD_Controller's listCurrentItems and
 * destroys it. IncreaseAmount restarts that timer through ExtendTime when more of the same item
 * arrives, and DestroyNow skips straight to the hide step. Every wait uses real time, so the
 * timings hold even while Time.timeScale is zero. A populate call must come before the timer ends,
 * because the final removal reads the stored HUD_Controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ItemNotification : MonoBehaviour
{
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI amountText;
    public TextMeshProUGUI collectedText;

    public Image itemImage;
    public InventoryItem item;

    //////////// LISTA DE ATRIBUTOS PARA VERIFICAR OS OS ITENS SEREM GRAVADOS NA VEGGIEPEDIA ////////////
    public Sprite veggiepediaSprite;
    public Color veggiepediaColor;

    private HUD_Controller hud_Controller;
    /// <summary>
    /// Handle of the timer coroutine currently counting down to the hide step, kept so it can be
    /// stopped before a new one starts.
    /// </summary>
    private Coroutine destroy;

    public bool destroyThisNow;
    public bool isAlreadyHiding;

    private int amount;

    public Animator animatorAmount;

    /// <summary>
    /// Unscaled time at which the 5 s timer began; ExtendTime measures from it and does not reset
    /// it.
    /// </summary>
    private float timeStarted;

    public void PopulateInfo(InventoryItem item, HUD_Controller hud_Controller)
    {
        this.item = item;
        this.hud_Controller = hud_Controller;

        itemImage.sprite = item.GetImage();

        // Resource and bait types without a case here leave nameText as it was.
        if(item.itemType == InventoryItem.ItemType.Resource)
        {
            if(item.resourceType == InventoryItem.ResourceType.Water)
            {
                nameText.text = GameStrings.GetUIString("WaterItem");
            }
            else if (item.resourceType == InventoryItem.ResourceType.Wood)
            {
                nameText.text = GameStrings.GetUIString("WoodItem");
            }
            else if (item.resourceType == InventoryItem.ResourceType.Stone)
            {
                nameText.text = GameStrings.GetUIString("StoneItem");
            }
            else if (item.resourceType == InventoryItem.ResourceType.Plank)
            {
                nameText.text = GameStrings.GetUIString("PlankItem");
            }
            else if (item.resourceType == InventoryItem.ResourceType.SoulPlank)
            {
                nameText.text = GameStrings.GetUIString("SoulPlankItem");
            }
            else if (item.resourceType == InventoryItem.ResourceType.Brick)
            {
                nameText.text = GameStrings.GetUIString("BrickItem");
            }
            else if (item.resourceType == InventoryItem.ResourceType.SoulBrick)
            {
                nameText.text = GameStrings.GetUIString("SoulBrickItem");
            }
            else if (item.resourceType == InventoryItem.ResourceType.SoulDust)
            {
                nameText.text = GameStrings.GetUIString("SoulDustItem");
            }
            else if (item.resourceType == InventoryItem.ResourceType.SoulScrap)
            {
                nameText.text = GameStrings.GetUIString("SoulScrapItem");
            }
        }
        else if(item.itemType == InventoryItem.ItemType.Vegetable)
        {
            nameText.text = GameStrings.GetUIString(item.vegetable.itemName);
        }
        else if (item.itemType == InventoryItem.ItemType.Seed)
        {
            // Seed labels use the vegetable's itemName with "Seed" appended as the string key, so
            // an itemName X is looked up as XSeed.
            nameText.text = GameStrings.GetUIString(item.vegetable.itemName + "Seed");
        }
        else if (item.itemType == InventoryItem.ItemType.Currency)
        {
            nameText.text = GameStrings.GetUIString("CurrencyItem");
        }
        else if (item.itemType == InventoryItem.ItemType.DarkCrystal)
        {
            nameText.text = GameStrings.GetUIString("DarkCrystalItem");
        }
        else if (item.itemType == InventoryItem.ItemType.Bait)
        {
            if(item.resourceType == InventoryItem.ResourceType.CommonBait)
            {
                nameText.text = GameStrings.GetUIString("BaitItemCommon");
            }
            else if (item.resourceType == InventoryItem.ResourceType.UncommonBait)
            {
                nameText.text = GameStrings.GetUIString("BaitItemUncommon");
            }
            else if (item.resourceType == InventoryItem.ResourceType.RareBait)
            {
                nameText.text = GameStrings.GetUIString("BaitItemRare");
            }
        }
        else if(item.itemType == InventoryItem.ItemType.LootBox)
        {
            nameText.text = item.GetName();
        }
        else if (item.itemType == InventoryItem.ItemType.CarnivalInvitation)
        {
            nameText.text = item.GetName();
        }
        else if (item.itemType == InventoryItem.ItemType.CarnivalBox || item.itemType == InventoryItem.ItemType.CarnivalBossBox)
        {
            nameText.text = item.GetName();
        }
        else if (item.itemType == InventoryItem.ItemType.CarnivalTicket)
        {
            nameText.text = item.GetName();
        }

        amount = item.amount;

        // The amount is shown only when it is above 1.
        if(amount > 1)
        {
            amountText.text = "x" + amount.ToString();
            // The blink flag is set here and cleared 0.1 s later by TurnOffBlink, so it gives a
            // single short flash.
            animatorAmount.SetBool("Blink", true);
            StartCoroutine(TurnOffBlink());
        }
    }

    public void PopulateInfoVeggiepedia(HUD_Controller hud_Controller)
    {
        // No inventory item is attached; only the sprite, colour and fixed text set up for the
        // Veggiepedia are shown.
        this.item = null;

        this.hud_Controller = hud_Controller;

        itemImage.sprite = veggiepediaSprite;

        nameText.text = GameStrings.GetUIString("HUD_NewEntryinVeggiepedia");
        nameText.color = veggiepediaColor;
    }

    private void OnEnable()
    {
        // Stops a timer left over from an earlier enable so that only one countdown runs.
        if (destroy != null)
        {
            StopCoroutine(destroy);
        }

        destroy = StartCoroutine(DestroyThis());
    }

    IEnumerator DestroyThis()
    {
        timeStarted = Time.unscaledTime;

        yield return new WaitForSecondsRealtime(5f);

        GetComponent<Animator>().SetBool("Hide", true);
        isAlreadyHiding = true;

        yield return new WaitForSecondsRealtime(2f);

        DestroyThisNow();
    }

    /// <summary>
    /// The notification leaves the HUD list before it is destroyed, so the list holds no destroyed
    /// entry.
    /// </summary>
    private void DestroyThisNow()
    {
        hud_Controller.listCurrentItems.Remove(this);
        Destroy(gameObject);
    }

    /// <summary>
    /// Starts the hide animation at once and destroys the notification after its 2 s; callers must
    /// run it with StartCoroutine.
    /// </summary>
    public IEnumerator DestroyNow()
    {
        if (destroy != null)
        {
            StopCoroutine(destroy);
        }

        GetComponent<Animator>().SetBool("Hide", true);
        isAlreadyHiding = true;

        yield return new WaitForSecondsRealtime(2f);

        DestroyThisNow();
    }

    public void IncreaseAmount(int value)
    {
        amount = amount + value;

        animatorAmount.SetBool("Blink", true);

        // StartCoroutine runs ExtendTime up to its first yield before this assignment happens, so
        // inside ExtendTime destroy still holds the previous timer, which is the one it stops;
        // afterwards destroy points at the new timer.
        destroy = StartCoroutine(ExtendTime());

        amountText.text = "x" + amount.ToString();
    }

    public IEnumerator ExtendTime()
    {
        if (destroy != null)
        {
            StopCoroutine(destroy);
        }

        // Example: if 2 s have passed since timeStarted, the waits below total 0.1 + 3 s, so
        // hiding starts about 5.1 s after the notification appeared; after 4 s they total 0.1 + 5
        // s, about 9.1 s.
        float timePassed = Time.unscaledTime - timeStarted;

        yield return new WaitForSecondsRealtime(0.1f);

        animatorAmount.SetBool("Blink", false);


        if(timePassed > 3)
        {
            yield return new WaitForSecondsRealtime(5f);
        }
        else {
            yield return new WaitForSecondsRealtime(5f - timePassed);
        }
        


        Animator animator = GetComponent<Animator>();
        animator.SetBool("Hide", true);
        isAlreadyHiding = true;

        yield return new WaitForSecondsRealtime(2f);

        DestroyThisNow();
    }

    public IEnumerator TurnOffBlink()
    {
        yield return new WaitForSecondsRealtime(0.1f);
        animatorAmount.SetBool("Blink", false);
    }

    /// <summary>
    /// Disabling the notification destroys its GameObject directly, without the hide animation.
    /// </summary>
    private void OnDisable()
    {
        Destroy(gameObject);
    }
}
