/*
 * A harvestable world object, such as a bush, tree, rock or prop, that hands out item drops to
 * players and reacts to GameController's daytime changes. Players collect through StartInteract,
 * InteractAction and EndInteract: each successful collection spends energy, raises interactAmount
 * toward maxDrops, spawns item copies and sometimes bait, and updates the information canvas and
 * glow orb. A daytime change to time 0 resets the count, while other values shrink spawnable
 * resources and roll the night glow. Touching the trigger wiggles the object, and trees and rocks
 * may drop wood or stone once. GetResourceSourceSerializable and DeserializeResourceSource carry
 * the drop counters and active state to and from a ResourceSourceSerializable.
 */
using Enemies;
using Player;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ResourceSource : InteractableSlot
{
    private Animator animator;
    public bool dontRotate = false;
    public bool isStarterPermanentBush;

    /// <summary>
    /// Number of collections allowed until the next time-0 reset; 0 disables StartInteract,
    /// EndInteract, InteractAction and the canvas in the base TriggerEnter.
    /// </summary>
    public int maxDrops = 2;
    public int amountPerDrop = 1;
    /// <summary>
    /// Collections made since the last reset; equality with maxDrops means depleted and drives the
    /// glow orb and the cost display.
    /// </summary>
    public int interactAmount;
    public bool isSpawnableResource;
    public bool interactIsFree;

    public GameObject seedDropPrefab;
    public GameObject informationCanvas;
    public SpriteRenderer spriteOfObject;

    public GameObject spawnPoint;
    public PlayerController playerTrigger;
    UI_ResourcesInformation ui_info;
    /// <summary>
    /// Set by InteractAction; the base TriggerExit stops it before hiding the canvas.
    /// </summary>
    public Coroutine hideHoverInformationCoroutine;
    public GameObject nightGlow;
    public bool permanentActivated = false;

    public bool isTree = false;
    public bool isRock = false;

    public bool isNotInteractableProp = false;
    public GameObject wood;
    public GameObject stone;
    /// <summary>
    /// Set on the first successful wood or stone roll and never cleared here, so each instance
    /// drops at most once.
    /// </summary>
    bool _alreadySpawned = false;

    public GameObject prefabCommonBaitDrop;
    public GameObject prefabUncommonBaitDrop;
    public GameObject prefabRareBaitDrop;
    public PlayerController playerDoingAction;
    private void OnEnable()
    {
        // A random normalized start time between 0 and 1 keeps neighbouring bushes from waving in
        // sync.
        gameObject.GetComponent<Animator>().Play("BushSlowWaving", -1, Random.Range(0, 1f));
        if (informationCanvas)
        {
            ui_info = informationCanvas.GetComponent<UI_ResourcesInformation>();
        }
        // Points the inherited field at this object so the base TriggerEnter and TriggerExit drive
        // this resource's own canvas.
        resourceSource = this;
        animator = GetComponent<Animator>();
        if (isSpawnableResource)
        {
            if (spriteOfObject && !dontRotate)
            {
                // Random.Range(0, 2) yields 0 or 1, so about half the spawns are mirrored by a
                // 180° turn about Y.
                if (Random.Range(0, 2) == 0)
                {
                    spriteOfObject.transform.parent.localRotation = Quaternion.Euler(0, 0, 0f);
                }
                else
                {
                    spriteOfObject.transform.parent.localRotation = Quaternion.Euler(0f, 180f, 0f);
                }
            }
            // Coroutines cannot be started on an inactive object, so Grow is only begun when the
            // object is active in the hierarchy.
            if (gameObject.activeInHierarchy)
                StartCoroutine(Grow());

            // The glow orb shows only while drops remain, e.g. 1 of 2 used keeps it on, 2 of 2
            // hides it.
            glowOrbYellow.SetActive(!(interactAmount == maxDrops));
        }
        else
        {
            // Requires a first child that has its own first child; GetChild throws if either is
            // missing. The sprite is looked up here instead of being assigned.
            Transform grandChild = transform.GetChild(0).GetChild(0);

            if(grandChild)
            {
                spriteOfObject = grandChild.GetComponent<SpriteRenderer>();
            }

            if (spriteOfObject && !dontRotate)
            {
                if (Random.Range(0, 2) == 0)
                {
                    spriteOfObject.transform.parent.localRotation = Quaternion.Euler(0f, 0f, 0f);
                }
                else
                {
                    spriteOfObject.transform.parent.localRotation = Quaternion.Euler(0f, 180f, 0f);
                }
            }
        }
    }
    private void Start()
    {
        // Subscribed in Start and removed only in OnDestroy, so a deactivated resource still
        // receives daytime changes, which is why Shrink checks activeInHierarchy.
        GameController.OnDaytimeChanged += OnDaytimeChanged;
        if (informationCanvas)
        {
            ui_info = informationCanvas.GetComponent<UI_ResourcesInformation>();
            // Back-reference so the information UI can reach this resource.
            ui_info.resourceSource = this;
        }
    }
    private void OnDestroy()
    {
        GameController.OnDaytimeChanged -= OnDaytimeChanged;
    }

    void OnDaytimeChanged(int time)
    {
        if (time == 0)
        {
            // Starter bushes last only through day 1. Destroy takes effect at the end of the
            // frame, so the reset below still runs on this object.
            if (isStarterPermanentBush && GameController.currentDay > 1)
            {
                transform.parent.GetComponent<ResourceArea>().resources.Remove(this);

                Destroy(gameObject);
            }

            // Captured before the reset so the cost is re-enabled only when coming back from
            // depleted, e.g. 2 of 2 used becomes 0 and EnableCost runs, while 1 of 2 becomes 0
            // with no call.
            bool wasDepleted = interactAmount == maxDrops;
            interactAmount = 0;
            if (ui_info && wasDepleted)
            {
                ui_info.EnableCost();
            }

            if (isSpawnableResource)
            {
                glowOrbYellow.SetActive(!(interactAmount == maxDrops));
            }


            if (GameController.currentBiome.type == BiomeType.GlowbugForest && nightGlow != null)
            {
                nightGlow.SetActive(false);
            }
        }
        else
        {
            if (isSpawnableResource)
            {
                // Shrink ends by deactivating the object; it comes back through OnEnable, which
                // grows and re-mirrors it.
                if (gameObject.activeInHierarchy)
                    StartCoroutine(Shrink());
            }
            if (GameController.currentBiome.type == BiomeType.GlowbugForest)
            {
                if (nightGlow == null) return;

                if (permanentActivated)
                {
                    nightGlow.SetActive(true);
                    return;
                }

                // Random.Range(1, 100) returns 1–99, so 25 of 99 values (about 25%) light the
                // glow; permanentActivated skips the roll.
                int chance = Random.Range(1, 100);
                nightGlow.SetActive(chance < 26);
            }
        }

    }

    IEnumerator Grow()
    {
        // Grow is held for only 0.1 s as a one-shot trigger, and Shrink is cleared so the two
        // states never hold together.
        animator.SetBool("Grow", true);
        animator.SetBool("Shrink", false);
        yield return new WaitForSeconds(.1f);
        animator.SetBool("Grow", false);
    }

    IEnumerator Shrink()
    {
        animator.SetBool("Shrink", true);
        animator.SetBool("isWiggling", false);
        animator.SetBool("isInteracting", false);
        // All other animation flags are cleared so the shrink state is not overridden; the object
        // then waits 1 s for the animation before deactivating.
        animator.SetBool("Grow", false);

        yield return new WaitForSeconds(.1f);
        animator.SetBool("Shrink", false);
        yield return new WaitForSeconds(1);
        gameObject.SetActive(false);

    }

    public override void StartInteract(PlayerController playerController)
    {
        if (maxDrops == 0)
        {
            return;
        }
        base.StartInteract(playerController);

        // Recorded so the base TriggerExit ignores other players leaving while this one is acting.
        playerDoingAction = playerController;
        animator.SetBool("isInteracting", true);
        if(ui_info)
        ui_info.StartHoldAnimation(false);
    }
    public override void EndInteract()
    {
        if (maxDrops == 0)
        {
            return;
        }
        base.EndInteract();
        playerDoingAction = null;
        animator.SetBool("isInteracting", false);

        // Trees, rocks and props have no hold animation to cancel.
        if(isTree || isRock || isNotInteractableProp)
        {
            return;
        }

            if (ui_info)
        ui_info.CancelHoldAnimation(false);
    }

    public void InteractAction(PlayerController playerDidAction)
    {
        if (maxDrops == 0)
        {
            return;
        }
        base.Interact(playerDidAction);
        // Each successful call uses one of maxDrops; once all are used only the no-more-drops text
        // is shown.
        if (interactAmount < maxDrops)
        {
            PlayerActions playerAction = PlayerActions.InteractToCollectResource;
            // Free collection uses a separate action type for both the energy check and the thirst
            // cost.
            if (interactIsFree)
            {
                playerAction = PlayerActions.CollectResourceWithNoCost;
            }

            if (playerDidAction.PlayerHasEnoughEnergy(playerAction))
            {
                playerDidAction.ConsumeThirstOnAction(playerAction, transform.position);

                ItemWorld iw = seedDropPrefab.transform.GetChild(0).GetComponent<ItemWorld>();

                // Water droplet prefabs count toward CollectWater; other prefabs count toward
                // GatherSeedFromBush unless their item is a berry.
                if (!seedDropPrefab.GetComponent<WaterDroplet>())
                {
                    if (iw && !iw.vegetableDatabaseEntry.isABerry)
                    {
                        GameController.PlayerDidAnAction(MissionActionType.GatherSeedFromBush, playerDidAction);
                    }
                }
                else
                {
                    GameController.PlayerDidAnAction(MissionActionType.CollectWater, playerDidAction, (iw.vegetableDatabaseEntry != null) ? iw.vegetableDatabaseEntry : null);
                }


                // Counted before spawning and before DisableCost, so the collection that reaches
                // maxDrops hides the cost at once.
                interactAmount += 1;
                SpawnDroppableItem();
                animator.SetBool("isInteracting", false);

                if (ui_info && interactAmount == maxDrops)
                {
                    ui_info.DisableCost();
                }


            }
            else if (playerDidAction.isCoopPlayer)
            {
                GameController.HUD_Controller_Coop.EnableTooHungryText();
            }
            else
            {
                GameController.HUD_Controller_Player.EnableTooHungryText();
            }

            // Checked outside the energy branch, but interactAmount only changes inside it.
            if(interactAmount == maxDrops)
            {
                glowOrbYellow.SetActive(false);
            }

            // Runs whether or not the player had enough energy; the tutorial id depends only on
            // interactIsFree.
            if(interactIsFree)
            {
                GameController.StartTutorialIfNeeded(13);
            }
            else
            {
                GameController.StartTutorialIfNeeded(1);
            }
            

        }
        else
        {
            if(playerDidAction.isCoopPlayer)
            {
                GameController.HUD_Controller_Coop.EnableNoMoreDropsText();
            }
            else
            {
                GameController.HUD_Controller_Player.EnableNoMoreDropsText();
            }
        }

        // Restarted on every call past the maxDrops check, turning the canvas off for 0.1 s to
        // refresh it.
        hideHoverInformationCoroutine = StartCoroutine(HideHoverInformation());
    }

    IEnumerator HideHoverInformation()
    {
        informationCanvas.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        informationCanvas.SetActive(true);

    }

    private void SpawnDroppableItem()
    {
        // Copies to spawn: amountPerDrop, plus the permanent boon for berries, e.g. 1 + 2 = 3.
        // Water droplets replace this with amountPerDrop plus the dropling modifier, so no berry
        // bonus applies to them.
        int drop = amountPerDrop;

        ItemWorld iw = seedDropPrefab.transform.GetChild(0).GetComponent<ItemWorld>();
        if (iw != null && iw.vegetableDatabaseEntry != null && iw.vegetableDatabaseEntry.isABerry)
        {
            drop += (int)GameController.GetPermanentBoonValue(BuffModifierType.Perm_CrowberriesDropped);
        }

        if (seedDropPrefab.GetComponent<WaterDroplet>())
        {
            drop = amountPerDrop + (int)GameController.droplingSpawnFromPlantModifier;
        }

        for (int i = 0; i < drop; i++)
        {
            GameObject obj = Instantiate(seedDropPrefab);

            // Each spawned copy carries an amount of 1; the total comes from the loop count.
            obj.transform.GetChild(0).GetComponent<ItemWorld>().SetItem(1);
            obj.transform.position = spawnPoint.transform.position;

            GameController.RandomizeSpawnPosWithRandomDirectionFromBushes(obj, this.gameObject);

        }

        if(WillDropBait())
        {
            // Random.Range(1, 3) on ints gives 1 or 2 baits, before the global bait modifier is
            // added.
            int baitAmount = Random.Range(1, 3);
            baitAmount += (int)GameController.increaseDropBaitsModifier;

            for(int i = 0; i < baitAmount; i++)
            {
                // GetRandomItem only returns 0, 1 or 2, so one of the three prefabs is always
                // chosen.
                int rarity = GetRandomItem();

                GameObject obj = null;

                if (rarity == 0)
                {
                    obj = Instantiate(prefabCommonBaitDrop);
                }
                if (rarity == 1)
                {
                    obj = Instantiate(prefabUncommonBaitDrop);
                }
                if (rarity == 2)
                {
                    obj = Instantiate(prefabRareBaitDrop);
                }


                ItemWorld item = obj.transform.GetChild(0).GetComponent<ItemWorld>();

                item.itemType = InventoryItem.ItemType.Bait;

                if (rarity == 0)
                {
                    item.resourceType = InventoryItem.ResourceType.CommonBait;
                }
                if(rarity == 1)
                {
                    item.resourceType = InventoryItem.ResourceType.UncommonBait;
                }
                if(rarity == 2)
                {
                    item.resourceType = InventoryItem.ResourceType.RareBait;
                }
                item.SetItem(1);


                // Baits start 3 units above the resource's own position, not at spawnPoint.
                obj.transform.position = new Vector3(transform.position.x, transform.position.y + 3, transform.position.z);
                GameController.RandomizeSpawnPosWithRandomDirectionFromBushes(obj, this.gameObject);
            }
        }

        
    }

    /// <summary>
    /// Weighted roll over {11, 1}: a number in 0–12 is walked through the weights, subtracting each
    /// one it exceeds. Example: 11.5 passes 11, leaves 0.5, lands on the second weight, so bait
    /// drops; that covers about 1 in 12 rolls.
    /// </summary>
    public bool WillDropBait()
    {
        var list = new List<int> { 11, 1 };

        int total = 0;
        foreach(int it in list)
        {
            total+=it;
        }

        float number = Random.Range(0f, total);

        foreach (int i in list)
        {
            if (i >= number)
            {
                if (list.IndexOf(i) == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
                number -= i;
        }

        // Reached only if the number exceeded the summed weights.
        throw new System.Exception("Reward generation failed!");
    }

    /// <summary>
    /// Same walk over {50, 8, 1}, total 59, returning the index as rarity: 0 about 50/59, 1 about
    /// 8/59, 2 about 1/59. Example: 55 passes 50, leaves 5, which fits within 8, giving 1. Distinct
    /// weights keep IndexOf unambiguous.
    /// </summary>
    public int GetRandomItem()
    {
        var list = new List<int> { 50, 8, 1 };

        int total = 0;
        foreach (int it in list)
        {
            total += it;
        }

        float number = Random.Range(0f, total);

        foreach (int i in list)
        {
            if (i >= number)
            {
                return list.IndexOf(i);
            }
            else
                number -= i;
        }

        throw new System.Exception("Reward generation failed!");
    }

    /// <summary>
    /// Pushes a spawned rigidbody up with 16000, backward along spawnPoint with 6000–9000 and
    /// sideways with up to ±5000; obj must have a Rigidbody.
    /// </summary>
    private void RandomizeSpawnPos(GameObject obj)
    {
        float randomPos = Random.Range(-5000f, 5000f);
        float forwardForce = Random.Range(6000f, 9000f);

        Rigidbody seedRb = obj.GetComponent<Rigidbody>();
        seedRb.AddForce(spawnPoint.transform.up * 16000);
        seedRb.AddForce(-spawnPoint.transform.forward * forwardForce);
        seedRb.AddForce(-spawnPoint.transform.right * randomPos);

    }

    private void OnTriggerEnter(Collider other)
    {
        // A root attack only plays the destroy animation; no wiggle or drop follows.
        RootAttackCollider rootAttack = other.GetComponent<RootAttackCollider>();

        if(rootAttack != null)
        {
            animator.SetBool("Destroy", true);
            return;
        }

        PlayerController pc = other.GetComponent<PlayerController>();
        Enemy enemy = other.GetComponent<Enemy>();

        if (pc == null && enemy == null)
        {
            return;
        }
        // Only these three bosses flatten the resource; other enemies just wiggle it like a player
        // does.
        if (enemy != null && enemy.enemyInformation.boss)
        {
            if (enemy.enemyInformation.bossName == Database.Scripts.Boss.Bugbug || enemy.enemyInformation.bossName == Database.Scripts.Boss.HogRider || enemy.enemyInformation.bossName == Database.Scripts.Boss.Sandrhino)
            {
                animator.SetBool("Destroy", true);
                return;
            }
        }

        StartWiggling();

        // Random.Range(1, 101) returns 1–100, so values 1–10 give a 10% chance.
        if (Random.Range(1, 101) < 11 && !_alreadySpawned)
        {
            _alreadySpawned = true;

            // One wood or stone plus the global resource modifier, spawned 3 units back on x and
            // z.
            int drops = 1 + (int)GameController.increaseDropResourcesModifier;

            if (isTree)
            {
                for (int i = 0; i < drops; i++)
                {
                    GameObject obj = Instantiate(wood, this.transform.position - new Vector3(3, 0, 3), Quaternion.identity);
                    obj.transform.GetChild(0).GetComponent<ItemWorld>().SetItem(1);
                }
                // Returning here means a resource flagged as both tree and rock drops only wood.
                return;
            }

            if(isRock)
            {
                for (int i = 0; i < drops; i++)
                {
                    GameObject obj = Instantiate(stone, this.transform.position - new Vector3(3, 0, 3), Quaternion.identity);
                    obj.transform.GetChild(0).GetComponent<ItemWorld>().SetItem(1);
                }
            }

        }
    }
    public void StartWiggling()
    {
        animator.SetBool("isWiggling", true);

        // Each wiggle starts its own 0.5 s reset coroutine; overlapping ones just clear the flag
        // again.
        StartCoroutine(WaitToStopAnimation());
    }

    IEnumerator WaitToStopAnimation()
    {
        yield return new WaitForSeconds(0.5f);
        animator.SetBool("isWiggling", false);
    }

    public void ShowInformationCanvas()
    {
        // When UI is globally hidden the canvas is not shown; hiding is never blocked.
        if(!GameController.showUI)
        {
            return;
        }
        informationCanvas.SetActive(true);

    }
    public void HideInformationCanvas()
    {
        informationCanvas.SetActive(false);
    }

    public GameObject glowOrbYellow;

    public ResourceSourceSerializable GetResourceSourceSerializable(int listPosition)
    {
        // listPosition is the caller's index and is stored as given.
        return new ResourceSourceSerializable
        {
            listPosition = listPosition,
            isActive = this.gameObject.activeInHierarchy,
            maxDrops = this.maxDrops,
            amountPerDrop = this.amountPerDrop,
            interactAmount = this.interactAmount
        };
    }
    public void DeserializeResourceSource(ResourceSourceSerializable serializableResource)
    {

        // Activating here may run OnEnable before the counters below are assigned; the glow orb
        // state it sets is overwritten below when ui_info exists.
        this.gameObject.SetActive(serializableResource.isActive);
        this.maxDrops = serializableResource.maxDrops;
        this.amountPerDrop = serializableResource.amountPerDrop;
        this.interactAmount = serializableResource.interactAmount;

        if (ui_info)
        {
            // A depleted restore disables the cost and hides the orb; any other restore shows the
            // orb.
            if (interactAmount == maxDrops)
            {
                ui_info.DisableCost();
                glowOrbYellow.SetActive(false);
            }
            else
            {
                glowOrbYellow.SetActive(true);
            }
                
        }

    }
}
