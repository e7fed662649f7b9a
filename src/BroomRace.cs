/*
 * Runs a three-lane broom race minigame in which two computer witches and the player's broom
 * (witch3) slide toward the finish line's x position. Enabling the object resets the lanes, hooks
 * the player's "FishingAction" input to Speed and starts the countdown coroutine. FixedUpdate
 * moves the racers only after that countdown ends. Each press adds speed to the player's broom,
 * and that speed decays while the player is idle. The first WitchReachedFinishLine call decides
 * win or loss, grants tickets on a win, and closes the minigame through the player's HUD two
 * seconds later.
 */
using System;
using System.Collections;
using System.Linq;
using Player;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using Random = UnityEngine.Random;

public class BroomRace : MonoBehaviour
{
    public AudioSource MyAudioSource;
    public AudioClip countdownSound;
    public AudioClip winSound;
    public AudioClip loseSound;

    public GameObject witch1;
    public GameObject witch2;
    public GameObject witch3;
    public GameObject startWindow;
    public GameObject countdownWindow;
    public TextMeshProUGUI countdownText;
    /// <summary>
    /// Gate for presses. CanClickDelay clears it for 0.1 s, and the end of the countdown sets it
    /// back to true.
    /// </summary>
    private bool canClick = true;
    /// <summary>
    /// The player's speed factor. It rises by 0.5 per press up to 5 and falls by 0.5 per idle half
    /// second. It drives witch3, which is the player's racer.
    /// </summary>
    public float accelerationPlayer = 0f;
    private float accelerationWitch1 = 0f;
    private float accelerationWitch2 = 0f;
    private float accelerationWitch3 = 0f;
    /// <summary>
    /// Bounds for the computer witches' random speed factors. With the defaults each witch gets 0.2
    /// to 0.5, which is at most one player press.
    /// </summary>
    public float minAcceleration = .2f;
    public float maxAcceleration = .5f;
    /// <summary>
    /// Latch so only the first finish-line report counts, and presses stop once the race is
    /// decided.
    /// </summary>
    private bool someoneReachedFinishLine;
    private bool gameStarted = false;

    public BroomRaceFinishLine finishLine;

    public Player.PlayerController player;

    public CarnivalBoothController carnivalBoothController;

    private PlayerInput _playerInputActions;
    private InputAction _fishingAction;

    void OnEnable()
    {
        // The booth's collider and info panel stay off while the race is open. OnDisable turns the
        // collider back on.
        carnivalBoothController.GetComponent<BoxCollider>().enabled = false;
        carnivalBoothController.ui_info.gameObject.SetActive(false);
        // All three lanes start at x = -685, spaced 360 units apart vertically.
        witch1.transform.localPosition = new Vector3(-685, 360, 0);
        witch2.transform.localPosition = new Vector3(-685, 0, 0);
        witch3.transform.localPosition = new Vector3(-685, -360, 0);
        accelerationWitch1 = 0f;
        accelerationWitch2 = 0f;
        accelerationWitch3 = 0f;
        someoneReachedFinishLine = false;
        gameStarted = false;
        startWindow.SetActive(true);
        countdownWindow.SetActive(false);
        
        _playerInputActions = player.GetComponent<PlayerInput>();
        // The press action is looked up by name. If no action is named "FishingAction", nothing is
        // subscribed and the player cannot move witch3.
        _fishingAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("FishingAction"));
        if (_fishingAction != null)
        {
            _fishingAction.performed += Speed;
            _fishingAction.Enable();
        }
        
        // The countdown starts as soon as the minigame opens, with no separate start press.
        StartButton();
    }

    public int interpolationFramesCount = 10000;
    private int elapsedFrames = 0;
    float startTime;
    float playerStartTime;

    /// <summary>
    /// Distance from witch2's start to the finish x, measured once when the countdown ends. All
    /// lanes share it because they start at the same x.
    /// </summary>
    float journeyLength;

    private void FixedUpdate()
    {
        if (gameStarted)
        {
            // Every half second without a press, the player's factor drops by 0.5 and never goes
            // below 0. Speed resets this timer on each press, so steady pressing holds the speed.
            if ((Time.time - playerStartTime) > .5f)
            {
                if (accelerationPlayer > 0)
                {
                    accelerationPlayer -= .5f;
                }
                else
                {
                    accelerationPlayer = 0;
                }

                playerStartTime = Time.time;
            }

            // Update the Lerp fraction
            float speed = (Time.time - startTime) * accelerationWitch1 / journeyLength;
            // Each step moves a racer by a fraction of its remaining distance: elapsed race time ×
            // factor ÷ journeyLength, which Lerp clamps to 1. With a 1370-unit track and factor
            // 0.5, the fraction ten seconds in is about 0.0036. Racers therefore start slowly,
            // gain pace over time and close on the line without overshooting.
            witch1.transform.localPosition = Vector3.Lerp(witch1.transform.localPosition,
                new Vector3(finishLine.transform.localPosition.x, witch1.transform.localPosition.y,
                    witch1.transform.localPosition.z), speed);

            // Update the Lerp fraction
            speed = (Time.time - startTime) * accelerationWitch2 / journeyLength;
            witch2.transform.localPosition = Vector3.Lerp(witch2.transform.localPosition,
                new Vector3(finishLine.transform.localPosition.x, witch2.transform.localPosition.y,
                    witch2.transform.localPosition.z), speed);

            // Update the Lerp fraction
            speed = (Time.time - startTime) * accelerationPlayer / journeyLength;
            // witch3 uses accelerationPlayer. Because the factor multiplies total elapsed time,
            // the same press count moves it further later in the race.
            witch3.transform.localPosition = Vector3.Lerp(witch3.transform.localPosition,
                new Vector3(finishLine.transform.localPosition.x, witch3.transform.localPosition.y,
                    witch3.transform.localPosition.z), speed);
        }
    }

    public void StartButton()
    {
        // Only the two computer witches get random factors; the player's factor comes from
        // presses.
        accelerationWitch1 = Random.Range(minAcceleration, maxAcceleration);
        accelerationWitch2 = Random.Range(minAcceleration, maxAcceleration);
        StartCoroutine(StartCountdown());
    }

    /// <summary>
    /// Shows a ready message for 3 s, counts 3-2-1 one second apart, then shows go for half a
    /// second. Racing therefore begins 6.5 s after the call.
    /// </summary>
    public IEnumerator StartCountdown()
    {
        countdownWindow.SetActive(true);
        countdownText.text = GameStrings.GetUIString("CarnivalBroomVroom_Ready");
        yield return new WaitForSeconds(3f);
        PlayCountdown();
        countdownText.text = "3";
        yield return new WaitForSeconds(1f);
        countdownText.text = "2";
        yield return new WaitForSeconds(1f);
        countdownText.text = "1";
        yield return new WaitForSeconds(1f);
        countdownText.text = GameStrings.GetUIString("CarnivalBroomVroom_Go");
        yield return new WaitForSeconds(.5f);
        startWindow.SetActive(false);
        countdownWindow.SetActive(false);
        canClick = true;
        gameStarted = true;
        // The race clock and the decay timer both start here. journeyLength is measured before
        // anyone moves, from witch2 at its start position.
        startTime = Time.time;
        playerStartTime = Time.time;
        journeyLength = Vector3.Distance(witch2.transform.localPosition, new Vector3(finishLine.transform.localPosition.x,
            witch2.transform.localPosition.y, witch2.transform.localPosition.z));
        // Zeroed so the player starts the race from rest.
        accelerationPlayer = 0;
    }

    private void Speed(InputAction.CallbackContext obj)
    {
        // Presses are ignored before the go signal, after a finish, while paused, or at the cap of
        // 5. Otherwise each press adds 0.5 and restarts the decay timer, so 10 presses reach the
        // cap.
        if (!gameStarted)
            return;
        if (someoneReachedFinishLine)
            return;
        if (!CanClick())
            return;
        if (accelerationPlayer >= 5)
            return;
        accelerationPlayer += .5f;

        playerStartTime = Time.time;
    }

    public void SpeedTEST()
    {
        // Moves witch3 up to 50 world units toward the finish x in world space, with z forced to
        // 0.
        witch3.transform.position = Vector3.MoveTowards(witch3.transform.position,
            new Vector3(finishLine.transform.position.x, witch3.transform.position.y, 0),
            50f);
    }

    /// <summary>
    /// Blocks presses for 0.1 s.
    /// </summary>
    public IEnumerator CanClickDelay()
    {
        canClick = false;
        yield return new WaitForSeconds(.1f);
        canClick = true;
    }

    public IEnumerator DelayClose()
    {
        yield return new WaitForSeconds(2f);
        CloseGame();
    }

    /// <summary>
    /// Re-rolls the speed factor of witch 1 or 2 within the configured bounds; any other ID is
    /// ignored.
    /// </summary>
    public void RandomizeNewSpeed(int witchID)
    {
        switch (witchID)
        {
            case 1:
                accelerationWitch1 = Random.Range(minAcceleration, maxAcceleration);
                break;
            case 2:
                accelerationWitch2 = Random.Range(minAcceleration, maxAcceleration);
                break;
        }
    }

    /// <summary>
    /// Only the first call acts. IDs 1 and 2 are the computer witches and mean a loss; 3 is the
    /// player, who wins five carnival tickets. An ID outside 1–3 still ends the race and shows the
    /// window, but sets no new message, plays no sound and gives no prize.
    /// </summary>
    public void WitchReachedFinishLine(int witchID)
    {
        if (someoneReachedFinishLine)
            return;

        someoneReachedFinishLine = true;
        countdownWindow.SetActive(true);

        switch (witchID)
        {
            case 1:
                countdownText.text = GameStrings.GetUIString("CarnivalBroomVroom_Lose");
                PlayLoseGame();
                break;
            case 2:
                countdownText.text = GameStrings.GetUIString("CarnivalBroomVroom_Lose");
                PlayLoseGame();
                break;
            case 3:
                countdownText.text = GameStrings.GetUIString("CarnivalBroomVroom_Win");
                PlayWinGame();
                InventoryItem item = GameController.GetCarnivalTicketItem(5);
                // A notification appears only when AddItem succeeds, on the co-op or main HUD to
                // match the player. If the inventory can't take the tickets, the player
                // instantiates them instead.
                if (player.inventory.AddItem(item))
                {
                    if (player.isCoopPlayer)
                        GameController.HUD_Controller_Coop.AddItemNotification(item);
                    else
                        GameController.HUD_Controller_Player.AddItemNotification(item);
                }
                else
                {
                    player.InstantiateInventoryItem(item);
                }

                break;
        }

        // Closing waits 2 s so the result stays on screen.
        StartCoroutine(DelayClose());
    }

    /// <summary>
    /// Asks the HUD belonging to this player to close the race.
    /// </summary>
    public void CloseGame()
    {
        if (player.isCoopPlayer)
            GameController.HUD_Controller_Coop.CloseBroomRace();
        else
            GameController.HUD_Controller_Player.CloseBroomRace();
    }

    /// <summary>
    /// Restores the booth collider and unhooks Speed so presses no longer reach this race.
    /// </summary>
    private void OnDisable()
    {
        carnivalBoothController.GetComponent<BoxCollider>().enabled = true;
        _fishingAction.performed -= Speed;
        _fishingAction?.Disable();
    }

    public void PlayCountdown()
    {
        // Volume is set on the shared source before each one-shot: the countdown plays at 0.75 and
        // the results at full volume.
        MyAudioSource.volume = 0.75f;
        MyAudioSource.PlayOneShot(countdownSound);
    }

    public void PlayWinGame()
    {
        MyAudioSource.volume = 1f;
        MyAudioSource.PlayOneShot(winSound);
    }

    public void PlayLoseGame()
    {
        MyAudioSource.volume = 1f;
        MyAudioSource.PlayOneShot(loseSound);
    }

    /// <summary>
    /// A timeScale of 0 or less blocks presses regardless of canClick.
    /// </summary>
    private bool CanClick()
    {
        if (Time.timeScale <= 0)
        {
            return false;
        }

        return canClick;
    }
}
