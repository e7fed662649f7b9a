/*
 * Turns common bait into a box: each daytime interaction takes the player's bait into a running
 * total kept in the inherited numberOfKills field, and once ten units are in, one CommonBox is
 * spawned near the portal and the total resets. Day changes and loading only set the sprite and
 * icons, interaction is refused while paused or at night, and a short coroutine blocks clicks
 * right after a box appears.
 */
using System;
using System.Collections;
using System.Linq;
using MyBox;
using Player;
using UnityEngine;

public class UndertidePortalConstructible : ConstructibleWorldInstance
{
    private void Start()
    {
        ui_info.constructibleWorldInstance = this;

        // Allows this instance to have a more updated notification regarding daytime
        GameController.OnDaytimeChanged += ChangedDay;
    }
    /// <summary>
    /// OnDaytimeChanged is static, so unsubscribing here stops it from calling this instance after
    /// it is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        GameController.OnDaytimeChanged -= ChangedDay;
    }

    /// <summary>
    /// Does not change canInteractOnThisDay; only unlocking and CanClickDelay set it.
    /// </summary>
    private void ChangedDay(int time)
    {
        
        // Only show ui_info at 0 time (day) to decrease excessive numbers of separate ui_info
        if (time != 0)
        {
            ui_needMaterial.SetActive(false);
            ui_ready.SetActive(false);
            return;
        }

        // if the construction is unlocked
        if(unlocked)
        {
            // activate the ready UI icon
            ui_ready.SetActive(true);
        } else
        {
            PopulatePopupNeedMaterials();

            // activate the warning icon UI
            ui_needMaterial.SetActive(true);
        }
       
    }

    public override void Interact(PlayerController playerDidAction)
    {
        if(GameStateManager.Instance.CurrentGameState == GameState.Pause)
            return;
        
        if(GameController.currentTime == (int)TimePeriod.Night)
            return;
        
        player = playerDidAction;

        // If the construction is unlocked
        if (unlocked)
        {
            // When canInteractOnThisDay is false, nothing happens and no message is shown.
            if (canInteractOnThisDay)
            {
                if (player.inventory.HasCommonBait())
                {
                    // Bait still needed to reach ten; with 4 already offered, 6 more are needed.
                    var missingBait = 10 - numberOfKills;

                    if (player.inventory.HasCommonBaitAmount(missingBait))
                    {
                        // Enough bait: exactly the missing units are taken, one box spawns, then
                        // CanClickDelay(true) zeroes the total and pauses clicks.
                        for (int i = 0; i < missingBait; i++)
                        {
                            player.inventory.UseOneUnitBait(InventoryItem.ResourceType.CommonBait);
                        }
                        InstantiateBoxWorldItem();
                        StartCoroutine(CanClickDelay(true));
                    }
                    else
                    {
                        // Not enough: all the player's bait is taken and added to the total, so 4
                        // offered plus 3 held gives 7 and leaves 3 missing.
                        int amount = player.inventory.GetCommonBaitAmount();

                        for (int i = 0; i < amount; i++)
                        {
                            player.inventory.UseOneUnitBait(InventoryItem.ResourceType.CommonBait);
                        }

                        // Add to amount of bait offered since common bait used
                        numberOfKills += amount;
                        // Cycling the objects off and on makes Unity re-run their OnEnable, so
                        // they can show the new total.
                        ui_ready.SetActive(false);
                        ui_info.gameObject.SetActive(false);
                        ui_ready.SetActive(true);
                        ui_info.gameObject.SetActive(true);
                    }
                }
                else
                {
                    // No bait at all: the no-materials text shows on the HUD of whichever player
                    // acted.
                    if (player.isCoopPlayer)
                    {
                        GameController.HUD_Controller_Coop.EnableNoMaterialsText();
                    }
                    else
                    {
                        GameController.HUD_Controller_Player.EnableNoMaterialsText();
                    }
                }
            }
        } else
        {
            // InteractNotUnlocked may set unlocked; if it did, the portal opens with an empty
            // total and is usable at once.
            InteractNotUnlocked(playerDidAction);
            if (unlocked)
            {
                spriteRenderer.sprite = worldConstruction.constructionDefault;
                canInteractOnThisDay = true;

                // Reset amount of the portal since construction interactions successfully completed
                numberOfKills = 0;
                ui_ready.SetActive(false);
                ui_info.gameObject.SetActive(false);
                ui_ready.SetActive(true);
                ui_info.gameObject.SetActive(true);
            }
        }   

        // It will not be removed from the game 
        EndInteract();
    }

    /// <summary>
    /// Blocks interaction and hides the icons for 0.3 seconds, optionally zeroing the total first;
    /// ui_info returns only if a player has interacted.
    /// </summary>
    public IEnumerator CanClickDelay(bool resetAmount = false)
    {
        canInteractOnThisDay = false;
        ui_ready.SetActive(false);
        ui_info.gameObject.SetActive(false);
        if(resetAmount)
            numberOfKills = 0;
        
        yield return new WaitForSeconds(0.3f);
        canInteractOnThisDay = true;
        ui_ready.SetActive(true);
        if (player != null)
        {
            ui_info.gameObject.SetActive(true);
        }
    }
    
    private void InstantiateBoxWorldItem()
    {
        // The resources database needs a CommonBox entry, since FirstOrDefault otherwise returns
        // null and reading its prefab throws.
        var resource = Instantiate(GameController.databasesController.resourcesDatabase.resources.FirstOrDefault(x => x.resourceType == InventoryItem.ResourceType.CommonBox).resourcePrefab);
        resource.transform.GetChild(0).GetComponent<ItemWorld>().SetItem(1);
        
        // Spawns 3 units above the portal itself, not the player, before the position is
        // randomized.
        var transformPosition = transform.position;
        resource.transform.position = new Vector3(transformPosition.x, transformPosition.y + 3, transformPosition.z);
        RandomizeSpawnPos(resource);
    }
    private void RandomizeSpawnPos(GameObject obj)
    {
        var posX = UnityEngine.Random.Range(obj.transform.localPosition.x - 5f, obj.transform.localPosition.x + 5f);
        var posZ = UnityEngine.Random.Range(obj.transform.localPosition.z - 5f, obj.transform.localPosition.z + 5f);
        obj.transform.localPosition = new Vector3(posX, obj.transform.localPosition.y + 1, posZ);
                
        float horizontalForce = UnityEngine.Random.Range(5000f, 8000f);

        var rb = obj.GetComponent<Rigidbody>();
        rb.AddForce(transform.up * 3000f);

        // Random.Range with ints excludes the upper bound, so this is an even coin flip between
        // left and right.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            rb.AddForce(-transform.right * horizontalForce);    
        }
        else
        {
            rb.AddForce(transform.right * horizontalForce);
        }
        // The same horizontal magnitude also pushes the box backward along the portal's forward
        // axis.
        rb.AddForce(-transform.forward * horizontalForce);
    }

    public override void CompleteDeserialization()
    {
        if (constructibleController.stage == ConstructibleStage.UnderConstruction)
        {
            spriteRenderer.sprite = worldConstruction.underConstruction;
            PopulatePopupNeedMaterials();

            // Shows that it already has been unlocked
            ui_needMaterial.SetActive(true);
        }
        else if (constructibleController.stage == ConstructibleStage.Built)
        {
            spriteRenderer.sprite = worldConstruction.constructionDefault;
            // The ready icon returns only if the saved state still allows interaction today.
            if (canInteractOnThisDay)
            {
                ui_ready.SetActive(true);
            }
        } 
    }
}
