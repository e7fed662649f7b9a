/*
 * Runs the mailbox in the world. It registers itself with GameController, listens for daytime
 * changes, and drives a notification mark and a hover prompt that tell players something is
 * waiting. During the day, pending flags or completed missions light the mark. SetMailboxActive
 * turns interaction on after a five-second real-time delay, and HideNotificationOnMailbox plays
 * the exit animation and may light the mark again. Interact picks one action by priority: first
 * tutorial mission, tutorial quest, turning in completed missions, biome or boss messages,
 * tutorial dialog, or assigning missions. InstantiateInventoryItem spawns reward items above the
 * mailbox and launches them with random forces.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Database.Scripts;
using Player;
using UnityEngine;

public class Mailbox : MonoBehaviour
{
    /// <summary>
    /// Set to true when ShowNotificationOnMailbox is called while a dialog is active, in place of
    /// showing the mark; within this class it is cleared only in Awake.
    /// </summary>
    public bool isWatingToEndDialog;
    /// <summary>
    /// True once a player enters the trigger. It is cleared when both players have left or night
    /// begins, and SetMailboxActive sets it again if anyone is still inside.
    /// </summary>
    public bool playerCanInteract;
    public GameObject notificationMark;
    public GameObject hoverInteract;
    /// <summary>
    /// False while the notification is hiding and true after SetMailboxActive's delay;
    /// OnTriggerEnter shows the hover prompt only while this is true.
    /// </summary>
    public bool mailboxIsActive;

    /// <summary>
    /// The two players are tracked apart so that one leaving does not hide the prompt while the
    /// other is still inside.
    /// </summary>
    public bool playerOnTrigger;
    public bool coopOnTrigger;

    /// <summary>
    /// Raised by NewDay and NewWeek, and cleared by AssignMission once the missions are handed out.
    /// </summary>
    public bool canAssignDailyMission;
    public bool canAssignWeeklyMission;

    public List<MissionSerializable> listCompletedMissions;
    private List<PlayerController> _listPlayerCompletedMission;
    /// <summary>
    /// Set by StartTutorial and consumed by the next Interact, which takes priority over every
    /// other branch.
    /// </summary>
    private bool _giveFirstTutorialMission;
    /// <summary>
    /// Holds the most recently started hide coroutine so ShowNotificationOnMailbox and OnDisable
    /// can stop it; a newer start overwrites the handle.
    /// </summary>
    private Coroutine _hideNotification;

    //Is it first visit about tutorial quest?
    public bool startTutorialQuest;
    
    public bool messageAboutBiome;
    public BiomeType biomeType;

    public bool messageAboutBoss;
    public bool randomMessageAboutBoss;
    public Boss boss;


    /// <summary>
    /// Recomputed on each daytime change: true only while the tutorial is unfinished and no
    /// tutorial mission is in the current list.
    /// </summary>
    public bool tutorialMissionAvailable;

    private void Awake()
    {
        isWatingToEndDialog = false;
        GameController.mailbox = this;
        // The subscription is removed in OnDisable.
        GameController.OnDaytimeChanged += OnDayTimeChanged;
    }

    private void OnDayTimeChanged(int time)
    {
        //Noite
        if (time == (int)TimePeriod.Night)
        {
            HideHoverInteract();

            // The coroutine sets mailboxIsActive false at once and deactivates the mark one second
            // later.
            _hideNotification = StartCoroutine(HideNotificationOnMailbox());

            // The trigger handlers return early at night, so exits would go unseen; the flags are
            // reset here so the prompt does not reappear for players who left.
            coopOnTrigger = false;
            playerOnTrigger = false;
            playerCanInteract = false;
            hoverInteract.SetActive(false);
        }
        else
        {
            var tutorialFinished = SaveStateBehaviour.instance.gameStateSave.finishedTutorial;

            if (canAssignDailyMission || canAssignWeeklyMission || messageAboutBiome ||
                messageAboutBoss || randomMessageAboutBoss)
            {
                notificationMark.SetActive(true);
                StartCoroutine(SetMailboxActive());
            }
            else
            {
                // The first clause is covered by the second, so the mark lights when players hold
                // completed missions, or when the tutorial is unfinished and no tutorial mission
                // is active.
                if ((!tutorialFinished && GameController.currentMissionsList.Count == 0 &&
                     GameController.PlayersHaveCompletedMissions()) ||
                    GameController.PlayersHaveCompletedMissions() ||
                    (!tutorialFinished && GameController.currentMissionsList
                         .Find(x => x.tutorialMission) is null))
                {
                    notificationMark.SetActive(true);
                    StartCoroutine(SetMailboxActive());
                }
            }

            if (!tutorialFinished)
            {
                if (GameController.currentMissionsList.Find(x => x.tutorialMission) is null)
                {
                    tutorialMissionAvailable = true;
                }
                else
                {
                    tutorialMissionAvailable = false;
                }
            }
            else
            {
                tutorialMissionAvailable = false;
            }
        }
    }

    public void Start()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        // At night the trigger is ignored; OnDayTimeChanged resets the flags instead.
        if (GameController.currentTime == (int)TimePeriod.Night) return;

        if (other.tag.Equals("Player"))
        {
            playerCanInteract = true;
            // The component is read without a null check, so every collider tagged Player must
            // carry a PlayerController.
            if (other.GetComponent<PlayerController>().isCoopPlayer)
                coopOnTrigger = true;
            else
                playerOnTrigger = true;

            // If nothing is pending, or the mailbox is not active yet, the prompt stays hidden;
            // SetMailboxActive shows it later because the trigger flags are already set.
            if (GameController.PlayersHaveCompletedMissions() || canAssignDailyMission ||
                canAssignWeeklyMission || messageAboutBoss ||
                messageAboutBiome || randomMessageAboutBoss ||
                _giveFirstTutorialMission || tutorialMissionAvailable)
            {
                if (mailboxIsActive)
                {
                    hoverInteract.SetActive(true);
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (GameController.currentTime == (int)TimePeriod.Night) return;

        if (other.tag.Equals("Player"))
        {
            if (other.GetComponent<PlayerController>().isCoopPlayer)
                coopOnTrigger = false;
            else
                playerOnTrigger = false;

            // The prompt stays up while either player is still inside the trigger.
            if (playerOnTrigger is false && coopOnTrigger is false)
            {
                playerCanInteract = false;
                hoverInteract.SetActive(false);
            }
        }
    }

    public void Interact()
    {
        if (GameController.currentTime == (int)TimePeriod.Night) return;

        HideHoverInteract();
        // The hide starts before any branch runs. A branch that calls ShowNotificationOnMailbox,
        // such as CompleteMissions with pending flags, stops it again.
        _hideNotification = StartCoroutine(HideNotificationOnMailbox());
        if (_giveFirstTutorialMission)
        {
            GameController.dialogController.StartNewDialog();
            _giveFirstTutorialMission = false;
            // Records in the save state that the tutorial has started, so the flag survives beyond
            // this component.
            SaveStateBehaviour.instance.gameStateSave.startedTutorial = true;
        }
        else if (startTutorialQuest)
        {
            GameController.dialogController.StartNewDialog();
        }
        else if (GameController.PlayersHaveCompletedMissions())
        {
            CompleteMissions();
        }
        else
        {
            // Only one message is shown per interaction: biome first, then boss, then random boss.
            // Both boss dialogs receive biomeType, not the boss field.
            if (messageAboutBiome || messageAboutBoss || randomMessageAboutBoss)
            {
                if (messageAboutBiome)
                {
                    GameController.dialogController.StartDialogAboutBiome(biomeType);
                    messageAboutBiome = false;
                }
                else if (messageAboutBoss)
                {
                    GameController.dialogController.StartDialogAboutBoss(biomeType, false);
                    messageAboutBoss = false;
                }
                else if (randomMessageAboutBoss)
                {
                    randomMessageAboutBoss = false;
                    GameController.dialogController.StartDialogAboutBoss(biomeType, true);
                }
            }
            else
            {
                // Tutorial dialogs
                if (!SaveStateBehaviour.instance.gameStateSave.finishedTutorial)
                {
                    GameController.dialogController.StartNewDialog();
                }
                else
                {
                    AssignMission();
                }
            }
        }
    }

    public void StartInteract(PlayerController playerController)
    {
        // Without a UI_ResourcesInformation on the prompt, nothing happens and the player never
        // calls InteractWithWorld.
        UI_ResourcesInformation resourceInformation = hoverInteract.GetComponent<UI_ResourcesInformation>();

        if (resourceInformation)
        {
            resourceInformation.player = playerController;
            playerController.InteractWithWorld();
        }
    }

    public void EndInteract()
    {
        if (hoverInteract.GetComponent<UI_ResourcesInformation>())
        {
            hoverInteract.GetComponent<UI_ResourcesInformation>().CancelHoldAnimation(false);
        }
    }

    private void HideHoverInteract()
    {
        hoverInteract.SetActive(false);
    }

    private void CompleteMissions()
    {
        bool dialog = false;
        bool randomDialog = false;
        List<MissionSerializable> missionCopyList = new List<MissionSerializable>();

        MissionsDatabaseEntry missionDatabase = null;
        List<MissionsDatabaseEntry> missionsDatabaseList = new List<MissionsDatabaseEntry>();

        // The first pass credits each completed mission to the main player and to the coop player
        // if one exists. It gathers them into a copy so the second pass can remove entries from
        // missionsCompletedList without changing the list it iterates.
        for (int i = 0; i < GameController.missionsCompletedList.Count; i++)
        {
            MissionSerializable mission = GameController.missionsCompletedList[i];
            GameController.MissionAccomplished(mission.id, GameController.player);
            if (GameController.coopPlayer != null)
                GameController.MissionAccomplished(mission.id, GameController.coopPlayer);
            missionCopyList.Add(mission);
        }

        foreach (var mission in missionCopyList)
        {
            missionDatabase = GameController.databasesController.GetMissionById(mission.id);
            missionsDatabaseList.Add(missionDatabase);
            GameController.missionsCompletedList.Remove(mission);

            if (missionDatabase.hasDialogAftherThisMissionIsCompleted)
            {
                // Each mission flagged for a follow-up dialog starts its own dialog, so several
                // completed missions can start several dialogs in one call.
                GameController.dialogController.StartDialog(
                    missionDatabase.dialogsDatabaseEntry,
                    null, null,
                    null, null,
                    null, null
                );
                dialog = true;
            }

            if (missionDatabase.hasRandomDialogBeforeReceiveReward)
            {
                randomDialog = true;
            }
        }

        // If any follow-up dialog started, the method stops here. The mark is then neither hidden
        // nor re-shown by this call, and the random reward dialog is skipped.
        if (dialog)
        {
            return;
        }

        // Hiding and then re-showing when flags are pending means ShowNotificationOnMailbox stops
        // this coroutine right after its first step, keeping the mark up. During an active dialog
        // it only sets isWatingToEndDialog.
        _hideNotification = StartCoroutine(HideNotificationOnMailbox());

        if (canAssignDailyMission || canAssignWeeklyMission
            || messageAboutBoss || messageAboutBiome || randomMessageAboutBoss)
        {
            ShowNotificationOnMailbox();
        }

        if (randomDialog)
        {
            // The random dialog gets the database entries of every mission turned in by this call.
            GameController.dialogController.StartRandomDialogToReceiveReward(missionsDatabaseList);
        }
    }

    private void AssignMission()
    {
        // The weekly mission is assigned once and the daily assignment is called twice, so after
        // NewWeek, which raises both flags, one interaction calls AssignWeeklyMission once and
        // AssignDailyMission twice.
        if (canAssignWeeklyMission)
        {
            GameController.AssignWeeklyMission();
            canAssignWeeklyMission = false;
        }

        if (canAssignDailyMission)
        {
            GameController.AssignDailyMission();
            GameController.AssignDailyMission();
            canAssignDailyMission = false;
        }

        // The notification stays visible while completed missions still wait to be turned in.
        if (!GameController.PlayersHaveCompletedMissions()) 
        {
            _hideNotification = StartCoroutine(HideNotificationOnMailbox());
        }
    }

    public void AddMissionToList(MissionSerializable mission, PlayerController playerController)
    {
        // Entries are appended without a duplicate check; CompleteMissions later removes them.
        GameController.missionsCompletedList.Add(mission);
        
        ShowNotificationOnMailbox();
    }

    public void ShowNotificationOnMailbox()
    {
        if (GameController.currentTime == (int)TimePeriod.Night) return;

        if (GameController.dialogIsActive is true)
        {
            isWatingToEndDialog = true;
        }
        else
        {
            // Stopping a pending hide keeps it from deactivating the mark after this call has just
            // shown it.
            if (_hideNotification != null)
            {
                StopCoroutine(_hideNotification);
            }

            notificationMark.SetActive(true);
            StartCoroutine(SetMailboxActive());
        }
    }

    /// <summary>
    /// Timeline: at 0 s the Animator's Exit bool is set and interaction is disabled; at 1 s the
    /// mark is deactivated; at 1.1 s the mark lights again if flags are pending and
    /// GameController.currentTime equals 0.
    /// </summary>
    public IEnumerator HideNotificationOnMailbox()
    {
        notificationMark.GetComponent<Animator>().SetBool("Exit", true);
        mailboxIsActive = false;

        yield return new WaitForSeconds(1f);
        notificationMark.SetActive(false);

        yield return new WaitForSeconds(0.1f);

        if (canAssignDailyMission || canAssignWeeklyMission || messageAboutBiome || messageAboutBoss ||
            randomMessageAboutBoss)
        {
            if (GameController.currentTime == 0)
            {
                notificationMark.SetActive(true);
                StartCoroutine(SetMailboxActive());
            }
        }
    }

    public IEnumerator SetMailboxActive()
    {
        // WaitForSecondsRealtime is unaffected by Time.timeScale, so the five seconds pass even
        // while the game is paused or slowed.
        yield return new WaitForSecondsRealtime(5.0f);
        mailboxIsActive = true;

        // The prompt appears for anyone still in the trigger, even one who entered while the
        // mailbox was inactive.
        if (playerCanInteract || playerOnTrigger || coopOnTrigger)
        {
            playerCanInteract = true;
            hoverInteract.SetActive(true);
        }
    }

    public void NewDay()
    {
        // No daily mission is offered until the tutorial is finished, or while the current
        // missions have reached MAX_QUESTS.
        if (!SaveStateBehaviour.instance.gameStateSave
                .finishedTutorial)
        {
            return;
        }

        if (GameController.currentMissionsList.Count >= GameController.MAX_QUESTS)
        {
            return;
        }

        canAssignDailyMission = true;
        ShowNotificationOnMailbox();
    }

    public void NewWeek()
    {
        if (GameController.currentMissionsList.Count >= GameController.MAX_QUESTS)
        {
            return;
        }

        if (!SaveStateBehaviour.instance.gameStateSave
                .finishedTutorial)
        {
            return;
        }

        canAssignWeeklyMission = true;
        // A new week also offers the daily missions, so one interaction can hand out both kinds.
        if (canAssignDailyMission == false)
        {
            canAssignDailyMission = true;
        }

        ShowNotificationOnMailbox();
    }

    public void StartTutorial()
    {
        // The mark is requested before the flag is set. At night the request returns early, but
        // the flag is still set for the next Interact.
        ShowNotificationOnMailbox();
        _giveFirstTutorialMission = true;
    }

    /// <summary>
    /// One world object is spawned per unit of amount; for example, amount 3 with type Seed spawns
    /// three seed prefabs. Resource and Bait look up the first resource entry whose type matches
    /// and spawn nothing if none matches. Any other item type spawns nothing.
    /// </summary>
    public void InstantiateInventoryItem(Reward inventoryItem)
    {
        InventoryItem.ItemType type = inventoryItem.inventoryType;
        switch (type)
        {
            case InventoryItem.ItemType.Seed:
                for (var i = 0; i < inventoryItem.amount; i++)
                {
                    InstantiateWorldItem(inventoryItem.vegetable.seedPrefab);
                }

                break;

            case InventoryItem.ItemType.Vegetable:
                for (var i = 0; i < inventoryItem.amount; i++)
                {
                    InstantiateVegetable(inventoryItem.vegetable);
                }

                break;

            case InventoryItem.ItemType.Currency:
                for (var i = 0; i < inventoryItem.amount; i++)
                {
                    InstantiateCurrency();
                }

                break;

            case InventoryItem.ItemType.Resource:
            case InventoryItem.ItemType.Bait:
                for (var i = 0; i < inventoryItem.amount; i++)
                {
                    ResourceDatabaseEntry resourceDatabaseEntry;
                    resourceDatabaseEntry =
                        GameController.databasesController.resourcesDatabase.resources.FirstOrDefault(
                            x => x.resourceType == inventoryItem.resourceType
                        );
                    if (resourceDatabaseEntry != null)
                        InstantiateWorldItem(resourceDatabaseEntry.resourcePrefab);
                }

                break;
        }
    }

    private void InstantiateWorldItem(GameObject worldItemPrefab)
    {
        GameObject vegetableDrop = Instantiate(worldItemPrefab);

        // The prefab's first child must carry an ItemWorld; each spawned object represents a
        // quantity of 1.
        GameObject collectible = vegetableDrop.transform.GetChild(0).gameObject;
        collectible.GetComponent<ItemWorld>().SetItem(1);

        // The object is placed three units above the mailbox before RandomizeSpawnPos scatters it.
        vegetableDrop.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 3,
            this.transform.position.z);
        RandomizeSpawnPos(vegetableDrop);
    }

    private void InstantiateVegetable(VegetableDatabaseEntry vegetable)
    {
        GameObject vegetableDrop = Instantiate(GameController.gameControllerBehaviour.vegetableDropPrefab);

        GameObject collectible = vegetableDrop.transform.GetChild(0).gameObject;
        ItemWorld item = collectible.GetComponent<ItemWorld>();
        item.vegetableDatabaseEntry = vegetable;
        item.SetItem(1);

        vegetableDrop.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 3,
            this.transform.position.z);
        RandomizeSpawnPos(vegetableDrop);
    }

    private void InstantiateCurrency()
    {
        // Currency reuses the vegetable drop prefab and switches the item type before SetItem is
        // called.
        GameObject currencyDrop = Instantiate(GameController.gameControllerBehaviour.vegetableDropPrefab);

        GameObject collectible = currencyDrop.transform.GetChild(0).gameObject;
        ItemWorld item = collectible.GetComponent<ItemWorld>();
        item.itemType = InventoryItem.ItemType.Currency;
        item.SetItem(1);

        currencyDrop.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 3,
            this.transform.position.z);
        RandomizeSpawnPos(currencyDrop);
    }
    
    /// <summary>
    /// The objects are spawned without a parent, so localPosition equals world position here. The
    /// object is shifted by up to 5 units on x and z and raised by 1. It is then pushed with 16000
    /// along the mailbox's up, 6000 to 9000 along its back, and 0 to 5000 along its right, since
    /// the negative randomXDif is negated. The object needs a Rigidbody.
    /// </summary>
    private void RandomizeSpawnPos(GameObject obj)
    {
        float randomX = UnityEngine.Random.Range(obj.transform.localPosition.x - 5f,
            obj.transform.localPosition.x + 5f);
        float randomZ = UnityEngine.Random.Range(obj.transform.localPosition.z - 5f,
            obj.transform.localPosition.z + 5f);
        obj.transform.localPosition = new Vector3(randomX, obj.transform.localPosition.y + 1, randomZ);

        float randomXDif = UnityEngine.Random.Range(-5000f, 0f);
        float randomZDif = UnityEngine.Random.Range(6000f, 9000f);

        Rigidbody rigidBody = obj.GetComponent<Rigidbody>();
        rigidBody.AddForce(transform.up * 16000);
        rigidBody.AddForce(-transform.forward * randomZDif);
        rigidBody.AddForce(-transform.right * randomXDif);
    }

    private void OnDisable()
    {
        // Unsubscribing keeps the static event from calling back into a disabled mailbox; only the
        // hide coroutine whose handle is stored is stopped.
        GameController.OnDaytimeChanged -= OnDayTimeChanged;
        if (_hideNotification != null)
        {
            StopCoroutine(_hideNotification);
        }
    }
}
